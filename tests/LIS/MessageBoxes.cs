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

        // The tests using it share the collection "LIS dialogs", so two such boxes are never up at once.
        // Runs an action that shows a modal message box, closes the box once it is up and returns
        // its text (null when none came up); answer is the button taken (None: just closed).
        public static string Dismiss(Action action, DialogResult answer = DialogResult.None)
        {
            string shown = null;
            using (Timer closer = new Timer { Interval = 200 })
            {
                closer.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                        if (open.GetType().Name == "MessageBoxForm")
                        {
                            // Mono's message box paints its text, kept in the field msgbox_text.
                            FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                            shown = text != null ? (string)text.GetValue(open) : open.Text;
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
    }
}
