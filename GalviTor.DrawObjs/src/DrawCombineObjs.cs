/*
 * Keeps a named collection of drawing objects together with a paper type. Its Draw, Print,
 * ReadObjes and WriteObjes methods do nothing here, so each subclass supplies its own behaviour.
 * ObjList has no value until a subclass or caller assigns a list.
 */
using System.Collections.Generic;
using System.Drawing;

namespace GalviTor.DrawObjs
{
    public class DrawCombineObjs
    {
        private List<DrawObject> objList;
        public List<DrawObject> ObjList
        {
            get
            {
                return objList;
            }
            set
            {
                objList = value;
            }
        }

        private PaperType paper;
        public PaperType Paper
        {
            get
            {
                return paper;
            }
            set
            {
                paper = value;
            }
        }

        private string typeName;
        public string TypeName    //文档名称
        {
            get
            {
                return typeName;
            }
            set
            {
                typeName = value;
            }
        }

        /// <summary>
        /// Empty hook; DrawTable overrides it to draw each member of ObjList in list order.
        /// </summary>
        public virtual void Draw(Graphics g)
        {
        }
        public virtual void Print(Graphics g)
        {
        }
        public virtual void ReadObjes(string typeName, PaperType paperType)
        {
        }
        public virtual void WriteObjes(string docName)
        {
        }
    }
}
