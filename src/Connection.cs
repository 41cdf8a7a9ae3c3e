/*
 * Draws a wire from an output pin of one block to an input pin of another as five Line segments,
 * with bend coordinates held in mid0, mid1 and mid2. On each paint it re-reads both pin positions
 * from the attached blocks. It picks a forward route with one vertical bend when the source pin
 * lies left of the target, and otherwise a route that doubles back with three bends. MoveLine
 * turns a drag on one segment into a new bend coordinate, and Move shifts all bends together. The
 * constructor must call AddLine, because ActiveLine and MoveLine index lineList entries 0 to 4.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;


namespace valdeLix
{
    [Serializable]
    public class Connection : DrawObject
    {
        /// <summary>
        /// These are the cached pin positions. ActiveLine and MoveLine refresh them from the
        /// blocks, and they are returned as they are only when GetStartPoint or GetEndPoint cannot
        /// resolve a pin.
        /// </summary>
        private Point startPoint;
        private Point endPoint;
        private FBObject attachFromFB;
        private FBObject attachToFB;
        private int attachToNode;
        private int attachFromNode;

        /// <summary>
        /// After construction this holds five Line objects in route order, from the source pin to
        /// the target pin.
        /// </summary>
        private ArrayList lineList;
        /// <summary>
        /// mid0 is the X of the first vertical run, mid1 is the Y of the crossing run, and mid2 is
        /// the X of the second vertical run. The forward route uses only mid0.
        /// </summary>
        private int mid0;
        private int mid1;
        private int mid2;
        /// <summary>
        /// recomputeForward and recomputeBackward say that the bends are to be recomputed on the
        /// next paint in that layout. When the layout flips between forward and backward, the
        /// bends are recomputed once and user drags are kept until the next flip.
        /// </summary>
        private bool recomputeForward;
        private bool recomputeBackward;

       
        public int Mid0
        {
            get { return mid0; }
            set { mid0 = value; }
        }

        public int Mid1
        {
            get { return mid1; }
            set { mid1 = value; }
        }

        public int Mid2
        {
            get { return mid2; }
            set { mid2 = value; }
        }

        public FBObject AttachFromFB
        {
            get { return attachFromFB; }
            set { attachFromFB = value; }
        }

        public FBObject AttachToFB
        {
            get { return attachToFB; }
            set { attachToFB = value; }
        }

        public int AttachFromNode
        {
            get { return attachFromNode; }
            set { attachFromNode = value; }
        }

        public int AttachToNode
        {
            get { return attachToNode; }
            set { attachToNode = value; }
        }


        public Connection(FBObject attach_FromFB, int attach_FromNode, FBObject attach_ToFB, int attach_ToNode, DrawArea drawArea)
        {
            this.lineList = new ArrayList();
            this.ObjectType = GlobalParam.ObjectType.Connection;
            this.attachFromFB = attach_FromFB;
            this.attachFromNode = attach_FromNode;
            this.attachToFB = attach_ToFB;
            this.attachToNode = attach_ToNode;

            this.startPoint = GetStartPoint(attachFromFB, attachFromNode);
            this.endPoint = GetEndPoint(attachToFB, attachToNode);

            // This compares references, so a wire from a block back to the same block takes the
            // looped branch below.
            if (attachFromFB != attachToFB)
            {
                // Forward wire: a single vertical bend. The initial mid0 is the source block's
                // horizontal centre, and the first ActiveLine replaces it with the midpoint
                // between the pins because recomputeForward is set.
                if (startPoint.X < endPoint.X)
                {
                    // Example: a source block spanning x 100 to 180 gives an initial mid0 of 140.
                    mid0 = (attachFromFB.FBRect.Right + attachFromFB.FBRect.Left) / 2;
                    this.recomputeForward = true;
                    this.recomputeBackward = false;
                }
                // Backward or level wire: it leaves 15 pixels right of the source and enters 15
                // pixels left of the target, crossing halfway between the source bottom and target
                // top.
                else
                {
                    mid0 = attachFromFB.FBRect.Right + 15;
                    mid1 = (attachFromFB.FBRect.Bottom + attachToFB.FBRect.Top) / 2;
                    mid2 = attachToFB.FBRect.Left - 15;
                    this.recomputeForward = false;
                    this.recomputeBackward = true;

                }
            }
            else
            {
                // For a wire back to its own block, neither flag is set, so a backward-layout
                // paint keeps these bends and does not recompute them.
                mid0 = attachFromFB.FBRect.Right + 15;
                mid1 = attachFromFB.FBRect.Top - 15;
                mid2 = attachFromFB.FBRect.Left - 15;

            }

            // AddLine reads the mid values and the pin points set above, so it must run after
            // them.
            AddLine();
        }

        public override void Draw(Graphics g, DrawArea drawArea)
        {

            ActiveLine(g);

        }
        private void ActiveLine(Graphics g)
        {

            // Pin positions are refreshed on every paint so that the wire follows blocks that have
            // moved.
            this.startPoint = GetStartPoint(attachFromFB, attachFromNode);
            this.endPoint = GetEndPoint(attachToFB, attachToNode);

            // Segment 0 always starts at the source pin, and segment 4 always ends at the target
            // pin, whatever the layout.
            Line l0 = (Line)lineList[0];
            l0.StartPoint = startPoint;

            Line l1 = (Line)lineList[1];
            Line l2 = (Line)lineList[2];
            Line l3 = (Line)lineList[3];

            Line l4 = (Line)lineList[4];
            l4.EndPoint = endPoint;

            // The layout is re-chosen on every paint from the pins' X positions. Equal X counts as
            // backward.
            if (this.startPoint.X < this.endPoint.X)
            {
                if (this.recomputeForward)
                {
                    // Example: source pin x = 100 and target pin x = 300 give mid0 = 200, so the
                    // vertical run sits halfway between them.
                    mid0 = (startPoint.X + endPoint.X) / 2;
                    recomputeForward = false;
                }
                // Arming the other flag here means that a later switch to the backward layout
                // recomputes its bends once.
                recomputeBackward = true;
                l0.MovedAble = false;
                l0.EndPoint = new Point(mid0, startPoint.Y);

                // Segments 1 and 3 have zero length in this layout, so the list keeps five entries
                // and indices still match the backward route.
                l1.MovedAble = false;
                l1.StartPoint = new Point(mid0, startPoint.Y);
                l1.EndPoint = new Point(mid0, startPoint.Y);


                // Only the vertical run can be dragged in the forward layout.
                l2.MovedAble = true;
                l2.StartPoint = new Point(mid0, startPoint.Y);
                l2.EndPoint = new Point(mid0, endPoint.Y);

                l3.MovedAble = false;
                l3.StartPoint = new Point(mid0, endPoint.Y);
                l3.EndPoint = new Point(mid0, endPoint.Y);

                l4.MovedAble = false;
                l4.StartPoint = new Point(mid0, endPoint.Y);

            }
            else
            {
                if (this.recomputeBackward)
                {
                    // Example: start (400, 50) and end (100, 150) give mid0 = 415, mid1 = 100 and
                    // mid2 = 85.
                    mid0 = startPoint.X + 15;
                    mid1 = (startPoint.Y + endPoint.Y) / 2;
                    mid2 = endPoint.X - 15;
                    this.recomputeBackward = false;
                }
                recomputeForward = true;

                l0.MovedAble = false;
                l0.EndPoint = new Point(mid0, startPoint.Y);

                // The three middle runs are draggable, one for each of mid0, mid1 and mid2.
                l1.MovedAble = true;
                l1.StartPoint = new Point(mid0, startPoint.Y);
                l1.EndPoint = new Point(mid0, mid1);

                l2.MovedAble = true;
                l2.StartPoint = new Point(mid0, mid1);
                l2.EndPoint = new Point(mid2, mid1);

                l3.MovedAble = true;
                l3.StartPoint = new Point(mid2, mid1);
                l3.EndPoint = new Point(mid2, endPoint.Y);

                l4.MovedAble = false;
                l4.StartPoint = new Point(mid2, endPoint.Y);
            }

            // Every segment in the list is drawn, including any with zero length.
            for (int i = 0; i < lineList.Count; i++)
            {
                Line l = (Line)lineList[i];
                l.Draw(g);
            }
        }

        /// <summary>
        /// Creates the five segments from the current pin points and mids. Later paints only move
        /// their ends and never add or remove entries.
        /// </summary>
        public void AddLine()
        {
            Point s = new Point(0, 0);
            Point e = new Point(0, 0);
            if (this.startPoint.X < this.endPoint.X)
            {
                s = new Point(startPoint.X, startPoint.Y);
                e = new Point(mid0, startPoint.Y);
                Line l1 = new Line(s, e);
                l1.MovedAble = false;
                lineList.Add(l1);

                s = new Point(mid0, startPoint.Y);
                e = new Point(mid0, startPoint.Y);
                Line l2 = new Line(s, e);
                l2.MovedAble = false;
                lineList.Add(l2);

                s = new Point(mid0, startPoint.Y);
                e = new Point(mid0, endPoint.Y);
                Line l3 = new Line(s, e);
                l3.MovedAble = true;
                lineList.Add(l3);

                s = new Point(mid0, endPoint.Y);
                e = new Point(mid0, endPoint.Y);
                Line l4 = new Line(s, e);
                l4.MovedAble = false;
                lineList.Add(l4);

                s = new Point(mid0, endPoint.Y);
                e = new Point(endPoint.X, endPoint.Y);
                Line l5 = new Line(s, e);
                l5.MovedAble = false;
                lineList.Add(l5);
            }
            else
            {
                s = new Point(startPoint.X, startPoint.Y);
                e = new Point(mid0, startPoint.Y);
                Line l1 = new Line(s, e);
                l1.MovedAble = false;
                lineList.Add(l1);

                s = new Point(mid0, startPoint.Y);
                e = new Point(s.X, mid1);
                Line l2 = new Line(s, e);
                l2.MovedAble = true;
                lineList.Add(l2);

                s = new Point(mid0, mid1);
                e = new Point(mid2, mid1);
                Line l3 = new Line(s, e);
                l3.MovedAble = true;
                lineList.Add(l3);

                s = new Point(mid2, mid1);
                e = new Point(mid2, endPoint.Y);
                Line l4 = new Line(s, e);
                l4.MovedAble = true;
                lineList.Add(l4);

                s = new Point(mid2, endPoint.Y);
                e = new Point(endPoint.X, endPoint.Y);
                Line l5 = new Line(s, e);
                l5.MovedAble = false;
                lineList.Add(l5);
            }
        }


        public override int HandleCount
        {
            // Handle 1 is the start point, and any other number is treated as the end point.
            get { return 2; }
        }

        public override Point GetHandle(int handleNumber)
        {
            if (handleNumber == 1)
            {
                return this.startPoint;
            }
            else
            {
                return this.endPoint;
            }
        }

        public override int HitTest(Point point)
        {
            // Handles are tested before the segments, so a click on a selected end returns 1 or 2
            // rather than 0. A click on no handle and no segment returns -1.
            if (Selected)
            {
                for (int i = 1; i <= HandleCount; i++)
                    if (GetHandleRectangle(i).Contains(point)) return i;
            }
            if (PointInObject(point)) return 0;
            return -1;
        }

        public override bool PointInObject(Point point)
        {
            bool isIn = false;
            // A wire whose list is null reports no hit.
            if (lineList == null) return false;
            else
            {
                for (int i = 0; i < lineList.Count; i++)
                {
                    Line l = (Line)lineList[i];
                    isIn = isIn || l.PointNearLine(point);
                }
                return isIn;
            }
        }


        public override bool IntersectsWith(Rectangle rectangle)
        {
            // Both ends must lie inside the rectangle. The bends are not checked, so a route can
            // extend outside it and still count.
            return rectangle.Contains(startPoint)
                && rectangle.Contains(endPoint);
        }


        public override void MoveHandleTo(Point point, int handleNumber)
        {
            if (handleNumber == 1)
            {
                // The next paint overwrites this point with the attached pin position whenever
                // GetStartPoint resolves a pin.
                startPoint = point;
            }
            else
            {
                endPoint = point;
            }
        }

        public Cursor GetMoveCursor(Point point)
        {
            if (GetSelectedLine(point) != null)
            {

                // The cursor comes from the first segment near the point, and Cursors.Default is
                // used when none is near.
                return GetSelectedLine(point).GetCursor(point);
            }
            return Cursors.Default;
        }

        public int GetMoveLineIndex(Point point)
        {
            // This returns the index of the first nearby segment in list order, or -1. The index
            // order matches the cases in MoveLine.
            for (int i = 0; i < lineList.Count; i++)
            {
                Line line = (Line)lineList[i];
                if (line.PointNearLine(point))
                {
                  
                    return i;
                }
            }

            return -1;
        }

 
        public Line GetSelectedLine(Point point)
        {
            for (int i = 0; i < lineList.Count; i++)
            {
                Line line = (Line)lineList[i];
                if (line.PointNearLine(point))
                {
                    return line;
                }
            }

            return null;
        }

 
        public override void Move(int deltaX, int deltaY)
        {
            // Only the bends shift. The X bends move by deltaX and the crossing height by deltaY,
            // while the ends stay on their pins.
            this.mid0 += deltaX;
            this.mid1 += deltaY;
            this.mid2 += deltaX;

        }

        public void MoveLine(Point point, int lineIndex)
        {

            // The pins are re-read so that the layout test here agrees with the one ActiveLine
            // makes, and the index maps to the segment actually drawn.
            startPoint = GetStartPoint(attachFromFB, attachFromNode);
            endPoint = GetEndPoint(attachToFB, attachToNode);
            if (startPoint.X < endPoint.X)
            {
                switch (lineIndex)
                {
                    case 0:
                    case 1:
                    case 2:
                        // Example: dragging segment 2 to x = 250 sets Mid0 to 250, and the next
                        // paint redraws the vertical run there. The recompute flags are untouched,
                        // so the drag persists until the layout flips.
                        Mid0 = point.X;
                        break;
                    case 3:
                    // The zero-length connector and the final run into the pin do not move.
                    case 4:
                        break;
                }
            }
            else
            {
                switch (lineIndex)
                {
                    case 0:
                    case 1:
                        Mid0 = point.X;
                        break;
                    case 2:
                        // Dragging the crossing run changes only its height.
                        Mid1 = point.Y;
                        break;
                    case 3:
                        Mid2 = point.X;
                        break;
                    case 4:
                        break;
                }
            }
           
            
        }


        /// <summary>
        /// This returns LinkOutPoint when the block is non-null, has at least one output, and the
        /// node index is non-negative. The loop returns on its first pass, so it acts only as an
        /// emptiness check. Otherwise it returns the cached startPoint.
        /// </summary>
        public Point GetStartPoint(FBObject fromFB, int fromNode)
        {
            if (fromFB != null)
            {
                for (int i = 0; i < fromFB.OutNodeList.Count; i++)
                {
                    if (fromNode >= 0)
                    {
                        return fromFB.LinkOutPoint(fromNode);
                    }
                }
            }
            return startPoint;
        }

       
        /// <summary>
        /// This applies the same rule to inputs: LinkInPoint when the block has any input and the
        /// index is not negative, and the cached endPoint otherwise.
        /// </summary>
        public Point GetEndPoint(FBObject toFB, int toNode)
        {

            if (toFB != null)
            {
                for (int i = 0; i < toFB.InNodeList.Count; i++)
                {
                    if (toNode >= 0)
                    {
                        return toFB.LinkInPoint(toNode);
                    }
                }
            }

            return endPoint;
        }

    }
}
