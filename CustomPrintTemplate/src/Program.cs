/*
 * Runs the designer's main window, first switching MainForm to English when the Language app
 * setting asks for it.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace CustomPrintTemplate
{
    static class Program
    {
        /// <summary>
        /// 模版设计器入口；界面语言取config文件的appSettings Language（English或Chinese）
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The match is exact and case-sensitive, so a missing key, "english" or any other
            // value leaves the default language.
            if ("English" == ConfigurationManager.AppSettings["Language"])
            {
                MainForm.LanguageType = LanguageType.English;
            }
            Application.Run(new MainForm());
        }
    }
}
