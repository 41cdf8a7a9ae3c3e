/*
 * Abstract base for function blocks on the drawing surface, holding the block's rectangle, its
 * input and output node lists, a connection list and the shared background drawing. Subclass
 * constructors set InCount, OutCount and FBType, size FBRect from those counts and fill the node
 * lists. Their Draw methods call DrawBackground and then draw the nodes. Hit testing, four corner
 * handles, moving and width-only resizing all act on FBRect alone. LinkInPoint and LinkOutPoint
 * turn a zero-based node index into the point on the left or right edge where a connection meets
 * that node.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace valdeLix
{	

	/// <summary>
	/// FBObject 功能块类，是所有功能块的基类
    /// </summary>
    /// 
    [Serializable]
	public abstract class FBObject : DrawObject
	{
		private GlobalParam.FBType fbType;
		/// <summary>
		/// The larger of inCount and outCount sets how many node rows DrawBackground's lower
		/// divider allows for.
		/// </summary>
		private int inCount;
		private int outCount;
		/// <summary>
		/// Shown as "#n" in the bottom band of the block; this class only stores it.
		/// </summary>
		private int executeOrder;
		private ArrayList inNodeList;
		private ArrayList outNodeList;
		private ArrayList attachConnections;

		#region  属性段

        /// <summary>
        /// FBObject类的默认构造函数
        /// </summary>
		public FBObject()
		{
			ObjectType = GlobalParam.ObjectType.FunctionBlock;
			inNodeList = new ArrayList();
			outNodeList = new ArrayList();
			attachConnections = new ArrayList();
			// The lists exist and ObjectType is set before any subclass constructor body runs, so
			// subclasses can add nodes straight away.
			this.GenerateID(GlobalParam.ObjectType.FunctionBlock);
		}

        /// <summary>
        /// 功能块类型
        /// </summary>
		[Browsable(false)]
		public GlobalParam.FBType FBType
		{
			get{ return fbType; }
			set{ fbType = value; }
		}

        /// <summary>
        /// 功能块的输入个数
        /// </summary>
		[Browsable(false)]
		public int InCount
		{    
			get{ return inCount; }
			set{ inCount = value; }
		}

        /// <summary>
        /// 功能块的输出个数
        /// </summary>
		[Browsable(false)]
		public int OutCount
		{
			get{ return outCount; }
			set{ outCount = value; }
		}

        /// <summary>
        /// 功能块的执行顺序号  2009-12-22
        /// </summary>
        [Browsable(false)]
        public int ExecuteOrder
        {
            get { return executeOrder; }
            set { executeOrder = value; }
        }

        /// <summary>
        /// 功能块的输入节点集
        /// </summary>
		[Browsable(false)]
		public ArrayList InNodeList
		{
			get {return inNodeList ;}
			set {inNodeList =value ;}
		}

        /// <summary>
        /// 功能块的输出节点集
        /// </summary>
		[Browsable(false)]
		public ArrayList OutNodeList
		{
			get { return outNodeList ;}
			set { outNodeList = value ;}
		}

        /// <summary>
        /// 功能块的连接线集
        /// </summary>
		[Browsable(false)]
		public ArrayList AttachConnections 
		{
			get {return attachConnections;}
			set {attachConnections = value;}
		}

		#endregion

		#region  方法段

        /// <summary>
        /// 绘制功能块的背景
        /// </summary>
        /// <param name="InNo">输入节点的个数</param>
        /// <param name="OutNo">输出节点的个数</param>
        /// <param name="g">与绘控件相关联的Graphics</param>
        public void DrawBackground(int InNo, int OutNo,Graphics g)
		{
			// Inset one pixel on each side: the black outline goes on FBRect, and the fill and
			// bevel lines go on this inner area.
			Rectangle outer = new Rectangle(FBRect.X + 1, FBRect.Y + 1, FBRect.Width -2, FBRect.Height- 2);
			Pen pen = new Pen(Color.Black,1);
			SolidBrush brush = new SolidBrush(Color.FromArgb(208,208,208));
			Font font = new Font("Bold",7);
			SolidBrush fBrush = new SolidBrush(Color.Brown);
			StringFormat sFormat = new StringFormat() ;
			sFormat.Alignment = StringAlignment.Center;
			//绘制功能块边沿
			g.DrawRectangle(pen,FBRect);
			// One pen is recoloured between steps: white for the top and left edges, then grey for
			// the bottom and right, giving a raised look.
			pen.Color = Color.White;
			g.DrawRectangle(pen,outer);
			g.FillRectangle(brush,outer);
			//绘制功能块边框
			int fbBottomLine =   outer.Top + GlobalParam.OffsetToTopBottomBorder + 10 + GlobalParam.nodeHeight*Math.Max(InCount,OutCount) + GlobalParam.nodeDistance*(Math.Max(InCount,OutCount) -1) -2;
			//上
			g.DrawLine(pen,outer.Left,outer.Top,outer.Right,outer.Top);
			//左
			g.DrawLine(pen,outer.Left,outer.Top,outer.Left,outer.Bottom);
			//下
			pen.Color = Color.FromArgb(100,100,100);
			g.DrawLine(pen,outer.Left,outer.Bottom,outer.Right,outer.Bottom);
			//右
			g.DrawLine(pen,outer.Right,outer.Top,outer.Right,outer.Bottom);
			//字段
			pen.Color = Color.FromArgb(100,100,100);
			// Upper divider, 15 pixels (OffsetToTopBottomBorder) below the inner top, closing off
			// the band that holds the block name.
			g.DrawLine(pen,outer.Left,outer.Top+GlobalParam.OffsetToTopBottomBorder,outer.Right-1,outer.Top+GlobalParam.OffsetToTopBottomBorder);
			// The lower divider sits just above the bottom band. For InCount 2 and OutCount 1 it
			// is outer.Top + 15 + 10 + 16 + 8 - 2, which is FBRect.Y + 48. A block built that way
			// is 64 high, so a 16-pixel band is left for the order number.
			g.DrawLine(pen,outer.Left,fbBottomLine,outer.Right-1,fbBottomLine);

			pen.Color = Color.White;
			// Each divider gets a white line one pixel below its grey one, giving an etched
			// groove.
			g.DrawLine(pen,outer.Left,outer.Top+GlobalParam.OffsetToTopBottomBorder+1,outer.Right-1,outer.Top+GlobalParam.OffsetToTopBottomBorder+1);
			g.DrawLine(pen,outer.Left,fbBottomLine+1,outer.Right-1,fbBottomLine+1);	
		
			//绘制功能块名
			g.DrawString(ObjName,font,fBrush,FontRect(font.Height,8),sFormat);
			//绘制功能块类型
			g.DrawString(FBType.ToString(),font,fBrush,FBTypeRect(font.Height,8),sFormat);
			//绘制功能块执行顺序  2009-12-22
			int xp = FBRect.Left + FBRect.Width/2;
			// Centred like the name, eight font heights wide, and placed one pixel above the
			// block's bottom edge.
			Rectangle ExecuteOrderRect = new Rectangle(xp - font.Height*8/2,FBRect.Bottom - font.Height-1,font.Height*8,font.Height);
			fBrush.Color = Color.Blue;
			g.DrawString("#"+ExecuteOrder.ToString(),font,fBrush,ExecuteOrderRect,sFormat);

			pen.Dispose();
			brush.Dispose();
			font.Dispose();
			sFormat.Dispose();
			fBrush.Dispose();
		}

        /// <summary>
        ///重载DrawObject基类中的HandleCount属性
        /// </summary>
		public override int HandleCount
		{
			// One handle per corner, numbered 1 to 4 clockwise from top-left, as GetHandle maps
			// them.
			get{ return 4;}
		}

        /// <summary>
        /// 重载DrawObject基类中的GetHandle方法
        /// </summary>
        /// <param name="handleNumber">句柄号，只对1，2，3，4时有效</param>
        /// <returns>一个Point对象</returns>
        public override Point GetHandle(int handleNumber)
		{
			int x = FBRect.X;
			int y = FBRect.Y ;
			// Any number outside 1 to 4 falls through to the top-left corner set above.
			switch (handleNumber) 
			{
				case 1: 
					x = FBRect.X;
					y = FBRect.Y;
					break;
				case 2:
					x = FBRect.Right;
					y = FBRect.Y;
					break;
				case 3:
					x = FBRect.Right;
					y = FBRect.Bottom;
					break;
				case 4:
					x = FBRect.X;
					y = FBRect.Bottom;
					break;
			}
			return new Point(x, y);
		}

        /// <summary>
        /// 重载DrawObject基类的HitText方法
        /// </summary>
        /// <param name="point">定位点</param>
        /// <returns>0 表示命中当前对象，-1 表示没有命中，大于零的整数表示命中对象的句柄</returns>
        public override int HitTest(Point point) 
		{
			if (Selected) 
			{
				// Handles are tested only while selected and before the body, so a click on a
				// corner returns the handle number rather than 0.
				for (int i = 1; i <= HandleCount; i++) 
				{
					if(GetHandleRectangle(i).Contains(point))
						return i;
				}
			}
			if (PointInObject(point))
				return 0;
			return -1;
		}

        /// <summary>
        ///  重载DrawObject基类的PointInObject方法
        /// </summary>
        /// <param name="point">定位点</param>
        /// <returns>如果定位点像素在功能块对象内部，则返回true，否则返回false</returns>
        public override bool PointInObject(Point point)
		{
			return FBRect.Contains(point);
		}

        /// <summary>
        /// 重载DrawObject基类的GetHandleCursor方法
        /// </summary>
        /// <param name="handleNumber">句柄号</param>
        /// <returns>光标类型</returns>
        public override Cursor GetHandleCursor(int handleNumber)
		{
			switch (handleNumber) 
			{
				case 1:
					return Cursors.SizeNWSE;
				case 2:
					return Cursors.SizeNESW;
				case 3:
					return Cursors.SizeNWSE;
				case 4:
					return Cursors.SizeNESW;
				default:
					return Cursors.Default;
			}
		}

        /// <summary>
        /// 重载DrawObject基类的IntersectsWith方法
        /// </summary>
        /// <param name="rectangle">一个Rectangle对象</param>
        /// <returns>如果功能块完全在Rectangle内部，则返回true,否则返回false</returns>
		public override bool IntersectsWith(Rectangle rectangle)
		{
			// Containment, not overlap: a block lying only partly inside the rectangle returns
			// false.
			return rectangle.Contains(FBRect);
		}

        /// <summary>
        /// 设置功能块的定位矩形
        /// </summary>
        /// <param name="x">矩形左上角X坐标</param>
        /// <param name="y">矩形左上角y坐标</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        protected void SetRectangle(int x, int y, int width, int height)
		{
			FBRect = new Rectangle(x,y,width,height);
		}

        /// <summary>
        /// 重载DrawObject基类的Move方法
        /// </summary>
        /// <param name="deltaX">当前位置到新位置X变化量</param>
        /// <param name="deltaY">当前位置到新位置Y变化量</param>
        public override void Move(int deltaX,int deltaY) 
		{
			// Only FBRect moves; the node objects get the new rectangle when a subclass Draw
			// copies FBRect into them.
			FBRect = new Rectangle(FBRect.X+deltaX, FBRect.Y+deltaY, FBRect.Width, FBRect.Height);
		}

        ///<summary>
        ///重载DrawObject基类的MoveHandleTo方法
        ///</summary>
        ///<param name="point">新句柄的坐标</param>
        ///<param name="handleNumber">句柄号</param>
		public override void MoveHandleTo(Point point, int handleNumber)
		{
			int left = FBRect.Left;
			int top = FBRect.Top;
			int right = FBRect.Right;
			int bottom = FBRect.Bottom;
			// Only the right edge can change, through handles 2 and 3; handles 1 and 4 rebuild the
			// same rectangle. The width must stay strictly between 50 and 180. With left at 100,
			// dragging to X 220 gives width 120, which is taken; dragging to X 140 gives 40, which
			// is ignored.
			switch (handleNumber) 
			{
				case 1:
					break;
				case 2:
					if ((point.X - left > GlobalParam.MinFBWidth) && (point.X - left < GlobalParam.MaxFBWidth))
						right = point.X;
					break;
				case 3:
					if ((point.X - left > GlobalParam.MinFBWidth) && (point.X - left < GlobalParam.MaxFBWidth))
						right = point.X;
					break;
				case 4:
					break;
			}
			SetRectangle(left,top,right - left,bottom - top);
		}

        ///<summary>
        /// 绘制功能块名称时调用的方法
        ///</summary>
        ///<param name="fontHeight">字体高度</param>
        ///<param name="CharNo">CharNo个字符</param>
        ///<returns>返回定位矩形（Rectangle）</returns>
        private Rectangle FontRect(int fontHeight,int CharNo)
		{
			int xp = FBRect.Left + FBRect.Width/2;
			// Centred on the block's middle X, fontHeight*CharNo wide and three pixels below the
			// top, inside the upper band.
			return new Rectangle(xp - fontHeight*CharNo/2,FBRect.Top + 3,fontHeight*CharNo,fontHeight);
		}
        ///<summary>
        ///绘制功能块类型时调用的方法
        ///</summary>
        ///<param name="fontHeight">字体高度</param>
        ///<param name="CharNo">CharNo个字符</param>
        ///<returns>一个定位矩形（Rectangle）</returns>
        private Rectangle FBTypeRect(int fontHeight,int CharNo)
		{
			int xp = FBRect.Left + FBRect.Width/2;
			// Same centring, but one font height above FBRect.Top, so the type name sits outside
			// the block.
			return new Rectangle(xp - fontHeight*CharNo/2,FBRect.Top - fontHeight,fontHeight*CharNo,fontHeight);
		}

        ///<summary>
        ///关联的输入点的坐标（相对框的坐标）
        ///</summary>
        ///<param name="InNo">输入的节点索引号</param>
        ///<returns>一个坐标</returns>
        public Point LinkInPoint(int InNo)
		{
			// InNo counts from 0, while InNodeObject counts from 1. Index 0 gives Y + 15 + 5 + 0 +
			// 4 = Y + 24, the same point as InNodeObject.LinkPoint for NodeNo 1, and each further
			// index adds 16.
			return new Point(FBRect.X, FBRect.Y + GlobalParam.OffsetToTopBottomBorder + GlobalParam.OffsetNodeToLine + (GlobalParam.nodeHeight + GlobalParam.nodeDistance)* InNo + GlobalParam.nodeHeight/2);
		}

        ///<summary>
        ///输出点的坐标
        ///</summary>
        ///<param name="OutNo">输出点的节点索引号</param>
        ///<returns>一个坐标</returns>
        public Point LinkOutPoint(int OutNo)
		{
			// Mirror of LinkInPoint on the right edge, with the same zero-based index and 16-pixel
			// row pitch.
			return new Point(FBRect.Right, FBRect.Y + GlobalParam.OffsetToTopBottomBorder + GlobalParam.OffsetNodeToLine + (GlobalParam.nodeHeight + GlobalParam.nodeDistance)* OutNo + GlobalParam.nodeHeight/2);
		}
		#endregion
	}
}
