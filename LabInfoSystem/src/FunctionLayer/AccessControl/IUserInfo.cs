/*
 * Declares user lookup by ID and password, which on success fills a UserDetail with the user's
 * name and group, plus storage of a per-user input language setting.
 */
namespace LabInfoSystem.FunctionLayer.AccessControl
{
    public struct UserDetail
    {
        public string userId;
        public string userName;
        public UserGroup userGroupId;
    }
    //用户信息管理接口
    public interface IUserInfo
    {
        bool LookupUserPower(string userID, string passWord, out UserDetail usDetail);

        bool SaveUserInputLanguage(string userID, string InputLanguage);

        void GetUserInputLanguage(string userID, out string InputLanguage);

        void InitUserInputLanguage(string userId);
    }
}
