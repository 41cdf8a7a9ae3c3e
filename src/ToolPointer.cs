/*
 * Implements the pointer tool, which turns press, drag and release on a DrawArea into one of five
 * actions: resizing a selected object by a handle, dragging a line of a selected connection,
 * wiring one function-block node to another, moving the selected objects, or rubber-band
 * selection. OnMouseDown picks the action in that priority order and stores it in selectMode.
 * OnMouseMove then carries out that action using lastPoint, and OnMouseUp finishes it and resets
 * the mode to None. Every mouse point is first passed through drawArea.ScalePoint, so all stored
 * coordinates are drawing coordinates. While a wire is being drawn, its two ends are held in
 * fromFB/fromNode and toFB/toNode, from GetStartNode until GetEndNode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace valdeLix
{
    public class ToolPointer : Tool
    {//selection tool

        //get them from resized object when current action is resizing an object.
        private enum SelectionMode
        {
            None,//no Selected
            NetSelection,//selecting Selected
            Move,//Moveing Selected
            Size,//resize Selected
            Link, //linking two node
            MoveLine      //can Move lines
        }
        private DrawObject resizedObject;	// Resized object
        private int resizedObjectHandle;	// Resize handle

        private System.Drawing.Point lastPoint = new System.Drawing.Point(0, 0);//记录mouse坐标
        private System.Drawing.Point startPoint = new System.Drawing.Point(0, 0);

        /// <summary>
        /// Set once per press in OnMouseDown and only read by OnMouseMove and OnMouseUp, so a drag
        /// keeps doing whatever the press decided even if the pointer passes over other objects.
        /// </summary>
        private SelectionMode selectMode = SelectionMode.None;

        /// <summary>
        /// fromFB/fromNode describe the output end of a wire and toFB/toNode the input end; -1
        /// marks an unset node index. Either end can be filled first, depending on which kind of
        /// node the drag started on.
        /// </summary>
        private FBObject fromFB = null;
        private FBObject toFB = null;//to attach wire to the node of this FB
        private int fromNode = -1;//记录fromFB的node
        private int toNode = -1;
        /// <summary>
        /// The connection and line index captured on press for a MoveLine drag, then used on every
        /// move event of that drag.
        /// </summary>
        private Connection moveConnection = null;
        private int moveLineIndex = -1;
        public ToolPointer()
        {
        }
        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            //reset
            // ScalePoint returns an array and only its first element is used, so every hit test
            // below works in the scaled drawing coordinates rather than raw mouse pixels.
            Point clickedPoint = drawArea.ScalePoint(new Point(e.X, e.Y))[0];

            selectMode = SelectionMode.None; //default no Selected

            // Handles are tested only on objects that are already selected, from the end of the
            // selection backwards. The first hit wins and stops the loop.
            int count = drawArea.ObjList.SelectionCount;
            //if mouse point anyone handle of Selected, change current state to Resizeing
            for (int i = (count - 1); i >= 0; i--)
            {
                DrawObject dobj = drawArea.ObjList.GetSelectedObject(i);
                int handle = dobj.HitTest(clickedPoint);

                // A HitTest result above 0 is a handle number; 0 is treated as a hit on the object
                // body further below.
                if (handle > 0)
                {
                    selectMode = SelectionMode.Size;
                    resizedObject = dobj;
                    resizedObjectHandle = handle;
                    // Clearing the selection and reselecting just this object means that a resize
                    // affects only the grabbed object, not the whole group.
                    drawArea.ObjList.UnselectAll();
                    dobj.Selected = true;//change to Selected draw mode
                    break;
                }
            }
            if (selectMode == SelectionMode.None)
            {
                // Cleared on each press so that a connection from an earlier drag is never moved
                // by this one.
                moveConnection = null; 
                DrawObject dobj = drawArea.ObjList.GetSelectedObject(clickedPoint);
                if (dobj != null)
                {
                    if (dobj.ObjectType == GlobalParam.ObjectType.Connection)
                    {
                        Connection c = (Connection)drawArea.ObjList.GetSelectedObject(clickedPoint);
                        // Line dragging is offered only on a connection that was already selected,
                        // so the first click on a connection falls through to the ordinary Move
                        // path and selects it.
                        if (c.Selected)
                        {
                            if (c.GetSelectedLine(clickedPoint) != null)
                            {
                                // A line that is not movable leaves the mode at None, so the press
                                // continues to the node, body and net-selection checks.
                                if (c.GetSelectedLine(clickedPoint).MovedAble)
                                {
                                    selectMode = SelectionMode.MoveLine;
                                    moveConnection = c;
                                    moveLineIndex = c.GetMoveLineIndex(clickedPoint);
                                }
                                else
                                {
                                    moveConnection = null;
                                    moveLineIndex = -1;
                                }
                            }
                        }
                    }
                }
            }
            // Runs only when no handle or movable line was hit. GetStartNode switches the mode to
            // Link if the point lies on an input or output node of the function block there.
            if (selectMode == SelectionMode.None)
            {//get start node
                GetStartNode(drawArea, clickedPoint);
            }
            if (selectMode == SelectionMode.None)
            {//no resize and not in node
                int i = drawArea.ObjList.Count();
                DrawObject dobj = null;
                // All objects are scanned from the end of the list, so when bodies overlap, the
                // object latest in the list is the one picked.
                for (int j = (i - 1); j >= 0; j--)
                {
                    if (drawArea.ObjList[j].HitTest(clickedPoint) == 0)
                    {
                        dobj = drawArea.ObjList[j];
                        break;
                    }
                }
                if (dobj != null)
                {
                    selectMode = SelectionMode.Move;
                    // Without Ctrl, clicking an unselected object replaces the selection, while
                    // clicking an already selected one keeps the group so that all of it moves
                    // together. With Ctrl held the selection only grows.
                    if ((Control.ModifierKeys & Keys.Control) == 0)
                        if (!dobj.Selected) drawArea.ObjList.UnselectAll();

                    dobj.Selected = true;
                    // Connections keep the default cursor because dragging them moves them by
                    // delta like any other selected object, without the move cursor.
                    if (dobj.ObjectType == GlobalParam.ObjectType.Connection)
                    {
                        drawArea.Cursor = Cursors.Default;
                    }
                    else
                    {
                        drawArea.Cursor = Cursors.SizeAll;
                    }
                }
            }
            // No other cases, thus this is a
            // net-selection
            if (selectMode == SelectionMode.None)
            {
                // An empty-space press clears the selection unless Ctrl is held, in which case the
                // rectangle adds to the existing selection.
                if ((Control.ModifierKeys & Keys.Control) == 0)
                    drawArea.ObjList.UnselectAll();

                selectMode = SelectionMode.NetSelection;
                drawArea.DrawNetRectangle = true;
            }

            // Remember the first point.
            lastPoint.X = clickedPoint.X;
            lastPoint.Y = clickedPoint.Y;

            // startPoint stays fixed for the whole drag as the rectangle's anchor, while lastPoint
            // is updated on each move event to compute deltas.
            startPoint.X = clickedPoint.X;
            startPoint.Y = clickedPoint.Y;

            // force capture the mouse events.
            drawArea.Capture = true;

            // Normalize the net-rectangle.
            drawArea.NetRectangle = this.GetNormalizedRectangle(startPoint, lastPoint);
            // With both points equal, the initial net rectangle has zero width and height.
            drawArea.Refresh();
        }
        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            Point movePoint = drawArea.ScalePoint(new Point(e.X, e.Y))[0];

            // With no button down, only the cursor is updated. Later checks override earlier ones,
            // so a node under the pointer (Cross) beats a movable line, which beats a resize
            // handle.
            if (e.Button == MouseButtons.None)
            {
                // user is not pressing a Mouse-Button.
                Cursor newCursor = null;

                // test if the points hits any handles.
                // it is done in reverse order to make the resize-order natural.
                for (int i = (drawArea.ObjList.Count() - 1); i >= 0; i--)
                {
                    int specHandle = drawArea.ObjList[i].HitTest(movePoint);

                    // Unlike OnMouseDown, this scan covers every object, not only selected ones,
                    // so a handle cursor can also appear over unselected objects.
                    if (specHandle > 0)
                    {
                        // hey! There is a handle under the Mouse!
                        // depending on which, show the correct resize-cursor
                        newCursor = drawArea.ObjList[i].GetHandleCursor(specHandle);
                        break;
                    }
                }

                // selected connections show the cursor for moving their lines
                for (int i = drawArea.ObjList.Count() - 1; i >= 0; i--)
                {
                    DrawObject dobj;
                    dobj = drawArea.ObjList[i];
                    if (dobj.ObjectType == GlobalParam.ObjectType.Connection)
                    {
                        Connection c = (Connection)drawArea.ObjList[i];
                        if (c.Selected)
                        {
                            Cursor lineCursor = GetMoveLineCursor(drawArea, movePoint);
                            // GetMoveLineCursor answers for the object at the pointer, so this
                            // takes effect only when that object is a selected connection, and
                            // Default never overrides a cursor already chosen.
                            if (lineCursor != Cursors.Default) newCursor = lineCursor;
                        }
                    }
                }

                if (PointInNode(drawArea, movePoint))
                {
                    newCursor = Cursors.Cross;                            
                }

                // no handle hit, and no netselection -> default cursor
                if (newCursor == null) newCursor = Cursors.Default;

                // update the cursor if needed
                drawArea.Cursor = newCursor;
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Deltas are measured from the previous move event, not from the press: going from
                // lastPoint (100,50) to (104,47) gives (4,-3). lastPoint is then updated, so each
                // event moves objects only by the newest step.
                int moveDeltaX = movePoint.X - this.lastPoint.X;
                int moveDeltaY = movePoint.Y - this.lastPoint.Y;

                this.lastPoint.X = movePoint.X;
                this.lastPoint.Y = movePoint.Y;

                // In case of an resize-event                
                if (this.selectMode == SelectionMode.Size)
                    if (this.resizedObject != null)
                    {
                        // Resizing uses the absolute pointer position rather than the delta; the
                        // object decides how the given handle follows it.
                        this.resizedObject.MoveHandleTo(movePoint, this.resizedObjectHandle);
                        drawArea.Refresh();
                    }

                // In case of an move-event
                if (this.selectMode == SelectionMode.Move)
                {
                    // Move all selected objects
                    int count = drawArea.ObjList.SelectionCount;
                    DrawObject s;
                    // Every selected object moves by the same delta, which keeps the group's
                    // layout intact.
                    for (int i = (count - 1); i >= 0; i--)
                    {
                        drawArea.ObjList.GetSelectedObject(i).Move(moveDeltaX, moveDeltaY);                        
                    }
                    s = drawArea.ObjList.GetSelectedObject(movePoint);
                    if (s != null)
                    {
                        if (s.ObjectType != GlobalParam.ObjectType.Connection)
                        {
                            drawArea.Cursor = Cursors.SizeAll;
                        }
                    }
                    drawArea.Refresh();
                }

                // In case of linking 
                if (this.selectMode == SelectionMode.Link)
                {
                    // DrawLine and ConnectEndPoint let the draw area paint the provisional wire
                    // from ConnectStartPoint, which GetStartNode set, to the pointer.
                    drawArea.DrawLine = true;
                    // The cursor becomes a cross only over a node where the wire could end, and a
                    // hand elsewhere.
                    if (PointInNode(drawArea, movePoint))
                    {
                        drawArea.Cursor = Cursors.Cross;
                    }
                    else
                    {
                        drawArea.Cursor = Cursors.Hand;
                    }
                    drawArea.ConnectEndPoint = new Point(movePoint.X, movePoint.Y);
                    drawArea.Refresh();
                }
                if (selectMode == SelectionMode.MoveLine)
                {
                    if (moveConnection != null)
                    {
                        // The line chosen on press keeps being moved to the pointer even if the
                        // pointer leaves it.
                        moveConnection.MoveLine(movePoint, moveLineIndex);                        
                    }
                    drawArea.Refresh();                   
                }
                // In case of a Netselection marking
                // Net-marking
                if (this.selectMode == SelectionMode.NetSelection)
                {
                    // Normalize the rectangle.
                    drawArea.NetRectangle = this.GetNormalizedRectangle(this.startPoint, this.lastPoint);
                    drawArea.Refresh();
                }
            }
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            Point upPoint = drawArea.ScalePoint(new Point(e.X, e.Y))[0];

            if (selectMode == SelectionMode.Link)
            {//get end node
                // The wire is completed only if the release lands on a node of the right kind;
                // GetEndNode also clears the stored ends in every case.
                GetEndNode(drawArea, upPoint);
            }

            if (this.selectMode == SelectionMode.NetSelection)
            {
                // Selected all objects in the region
                drawArea.ObjList.SelectInRectangle(drawArea.NetRectangle);
                selectMode = SelectionMode.None;
                drawArea.DrawNetRectangle = false;
            }

            // If the user resized the object, there is still
            // some essential work to do. So normalize the object.
            if (this.resizedObject != null)
            {
                // Normalize is called once, after the resize drag ends, and the reference is
                // dropped so that a later release does not normalize the object again.
                this.resizedObject.Normalize();
                this.resizedObject = null;
            }

            // Reset for every mode so the next press starts from None, and the provisional wire is
            // hidden even when no connection was made.
            this.selectMode = SelectionMode.None;
            drawArea.DrawLine = false;

            drawArea.Refresh();
        }
        protected Rectangle GetNormalizedRectangle(Point startPoint, Point lastPoint)
        {
            // Point is a value type, so swapping the parameters here leaves the caller's
            // startPoint and lastPoint untouched. Example: start (50,80) and last (20,30) give the
            // rectangle at (20,30) with width 30 and height 50.
            int temp;
            if (lastPoint.X < startPoint.X)
            {
                // swap the x-coordinates so that the point
                // with the smallest x-coordinate is in point.X
                temp = startPoint.X;
                startPoint.X = lastPoint.X;
                lastPoint.X = temp;
            }
            if (lastPoint.Y < startPoint.Y)
            {
                // swap the y-coordinates so that the point
                // with the smallest y-coordinate is in point.Y
                temp = startPoint.Y;
                startPoint.Y = lastPoint.Y;
                lastPoint.Y = temp;
            }

            // return the normalized rectangle
            return new Rectangle(startPoint.X, startPoint.Y,
                lastPoint.X - startPoint.X,
                lastPoint.Y - startPoint.Y);
        }

        /// <summary>
        /// Returns Cursors.Default unless the object at the point is a selected connection; callers
        /// treat Default as "no line cursor".
        /// </summary>
        protected Cursor GetMoveLineCursor(DrawArea drawArea, Point point)
        {
            DrawObject d = drawArea.ObjList.GetSelectedObject(point);
            if (d != null)
            {
                if (d.ObjectType == GlobalParam.ObjectType.Connection)
                {
                    Connection c = (Connection)drawArea.ObjList.GetSelectedObject(point);
                    if (c.Selected)
                    {
                        return c.GetMoveCursor(point);
                    }
                }
            }
            return Cursors.Default;
        }

        /// <summary>
        /// Only the object that GetSelectedObject returns for the point is checked, so a node of
        /// another block under the same point is not found. The result is true if any output or
        /// input node of that block contains the point.
        /// </summary>
        protected bool PointInNode(DrawArea drawArea, Point point)
        {
            DrawObject d = drawArea.ObjList.GetSelectedObject(point);
            if (d != null)
            {
                if (d.ObjectType == GlobalParam.ObjectType.FunctionBlock)
                {
                    FBObject f = (FBObject)drawArea.ObjList.GetSelectedObject(point);
                    if (f != null)
                    {
                        // output nodes
                        for (int j = 0; j < f.OutNodeList.Count; j++)
                        {
                            OutNodeObject outNode = (OutNodeObject)f.OutNodeList[j];
                            if (outNode.PointInNode(point))
                            {                                    
                                return true;
                            }
                        }
                        // input nodes
                        for (int k = 0; k < f.InNodeList.Count; k++)
                        {
                            InNodeObject inNode = (InNodeObject)f.InNodeList[k];
                            if (inNode.PointInNode(point))
                            {                                    
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Both node lists are scanned and each break leaves only its own loop. If the point lies
        /// on both an output and an input node, both ends are recorded and the start type ends up
        /// as INPUT.
        /// </summary>
        protected void GetStartNode(DrawArea drawArea, Point point)
        {
            DrawObject d = drawArea.ObjList.GetSelectedObject(point);
            if (d != null)
            {
                if (d.ObjectType == GlobalParam.ObjectType.FunctionBlock)
                {
                    FBObject f = (FBObject)drawArea.ObjList.GetSelectedObject(point);
                    if (f != null)
                    {
                        // output nodes
                        for (int j = 0; j < f.OutNodeList.Count; j++)
                        {
                            OutNodeObject outNode = (OutNodeObject)f.OutNodeList[j];
                            if (outNode.PointInNode(point))
                            {
                                fromFB = f;
                                fromNode = j;
                                selectMode = SelectionMode.Link;
                                // StartNodeType and ConnectStartPoint tell the draw area where the
                                // provisional wire begins and which kind of node it came from.
                                drawArea.StartNodeType = GlobalParam.IO_Type.OUTPUT;
                                drawArea.ConnectStartPoint = outNode.LinkPoint();
                                break;
                            }
                        }
                        // input nodes
                        for (int k = 0; k < f.InNodeList.Count; k++)
                        {
                            InNodeObject inNode = (InNodeObject)f.InNodeList[k];
                            if (inNode.PointInNode(point))
                            {
                                toFB = f;
                                toNode = k;
                                selectMode = SelectionMode.Link;
                                drawArea.StartNodeType = GlobalParam.IO_Type.INPUT;
                                drawArea.ConnectStartPoint = inNode.LinkPoint();
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills in whichever end GetStartNode left empty. A drag from an output that ends on
        /// another output only overwrites fromFB, so toFB stays null and no connection is made.
        /// </summary>
        protected void GetEndNode(DrawArea drawArea, Point point)
        {
            DrawObject d = drawArea.ObjList.GetSelectedObject(point);
            if (d != null)
            {
                if (d.ObjectType == GlobalParam.ObjectType.FunctionBlock)
                {
                    FBObject f = (FBObject)drawArea.ObjList.GetSelectedObject(point);
                    if (f != null)
                    {
                        // output nodes
                        for (int j = 0; j < f.OutNodeList.Count; j++)
                        {
                            OutNodeObject outNode = (OutNodeObject)f.OutNodeList[j];
                            if (outNode.PointInNode(point))
                            {
                                fromFB = f;
                                fromNode = j;
                                break;
                            }
                        }
                        // input nodes
                        for (int k = 0; k < f.InNodeList.Count; k++)
                        {
                            InNodeObject inNode = (InNodeObject)f.InNodeList[k];
                            if (inNode.PointInNode(point))
                            {
                                toFB = f;
                                toNode = k;
                                break;
                            }
                        }
                    }
                }
            }
            //if already linked two point, cannot link to other input
            if (fromFB != null && fromNode >= 0 && toFB != null && toNode >= 0)
            {
                OutNodeObject outNode = (OutNodeObject)fromFB.OutNodeList[fromNode];
                InNodeObject inNode = (InNodeObject)toFB.InNodeList[toNode];
                // An input node accepts one wire only; a second wire is refused with a message box
                // that reports the block and node already wired.
                if (inNode.Linked) //if already linked two point, cannot link to other input                
                {
                    // ** ERROR
                    MessageBox.Show(toFB.ObjName + "/" + inNode.NodeName + " 已经被连线!", "Error",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Error);
                }
                else
                {
                    // Outputs are never refused, and ConnectionCount counts how many wires start
                    // at this node.
                    outNode.ConnectionCount += 1;
                    outNode.Linked = true;
                    inNode.Linked = true;
                    Connection c = new Connection(fromFB, fromNode, toFB, toNode, drawArea);
                    //connection attach to source FB & destination FB
                    fromFB.AttachConnections.Add(c);
                    toFB.AttachConnections.Add(c);
                    drawArea.ObjList.AddObject(c);                   
                }
            }
            // Cleared whether or not a wire was made, so the next drag cannot reuse an end from
            // this one.
            fromFB = null;
            toFB = null;
            fromNode = -1;
            toNode = -1;            
        }

        public void CheckConnection()
        {//if delete an object, need check the Connections left
            if (fromFB != null)
            {
                OutNodeObject outNode = (OutNodeObject)fromFB.OutNodeList[fromNode];
            }
            if (toFB != null)
            {
                InNodeObject inNode = (InNodeObject)toFB.InNodeList[toNode];
            }
        }

    }
}
