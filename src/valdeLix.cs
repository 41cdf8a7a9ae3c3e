/*
 * Keeps the shapes of a function-block diagram in one ordered list, and draws, selects, deletes
 * and clones them. Several function-block classes each build a fixed set of named input and output
 * nodes and size themselves from GlobalParam. Output nodes draw themselves and place connection
 * end points. Deleting a selection takes three passes in order: plain objects and loose
 * connections go first, then the connections attached to selected blocks are collected and
 * removed, then the blocks are removed and the execution order is renumbered. Tool gives mouse
 * handlers that do nothing by default.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

namespace valdeLix
{
    /// <summary>
    /// Holds every drawable object of one diagram in paint order, together with a scratch list of
    /// connections waiting to be deleted.
    /// </summary>
    [Serializable]
    // 定义可序列化的对象列表类
    public class ObjList
    {
        /// <summary>
        /// Paint order: Draw walks this list from index 0 upward, so later entries are painted over
        /// earlier ones.
        /// </summary>
        private ArrayList objList;  // 对象列表
        /// <summary>
        /// Filled by GetConnection and emptied by DeleteConnection. Between those two calls it may
        /// hold the same connection more than once.
        /// </summary>
        private ArrayList tempList; // 临时对象列表

        public ObjList()
        {
            objList = new ArrayList();
            tempList = new ArrayList();
        }

        // 增加绘图对象
        public void AddObject(DrawObject o)
        {
            objList.Add(o);
        }
        // 返回对象列表中对象总数
        public int Count()
        {
            return objList.Count;
        }
        // 绘图
        public void Draw(Graphics g, DrawArea drawArea)
        {
            // Each paint moves the highest-index selected object to the end of the list. If that
            // object is already last, RemoveAt followed by Add leaves the order unchanged.
            MoveSelectionToFront(); // 选中图形在图形序列之后
            int numObjs = objList.Count;    // 获取对象的总数
            DrawObject o;
            // 遍历所有对象，使之在屏幕上显示
            for (int i = 0; i <= numObjs - 1; i++)
            {
                // Every entry must be a DrawObject. The cast throws on any other type.
                o = (DrawObject)objList[i];
                o.Draw(g, drawArea);
                // 如果被选中，则绘制选中标记
                if (o.Selected)
                {
                    o.DrawTracker(g, drawArea);
                }
            }
        }
        // 按索引获取对象
        public DrawObject this[int index]
        {
            // Any index outside 0..Count-1 gives null instead of throwing.
            get
            {
                if (index >= 0 && index < objList.Count)
                    return (DrawObject)objList[index];
                else
                    return null;
            }
        }
        // 选中对象的个数
        public int SelectionCount
        {
            get
            {
                int count = 0;  // 选中对象列表中元素的个数
                foreach (DrawObject o in objList)
                {
                    if (o.Selected)
                        count++;
                }
                return count;
            }
        }
        // 按选中顺序获取选中的对象
        public DrawObject GetSelectedObject(int index)
        {
            // Counting starts at -1 so that the first selected object matches index 0. With
            // selected objects at list positions 1, 3 and 4, index 1 returns the object at
            // position 3.
            int count = -1;
            foreach (DrawObject o in objList)
            {
                if (o.Selected)
                {
                    count++;
                    if (count == index)
                        return o;   // 返回当前对象
                }
            }
            // 如果没有被选中，则返回空值
            return null;
        }
        // 获取点所在的对象
        public DrawObject GetSelectedObject(Point point)
        {
            // Returns the first hit in list order, which is the object painted earliest. If no
            // object contains the point, it returns null.
            foreach (DrawObject o in objList)
            {
                if (o.PointInObject(point))
                    return o;
            }
            return null;
        }
        // 在矩形区域内选择对象
        public void SelectInRectangle(Rectangle rectangle)
        {
            // Because the selection is cleared first, the result is exactly the set of objects
            // that intersect the rectangle, not that set added to the old selection.
            UnselectAll();  // 选择之前先废弃所有已经被选择的DrawObject
            foreach (DrawObject o in objList)
            {
                if (o.IntersectsWith(rectangle))
                    o.Selected = true;
            }
        }
        // 废弃所有对象的选中
        public void UnselectAll()
        {
            foreach (DrawObject o in objList)
            {
                o.Selected = false;
            }
        }
        // 选择全部对象
        public void SelectAll()
        {
            foreach (DrawObject o in objList)
            {
                o.Selected = true;
            }
        }

        // 将选中的图形移到列表末尾
        public void MoveSelectionToFront()
        {
            // Finds the last selected object in list order and moves it to the end. Any other
            // selected objects keep their places.
            if (GetSelectedObjectIndex() >= 0)
            {
                // 获取选中对象的索引（顺序）
                DrawObject o = (DrawObject)objList[GetSelectedObjectIndex()];
                // The index is computed again here. This is still correct, because the selection
                // has not changed since the read above.
                objList.RemoveAt(GetSelectedObjectIndex()); // 首先删除当前对象
                objList.Add(o); // 然后增加所获取的对象
            }
        }
        // 获取被选择的对象的索引（ArrayList中的顺序）
        public int GetSelectedObjectIndex()
        {
            int count = objList.Count;
            // Scans from the end, so the highest index of any selected object is returned. If
            // nothing is selected, the result is -1.
            for (int i = count - 1; i >= 0; i--)
            {
                DrawObject o = (DrawObject)objList[i];
                if (o.Selected)
                    return i;
            }
            return -1;
        }
        // 遍历要删除FB的每个Connection 
        public void GetConnection(FBObject o)
        {
            // Copies every attached connection of the block that also appears in the object list
            // into tempList, then empties the block's AttachConnections. The removal loop calls
            // RemoveAt(0) exactly as many times as there were entries at the start. A connection
            // that joins two selected blocks can be queued twice, once from each block.
            int lconnum = o.AttachConnections.Count;
            // 要删除的连接的个数
            for (int i = 0; i < lconnum; i++)
            {
                // 要删除的对象连接的列表
                int listnum = objList.Count;
                Connection temp = (Connection)o.AttachConnections[i];
                for (int j = 0; j < listnum; j++)
                {
                    // Only Connection entries are compared. This keeps the cast on the next line
                    // from failing on blocks or other shapes.
                    if (((DrawObject)objList[j]).ObjectType == GlobalParam.ObjectType.Connection)
                    {
                        Connection tempcon = (Connection)objList[j];

                        // 如果相等函数块的连接与我们要删除的连接一样
                        if (tempcon == temp)
                        {
                            // The connection stays in objList for now. Its removal and node reset
                            // wait for DeleteConnection.
                            tempList.Add(tempcon);
                        }
                    }
                }
            }
            // 从函数块获取的连接为空
            for (int i = 0; i < lconnum; i++)
                o.AttachConnections.RemoveAt(0);
        }
        // 清除连接对象
        public void DeleteConnection()
        {
            // 首先重置每一个节点
            for (int m = tempList.Count - 1; m >= 0; m--)
            {
                // The inner loop runs backward so that RemoveAt(n) does not shift entries that are
                // still to be visited. A duplicate in tempList finds nothing the second time,
                // because its match is already gone.
                for (int n = objList.Count - 1; n >= 0; n--)
                {
                    if (((DrawObject)objList[n]).ObjectType == GlobalParam.ObjectType.Connection)
                    {
                        Connection listcon = (Connection)objList[n];
                        Connection deleteCon = (Connection)tempList[m];
                        // 要删除的条件
                        if (listcon == deleteCon)
                        {
                            // The nodes are reset while the connection is still readable, just
                            // before it leaves the list.
                            ResetNode(listcon);
                            objList.RemoveAt(n);
                        }
                    }
                }
            }
            // Clearing here means the next deletion starts with an empty queue.
            tempList.Clear();   // 清空临时连接列表
        }
        // 重置节点
        public void ResetNode(Connection connect)
        {
            // A connection links an output node of one block to an input node of another.
            // AttachFromNode and AttachToNode are used directly as indexes into those blocks' node
            // lists.
            FBObject fromFB = connect.AttachFromFB; //得到连接的快的接头
            FBObject toFB = connect.AttachToFB;
            // The count is lowered only when it is above zero, so it never goes negative. Linked
            // is set false even if other connections remain, but OutNodeObject.Draw recomputes
            // Linked from ConnectionCount on the next paint.
            OutNodeObject outNode = (OutNodeObject)fromFB.OutNodeList[connect.AttachFromNode];
            // 连接的数量一般情况下至少为1
            if (outNode.ConnectionCount > 0)
            {
                // 删除节点
                outNode.ConnectionCount -= 1;
                // 输出节点无连接，未连接
                outNode.Linked = false;
                // Removing a connection that is no longer in the list does nothing. This matters
                // when GetConnection has already emptied the block's list.
                fromFB.AttachConnections.Remove(connect);
            }
            // An input node is cleared without any count check, so the code treats it as holding
            // at most one connection.
            InNodeObject inNode = (InNodeObject)toFB.InNodeList[connect.AttachToNode];
            // 重置输入节点
            inNode.Linked = false;
            // The same connection is removed from the receiving block too, so neither end keeps a
            // reference to it.
            toFB.AttachConnections.Remove(connect);
        }
        // 判断函数块是否在列表中
        public bool FBIsInList(FBObject fb)
        {
            bool isInList = false;
            int objnum = objList.Count;
            for (int i = 0; i < objnum; i++)
            {
                // Blocks are matched by ID, not by reference, so a different instance that has the
                // same ID counts as present.
                if (((DrawObject)objList[i]).ObjectType == GlobalParam.ObjectType.FunctionBlock)
                {
                    FBObject temp = (FBObject)objList[i];
                    // 如果ID相等则函数块在列表中
                    if (temp.ID == fb.ID)
                    {
                        isInList = true;
                        break;
                    }
                }
            }
            return isInList;
        }
        // 清空对象
        public void RemoveAll()
        {
            objList.Clear();
        }
        // 修改执行顺序
        public void Exeorder(int c)
        {
            // 首先得到列表里的对象的个数
            int exeListNum = objList.Count;
            // Closes the gap left by a deleted block. With orders 1, 2, 3 and 4, Exeorder(2)
            // changes 3 to 2 and 4 to 3, giving 1, 2, 2, 3 until the block with order 2 is
            // removed.
            for (int i = exeListNum - 1; i >= 0; i--)
            {
                if (((DrawObject)objList[i]).ObjectType == GlobalParam.ObjectType.FunctionBlock)
                {
                    FBObject temp = (FBObject)objList[i];
                    if (temp.ExecuteOrder > c)  // 执行顺序在被删除的函数块之后则前移一位
                    {
                        temp.ExecuteOrder = temp.ExecuteOrder - 1;
                    }
                }
            }
        }
        // 删除函数块
        public bool DeleteFB()
        {
            bool isDeleteFB = false;
            int listnum = objList.Count;    // 列表中（该工程中所有的图形）的对象数
            // Expects that only function blocks are still selected. DeleteSelection has already
            // removed the other selected kinds, and the cast below throws for any other type.
            for (int i = listnum - 1; i >= 0; i--)
            {
                // 判断是否有任何被选中的列表对象
                if (((DrawObject)objList[i]).Selected)
                {
                    // 判断列表对象为函数块
                    FBObject fb = (FBObject)objList[i];
                    // Reads the block's current order, which may have been lowered by an earlier
                    // pass of this loop. Deleting blocks with orders 2 and 4 from 1 to 4 ends with
                    // 1 and 2 in either deletion order, and GlobalParam.order drops by 2.
                    Exeorder(fb.ExecuteOrder);
                    // 全局变量的排序顺序
                    GlobalParam.order--;
                    // Removing from the back keeps the indexes of entries not yet visited valid.
                    objList.RemoveAt(i);
                    isDeleteFB = true;
                }
            }
            return isDeleteFB;
        }
        // 删除被选择的对象
        public bool DeleteSelection()
        {
            bool isDeleteSelection = false;
            int objnum = objList.Count;
            // Walks backward because non-block objects are removed inside the loop. Selected
            // blocks stay in the list, and only their connections are queued here.
            for (int i = objnum - 1; i >= 0; i--)
            {
                if (((DrawObject)objList[i]).Selected)
                {
                    // Blocks are kept until DeleteConnection has reset the nodes of their
                    // connections. Only then does DeleteFB remove them and renumber execution
                    // order.
                    if (((DrawObject)objList[i]).ObjectType == GlobalParam.ObjectType.FunctionBlock)
                    {
                        // 收集函数块的连接
                        GetConnection((FBObject)objList[i]);
                    }
                    else
                    {
                        // 要删除的是函数块的连接
                        if (((DrawObject)objList[i]).ObjectType == GlobalParam.ObjectType.Connection)
                        {
                            // 连接节点的重置
                            Connection tempCon = (Connection)objList[i];
                            // A selected connection resets the nodes at both of its ends before it
                            // is removed. This keeps each output node's ConnectionCount in step
                            // with the list.
                            ResetNode(tempCon);
                        }
                        // 移除列表中的对象
                        objList.RemoveAt(i);
                    }
                    isDeleteSelection = true;
                }
            }
            // 在函数块删除后清空连接
            DeleteConnection();
            // 删除函数块
            isDeleteSelection |= DeleteFB();
            // True if any selected object was removed in any of the passes.
            return isDeleteSelection;
        }
        // 将选择的对象复制到同一工程
        public void Clone(DrawArea drawArea)
        {
            // The count is taken once, before any copies are added. Copies are appended selected,
            // so they would otherwise be counted and copied again.
            int objnum = SelectionCount;
            Point tempPoint;
            string Name;
            // SelectionCount  是工程中选择的图形的总数
            for (int i = 0; i < objnum; i++)
            {
                // 已处理的对象取消选中，新对象排在列表末尾，因此总是取第一个选中对象
                DrawObject temp = GetSelectedObject(0);
                // Each copy is placed 10 pixels right of and 10 pixels below its source block.
                tempPoint = new Point(temp.FBRect.X + 10, temp.FBRect.Y + 10);
                // Unselecting the source moves the next original to selected index 0. The
                // originals still selected come before the appended copies. For example, with A
                // and B selected, the first pass copies A, and the second pass finds B ahead of
                // the copy of A.
                temp.Selected = false;
                // The runtime class name picks the branch. A type name with no case is only
                // unselected, and no copy is added.
                Name = temp.GetType().Name;
                switch (Name)
                {
                    // 如果是与函数
                    case "AND_FB":
                        // The active block type is set while the copy is built. After the loop it
                        // is set back to POINTER.
                        drawArea.ActivedFBType = GlobalParam.FBType.AND;  // 设置将选中的图形类型改为函数图形
                        AND_FB andObject = new AND_FB(tempPoint, drawArea);
                        andObject.Selected = true;
                        objList.Add(andObject);
                        // The copy takes the next global execution number, so it runs after every
                        // existing block.
                        GlobalParam.order ++;
                        andObject.ExecuteOrder = GlobalParam.order;
                        break;
                }
            }
            // 复制为指针类型
            drawArea.ActivedFBType = GlobalParam.FBType.POINTER;
        }


    }


    /// <summary>
    /// An off-delay timer block with inputs IN_D and TIME and one output OUT_D, each placed by its
    /// 1-based node number.
    /// </summary>
    [Serializable]
    // 定时延时断开开关

    public class TOF_FB : FBObject
    {
        public TOF_FB(Point point, DrawArea drawArea)
        {
            ObjName = drawArea.CreateObjName();
            InCount = 2;
            OutCount = 1;
            int width = GlobalParam.FBWidth;
            // The height grows with the larger node count. With two inputs and one output it is 40
            // + 2 × nodeHeight + 1 × nodeDistance.
            int height = 40 + GlobalParam.nodeHeight * Math.Max(InCount, OutCount) + GlobalParam.nodeDistance *
                (Math.Max(InCount, OutCount) - 1);
            FBRect = new Rectangle(point.X, point.Y, width, height);
            FBType = GlobalParam.FBType.TOF;
            InNodeObject inNode1 = new InNodeObject(FBRect, 1, "IN_D");
            InNodeList.Add(inNode1);
            InNodeObject inNode2 = new InNodeObject(FBRect, 2, "TIME");
            InNodeList.Add(inNode2);
            OutNodeObject outNode1 = new OutNodeObject(FBRect, 1, "OUT_D");
            OutNodeList.Add(outNode1);
        }
        // 绘图输入输出节点和函数块背景
        public override void Draw(Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);
            // The block's current rectangle is copied into each node before it is drawn, so the
            // nodes follow the block after a move or resize.
            for (int i = 0; i < InNodeList.Count; i++)
            {
                InNodeObject InNode = (InNodeObject)InNodeList[i];
                InNode.FBRect = FBRect;
                InNode.Draw(g, drawArea);
            }
            // Only the first output node is drawn, which matches the single output built by the
            // constructor.
            OutNodeObject OutNode = (OutNodeObject)OutNodeList[0];
            OutNode.FBRect = FBRect;
            OutNode.Draw(g, drawArea);
        }
    }
    /// <summary>
    /// An on-delay timer block with the same node layout and node names as TOF_FB, but FBType is
    /// TON.
    /// </summary>
    [Serializable]    // 可序列化准则的接通延迟开关 

    public class TON_FB : FBObject
    {
        public TON_FB(Point point, DrawArea drawArea)
        {
            ObjName = drawArea.CreateObjName();
            InCount = 2;
            OutCount = 1;
            int width = GlobalParam.FBWidth;
            //函数块图像的高度
            int height = 40 + GlobalParam.nodeHeight * Math.Max(InCount, OutCount) + GlobalParam.nodeDistance *
                (Math.Max(InCount, OutCount) - 1);
            FBRect = new Rectangle(point.X, point.Y, width, height);
            FBType = GlobalParam.FBType.TON;
            //第一个输入节点
            InNodeObject inNode1 = new InNodeObject(FBRect, 1, "IN_D");
            InNodeList.Add(inNode1);
            //第二个输入节点
            InNodeObject inNode2 = new InNodeObject(FBRect, 2, "TIME");
            InNodeList.Add(inNode2);
            OutNodeObject outNode1 = new OutNodeObject(FBRect, 1, "OUT_D");
            OutNodeList.Add(outNode1);
        }
        // 绘图输入输出节点和函数块背景
        public override void Draw(Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);
            for (int i = 0; i < InNodeList.Count; i++)
            {
                InNodeObject InNode = (InNodeObject)InNodeList[i];
                InNode.FBRect = FBRect;
                InNode.Draw(g, drawArea);
            }
            OutNodeObject OutNode = (OutNodeObject)OutNodeList[0];
            OutNode.FBRect = FBRect;
            OutNode.Draw(g, drawArea);
        }
    }
    /// <summary>
    /// 或函数类
    /// </summary>
    [Serializable]
    // 定义函数块类 或函数块
    public class OR_FB : FBObject
    {
        /// <summary>
        /// An OR block whose two inputs are named in a loop, so they get the names IN_D1 and IN_D2.
        /// </summary>
        public OR_FB(Point point, DrawArea drawArea)
        {
            ObjName = drawArea.CreateObjName(); // 对象的名称
            InCount = 2;    // 输入节点的个数
            OutCount = 1;   // 输出节点的个数
            int width = GlobalParam.FBWidth;    // 矩形框的宽度
            // 我们所绘制的矩形的高度
            int height = 40 + GlobalParam.nodeHeight * Math.Max(InCount, OutCount) + GlobalParam.nodeDistance *
                (Math.Max(InCount, OutCount) - 1);
            FBRect = new Rectangle(point.X, point.Y, width, height);    //  填充矩形
            FBType = GlobalParam.FBType.OR;
            // 增加 2 个输入节点
            for (int i = 1; i <= InCount; i++)
            {
                // Node numbers start at 1 to match the 1-based NodeNo that OutNodeObject and the
                // input nodes use to compute their vertical position.
                string tempInNodeName = "IN_D" + i.ToString();
                InNodeObject inNode = new InNodeObject(FBRect, i, tempInNodeName);
                InNodeList.Add(inNode);
            }
            // 增加 1 个输出节点
            OutNodeObject outNode = new OutNodeObject(FBRect, 1, "OUT_D");
            OutNodeList.Add(outNode);
        }
        // 绘图输入输出节点和函数块背景
        public override void Draw(Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);
            for (int i = 0; i < InNodeList.Count; i++)
            {
                InNodeObject InNode = (InNodeObject)InNodeList[i];
                InNode.FBRect = FBRect;
                InNode.Draw(g, drawArea);
            }
            OutNodeObject OutNode = (OutNodeObject)OutNodeList[0];
            OutNode.FBRect = FBRect;
            OutNode.Draw(g, drawArea);
        }
    }


    /// <summary>
    /// State of one output pin: its link count, its value type and the value shown at run time,
    /// plus the block rectangle it is drawn against.
    /// </summary>
    [Serializable]
    // 定义输出节点
    public class OutNodeObject
    {
        private string owner;               // 节点的从属函数块
        private bool linked;                // 指示节点是否已经被连接
        private string downStream;          // 下一级的函数块
        private string nodeName;            // 节点的名字
        private GlobalParam.IO_Type ioType; // 节点类型：input/output/global
        private int nodeNo;                 // 节点的序号

        private Rectangle fbRect;           // 节点的从属函数块的尺寸

        /// <summary>
        /// Decremented in ObjList.ResetNode. Draw and LinkPoint both read it to decide how the node
        /// is linked and where a connection attaches.
        /// </summary>
        private int connectionCount = 0;    // 输出节点的连接数量

        private GlobalParam.ValueType valueType;    // 数据类型
        private string currentValue;                // 当前数值

        // 输出节点的构造函数
        public OutNodeObject(Rectangle fb_rect, int node_No, string node_Name)
        {
            IOType = GlobalParam.IO_Type.OUTPUT;
            NodeNo = node_No;
            NodeName = node_Name;
            Linked = false;
            fbRect = fb_rect;
            // ConnectionCount is always 0 at this point, so a new node always starts unlinked.
            if (ConnectionCount > 0)
                linked = true;
            else
                linked = false;
            // The node starts with the text "0", so DrawValue has a value to show in DEBUG or
            // ONLINE mode before any update.
            currentValue = "0";
            Owner = "";
        }

        // OUTPUT 对象的关联变量
        [Browsable(true)]
        [Description("对象关联的变量：为数字时认为是直接输入的值，为字符串时认为是物理变量")]
        [Category("关联变量")]
        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }
        // Output节点是否linked
        [Browsable(false)]
        public bool Linked
        {
            get { return linked; }
            set { linked = value; }
        }

        [Browsable(false)]
        public string DownStream // 下一步的函数块类型
        {
            get { return downStream; }
            set { downStream = value; }
        }
        // 定义此节点的名字
        [Browsable(false)]
        public string NodeName
        {
            get { return nodeName; }
            set { nodeName = value; }
        }
        // 此节点的类型：输出
        [Browsable(false)]
        public GlobalParam.IO_Type IOType
        {
            get { return ioType; }
            set { ioType = value; }
        }
        // 输出节点的序号（如果多于 1 个输出节点）
        [Browsable(false)]
        public int NodeNo
        {
            get { return nodeNo; }
            set { nodeNo = value; }
        }
        // 输出节点的位置尺寸
        [Browsable(true)]
        [Description("对象的位置与尺寸")]
        [Category("位置尺寸")]
        public Rectangle FBRect
        {
            get { return fbRect; }
            set { fbRect = value; }
        }

        // 输出节点的连接数量
        [Browsable(false)]
        public int ConnectionCount
        {
            get { return connectionCount; }
            set { connectionCount = value; }
        }
        // 输出节点的值类型
        [Browsable(false)]
        public GlobalParam.ValueType ValueType
        {
            get { return valueType; }
            set { valueType = value; }
        }
        // 输出节点的当前值
        [Browsable(false)]
        public string CurrentValue
        {
            get { return currentValue; }
            set { currentValue = value; }
        }



        // 绘制输出节点
        public void Draw(Graphics g, DrawArea drawArea)
        {
            // A pen and brush are created on every paint and disposed at the end of Draw.
            Pen outpen = new Pen(Color.FromArgb(255, 255, 255), 1);
            SolidBrush solidbrush = new System.Drawing.SolidBrush(Color.FromArgb(208, 208, 208));
            // 绘制矩形
            g.DrawRectangle(outpen, NodeRect());
            g.FillRectangle(solidbrush, NodeRect());
            // 设置输出节点的连接线
            Point topRight, bottomRight, bottomLeft;
            topRight = new Point(GetPoint().X + GlobalParam.nodeWidth, GetPoint().Y);
            bottomRight = new Point(GetPoint().X + GlobalParam.nodeWidth, GetPoint().Y + GlobalParam.nodeHeight);
            bottomLeft = new Point(GetPoint().X, GetPoint().Y + GlobalParam.nodeHeight);
            // Linked is recomputed from ConnectionCount on every paint, so any value assigned
            // elsewhere lasts only until the next draw.
            if (ConnectionCount > 0)    // 输出节点上的连接数目
                this.Linked = true;
            else
                this.Linked = false;
            // 如果连接数 > 0，则已被连接，如果连接数 = 0，则未被连接
            if (this.Linked)    // 输出节点已连接
            {
                // When linked, the top and left edges are dark and the bottom and right edges are
                // light.
                outpen.Color = Color.FromArgb(50, 50, 50);
                g.DrawLine(outpen, GetPoint(), topRight);
                g.DrawLine(outpen, GetPoint(), bottomLeft);
                outpen.Color = Color.FromArgb(255, 255, 255);
                g.DrawLine(outpen, topRight, bottomRight);
                g.DrawLine(outpen, bottomRight, bottomLeft);
            }
            else    // 输出节点未被连接
            {
                // When unlinked, the edge colors are the other way round: light on the top and
                // left, dark on the bottom and right.
                outpen.Color = Color.FromArgb(255, 255, 255);
                g.DrawLine(outpen, GetPoint(), topRight);
                g.DrawLine(outpen, GetPoint(), bottomLeft);
                outpen.Color = Color.FromArgb(50, 50, 50);
                g.DrawLine(outpen, topRight, bottomRight);
                g.DrawLine(outpen, bottomRight, bottomLeft);
            }
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Far; // 设置布局方式

            Font nodeFont = new Font("Bold", 6);
            SolidBrush fontbrush = new System.Drawing.SolidBrush(Color.FromArgb(0, 0, 0));
            // 根据字体来绘制输出节点的名称
            g.DrawString(NodeName, nodeFont, fontbrush, FontRect(nodeFont.Height, 8),
                format);
            // Values are drawn only in DEBUG and ONLINE run modes. In other modes only the node
            // and its name appear.
            if (drawArea.RunMode == GlobalParam.RunMode.DEBUG || drawArea.RunMode == GlobalParam.RunMode.ONLINE)
            {
                DrawValue(g);
            }
            // Every GDI object made in this method is disposed here. The Pen and SolidBrush above
            // are the only ones used before this point.
            solidbrush.Dispose();
            outpen.Dispose();
            fontbrush.Dispose();
            nodeFont.Dispose();
            format.Dispose();
        }

        // 如果仿真/在线运行时，绘制线路上的值
        public void DrawValue(Graphics g)
        {
            int valueFontLength = 8;
            // An empty value draws nothing and creates no font or brush.
            if (currentValue.Length > 0)
            {
                Font valueFont = new Font("Bold", 8);
                SolidBrush valueBrush = new System.Drawing.SolidBrush(Color.FromArgb(0, 0, 255));
                StringFormat valuestringformat = new StringFormat();
                valuestringformat.Alignment = StringAlignment.Near; // 设置布局方式

                // Any exception from the text drawing is swallowed, so the rest of the diagram
                // still paints.
                try
                {
                    // The text box starts 1 pixel right of the block and 6 pixels above the node's
                    // top edge. It is 8 pixels wide per character and 16 pixels high, so "12.5"
                    // gets a 32 × 16 box.
                    Rectangle valueFontRect = new Rectangle(FBRect.Right + 1, GetPoint().Y - 6,
                        valueFontLength * currentValue.Length, valueFontLength + 8);

                    // 在输出节点右侧绘制当前值
                    g.DrawString(currentValue, valueFont, valueBrush,
                        valueFontRect, valuestringformat);
                }
                catch { }
                // 数据对象的释放
                valueFont.Dispose();
                valueBrush.Dispose();
                valuestringformat.Dispose();
            }
        }
        // 输出节点矩形
        public Rectangle NodeRect()
        {
            // 输出节点的尺寸
            Rectangle OutRect = new Rectangle(GetPoint().X, GetPoint().Y, GlobalParam.nodeWidth, GlobalParam.nodeHeight);
            return OutRect;
        }
        // 输出节点名称的文字矩形，位于节点矩形左侧
        // 宽度为字体高度乘以字符数，高度与字体高度一致
        private Rectangle FontRect(int fontHeight, int CharNo)  // fontHeight : 字体高度
        {
            return new Rectangle(GetPoint().X - fontHeight * CharNo, GetPoint().Y, fontHeight * CharNo, fontHeight);
        }
        // 输出节点矩形的左上角坐标
        private Point GetPoint()
        {
            // X puts the node against the block's right border. Y stacks nodes downward one
            // nodeHeight + nodeDistance step per number, so node 1 has no extra offset and node 2
            // sits one step lower.
            return new Point(FBRect.Right - GlobalParam.nodeWidth - GlobalParam.OffsetToLeftRightBorder,
                FBRect.Y + GlobalParam.OffsetToTopBottomBorder + GlobalParam.OffsetNodeToLine + (GlobalParam.nodeHeight + GlobalParam.nodeDistance) * (NodeNo - 1));
        }
        // 求连接点
        public Point LinkPoint() // 求得连接点的位置
        {
            // Connections attach at the block's right edge, at the vertical middle of the node.
            // The count chooses a small vertical shift so that lines from the same node spread
            // apart.
            int linkNumber = ConnectionCount;
            Point p = new Point(0, 0);
            Point linkp = new Point(0, 0);
            p.X = FBRect.Right;
            linkp.X = FBRect.Right;
            p.Y = GetPoint().Y + GlobalParam.nodeHeight / 2;

            // The shifts alternate above and below the middle: counts 2 to 7 give -1, +1, -2, +2,
            // -3, +3. With a middle Y of 100 and a count of 4, the result is 98. A count of 0, 1
            // or more than 7 gives the middle.
            switch (linkNumber)
            {
                case 1:
                    linkp.Y = p.Y;
                    break;
                case 2:
                    linkp.Y = p.Y - 1;
                    break;
                case 3:
                    linkp.Y = p.Y + 1;
                    break;
                case 4:
                    linkp.Y = p.Y - 2;
                    break;
                case 5:
                    linkp.Y = p.Y + 2;
                    break;
                case 6:
                    linkp.Y = p.Y - 3;
                    break;
                case 7:
                    linkp.Y = p.Y + 3;
                    break;
                default:
                    linkp.Y = p.Y;
                    break;
            }
            return linkp;   // 返回连接点的位置
        }
        // point 是否在输出节点之内（判断鼠标是否位于这个节点之上）
        public bool PointInNode(Point point)
        {
            // Hit-testing uses the same rectangle that Draw paints, so a click registers only on
            // the drawn node.
            return NodeRect().Contains(point);
        }
        // 光标在输出节点上时显示十字光标
        public Cursor GetCursor(Point point)
        {
            if (PointInNode(point))  // 光标在此节点
                return Cursors.Cross;
            return Cursors.Default;

        }

    }
    /// <summary>
    /// A logarithm-style block with inputs IN and BASE and one output OUT. IN and OUT are set to
    /// DOUBLE, and BASE keeps the default value type of its node.
    /// </summary>
    [Serializable]
    // 定义函数块类 Log_FB

    public class LOG_FB : FBObject
    {
        public LOG_FB(Point point, DrawArea drawArea)
        {
            ObjName = drawArea.CreateObjName(); // 对象的名称
            InCount = 2;    // 输入节点的个数为2
            OutCount = 1;   // 输出节点的个数为1
            int width = GlobalParam.FBWidth;    // 矩形框的宽度
            // 我们所绘制的矩形的高度
            int height = 40 + GlobalParam.nodeHeight * Math.Max(InCount, OutCount) + GlobalParam.nodeDistance *
                (Math.Max(InCount, OutCount) - 1);    // 矩形的高度
            FBRect = new Rectangle(point.X, point.Y, width, height);    //  填充矩形
            FBType = GlobalParam.FBType.LOG;
            // 增加两个输入节点
            InNodeObject in_node_1 = new InNodeObject(FBRect, 1, "IN");
            InNodeList.Add(in_node_1);
            in_node_1.ValueType = GlobalParam.ValueType.DOUBLE;
            InNodeObject in_node_2 = new InNodeObject(FBRect, 2, "BASE");
            InNodeList.Add(in_node_2);

            // 增加 1 个输出节点
            OutNodeObject out_node_1 = new OutNodeObject(FBRect, 1, "OUT");
            OutNodeList.Add(out_node_1);
            out_node_1.ValueType = GlobalParam.ValueType.DOUBLE;
        }
        // 绘图输入输出节点和函数块背景
        public override void Draw(Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);
            for (int i = 0; i < InNodeList.Count; i++)
            {
                InNodeObject InNode = (InNodeObject)InNodeList[i];
                InNode.FBRect = FBRect;
                InNode.Draw(g, drawArea);
            }
            OutNodeObject OutNode = (OutNodeObject)OutNodeList[0];
            OutNode.FBRect = FBRect;
            OutNode.Draw(g, drawArea);
        }
    }

    /// <summary>
    /// A timer block with inputs IN and TIME and one output OUT, built the same way as the other
    /// two-input blocks.
    /// </summary>
    [Serializable]
    // 定义定时器函数块类
    public class TIMER_FB : FBObject
    {
        public TIMER_FB(Point point, DrawArea drawArea)
        {
            ObjName = drawArea.CreateObjName();
            InCount = 2;
            OutCount = 1;
            int width = GlobalParam.FBWidth;
            //函数块图像的高度
            int height = 40 + GlobalParam.nodeHeight * Math.Max(InCount, OutCount) + GlobalParam.nodeDistance *
                (Math.Max(InCount, OutCount) - 1);
            FBRect = new Rectangle(point.X, point.Y, width, height);
            FBType = GlobalParam.FBType.TIMER;
            //第一个输入节点
            InNodeObject inNode1 = new InNodeObject(FBRect, 1, "IN");
            InNodeList.Add(inNode1);
            //第二个输入节点
            InNodeObject inNode2 = new InNodeObject(FBRect, 2, "TIME");
            InNodeList.Add(inNode2);
            OutNodeObject outNode1 = new OutNodeObject(FBRect, 1, "OUT");
            OutNodeList.Add(outNode1);
        }
        // 绘图输入输出节点和函数块背景
        public override void Draw(Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);
            for (int i = 0; i < InNodeList.Count; i++)
            {
                InNodeObject InNode = (InNodeObject)InNodeList[i];
                InNode.FBRect = FBRect;
                InNode.Draw(g, drawArea);
            }
            OutNodeObject OutNode = (OutNodeObject)OutNodeList[0];
            OutNode.FBRect = FBRect;
            OutNode.Draw(g, drawArea);
        }
    }

    /// <summary>
    /// A one-input, one-output block, so its height formula reduces to 40 + nodeHeight with no node
    /// gap.
    /// </summary>
    [Serializable]
    // 定义函数块类 Cos_FB
    public class COS_FB : FBObject
    {
        public COS_FB(Point point, DrawArea drawArea)
        {
            ObjName = drawArea.CreateObjName(); // 对象的名称
            InCount = 1;    // 输入节点的个数为1
            OutCount = 1;   // 输出节点的个数为1
            int width = GlobalParam.FBWidth;    // 矩形框的宽度
            // 我们所绘制的矩形的高度

            int height = 40 + GlobalParam.nodeHeight * Math.Max(InCount, OutCount) + GlobalParam.nodeDistance *
                (Math.Max(InCount, OutCount) - 1);    // 矩形的高度
            FBRect = new Rectangle(point.X, point.Y, width, height);    //  填充矩形
            FBType = GlobalParam.FBType.COS;
            // 增加 1 个输入节点
            InNodeObject in_node_1 = new InNodeObject(FBRect, 1, "IN");
            InNodeList.Add(in_node_1);
            // 增加 1 个输出节点
            OutNodeObject out_node_1 = new OutNodeObject(FBRect, 1, "OUT");
            OutNodeList.Add(out_node_1);
        }
        // 绘图输入输出节点和函数块背景
        public override void Draw(Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);
            for (int i = 0; i < InNodeList.Count; i++)
            {
                InNodeObject InNode = (InNodeObject)InNodeList[i];
                InNode.FBRect = FBRect;
                // 调用函数对输入节点进行绘图
                InNode.Draw(g, drawArea);
            }
            OutNodeObject OutNode = (OutNodeObject)OutNodeList[0];
            OutNode.FBRect = FBRect;
            OutNode.Draw(g, drawArea);
        }
    }

    /// <summary>
    /// A two-input block whose inputs IN1 and IN2 and output OUT are all typed DOUBLE.
    /// </summary>
    [Serializable]
    // 定义函数块类 Sub_FB
    public class SUB_FB : FBObject
    {
        public SUB_FB(Point point, DrawArea drawArea)
        {
            ObjName = drawArea.CreateObjName(); // 对象的名称
            InCount = 2;    // 输入节点的个数为2
            OutCount = 1;   // 输出节点的个数为1
            int width = GlobalParam.FBWidth;    // 矩形框的宽度
            // 我们所绘制的矩形的高度

            int height = 40 + GlobalParam.nodeHeight * Math.Max(InCount, OutCount) + GlobalParam.nodeDistance *
                (Math.Max(InCount, OutCount) - 1);    // 矩形的高度
            FBRect = new Rectangle(point.X, point.Y, width, height);    //  填充矩形
            FBType = GlobalParam.FBType.SUB;
            // 增加2个输入节点
            for (int i = 1; i <= InCount; i++)
            {
                string tempInNodeName = "IN" + i.ToString();
                InNodeObject inNode = new InNodeObject(FBRect, i, tempInNodeName);
                InNodeList.Add(inNode);
                // The type is set on each input inside the loop, so every generated input gets
                // DOUBLE, not just the first.
                inNode.ValueType = GlobalParam.ValueType.DOUBLE;
            }

            // 增加 1 个输出节点
            OutNodeObject outNode = new OutNodeObject(FBRect, 1, "OUT");
            OutNodeList.Add(outNode);
            outNode.ValueType = GlobalParam.ValueType.DOUBLE;
        }
        // 绘图输入输出节点和函数块背景
        public override void Draw(Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);
            for (int i = 0; i < InNodeList.Count; i++)
            {
                InNodeObject InNode = (InNodeObject)InNodeList[i];
                InNode.FBRect = FBRect;
                InNode.Draw(g, drawArea);
            }
            OutNodeObject OutNode = (OutNodeObject)OutNodeList[0];
            OutNode.FBRect = FBRect;
            OutNode.Draw(g, drawArea);
        }
    }

    /// <summary>
    /// 绘图工具类
    /// </summary>
    public abstract class Tool
    {
        /// <summary>
        /// Each handler does nothing by default, so a concrete tool overrides only the mouse events
        /// it needs.
        /// </summary>
        public virtual void OnMouseDown(DrawArea drawArea, MouseEventArgs e) { }
        public virtual void OnMouseMove(DrawArea drawArea, MouseEventArgs e) { }
        public virtual void OnMouseUp(DrawArea drawArea, MouseEventArgs e) { }
    }
}
