/*
 * Login dialog that takes a user accepted by the inherited credential check, makes that user
 * current, loads their input language and writes a login entry to the system log.
 */
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.FunctionLayer.LogManager;

namespace LabInfoSystem.Logion
{
    /// <summary>
    /// 登录对话框：与 ModifyLongin 相同的用户名/密码校验（tblUsers，错误时提示并清空），
    /// 任何用户组都可登录；成功时设置 App.userDetail、写登录日志并返回 OK。
    /// 取消返回 Cancel（App.Main 随即结束程序，注销后重登则退出）。
    /// </summary>
    public class Logoin : ModifyLongin
    {
        public Logoin()
        {
            this.Text = ResourceManager.GetString("Logoin.Text");
        }

        /// <summary>
        /// Sets App.userDetail before the language and log calls, and always returns true.
        /// </summary>
        protected override bool AcceptUser(UserDetail user)
        {
            App.userDetail = user;
            IUserInfo userInfo = new CUserInfo();
            userInfo.InitUserInputLanguage(user.userId);
            SystemLog.WriteSystemLog(LogSubject.UserLoginEvent, user.userName, user.userId);
            return true;
        }
    }
}
