/*
 * One strike price paired with its decimal-place count.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// T型报价中的一档行权价。
    /// </summary>
    public class OptionExercise
    {
        public byte ExerciseDigit { get; set; }
        public decimal ExercisePrice { get; set; }
    }
}
