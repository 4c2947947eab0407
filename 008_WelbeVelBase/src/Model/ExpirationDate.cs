/*
 * Holds one exercise date as an int rather than DateTime.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 期权到期日。
    /// </summary>
    public class ExpirationDate
    {
        public int ExerciseDate { get; set; }
    }
}
