/*
 * Wraps a SqlException and sets Detail from its error number, falling back to the raw message.
 */
using System;
using System.Text;

namespace LabInfoSystem.TechPlatform.ExceptionHandle
{
    public class SqlConnectionErrorException :Exception
    {
        
        public string Detail;
        private System.Data.SqlClient.SqlException Exp;
        
        public SqlConnectionErrorException(System.Data.SqlClient.SqlException sqlExp)
        {
            this.Exp = sqlExp;
            switch (Exp.Number)
            {
                // Number -1 gets a fixed connection-failure text from resources.
                case -1:
                    this.Detail =  ResourceManager.GetString("LabInfoSystem.TechPlatForm.SqlConnectException.Detail");
                    break;
                // 50000 is SQL Server's number for messages raised without a message id, so the
                // message text is used as a resource key.
                case 50000:
                    //自定义错误
                    this.Detail = ResourceManager.GetString(sqlExp.Message);

                    // If the lookup yields nothing, the raw message is kept.
                    if (string.IsNullOrEmpty(this.Detail))
                    {
                        this.Detail = sqlExp.Message;
                    }
                    break;
                // Any other number keeps the server's own message.
                default:
                    this.Detail = sqlExp.Message;

                    break;
            }
       
        }
    }
}
