using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace valdeLix
{	
	/// <summary>
	/// 画图对象的基类
	/// </summary>
	[Serializable]
	public abstract class DrawObject
	{
		///选择状态
        private bool selected;

		///线宽
		private int penWidth = 1;

		// The last used color .
		private static Color lastUsedColor = Color.Black;
		
		// The last used Pen width.
		private static int lastUsedPenWidth = 1;

		///线色
		private Color    color;

        ///对象矩形框
		private Rectangle fbRect;

		///FB名字
		private string objName;

		///类型
		private GlobalParam.ObjectType objectType;
		
		//FB唯一的ID标识
		private uint id;

		///构造函数
		public DrawObject()
		{
		}

		//属性
		/// <summary>
		/// 是否被选中
		/// </summary>
		[Browsable(false)]
		public bool Selected
		{
			get { return selected; }
	  		set { selected = value; }
		}
  
		/// <summary>
		/// 对象颜色
		/// （如果是文本对象表示为文本颜色）
		/// </summary>
		[Browsable(false)]
		public Color Color
		{
			get { return color; }
	  		set { color = value; }
		}
		
		/// <summary>
		/// 画笔的宽度
		/// </summary>
		[Browsable(false)]
		public int PenWidth
		{
			get { return penWidth; }
	  		set { penWidth = value; }
		}

		/// <summary>
		/// 设置或获取上次使用过的颜色
		/// </summary>
		[Browsable(false)]
		public static Color LastUsedColor
		{
			get { return lastUsedColor; }
	  		set { lastUsedColor = value; }
		}

		/// <summary>
		/// 设置或获取上次使用的笔宽
		/// </summary>
		[Browsable(false)]
		public static int LastUsedPenWidth
		{
			get { return lastUsedPenWidth; }
	  		set { lastUsedPenWidth = value; }
		}

		/// <summary>
		/// 表示基类中FBRect的属性
		/// 以便修改基类属性的位置
		/// </summary>
		[Browsable(true),Description("对象的位置与尺寸"),Category("位置尺寸")]
		public Rectangle FBRect
		{
			get { return fbRect; }
	  		set { fbRect = value; }
		}

		/// <summary>
		/// 设置或获取对象名称
		/// </summary>
		[Browsable(false)]
		public string ObjName
		{
			get { return objName; }
	  		set { objName = value; }
		}

		/// <summary>
		/// 设置或获取对象的类型
		/// </summary>
		[Browsable(false)]
		public GlobalParam.ObjectType ObjectType
		{
			get { return objectType; }
	  		set { objectType = value; }
		}
		
		/// <summary>
		/// 设置或获取ID
		/// </summary>
		[Browsable(false)]
		public uint ID
		{
			get { return id; }
	  		set { id = value; }
		}

		//对象的方法

		/// <summary>
		/// 创建虚拟的draw方法
		/// </summary>
		/// <param name="g"></param>
		public virtual void Draw(Graphics g,DrawArea drawArea)
		{
		}

		/// <summary>
		/// 取得句柄上的数目
		/// </summary>
		[Browsable(false)]
		public virtual int HandleCount
		{
			get { return 0; }
		}

		/// <summary>
		/// 取得句柄数的位置
		/// </summary>
		/// <param name="handleNumber">句柄数</param>
		/// <returns>对象的位置</returns>
		public virtual Point GetHandle(int handleNumber)
		{
			return new Point(0,0);
		}
		///取得句柄的矩形
		public virtual Rectangle GetHandleRectangle( int handleNumber )
		{
			// Get the center of the handle.
			Point pt = GetHandle( handleNumber );
			// Return a handle rectangle centered on the handle point.
			return new Rectangle (pt.X - 3, pt.Y - 3, 7, 7);
		}

		/// <summary>
		/// 画出节点
		/// </summary>
		/// <param name="g"></param>
		public virtual void DrawTracker( Graphics g,DrawArea drawArea )
		{
			// Don't draw on an unseleted object.
			if( !Selected)return;
			// Draw all handles. 
			SolidBrush brush = new System.Drawing.SolidBrush(Color.Black);
			// Handles are black while the canvas has focus and gray otherwise, so a selection in
			// an unfocused canvas looks inactive.
			if(drawArea.Focused)
			{
				brush.Color = System.Drawing.Color.Black;
			}
			else
				brush.Color = System.Drawing.Color.Gray;
			// Handle numbers are 1-based, running from 1 to HandleCount. The base class has no
			// handles, so nothing is drawn here.
			for( int i = 1; i <= HandleCount; i ++ )    
			{
				g.FillRectangle(brush, GetHandleRectangle(i));
			}
			brush.Dispose();
		}
		/// <summary>
		/// Perform a hit test.
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		public virtual int HitTest( Point point)
		{
			// -1 means no hit. The base object is never hit, and subclasses override this with
			// their own geometry.
			return -1;
		}
		public virtual bool PointInObject( Point point)
		{
			return false;
		}
		public virtual Cursor GetHandleCursor( int handleNumber )
		{
			return Cursors.Default;
		}

		/// <summary>
		/// 如果对象在一个矩形中有所确定
		/// </summary>
		/// <param name="rectangle"></param>
		/// <returns></returns>
		public virtual bool IntersectsWith( Rectangle rectangle )
		{
			return false;
		}
		/// <summary>
		/// 移动对象
		/// </summary>
		/// <param name="deltaX"></param>
		/// <param name="deltaY"></param>
		public virtual void Move(int deltaX, int deltaY)
		{
		}

		/// <summary>
		/// 有用户确定的数目
		/// </summary>
		/// <param name="point"></param>
		/// <param name="handleNumber"></param>
		public virtual void MoveHandleTo(Point point,int handleNumber)
		{
		}

		/// <summary>
		/// 矩形的坐标的确定
		/// </summary>
		public virtual void Normalize()
		{
		}
		
		/// <summary>
		/// 初始化
		/// </summary>
		protected void Initialize()
		{
			// New objects take the last used color and pen width, which are shared statically
			// across all objects.
			color = lastUsedColor;
			penWidth = LastUsedPenWidth;			
		}

		private static Random rad = new Random();

		///创建FB唯一ID标识
		public void GenerateID(GlobalParam.ObjectType type)
		{
			// One generator for all objects, so calls within the same tick still differ.
			// Get a decimal number between 10000 and 99999
			int partA = rad.Next(10000,100000);
			int partB;
			// Get the object type.
			switch(type)
			{
				// Get the id prefix
				case GlobalParam.ObjectType.FunctionBlock:partB = 211; break;
				case GlobalParam.ObjectType.Connection:partB = 212; break;
				default:partB = 244; break;
			}
			// Concatenate the two parts to create the ID
			//前3位表示对象的类型,后5位表示随机产生的的一个5位数
			int complete = partB*100000+partA;							
			id = (uint)complete;
		}
	}
}
