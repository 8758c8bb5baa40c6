using System;
using System.Reflection;
using System.Windows.Forms;

namespace LIS.Tests.LIS
{
    static class MessageBoxes
    {
        // A string of LabInfoSystem's resources, read as the program reads it.
        public static string Str(string key) =>
            (string)typeof(LabInfoSystem.MDIParent).Assembly.GetType("LabInfoSystem.ResourceManager")
                .GetMethod("GetString", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { key });

        // Runs an action that shows a modal message box on this thread, closes the box once it is up and
        // returns its text (null when none came up); answer is the button taken (None: just closed). The
        // timer runs in the box's own loop and takes boxes of this thread only, so tests running at the same
        // time do not take each other's boxes.
        public static string Dismiss(Action action, DialogResult answer = DialogResult.None)
        {
            string shown = null;
            using (Timer closer = new Timer { Interval = 10 })
            {
                closer.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                        if (open.GetType().Name == "MessageBoxForm" && !open.InvokeRequired)
                        {
                            // Mono's message box paints its text, kept in the field msgbox_text.
                            shown = (string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
                            open.DialogResult = answer;
                            open.Close();
                            break;
                        }
                };
                closer.Start();
                action();
            }
            return shown;
        }

        // Runs an action that opens a save-file dialog and answers it with the file.
        public static void SaveAs(string file, Action action)
        {
            using (Timer answer = new Timer { Interval = 200 })
            {
                answer.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                        if (open.GetType().Name == "DialogForm")
                        {
                            object dialog = open.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
                            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = file;
                            ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
                            break;
                        }
                };
                answer.Start();
                action();
            }
        }
    }
}
