/*
 * Loads the ConfigType setting from the program's appSettings when Initialize runs, then hooks the
 * given form's FormClosed to write the current value back to the exe config. The key is created if
 * it is missing. Parse and save failures are logged instead of thrown.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using GalviTor.Common;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 配置类型（用哪一套ID文件）保存在程序的config文件的appSettings ConfigType中，
    /// 启动时读出，主窗口关闭时写回
    /// </summary>
    public class ConfigManager
    {
        private ConfigType configType = ConfigType.GalviTor;

        public ConfigType ConfigType
        {
            get { return configType; }
            set { configType = value; }
        }

        public void Initialize(Form form)
        {
            try
            {
                string value = ConfigurationManager.AppSettings["ConfigType"];
                // A missing or empty value keeps the GalviTor default; a name that is not a
                // ConfigType member throws ArgumentException, which is logged while the default
                // stays.
                if (!string.IsNullOrEmpty(value))
                {
                    configType = (ConfigType)Enum.Parse(typeof(ConfigType), value);
                }
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            form.FormClosed += new FormClosedEventHandler(form_FormClosed);
        }

        private void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The exe config is opened fresh at close, and any exception is logged so closing
                // goes on.
                Configuration cfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                if (cfg.AppSettings.Settings["ConfigType"] == null)
                {
                    cfg.AppSettings.Settings.Add("ConfigType", configType.ToString());
                }
                else
                {
                    cfg.AppSettings.Settings["ConfigType"].Value = configType.ToString();
                }
                cfg.Save();
            }
            catch (Exception err)
            {
                ExceptionLog.WriteToLogFile(err);
            }
        }
    }
}
