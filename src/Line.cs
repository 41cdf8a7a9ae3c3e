using System;
using System.Drawing;
using System.Windows.Forms;

namespace valdeLix
{
	/// <summary>
    /// Line 定义一个通用的线类，该线的特点是一个不带箭头的有向线，其中参与绘制图形的四个顶点定义为（x1，y1），（x2，y2）
    /// </summary>
	[Serializable]
	public class Line
	{
		#region 变量声明
		/// <summary>
		/// 枚举类型，方向类型标识符
		/// </summary>
		public enum Direction {VERTICAL,HORIZONTAL};
		///构成线的两个点
		private Point startPoint;
		private Point endPoint;
        //线的颜色
		private Color color;
		///线的方向
		private Direction lineDirection;
		private bool movedAble;
		#endregion

		#region 属性集

        /// <summary>
        /// 线的起始点
        /// </summary>
		public Point StartPoint
		{
			get { return startPoint; }
			set {startPoint = value; }
		}

        /// <summary>
        /// 线的终止点
        /// </summary>
		public Point EndPoint
		{
			get { return endPoint; }
			set {endPoint = value; }
		}
 
        /// <summary>
        /// 线的颜色
        /// </summary>
		public Color Color
		{
			get { return color; }
			set { color = value; }
		}

        ///<summary>
        /// 线是否可移动
        ///</summary>
		public bool MovedAble
		{
			get { return movedAble; }
			set { movedAble = value; }
		}
		#endregion

		#region 方法成员
        /// <summary>
        /// 带参数构造函数
        /// </summary>
        /// <param name="start_Point"></param>
        /// <param name="end_Point"></param>
		public Line(Point start_Point, Point end_Point)
		{
			startPoint = start_Point;
			endPoint = end_Point;
			//根据线的两个端点判断线的方向
			if (Math.Abs(start_Point.X - end_Point.X) <= 1)
			{
				lineDirection = Direction.VERTICAL;
			}
			if (Math.Abs(start_Point.Y - end_Point.Y) <= 1)
			{
				lineDirection = Direction.HORIZONTAL;
			}
			Color = Color.Black; ///线的颜色为黑色
		}

		/// <summary>
		/// 从一点到另一点的移动
        /// </summary>
        /// <param name="deltaX">移动量</param>
        /// <param name="deltaY">移动量</param>
		public void Move(int deltaX,int deltaY)
		{
			if (!movedAble) return;
			// A horizontal segment only shifts in Y and a vertical one only in X; both ends move.
			if (lineDirection == Direction.HORIZONTAL)
			{
				startPoint.Y += deltaY; 
				endPoint.Y += deltaY;
			}
			if (lineDirection == Direction.VERTICAL)
			{
				startPoint.X += deltaX;
				endPoint.X += deltaX;
			}
		}

        /// <summary>
        /// 判断定位点是否在线附近
        /// </summary>
        /// <param name="point">定位点</param>
        /// <returns>如果在线近端返回TRUE，否则返回FALSE</returns>
		public bool PointNearLine(Point point)
		{
			// Union of 6x6 boxes around both ends: for a diagonal line this is the whole bounding
			// box, not a narrow band along the line.
			Rectangle startRect = new Rectangle(startPoint.X, startPoint.Y, 0, 0);
			Rectangle endRect = new Rectangle(endPoint.X, endPoint.Y, 0, 0);
			Size size = new Size(3, 3);
			startRect.Inflate(size);
			endRect.Inflate(size);
			return Rectangle.Union(startRect, endRect).Contains(point);		}


        ///<summary>
        ///绘制Line对象
        ///</summary>
        ///<param name="g">Graphics方法参数</param>
		public void Draw(Graphics g) 
		{
			Pen p = new Pen(Color, 1);
			g.DrawLine(p, startPoint, endPoint);
			p.Dispose();
		}
 
        /// <summary>
        /// 获取当前光标
        /// </summary>
        /// <param name="point">光标点</param>
        /// <returns>当前光标类型</returns>
		public Cursor GetCursor(Point point)
		{   //线可移动，则根据不同的方向给出不同的光标
			if (!movedAble) return Cursors.Default;
			// Uses exact equality of Y, unlike the 1-pixel tolerance in the constructor, so a line
			// 1 pixel off level reports VERTICAL here.
			switch (GetDirection())
			{
				case Direction.HORIZONTAL:
					return Cursors.SizeNS;
				case Direction.VERTICAL:
					return Cursors.SizeWE;
			}
			return Cursors.Default;
		}
 
        /// <summary>
        /// 返回Line方向
        /// </summary>
        /// <returns>方向枚举类型变量</returns>
		public Direction GetDirection()
		{
			// Any non-level line, including a diagonal one, counts as VERTICAL.
			if (startPoint.Y == endPoint.Y) return Direction.HORIZONTAL; else return Direction.VERTICAL;
		}

		#endregion
	}
}
