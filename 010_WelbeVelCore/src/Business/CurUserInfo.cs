/*
 * Plain holder for the logged-in user's type, id and data directory, with no logic or checks of
 * its own.
 */
using WelbeVel.Model;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 当前用户。
    /// </summary>
    public class CurUserInfo
    {
        public UserTypeEnum UserType { get; set; }

        public string UserId { get; set; }

        /// <summary>
        /// 该用户的数据目录。
        /// </summary>
        public string UserDataFilePath { get; set; }
    }
}
