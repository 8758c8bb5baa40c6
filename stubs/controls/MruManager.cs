// Stand-in for the MruManager component (most-recently-used file list) used by the template
// designer's MainForm: only the members it calls. The list is kept under HKCU\<regPath>\MRU and
// shown as the items of the MRU submenu; clicking one raises MruOpenEvent with its file name.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Quavito.PropertyPaperDock
{
    public class MruFileOpenEventArgs : EventArgs
    {
        private string fileName;

        public MruFileOpenEventArgs(string fileName)
        {
            this.fileName = fileName;
        }

        public string FileName
        {
            get { return fileName; }
        }
    }

    public delegate void MruFileOpenEventHandler(object sender, MruFileOpenEventArgs e);

    public class MruManager
    {
        private const int MaxCount = 10;
        private Form owner;
        private ToolStripMenuItem mruItem;
        private string regPath;
        private List<string> files = new List<string>();

        public event MruFileOpenEventHandler MruOpenEvent;

        /// <summary>
        /// The fileMenu argument is ignored in this stub, so nothing greys out the MRU submenu when
        /// the list is empty, unlike the library's manager, which handles that menu's opening to
        /// enable the MRU item only when it holds files.
        /// </summary>
        public void Initialize(Form owner, ToolStripMenuItem mruItem, ToolStripMenuItem fileMenu, string regPath)
        {
            this.owner = owner;
            this.mruItem = mruItem;
            this.regPath = regPath + "\\MRU";
            RegistryKey key = Registry.CurrentUser.OpenSubKey(this.regPath);
            if (key != null)
            {
                for (int i = 0; i < MaxCount; i++)
                {
                    string file = key.GetValue("File" + i) as string;
                    if (!string.IsNullOrEmpty(file))
                    {
                        files.Add(file);
                    }
                }
                key.Close();
            }
            RefreshMenu();
        }

        public void Add(string file)
        {
            Remove(file);
            files.Insert(0, file);
            if (files.Count > MaxCount)
            {
                files.RemoveAt(MaxCount);
            }
            Save();
        }

        public void Remove(string file)
        {
            int index = files.FindIndex(delegate(string f) { return string.Equals(f, file, StringComparison.OrdinalIgnoreCase); });
            if (index >= 0)
            {
                files.RemoveAt(index);
            }
            Save();
        }

        private void Save()
        {
            try
            {
                Registry.CurrentUser.DeleteSubKey(regPath, false);
                RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath);
                for (int i = 0; i < files.Count; i++)
                {
                    key.SetValue("File" + i, files[i]);
                }
                key.Close();
            }
            catch (Exception)
            {
                // The list stays in memory when the registry cannot be written.
            }
            RefreshMenu();
        }

        private void RefreshMenu()
        {
            mruItem.DropDownItems.Clear();
            for (int i = 0; i < files.Count; i++)
            {
                ToolStripMenuItem item = new ToolStripMenuItem((i + 1) + " " + files[i]);
                item.Tag = files[i];
                item.Click += new EventHandler(OnMruClick);
                mruItem.DropDownItems.Add(item);
            }
        }

        private void OnMruClick(object sender, EventArgs e)
        {
            if (MruOpenEvent != null)
            {
                MruOpenEvent(owner, new MruFileOpenEventArgs((string)((ToolStripMenuItem)sender).Tag));
            }
        }
    }
}
