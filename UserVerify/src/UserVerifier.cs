/*
 * Checks a login first against three built-in accounts, then against the USERMANAGE table of a
 * local SQL Server Express database reached through OleDb. A successful check stores a numeric
 * level in authorLevel, which GetAuthorLevel returns and CanEdit tests, so IsUserValid must be
 * called first. A failed check leaves the earlier level in place. Database errors are logged and
 * count as a failed login.
 */
using System;
using System.Data.OleDb;
using System.Collections.Generic;
using GalviTor.Common;
namespace UserVerify
{
	public class UserVerifier:IUserVerifier
	{
		/// <summary>
		/// Holds one built-in account: its name, its password and the UserType that becomes its
		/// level.
		/// </summary>
		private class User
		{
			private string username;
			private string password;
			private UserType userType;
			public string Username
			{
				get{return username;}
				set{username = value;}
			}
			public string Passwrod
			{
				get{return password;}
				set{password = value;}
			}
			public UserType UserType
			{
				get{return userType;}
				set{userType = value;}
			}
			public User()
			{
				username = "";
				password = "";
				this.UserType = UserType.Normal;
			}
			public User(string username, string password, UserType userType)
			{
				this.username = username;
				this.password = password;
				this.userType = userType;
			}
		}
		/// <summary>
		/// These numbers are what authorLevel stores; Normal is the only one that CanEdit rejects.
		/// </summary>
		private enum UserType
		{
            Normal = 0, //普通用户
			Manage = 1, //管理员
			Service = 2,
			Mrpro = 3,
			Rd = 4
		}
		/// <summary>
		/// Starts at 0, so CanEdit is false until a login succeeds.
		/// </summary>
		int authorLevel = 0;
		public int AuthorLevel
		{
			get{return authorLevel;}
			set{authorLevel = value;}
		}
		List<User> defaultUserList = new List<User>();
		#region IUserVerifier Members

		public bool IsUserValid(string username, string password)
		{
			// Built-in accounts are checked first, so a matching name and password never reaches
			// the database.
			if(IsDefaultUser(username, password)) return true;
            if (IsUser(username, password)) return true;
			return false;
		}
        bool IsUser(string username, string password)
        {
            try
            {
                string connStr = "Provider=sqloledb;Data source=(local)\\SQLEXPRESS;Initial Catalog=BC5300DataBase;uid=5300IPU;pwd=DB_PASSWORD_PLACEHOLDER;";
                using (OleDbConnection conn = new OleDbConnection(connStr))
                {
                    conn.Open();
                    // Only the password filters rows; each row's username is then compared with
                    // case-sensitive Equals, and the first match sets the level.
                    string sql = "SELECT * FROM USERMANAGE WHERE PASSWORD=?";
                    OleDbCommand command = new OleDbCommand(sql, conn);
                    command.Parameters.AddWithValue("@password", password ?? "");
                    OleDbDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        string userID = reader["USERID"].ToString();
                        if (userID.Equals(username))
                        {
                            // For example, "ADMIN" gives 1, which makes CanEdit true; "NORMAL" or
                            // any other text gives 0.
                            authorLevel = (int)GetAuthorLevel(reader["AUTHORIZLEVEL"].ToString());
                            reader.Close();
                            return true;
                        }
                    }
                    reader.Close();
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                return false;
            }
        }
        /// <summary>
        /// Matching is exact and case-sensitive, so "admin" falls through to Normal.
        /// </summary>
        UserType GetAuthorLevel(string level)
        {
            switch (level)
            {
                case "NORMAL":
                    return UserType.Normal;
                case "ADMIN":
                    return UserType.Manage;
                default:
                    return UserType.Normal;
            }
        }
		bool IsDefaultUser(string username, string password)
		{
			defaultUserList.Add(new User("R&D", "RD_PASSWORD_PLACEHOLDER", UserType.Rd));
			defaultUserList.Add(new User("service", "SERVICE_PASSWORD_PLACEHOLDER", UserType.Service));
			defaultUserList.Add(new User("MR&Pro", "MRPRO_PASSWORD_PLACEHOLDER", UserType.Mrpro));
			foreach(User user in defaultUserList)
			{
				// Both comparisons are case-sensitive, and a null argument never matches.
				if(user.Username.Equals(username) && user.Passwrod.Equals(password))
				{
					authorLevel = (int)user.UserType;
					return true;
				}
			}
			return false;
		}
		public int GetAuthorLevel()
		{
			return AuthorLevel;
		}

        public bool CanEdit()
        {
            // Every level except Normal (0) may edit, including Service, Mrpro and Rd.
            if (authorLevel >= 1) return true;
            return false;
        }
		#endregion

	}
}
