/*
 * Draws a multi-level column header on a DataGridView from a TreeView hierarchy. Assigning
 * ColumnTreeView flattens the first tree's leaves into the leaves list, so leaf i belongs to
 * column i. OnCellPainting then paints each header cell by walking from that column's leaf up to
 * the root, drawing every ancestor's box across all the columns it spans but clipped to the one
 * cell. CellHeight and ColumnDeep together set ColumnHeadersHeight. Nodes whose Level is
 * ColumnDeep or more fall below that height and are clipped away.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LabInfoSystem.UI.Dictionary
{
    /// <summary>
    /// 多层列头的 DataGridView：列头按 ColumnTreeView[0] 的树画出，叶子节点依次对应各列，
    /// 上层节点横跨其下所有叶子列；每层高 CellHeight，共 ColumnDeep 层
    /// </summary>
    public class HeaderUnitView : DataGridView
    {
        /// <summary>
        /// Height in pixels of one header level.
        /// </summary>
        private int cellHeight = 17;
        private int columnDeep = 1;
        private TreeView[] columnTreeView;
        /// <summary>
        /// Leaves in left-to-right column order. The list is rebuilt only when ColumnTreeView is
        /// assigned, so later edits to the tree's nodes show up only after reassigning the array.
        /// </summary>
        private List<TreeNode> leaves = new List<TreeNode>();

        public int CellHeight
        {
            get { return cellHeight; }
            set
            {
                cellHeight = value;
                // Re-runs the ColumnDeep setter so the header height is recomputed. For example,
                // CellHeight 20 with depth 3 gives ColumnHeadersHeight 60.
                ColumnDeep = columnDeep;
            }
        }

        public int ColumnDeep
        {
            get { return columnDeep; }
            set
            {
                // Values below 1 become 1, so 0 or a negative depth still leaves one level of
                // CellHeight pixels.
                columnDeep = value < 1 ? 1 : value;
                ColumnHeadersHeight = cellHeight * columnDeep;
                Invalidate();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeView[] ColumnTreeView
        {
            get { return columnTreeView; }
            set
            {
                columnTreeView = value;
                leaves.Clear();
                // Only the first tree is used. A null or empty array leaves the list empty, and
                // every header cell then falls back to default painting.
                if (value != null && value.Length > 0 && value[0] != null)
                {
                    AddLeaves(value[0].Nodes);
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Depth-first, in child collection order, so the order of the leaves is the order the
        /// columns must have.
        /// </summary>
        private void AddLeaves(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count == 0)
                {
                    leaves.Add(node);
                }
                else
                {
                    AddLeaves(node.Nodes);
                }
            }
        }

        /// <summary>
        /// True when node is the leaf itself or one of its ancestors.
        /// </summary>
        private static bool IsUnder(TreeNode leaf, TreeNode node)
        {
            for (TreeNode n = leaf; n != null; n = n.Parent)
            {
                if (n == node)
                {
                    return true;
                }
            }
            return false;
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            // Data rows, the row-header cell (column -1) and columns without a leaf get the
            // default painting.
            if (e.RowIndex != -1 || e.ColumnIndex < 0 || e.ColumnIndex >= leaves.Count)
            {
                base.OnCellPainting(e);
                return;
            }
            Graphics g = e.Graphics;
            // A spanning node's rectangle reaches past this cell. Clipping to the cell keeps each
            // column drawing only its own slice, and the old clip is restored after drawing.
            Region oldClip = g.Clip;
            g.SetClip(e.CellBounds);
            using (Brush back = new SolidBrush(e.CellStyle.BackColor))
            using (Pen line = new Pen(GridColor))
            {
                g.FillRectangle(back, e.CellBounds);
                // 从叶子往上逐层画：每个节点的矩形横跨它的全部叶子列，只画落在本列内的部分
                for (TreeNode node = leaves[e.ColumnIndex]; node != null; node = node.Parent)
                {
                    // first and last grow outward while the neighbouring leaves sit under the same
                    // node, giving the run of columns it spans. With root A over leaves B and C,
                    // painting column 1 widens first to 0 for A.
                    int first = e.ColumnIndex;
                    int last = e.ColumnIndex;
                    while (first > 0 && IsUnder(leaves[first - 1], node))
                    {
                        first--;
                    }
                    // The Columns.Count bound keeps the width loop in range when the tree has more
                    // leaves than the grid has columns.
                    while (last + 1 < leaves.Count && last + 1 < Columns.Count && IsUnder(leaves[last + 1], node))
                    {
                        last++;
                    }
                    // Moves left by the widths of the spanned columns before this one. With column
                    // 0 at 80 px and this cell at X=180, x becomes 100.
                    int x = e.CellBounds.X;
                    for (int i = first; i < e.ColumnIndex; i++)
                    {
                        x -= Columns[i].Width;
                    }
                    int width = 0;
                    for (int i = first; i <= last; i++)
                    {
                        width += Columns[i].Width;
                    }
                    // Root nodes (Level 0) sit at the top, and each level down moves one
                    // CellHeight lower.
                    int y = e.CellBounds.Y + node.Level * cellHeight;
                    // A leaf stretches to the header bottom, so a shallow leaf fills all the
                    // levels below it. With CellHeight 17, depth 3 and a leaf at Level 1, y is 17
                    // and the height is 34.
                    int height = node.Nodes.Count == 0 ? e.CellBounds.Bottom - y : cellHeight;
                    // DrawRectangle covers width+1 by height+1 pixels, so subtracting 1 keeps the
                    // outline inside the span.
                    Rectangle rect = new Rectangle(x, y, width - 1, height - 1);
                    g.DrawRectangle(line, rect);
                    // The text is centred in the whole span rectangle, so the clipped pieces drawn
                    // by each column line up into one label.
                    TextRenderer.DrawText(g, node.Text, e.CellStyle.Font, rect, e.CellStyle.ForeColor,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }
            g.Clip = oldClip;
            // Marking it handled stops the grid from painting its default header over this
            // drawing.
            e.Handled = true;
        }
    }
}
