using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using GalviTor.Common;


namespace GalviTor.DrawObjs
{
    public enum TextType
    {
        /// <summary>
        /// The name is spelled this way; renaming it changes the enum's text form.
        /// </summary>
        Lable = 0,
        Edit = 1,
        Title = 2
    }

    /// <summary>
    /// Table information struct
    /// </summary>
    public struct TableInfo
    {
        public int column;                      //total column numbers
        public int row;                         //total row numbers
        public Point src;                       //the point to draw when begin to print
        /// <summary>
        /// One width is shared by every column and one height by every row.
        /// </summary>
        public int width, height;               //column width, row height
        /// <summary>
        /// drawCells and drawHead are reference-type lists, so copies of this struct share the same
        /// list instances.
        /// </summary>
        public List<DrawObject> drawCells;      //the shape of the cell table
        public List<DrawObject> drawHead;       //the head of the table use to repeat to show in each page
        public List<bool> headBorderLine;       //whether to show the borderline in the head
        public int blankCell;                   //show how many row to blank when begin print this table
        public int blankHead;                   //show how many row to blank when begin print the head of the table repeatedly
        public int repeatCell;
        public int repeatHead;
        /// <summary>
        /// This is state carried across pages, not layout configuration.
        /// </summary>
        public bool printHead;                  //whether in this page this table's head has printed
        public int addRow;                      //show the add line of the table when the content increase
    }
}
