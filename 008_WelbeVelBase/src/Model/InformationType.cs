/*
 * Wraps one InformationTypeEnum value as a parameter object.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 资讯类别参数。
    /// </summary>
    public class InformationType
    {
        public InformationTypeEnum InfoType { get; set; }
    }
}
