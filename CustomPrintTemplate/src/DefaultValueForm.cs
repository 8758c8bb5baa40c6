/*
 * Dialog holding the edit-field and picture setting panels. OK writes both panels' objects into
 * the user default file and keeps every other object there. Restore Default copies the shipped
 * default file over the user file. Both paths then raise the static EventRefreshDefault so
 * subscribers can reload their defaults.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalviTor.Common;
using GalviTor.DrawObjs;
using GalviTor.TemplateManager;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 用户默认值：编辑域和图片的边框与背景，写入UserDefaultValue.xml；
    /// “恢复默认”用DefaultValue.xml的内容
    /// </summary>
    public class DefaultValueForm : Form
    {
        /// <summary>
        /// Static backing delegate, so every subscriber hears refreshes raised from any instance of
        /// this dialog.
        /// </summary>
        private static DelegateEventRefreshDefault refreshDefaultHandlers;
        private EditSetting editSetting;
        private PictureSetting pictureSetting;

        public static event DelegateEventRefreshDefault EventRefreshDefault
        {
            add { refreshDefaultHandlers += value; }
            remove { refreshDefaultHandlers -= value; }
        }

        public DefaultValueForm()
        {
            Text = ResourceManager.GetString("DefaultValue");
            editSetting = new EditSetting();
            editSetting.Location = new Point(10, 10);
            pictureSetting = new PictureSetting();
            pictureSetting.Location = new Point(10, 135);
            Controls.AddRange(new Control[] { editSetting, pictureSetting });
            Button btnOK = DialogLayout.AddButton(this, "OK", 154, 265);
            btnOK.Click += new EventHandler(btnOK_Click);
            Button btnRestore = DialogLayout.AddButton(this, "RestoreDefault", 10, 265);
            btnRestore.Width = 110;
            btnRestore.Click += new EventHandler(btnRestore_Click);
            DialogLayout.SetDialogStyle(this, btnOK, DialogLayout.AddButton(this, "Cancel", 235, 265), 320, 300);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Each panel's GetInfo returns its Info object with the on-screen values written into
            // it.
            SaveDefault(MainForm.DefaultUserSetValuePath, (DrawTextRect)editSetting.GetInfo(), (DrawPicRect)pictureSetting.GetInfo());
            OnRefreshDefault();
            DialogResult = DialogResult.OK;
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            try
            {
                // Overwrites the user file; on failure the error is logged and the dialog stays
                // open without raising the event.
                File.Copy(MainForm.DefaultValuePath, MainForm.DefaultUserSetValuePath, true);
            }
            catch (Exception err)
            {
                ExceptionLog.WriteToLogFile(err);
                return;
            }
            OnRefreshDefault();
            DialogResult = DialogResult.OK;
        }

        private static void OnRefreshDefault()
        {
            if (refreshDefaultHandlers != null)
            {
                refreshDefaultHandlers();
            }
        }

        /// <summary>
        /// 把编辑域和图片的默认值写入默认值文件，其它对象保留
        /// </summary>
        public static void SaveDefault(string file, DrawTextRect edit, DrawPicRect picture)
        {
            // The file is created first so the reader has something to read.
            if (!File.Exists(file))
            {
                MainForm.CreateDefalutFile(file);
            }
            TemplateReader reader = new TemplateReader();
            ArrayList objects = reader.Read(file);
            // The template header is read after the objects and written back unchanged.
            TplHeadInfo info = reader.ReadTemplateInfo();
            ArrayList result = new ArrayList();
            foreach (object obj in objects)
            {
                DrawTextRect text = obj as DrawTextRect;
                // Existing pictures and Edit-type text rects are dropped and every other object is
                // kept in order; the two new defaults are then appended at the end.
                if (obj is DrawPicRect || (text != null && text.Type == TextType.Edit))
                {
                    continue;
                }
                result.Add(obj);
            }
            result.Add(edit);
            result.Add(picture);
            new TemplateWriter().Write(result, file, info);
        }
    }
}
