/*
 * Verifies a login only against the tblUsers table of the database named by a configuration
 * connection string; there are no built-in accounts. A match stores the row's UserGroup number in
 * authorLevel, which GetAuthorLevel returns and CanEdit tests, so IsUserValid must run first. A
 * failed check keeps the earlier level. Any exception is logged and counts as a failed login.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using GalviTor.Common;
namespace UserVerify
{
	public class UserVerifierLdms:IUserVerifier
	{
		private class User
		{
			private string username;
			private string password;
			private UserGroup userType;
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
			public UserGroup UserType
			{
				get{return userType;}
				set{userType = value;}
			}
			public User()
			{
				username = "";
				password = "";
			}
			public User(string username, string password, UserGroup userType)
			{
				this.username = username;
				this.password = password;
				this.userType = userType;
			}
		}
		/// <summary>
		/// The codes are powers of two, but authorLevel holds the raw column value and CanEdit
		/// compares it as a whole number, not bit by bit.
		/// </summary>
		private enum UserGroup
		{
            AdministratorGroup = 1, //管理员
			InputGroup = 2,
            AuditingGroup = 4,
            SystemSetUpGroup = 8,
            DataManageGroup = 16,
            NonePower = 32,
		}
		int authorLevel = 0;
		public int AuthorLevel
		{
			get{return authorLevel;}
			set{authorLevel = value;}
		}
		List<User> defaultUserList = new List<User>();

		public bool IsUserValid(string username, string password)
		{
            if (IsUser(username, password)) return true;
            return false;
		}

        bool IsUser(string username, string password)
        {
            try
            {
                // Mono has no OleDb: the same query goes through System.Data.SqlClient, with the
                // exe config's connection string "QuavitoLis" (the LIS database).
                string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["QuavitoLis"].ConnectionString;
                using (SqlConnection conn = new SqlConnection(connStr))
                {
                    conn.Open();
                    // Only the password filters rows; each row's username is compared with
                    // case-sensitive Equals, and the first match sets the level.
                    string sql = "SELECT * FROM tblUsers WHERE Password=@password";
                    SqlCommand command = new SqlCommand(sql, conn);
                    command.Parameters.AddWithValue("@password", password ?? "");
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        string userID = reader["UserID"].ToString();
                        if (userID.Equals(username))
                        {
                            // This unboxing cast needs the column to come back as a 32-bit
                            // integer. Any other type throws, and the catch turns the login into a
                            // failure.
                            authorLevel = (int)reader["UserGroup"];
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


		public int GetAuthorLevel()
		{
			return AuthorLevel;
		}

        public bool CanEdit()
        {
            // NonePower (32) is refused. Any other positive value may edit: 8 gives true, while 0,
            // the value before any successful login, gives false.
            if (authorLevel == 32) return false;
            if (authorLevel >= 1) return true;
            return false;
        }

	}
}
