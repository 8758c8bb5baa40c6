/*
 * Holds a pasted set of drawing objects so the paste can be undone and redone on a GraphicsList.
 * The constructor deep-clones each copied object once, and both Redo and Undo reuse those same
 * clones. Redo appends them to the list, and Undo removes list entries whose UniqueID matches any
 * of them.
 */
using System.Collections.Generic;
using GalviTor.DrawObjs;

namespace CustomPrintTemplate
{
    class CommandPaste : Command
    {
        private List<DrawObject> pasteList;
        
        // 构造函数
        public CommandPaste(List<DrawObject> copyList)
        {
            pasteList = new List<DrawObject>();
            DrawObject copyObj;
            foreach (DrawObject obj in copyList)
			{
                copyObj = obj.Clone(true);
                pasteList.Add(copyObj);
                // A cloned table's sub-objects are added right after it, so Redo also appends them
                // as separate list entries and Undo removes them too.
                DrawTableProperty tableObj = copyObj as DrawTableProperty;
                if (tableObj != null)
                {
                    foreach (DrawObject subObj in tableObj.subObjs)
                    {
                        pasteList.Add(subObj);
                    }
                }
			}
        }

        // 复原函数
        public override void Undo(GraphicsList list)
        {
            list.UnselectAll();

            int j = list.Count;
            // This walks backward so that RemoveAt(i) does not shift the indexes still to be
            // visited. Objects are matched by UniqueID, not by reference.
            for (int i = j - 1; i >= 0; i--)
            {
                bool isExist = false;
                DrawObject obj = list[i];
                foreach (DrawObject pasteObj in pasteList)
                {
                    if (obj.UniqueID == pasteObj.UniqueID)
                    {
                        isExist = true;
                        break;
                    }
                }
                if (isExist)
                {
                    list.RemoveAt(i);
                }
            }
        }

        // 重做函数
        public override void Redo(GraphicsList list)
        {
            foreach (DrawObject obj in pasteList)
	        {
                list.Add(obj);
	        }
        }
    }
}
