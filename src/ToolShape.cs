using System.Drawing;
using System.Windows.Forms;

namespace valdeLix
{
    public class ToolShape : Tool
    {//add FB
        private System.Windows.Forms.Cursor cursor;
        protected System.Windows.Forms.Cursor Cursor
        {
            get { return cursor; }
            set { cursor = value; }
        }

        private System.Drawing.Point lastPoint = new System.Drawing.Point(0, 0);
        private System.Drawing.Point startPoint = new System.Drawing.Point(0, 0);

        public ToolShape(DrawArea drawArea)
        {
            // The cross cursor marks placement mode from the moment the tool is created and is set
            // again on each press and move.
            drawArea.Cursor = Cursors.Cross;
        }
        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = Cursors.Cross;
            
        }
        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            Point movePoint = drawArea.ScalePoint(new Point(e.X, e.Y))[0];

            drawArea.Cursor = Cursors.Cross;

            lastPoint.X = movePoint.X;
            lastPoint.Y = movePoint.Y;
            if (e.Button == MouseButtons.Left)
            {
                drawArea.Refresh();
            }
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            // After one placement the designer switches back to the pointer tool, so each block
            // needs its own selection of the placement tool. Capture is released here to match.
            drawArea.ActivedFBType = GlobalParam.FBType.POINTER; //set to pointer select mode automatically
            drawArea.Capture = false;
            drawArea.Refresh();
        }

        /// <summary>
        /// The new object becomes the only selection. Mouse capture is set so that the drag that
        /// placed it continues to reach this control.
        /// </summary>
        protected void AddNewObject(DrawArea drawArea, DrawObject o)
        {
            drawArea.ObjList.UnselectAll();
            o.Selected = true;
            drawArea.ObjList.AddObject(o);
            drawArea.Capture = true;
            Cursor = Cursors.Default;
            drawArea.Refresh();
        }

        /// <summary>
        /// Helper function to normalize a rectangle.
        /// if the rectangle has a negative with or height,
        /// the rectangle is normalized to a rectangle
        /// with the same size but positive width and height.
        /// input:
        /// the order of start- and stoppoint does not matter.
        /// </summary>
        /// <param name="startPoint">Start point of rectangle</param>
        /// <param name="lastPoint">Stop point of rectangle</param>
        /// <returns>A normalized rectangle</returns>
        protected Rectangle GetNormalizedRectangle(Point startPoint, Point lastPoint)
        {
            int temp;
            if (lastPoint.X < startPoint.X)
            {
                // Swap the x-coordinates,
                // so that the point with the smallest x 
                // is now in startPoint.X.
                temp = startPoint.X;
                startPoint.X = lastPoint.X;
                lastPoint.X = temp;
            }
            if (lastPoint.Y < startPoint.Y)
            {
                // Swap the y-coordinates,
                // so that the point with the smallest y 
                // is now in startPoint.Y.
                temp = startPoint.Y;
                startPoint.Y = lastPoint.Y;
                lastPoint.Y = temp;
            }

            // Return the rectangle
            return new Rectangle(startPoint.X, startPoint.Y,
                lastPoint.X - startPoint.X,
                lastPoint.Y - startPoint.Y);
        }

    }

}
