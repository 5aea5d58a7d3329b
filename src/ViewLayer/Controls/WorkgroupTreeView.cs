/*
 * Renders a two-level tree of workgroups and their sets with custom colours and icons. The
 * constructor turns three SVG resources into five bitmaps once, one for each icon and colour
 * state. OnDrawNode then stamps those bitmaps and the text at fixed offsets in each row. Drawing
 * style depends only on whether a node is selected and on whether it has a parent and that parent
 * is selected; the two node classes are never told apart when drawing.
 */
using System.Windows.Forms;
using System.Drawing;
using CoreClient.ViewLayer.Controls;
using Svg;
using System.Text;
using CoreClient.Properties;

namespace CoreClient.ViewLayer.Controls
{
    internal class WorkgroupTreeView : TreeView
    {
        /// <summary>
        /// Pixel offsets from each row's top-left corner for the check mark, the workgroup icon and
        /// the set icon.
        /// </summary>
        private const int SelectedWorkgroupIconXOffset = 25;
        private const int SelectedWorkgroupIconYOffset = 8;
        private const int UnselectedWorkgroupIconXOffset = 55;
        private const int UnselectedWorkgroupIconYOffset = 8;
        private const int SelectedSetIconXOffset = 75;
        private const int SelectedSetIconYOffset = 6;

        /// <summary>
        /// Bitmaps made once in the constructor and reused on every paint, so no SVG is rendered
        /// while drawing.
        /// </summary>
        private Image wgIconSelectedCheck;
        private Image wgIconSelected;
        private Image wgIconUnselected;
        private Image setIconSelected;
        private Image setIconUnselected;

        public WorkgroupTreeView() : base()
        {
            Font = ThinClientFonts.RobotoRegular8;

            //Need to have OwnerDrawAll to have full
            //access to the drawing process
            DrawMode = TreeViewDrawMode.OwnerDrawAll;
            // Rows are 30 pixels tall; OnDrawNode's highlight band uses the same height, and the
            // text and icon Y offsets fall inside it.
            ItemHeight = 30;
            AutoSize = false;
            // Keeps the selected row highlighted after the control loses focus.
            this.HideSelection = false;

            // The workgroup and check SVGs are scaled to 18 by 18 pixels and the set SVG to 23 by
            // 15 before drawing.
            var workgroupTreeViewIcon = SvgDocument.FromSvg<SvgDocument>(Encoding.UTF8.GetString(Resources.workgroups_1));
            workgroupTreeViewIcon.Width = new SvgUnit(SvgUnitType.Pixel, 18);
            workgroupTreeViewIcon.Height = new SvgUnit(SvgUnitType.Pixel, 18);

            var workgroupTreeViewIconSelectedCheck = SvgDocument.FromSvg<SvgDocument>(Encoding.UTF8.GetString(Resources.Check1));
            workgroupTreeViewIconSelectedCheck.Width = new SvgUnit(SvgUnitType.Pixel, 18);
            workgroupTreeViewIconSelectedCheck.Height = new SvgUnit(SvgUnitType.Pixel, 18);

            var setTreeViewIcon = SvgDocument.FromSvg<SvgDocument>(Encoding.UTF8.GetString(Resources.Sets1));
            setTreeViewIcon.Width = new SvgUnit(SvgUnitType.Pixel, 23);
            setTreeViewIcon.Height = new SvgUnit(SvgUnitType.Pixel, 15);

            // Each Draw call uses the Fill set just before it, so one document is recoloured and
            // drawn twice to get separate selected and unselected bitmaps; swapping the order
            // within a pair would swap the colours.
            workgroupTreeViewIconSelectedCheck.Fill = new SvgColourServer(ThinClientColors.SelectedWorkgroupForeColor);
            wgIconSelectedCheck = workgroupTreeViewIconSelectedCheck.Draw();

            workgroupTreeViewIcon.Fill = new SvgColourServer(ThinClientColors.SelectedWorkgroupForeColor);
            wgIconSelected = workgroupTreeViewIcon.Draw();

            workgroupTreeViewIcon.Fill = new SvgColourServer(ThinClientColors.UnselectedWorkgroupForeColor);
            wgIconUnselected = workgroupTreeViewIcon.Draw();

            setTreeViewIcon.Fill = new SvgColourServer(ThinClientColors.SelectedWorkgroupForeColor);
            setIconSelected = setTreeViewIcon.Draw();

            setTreeViewIcon.Fill = new SvgColourServer(ThinClientColors.UnselectedWorkgroupForeColor);
            setIconUnselected = setTreeViewIcon.Draw();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        //Illustrate every node
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            //to not chop off the bottom of the letter p:
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // Workgroup text starts 75 pixels in and 10 down; set text is indented to 82 and
            // raised to 6.
            Point textPoint = new Point(e.Node.Bounds.X + 75, e.Node.Bounds.Y + 10);

            Point textPointSetText = new Point(e.Node.Bounds.X + 82, e.Node.Bounds.Y + 6);

            Point imagePoint = new Point(e.Bounds.X + SelectedWorkgroupIconXOffset,
                                e.Bounds.Y + SelectedWorkgroupIconYOffset);

            Point imageUnselectedPoint = new Point(e.Bounds.X + UnselectedWorkgroupIconXOffset,
                               e.Bounds.Y + UnselectedWorkgroupIconYOffset);

            Point imagePointSetSelected = new Point(e.Bounds.X + SelectedSetIconXOffset,
                           e.Bounds.Y + SelectedSetIconYOffset);

            // The highlight band starts 5 pixels in and is as wide as the whole control, so it
            // reaches the right edge whatever the node's own width.
            Rectangle fillRec = new Rectangle(e.Bounds.X + 5, e.Bounds.Y, this.Width, ItemHeight);

            if (e.Node == null) return;

            // A selected node gets the band, a check mark at X+25 and the selected workgroup icon
            // at X+55.
            if (e.Node.IsSelected)
            {
                using (SolidBrush backBrush = new SolidBrush(ThinClientColors.SelectedWorkgroupBackColor))
                    e.Graphics.FillRectangle(backBrush, fillRec);
                TextRenderer.DrawText(e.Graphics, e.Node.Text, ThinClientFonts.RobotoRegular8, textPoint,
                   ThinClientColors.SelectedWorkgroupForeColor);
                e.Graphics.DrawImage(wgIconSelectedCheck, imagePoint);
                e.Graphics.DrawImage(wgIconSelected, imageUnselectedPoint);
            }
            else if (e.Node.Parent != null && e.Node.Parent.IsSelected) // children nodes
            {
                //set text node text color and size
                using (SolidBrush backBrush = new SolidBrush(ThinClientColors.SelectedWorkgroupBackColor))
                    e.Graphics.FillRectangle(backBrush, fillRec);
                // Children of the selected node share its band, so an expanded workgroup with two
                // sets shows three highlighted rows in a row.
                TextRenderer.DrawText(e.Graphics, e.Node.Text, ThinClientFonts.RobotoRegular8, textPointSetText,
                    ThinClientColors.SelectedWorkgroupForeColor);

                //Selected set icon
                e.Graphics.DrawImage(setIconSelected, imagePointSetSelected);

            }
            //Unselected set nodes
            else if (e.Node.Parent != null && !e.Node.Parent.IsSelected)
            {

                // Sets under an unselected parent get no background, only unselected-colour text
                // and set icon at the same positions.
                TextRenderer.DrawText(e.Graphics, e.Node.Text, ThinClientFonts.RobotoRegular8, textPointSetText,
                    ThinClientColors.UnselectedWorkgroupForeColor);

                //Unselected set icon
                e.Graphics.DrawImage(setIconUnselected, imagePointSetSelected);


            }
            else // unselected node
            {
                // Remaining case is an unselected node with no parent: no background and no check
                // mark, and the unselected icon sits at X+55.
                TextRenderer.DrawText(e.Graphics, e.Node.Text, ThinClientFonts.RobotoRegular8, textPoint,
                        ThinClientColors.UnselectedWorkgroupForeColor);
                e.Graphics.DrawImage(wgIconUnselected, imageUnselectedPoint);
            }
        }

    }

    /// <summary>
    /// Creates nodes to be displayed in the TreeView
    /// </summary>
    internal class WorkgroupTreeNode : TreeNode
    {
        /// <summary>
        /// Sets only the font and label; OnDrawNode picks the style from selection and parent, not
        /// from this type.
        /// </summary>
        public WorkgroupTreeNode(string name) : base()
        {
            NodeFont = ThinClientFonts.RobotoRegular8;

            //set the text to the node name
            Text = name;
        }
    }

    /// <summary>
    /// Creates sub workgroups aka 'sets'
    /// </summary>
    internal class SetTreeNode : TreeNode
    {
        /// <summary>
        /// Built the same way as WorkgroupTreeNode; it is drawn as a set because it has a parent,
        /// not because of its type.
        /// </summary>
        public SetTreeNode(string name) : base()
        {
            NodeFont = ThinClientFonts.RobotoRegular8;

            //set the text to the node name
            Text = name;
        }
    }
}
