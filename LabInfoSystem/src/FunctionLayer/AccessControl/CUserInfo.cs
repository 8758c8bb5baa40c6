/*
 * Handles two tasks. It checks a user ID and password against the users table, and it keeps each
 * user's preferred keyboard input language in an INI file under the configuration folder.
 * LookupUserPower returns the user's name and group through an out struct. The three
 * input-language methods share the userfile path. InitUserInputLanguage reads the value saved by
 * SaveUserInputLanguage and switches the current input language to the matching installed layout.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LabInfoSystem.FunctionLayer.LogManager;
using LabInfoSystem.TechPlatform;

namespace LabInfoSystem.FunctionLayer.AccessControl
{
    public class CUserInfo : IUserInfo
    {
        #region 配置文件的引用
        /// <summary>
        /// These Win32 profile functions read and write key/value pairs in INI sections. They are
        /// used only for the per-user input-language setting.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true)]
        private static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("Kernel32.dll", SetLastError = true)]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);
        #endregion

        #region
        /// <summary>
        /// Computed per instance from App.configPath, so it follows whatever that path holds when
        /// the object is created.
        /// </summary>
        private string userfile = App.configPath + "\\userinfo.ini";
        #endregion

        /// <summary>
        /// Read once from the resource strings when the type is first used. Later changes to the
        /// language do not update it.
        /// </summary>
        static public string NotEnoughPower = LabInfoSystem.ResourceManager.GetString("Userinfo.NotEnoughPower.Message.Text");//没有权限进行此操作
      
        public CUserInfo()
        {
        }
        /// <summary>
        /// Returns true only when a row matches both values and the first row's Password text also
        /// equals the input under C#'s case-sensitive ordinal comparison. On every false path
        /// usDetail holds empty strings and UserGroup.NonePower, so callers always get a fully
        /// assigned struct.
        /// </summary>
        public bool LookupUserPower(String userID, String passWord, out UserDetail usDetail)
        {
            ISqlOperation database = new CSqlOperation("tblUsers");
            SqlParameter parameterUserID = new SqlParameter();
            parameterUserID.ParameterName = "@UserID";
            parameterUserID.SqlDbType = SqlDbType.NVarChar;
            parameterUserID.SqlValue = userID;
            SqlParameter parameterPassword = new SqlParameter();
            parameterPassword.ParameterName = "@Password";
            parameterPassword.SqlDbType = SqlDbType.NVarChar;
            parameterPassword.SqlValue = passWord;

            // Both values are bound as NVarChar parameters rather than placed in the filter text.
            DataTable passwordTable = database.Query("UserID = @UserID AND Password = @Password", new SqlParameter[] { parameterUserID,
                parameterPassword });

            if ((passwordTable != null) && (passwordTable.Rows.Count > 0))
            {
                if (passwordTable.Rows[0]["Password"].ToString() == passWord)
                {
                    usDetail.userId = userID;
                    usDetail.userName = passwordTable.Rows[0]["UserName"].ToString();
                    // The cell value is unboxed straight to UserGroup, so its stored type has to
                    // match the enum's underlying type or the cast throws.
                    usDetail.userGroupId = (UserGroup)(passwordTable.Rows[0]["UserGroup"]);
                    return true;
                }
                else
                {
                    usDetail.userId = "";
                    usDetail.userName = "";
                    usDetail.userGroupId = UserGroup.NonePower;
                    return false;
                }
            }
            else
            {
                usDetail.userId = "";
                usDetail.userGroupId = UserGroup.NonePower;
                usDetail.userName = "";
                return false;
            }
        }
        public bool SaveUserInputLanguage(string userId, string InputLanguage)
        {           
            // An empty file is created first so that the profile write has a file at this path to
            // write to.
            if (!File.Exists(userfile))
            {
                FileStream fs = File.Create(userfile);
                fs.Close();
            }
            // Writes userId=InputLanguage in the UserInputLanguage section and returns the Win32
            // success flag as is.
            bool res = WritePrivateProfileString("UserInputLanguage", userId, InputLanguage, userfile);
            return res;
        }

        public void GetUserInputLanguage(string userId, out string InputLanguage)
        {
            // The result stays empty when the file is missing or the key is absent, because the
            // default passed below is also empty.
            InputLanguage = "";
            if (!File.Exists(userfile))
            {
                return;
            }
            // The buffer holds 255 characters, so a longer stored value comes back cut short.
            StringBuilder sb = new StringBuilder(255);
            GetPrivateProfileString("UserInputLanguage", userId, "", sb, 255, userfile);

            InputLanguage = sb.ToString();
        }
        public void InitUserInputLanguage(string userId)
        {
            string inputLan;
            GetUserInputLanguage(userId, out inputLan);
            // Nothing changes when no value is saved, or when no installed layout's LayoutName
            // matches the saved text exactly.
            if (!string.IsNullOrEmpty(inputLan))
            {
                foreach (InputLanguage Lan in InputLanguage.InstalledInputLanguages)
                {
                    if (Lan.LayoutName == inputLan)
                    {
                        InputLanguage.CurrentInputLanguage = Lan;
                        break;
                    }
                }
            }
        }
    }

  
}
