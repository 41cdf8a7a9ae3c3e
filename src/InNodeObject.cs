/*
 * Models an input node of a function block, keeping a copy of the block's rectangle and its own
 * NodeNo, counted from 1. It derives every position from these two through GetPoint, so the owning
 * block must copy its current FBRect in before drawing or hit testing. Draw paints the 8x8 node
 * box with a bevel that flips when Linked is set, adds an arrowhead at the block edge and writes
 * the node name. In DEBUG or ONLINE mode it also writes CurrentValue to the left of the block. The
 * PID error fields, Owner and UpStream are only stored here.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace valdeLix
{
	/// <summary>
	/// InNodeObject 输入节点对象类	
	/// </summary>
	[Serializable]
	public class InNodeObject
	{
        private int upStream = 0; // 上游功能块的个数
        /// <summary>
        /// These three PID values are kept per input node; this class only exposes them through the
        /// accessors below.
        /// </summary>
        private double _LastError =0;    //PID当前采样周期的偏差
        private double _PrevError = 0;   //PID上个采样周期的偏差
        private double _SumError = 0;    //PID偏差的积分
        /// <summary>
        /// PID当前周期输出偏差 2010-3-11
        /// </summary>
        [Browsable(false)]
        public double LastError
        {
            get { return _LastError; }
            set { _LastError = value; }
        }

        /// <summary>
        /// PID前一周期输出偏差
        /// </summary>
        [Browsable(false)]
        public double PrevError
        {
            get { return _PrevError; }
            set { _PrevError = value; }
        }

        /// <summary>
        /// PID偏差积分
        /// </summary>                                      
        [Browsable(false)]                                  
        public double SumError
        {
            get { return _SumError; }
            set { _SumError = value; }
        }    
        private string owner;           //存储关联的变量 
        private bool linked;			//输入节点是否关联
        private string nodeName;        //节点名称
        private GlobalParam.IO_Type ioType; //输入输出类型
		private int nodeNo;				//节点编号（节点挨着该功能块的第几个）
		private Rectangle fbRect;       //定位矩形
		/// <summary>
		/// Excluded from serialization, so Cursor comes back null after deserialization until it is
		/// set again.
		/// </summary>
		[NonSerialized()]                     //非序列化标记
		private Cursor cursor;          //光标类型 

		/// <summary>
		/// Holds DIGITAL, the enum's first member, until a block constructor assigns another type.
		/// </summary>
		private GlobalParam.ValueType valueType;
        
		//2009-12-22
		//临时运算当前值
		private string currentValue;
		

		#region 属性集

        /// <summary>
        /// 关联变量
        /// </summary>
        [Browsable(true)]
        [Description("对象关联的变量：为数字时认为是直接输入的值，为字符串时认为是物理变量")]
        [Category("关联变量")]
        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }
       
        /// <summary>
        /// 输入节点是否已连接
        /// </summary>
        [Browsable(false)]
        public bool Linked
		{
			get { return linked; }
			set { linked = value; } 
		}

        /// <summary>
        /// 上游功能块的个数 
        /// </summary>
        [Browsable(false)]
        public int UpStream
        {
            get { return upStream; }
            set { upStream = value; }
        }

        /// <summary>
        /// 输入节点名称
        /// </summary>
		[Browsable(false)]
		public string NodeName
		{
			get{ return nodeName; }
			set{ nodeName = value; }
		}

        /// <summary>
        /// 输入/输出类型    2009-12-22
        /// </summary>
       
        [Browsable(false)]
        public GlobalParam.IO_Type IOType
        {
            get { return ioType; }
            set { ioType = value; }
        }

        ///<summary>
        /// 节点索引号
        ///</summary>
		[Browsable(false)]
		public int NodeNo
		{
			get{ return nodeNo; }
			set{ nodeNo = value; }
		}

        ///<summary>
        /// 输入节点的位置和尺寸 
        ///</summary>
        [Browsable(true)]
        [Description("对象的位置与尺寸")]
        [Category("位置尺寸")]
         public Rectangle FBRect
		{
            get { return fbRect; }
            set { fbRect = value; } 
		}

        ///<summary>
        /// 光标类型
        ///</summary>
		[Browsable(false)]
		public Cursor Cursor
		{
			get{ return cursor; }
			set{ cursor = value; }
		}

        /// <summary>
        /// 节点变量类型 2009-12-22
        /// </summary>    
        [Browsable(false)]
        public GlobalParam.ValueType ValueType
		{
			get{ return valueType; }
			set{ valueType = value; }
		}


		/// <summary>
		/// 当前值
		/// </summary>
        [Browsable(false)]
		public string CurrentValue
		{
			get{ return currentValue; }
			set{ currentValue = value; }
		}
		#endregion

		#region 方法部分

		/// <summary>
        /// 带参数构造函数
        /// </summary>
		/// <param name="fb_rect">功能块定位框</param>
		/// <param name="node_No">输入节点索引号</param>
		/// <param name="node_Name">输入节点名称</param>
		public InNodeObject(Rectangle fb_rect, int node_No, string node_Name)
		{
			IOType = GlobalParam.IO_Type.INPUT;
			NodeNo = node_No;
			NodeName = node_Name;   //输入节点名称
			Linked = false;
			// A copy of the block's rectangle at construction time; it follows later moves only
			// when the block assigns FBRect again.
			fbRect = fb_rect;
            // Starts as "0", so DrawValue has text whose Length it can read.
            currentValue = "0";
            Owner = "";
		}

		/// <summary>
		/// 绘制输入节点方法（包括一个内部定位矩形，一个外部定位矩形和文本框）
		/// </summary>
		/// <param name="g">与控件相关联的Graphics</param>
		public void Draw(Graphics g,DrawArea drawArea)
		{
			Pen p = new Pen(Color.White,1);
			SolidBrush fillBrush = new SolidBrush(Color.FromArgb(208,208,208));
			Font font = new Font("Bold",6);
			SolidBrush fBrush = new SolidBrush(Color.FromArgb(0,0,0));

			//绘制输入节点矩形
			g.DrawRectangle(p,NodeRect());
			g.FillRectangle(fillBrush,NodeRect());
			// Corners of the node box: GetPoint is the top-left, arrowPoint the top-right,
			// arrowShorterPoint the bottom-right and shortPoint the bottom-left.
			Point arrowPoint = new Point(GetPoint().X + GlobalParam.nodeWidth,GetPoint().Y);
			Point arrowShorterPoint = new Point(GetPoint().X + GlobalParam.nodeWidth,GetPoint().Y + GlobalParam.nodeHeight);
			Point shortPoint = new Point(GetPoint().X,GetPoint().Y + GlobalParam.nodeHeight);
			//绘制箭头
			if (Linked)
			{
				// When linked, the top and left edges are dark and the bottom and right white, so
				// the box looks pressed in; the unlinked branch swaps the colours.
				p.Color = Color.FromArgb(50,50,50);
				g.DrawLine(p,GetPoint(),arrowPoint);
				g.DrawLine(p,GetPoint(),shortPoint);
				p.Color = Color.White;
				g.DrawLine(p,arrowPoint,arrowShorterPoint);
				g.DrawLine(p,arrowShorterPoint,shortPoint);
				DrawTriangle(g);
			}
			else
			{
				p.Color = Color.White;
				g.DrawLine(p,GetPoint(),arrowPoint);
				g.DrawLine(p,GetPoint(),shortPoint);
				p.Color = Color.FromArgb(50,50,50);
				g.DrawLine(p,arrowPoint,arrowShorterPoint);
				g.DrawLine(p,arrowShorterPoint,shortPoint);
			}

			//绘制节点名
			g.DrawString(NodeName,font,fBrush,FontRect(font.Height,GlobalParam.nodeWidth));

            //绘制节点实时值 2010-03-10
            if (drawArea.RunMode == GlobalParam.RunMode.DEBUG || drawArea.RunMode == GlobalParam.RunMode.ONLINE)
            {
                // Values appear only in DEBUG and ONLINE; in EDIT mode only the box, the arrow and
                // the name are drawn.
                DrawValue(g);
            }
			fillBrush.Dispose();
			p.Dispose();
			fBrush.Dispose();
			font.Dispose();
		}

		/// <summary>
        /// 绘制节点的实时值
        /// </summary>
        /// <param name="g">与控件相关联的Graphics</param>
        public void DrawValue(Graphics g)
        {
			int fontWidth = 8;

			// An empty string draws nothing; the text width is estimated at 8 pixels per
			// character.
			if (currentValue.Length>0)
			{
				Font font1 = new Font("Bold",fontWidth);
				SolidBrush valueBrush = new SolidBrush(Color.Blue);
				StringFormat sFormat = new StringFormat() ;
				sFormat.Alignment = StringAlignment.Far;
				try
				{
					// Right-aligned in a box that ends 5 pixels left of the block. For "12.5" the
					// box is 32 wide and starts at FBRect.Left - 37. It runs from 8 pixels above
					// the node top down to the node bottom.
					Rectangle rect = new Rectangle(FBRect.Left-fontWidth*currentValue.Length-5,GetPoint().Y-GlobalParam.nodeHeight,fontWidth*currentValue.Length,fontWidth+GlobalParam.nodeHeight);  //偏移5像素
					g.DrawString(currentValue,font1,valueBrush,rect,sFormat);
				}
				catch{}

				font1.Dispose();
				valueBrush.Dispose();
				sFormat.Dispose();
			}
        }
        
        /// <summary>
        /// 绘制箭头
        /// </summary>
        /// <param name="g">与控件相关的Graphics类对象</param>
        public void DrawTriangle(Graphics g)
		{
			// The base is 4 pixels left of the link point and spans 2 pixels up and down. The tip
			// is 1 pixel left of it, so the head points right at the block edge.
			Point arrowStart = new Point(LinkPoint().X - 4, LinkPoint().Y - 2);
			Point arrowEnd = new Point(LinkPoint().X - 4, LinkPoint().Y + 2);
			Pen p1 = new Pen(Color.Black,1);
			g.DrawLine(p1,arrowStart,arrowEnd);
			g.DrawLine(p1,arrowStart,new Point(LinkPoint().X -1, LinkPoint().Y));
			g.DrawLine(p1,arrowEnd,new Point(LinkPoint().X -1, LinkPoint().Y));

			p1.Dispose();
		}

		/// <summary>
        /// 输入节点定位矩形(外部定位矩形)
        /// </summary>
        /// <returns>定位矩形</returns>
        public Rectangle NodeRect()
		{
			// An 8x8 box whose top-left is GetPoint; it is also the hit area used by PointInNode
			// and GetCursor.
			Rectangle nodeRect = new Rectangle(GetPoint().X, GetPoint().Y, GlobalParam.nodeWidth, GlobalParam.nodeHeight);
			return nodeRect;
		}
        ///<summary>
        /// 节点左上角外部坐标
        ///</summary>
        ///<returns>坐标点</returns>
        private Point GetPoint()
		{
			Point point = new Point();
			// Five pixels in from the block's left edge.
			point.X = FBRect.X + GlobalParam.OffsetToLeftRightBorder;
			// Rows start 20 pixels below the block top (15 + 5) and step by 16 (node height 8 plus
			// gap 8). NodeNo 1 is at Y + 20 and NodeNo 2 at Y + 36.
			point.Y = FBRect.Y + GlobalParam.OffsetToTopBottomBorder + GlobalParam.OffsetNodeToLine + (GlobalParam.nodeHeight + GlobalParam.nodeDistance)* (NodeNo-1);
			return point;
		}

		/// <summary>
        /// 节点名称出现的相对坐标
        /// </summary>
        /// <param name="fontHeight">字体高度</param>
        /// <param name="CharNo">节点名称的长度</param>
        /// <returns>定位矩形</returns>
        private Rectangle FontRect(int fontHeight,int CharNo)
		{
			// Starts 1 pixel right of the node box. It is one font height tall and eight font
			// heights wide, since Draw passes nodeWidth as CharNo.
			return new Rectangle(GetPoint().X + GlobalParam.nodeWidth + GlobalParam.textOffsetToNode,GetPoint().Y,fontHeight*CharNo,fontHeight);
		}

		/// <summary>
        /// 相关的输入坐标
        /// </summary>
        /// <returns>一个坐标点</returns>
        public Point LinkPoint()
		{
			Point point = new Point();
			point.X = FBRect.X;
			// X is the block's left edge rather than the node box, so connections end on the block
			// outline at the node's mid-height. NodeNo 1 gives Y + 24, matching
			// FBObject.LinkInPoint(0).
			point.Y = GetPoint().Y + GlobalParam.nodeHeight/2;
			return point;
		}

		/// <summary>
        /// 确定坐标点是否在节点内部
        /// </summary>
        /// <param name="point">坐标点</param>
        /// <returns>如果在节点内部返回真，否则返回假</returns>
        public bool PointInNode(Point point)
		{
			return NodeRect().Contains(point);
		}

		/// <summary>
        /// 获取外部定位矩形框的光标
        /// </summary>
        /// <param name="point">坐标点</param>
        /// <returns>光标类型</returns>
        public Cursor GetCursor(Point point)
		{
			if (PointInNode(point))
			{
				// The cross cursor shows only over the node box; every other point gets the
				// default cursor.
				return Cursors.Cross;
			}
			return Cursors.Default;
		}    

		#endregion
	}
}
