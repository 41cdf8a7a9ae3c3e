/*
 * A Windows Forms canvas on which function blocks are placed, wired and moved. Paint fills the
 * background and can draw a grid. It then shifts by the scroll offset, lets the object list draw,
 * and overlays the selection rectangle and any connection being dragged. Left-button mouse events
 * go to one of two tools, chosen by the active block type, and the tools steer drawing through
 * public properties such as DrawLine, ConnectStartPoint and NetRectangle. A drop creates a block
 * of the active type at the drop point, and keys select, clone, delete or nudge the selection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace valdeLix
{
	/// <summary>
	/// 画图区域的类
	/// </summary>
	public class DrawArea : System.Windows.Forms.UserControl
	{
		//是否画出网络选择矩形
		private bool drawNetRectangle = false;
        //是否画出连线
		private bool drawLine = false;
		//当前选择的功能块类型
		private GlobalParam.FBType activedFBType;
		//存有各种工具的数组
		private Tool[] tools;
		//网络选择矩形
		private System.Drawing.Rectangle netRectangle;
		
		//运行模式
		private GlobalParam.RunMode runMode;
		//鼠标移动时经过的对象执行顺序临时存放数组
		private ArrayList tempList;
		//连接线开始的点
		private Point connectStartPoint;
		//连接线终止的点
		private Point connectEndPoint;
		//存有FBD所有对象的对象列表
		private ObjList objList;
		//数据流连接的端点是输入还是输出，当尝试数据流连接时使用
		private GlobalParam.IO_Type startNodeType;
		//编辑区的宽度
		private int clipWidth = 500;
		//编辑区的高度
		private int clipHeight = 500;
		//是否显示方格
		private bool showGrid;
		//显示方格的尺寸
		private Size gridSize = new System.Drawing.Size(10,10);
		/// <summary>
		/// Designer container released in Dispose; InitializeComponent does not create one, so it
		/// stays null unless something else assigns it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		//缩放效果
		private float m_Scalef = 1;

		/// <summary>
		/// 画图区控件的class的构造函数
		/// </summary>
		public DrawArea()
		{
			// Initial creates the object list, the order list and both tools that the paint, mouse
			// and key handlers use, so it runs before the control can receive events.
			InitializeComponent();
			Initial();
		}

		//属性
		public  GlobalParam.FBType ActivedFBType
		{
			get{return activedFBType;}
			set{activedFBType = value;}
		}
		/// <summary>
		/// The same list as tempList under another name; Initial starts it empty.
		/// </summary>
		public ArrayList OrderList
		{
			get{return tempList;}
			set{tempList = value;}
		}
		/// <summary>
		/// Paint skips drawing when this is null, but the drop, key and move handlers call into the
		/// list directly, so they need one present.
		/// </summary>
		public  ObjList ObjList
		{
			get{return objList;}
			set{objList = value;}
		}
		public  Rectangle NetRectangle
		{
			get{return netRectangle;}
	  		set{netRectangle = value;}
		}
		/// <summary>
		/// DrawNetSelection reads this flag on each repaint and draws NetRectangle only while it is
		/// true.
		/// </summary>
		public  bool DrawNetRectangle
		{
			get{ return drawNetRectangle; }
			set{ drawNetRectangle = value; }
		}
		public  bool DrawLine
		{
			get{return drawLine;}
			set{ drawLine = value; }
		}
		/// <summary>
		/// The endpoints of the connection preview are in canvas coordinates, because DrawNetLine
		/// draws them after the scroll translation; they show only while DrawLine is true.
		/// </summary>
		public  Point ConnectStartPoint
		{
			get { return connectStartPoint; }
	  		set { connectStartPoint = value; }
	    }
		public Point ConnectEndPoint
		{
		  get { return connectEndPoint; }
	      set { connectEndPoint = value; }
		}
		/// <summary>
		/// Tells DrawNetLine which end the drag began from: OUTPUT routes the wire rightward out of
		/// the start, any other value leftward.
		/// </summary>
		public GlobalParam.IO_Type StartNodeType
		{
		  get { return startNodeType; }
	      set { startNodeType = value; }
		}
		/// <summary>
		/// Only EDIT allows dropping blocks and the edit keys; Ctrl+A selection works in every
		/// mode.
		/// </summary>
		public GlobalParam.RunMode RunMode
		{
			get{return runMode;}
			set{runMode = value;}
		}
		public int ClipHeight
		{
			get {return clipHeight;}
			set{clipHeight = value;}
		}
		public int ClipWidth
		{
			get {return clipWidth;}
			set{clipWidth = value;}
		}
		public bool ShowGrid
		{
			get {return showGrid;}
	  		set{showGrid=value;}
		}
		public  System.Drawing.Size GridSize
		{
			get{ return gridSize; }
			set{ gridSize = value; }
		}	
		/// <summary>
		/// Zoom factor used as the page scale in Paint and ScalePoint, where 2 draws everything
		/// twice as large; it also divides the scroll offset, so it must not be zero.
		/// </summary>
		public float M_Scalef
		{
			get { return m_Scalef; }
			set { m_Scalef = value; }
		}

		/// <summary>
		///判断MouseEvent是有效的工具事件'
		/// </summary>
		/// <param name="e"></param>
		/// <returns>工具数组中的索引</returns>
		private int ToolType(MouseEventArgs e)
		{
			// Index into tools: 1, the shape tool, for the rectangle and line shape types; 0, the
			// pointer tool, for every other type, including block types still waiting to be
			// dropped.
			if( activedFBType == GlobalParam.FBType.SHAPE_RECTANGLE || 
				activedFBType == GlobalParam.FBType.SHAPE_LINE)
					return 1;
			else return 0;
		}

		/// <summary>
		/// 画图区控件的重绘事件，当其他事件需要使控件重绘的时候，
		///此事件会被调用
		/// </summary>
		private void DrawArea_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The page scale applies to everything drawn through this Graphics in the handler,
			// including the grid and the overlays.
			e.Graphics.PageUnit = System.Drawing.GraphicsUnit.Pixel;
			e.Graphics.PageScale = M_Scalef;
			SolidBrush b = new System.Drawing.SolidBrush(Color.White);
			e.Graphics.FillRectangle(b, this.ClientRectangle);
			if (ShowGrid)
			{
				// The grid is drawn before the scroll translation, so it stays fixed to the
				// control while the blocks scroll beneath it.
				ControlPaint.DrawGrid(e.Graphics,this.ClientRectangle,gridSize,this.BackColor);							
			}
			// The objects scroll with the canvas: the same offset that ScalePoint takes off the mouse.
			e.Graphics.TranslateTransform(AutoScrollPosition.X / M_Scalef, AutoScrollPosition.Y / M_Scalef);
			// The list can be replaced through the ObjList property, so a null list just leaves an
			// empty canvas.
			if (objList != null)
			{
				this.ObjList.Draw(e.Graphics,this);					
			}
			// The overlays come after the objects so they sit on top, and they share the scroll
			// translation, so the tools must store their points in canvas coordinates.
			DrawNetSelection(e.Graphics);
			DrawNetLine(e.Graphics);	
			b.Dispose();
		}

		/// <summary>
		/// 响应鼠标下路事件，根据工具的类型，作相应处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DrawArea_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			   // Only the left button starts a tool action; right and middle presses are ignored.
			   if(e.Button == MouseButtons.Left)tools[ToolType(e)].OnMouseDown( this, e );			
		}

		/// <summary>
		/// 响应鼠标移动事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DrawArea_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Moves with no button pressed reach the tool too, so it sees hovering as well as left
			// drags; a drag with any other button just resets the cursor.
			if(e.Button == MouseButtons.Left || e.Button==MouseButtons.None)
			{
			tools[ToolType(e)].OnMouseMove( this, e );
			}
			else
			   this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// 响应鼠标上浮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DrawArea_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)tools[ToolType(e)].OnMouseUp( this, e );
		}
	
		/// <summary>
		/// 从托盘拖拽功能块到画图区域时进入的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DrawArea_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Accepts any drag that carries text. The drop itself ignores the payload and builds
			// the block from activedFBType, so ActivedFBType must be set before the drag starts.
			if (e.Data.GetDataPresent(DataFormats.Text))
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// 响应画图区上的鼠标双击事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DrawArea_DoubleClick(object sender,System.EventArgs e)
		{			
		}

		/// <summary>
		/// 从托盘拖拽功能块到画图区域时响应的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DrawArea_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{		
			// Outside edit mode a drop does nothing, and activedFBType is left as it was.
			if(RunMode == GlobalParam.RunMode.EDIT)
			{
				// DragEventArgs reports the drop position in screen coordinates.
				Point point = new Point(e.X,e.Y);
				// Drop coordinates are in screen pixels. They are first converted to client
				// coordinates, then mapped through the scroll and zoom transform.
				//转化为画图窗口桌标点				
				point = PointToClient(point);
				// ScalePoint returns a one-element array; its point becomes the top-left corner of
				// the new block's rectangle.
				point = ScalePoint(point)[0];
				// Each case follows the same order: clear the selection, add the block, give it
				// the next global execute order, then select only the new block. The counter is
				// shared, and ObjList.DeleteFB lowers it and closes the gap a deleted block leaves.
				switch(activedFBType)
				{
					case GlobalParam.FBType.AND:{										
						// Block constructors name themselves through CreateObjName, which reads
						// activedFBType, so the prefix is this case's type; the first AND block
						// becomes AND1.
						AND_FB andObject = new AND_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(andObject);
						// The increment comes before the assignment: with the counter at 5, the
						// new block gets order 6 and the counter is left at 6.
						GlobalParam.order ++;
						andObject.ExecuteOrder = GlobalParam.order;
						andObject.Selected = true;}
						break;
					case GlobalParam.FBType.OR:{
						OR_FB orObject = new OR_FB(point,this);						
						objList.UnselectAll();
						objList.AddObject(orObject);
						GlobalParam.order ++;
						orObject.ExecuteOrder = GlobalParam.order;
						orObject.Selected = true;}
						break;
					case GlobalParam.FBType.PI:{
						PI_FB piObject = new PI_FB(point,this);						
						objList.UnselectAll();
						objList.AddObject(piObject);
						GlobalParam.order ++;
						piObject.ExecuteOrder = GlobalParam.order;
						piObject.Selected = true;}
						break;
					case GlobalParam.FBType.SQR:{
						SQR_FB sqrObject = new SQR_FB(point,this);						
						objList.UnselectAll();
						objList.AddObject(sqrObject);
						GlobalParam.order ++;
						sqrObject.ExecuteOrder = GlobalParam.order;
						sqrObject.Selected = true;}
						break;
					case GlobalParam.FBType.POW:{
						EXP_FB expObject = new EXP_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(expObject);
						GlobalParam.order ++;
						expObject.ExecuteOrder = GlobalParam.order;
						expObject.Selected = true;}
						break;
					case GlobalParam.FBType.CMP:{
						CMP_FB cmpObject = new CMP_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(cmpObject);
						GlobalParam.order ++;
						cmpObject.ExecuteOrder = GlobalParam.order;
						cmpObject.Selected = true;}
						break;
					case GlobalParam.FBType.ABS:{
						ABS_FB absObject = new ABS_FB(point,this);						
						objList.UnselectAll();
						objList.AddObject(absObject);
						GlobalParam.order ++;
						absObject.ExecuteOrder = GlobalParam.order;
						absObject.Selected = true;}
						break;
					case GlobalParam.FBType.TON:{
						TON_FB tonObject = new TON_FB(point,this);						
						objList.UnselectAll();
						objList.AddObject(tonObject);
						GlobalParam.order ++;
						tonObject.ExecuteOrder = GlobalParam.order;
						tonObject.Selected = true;}
						break;
					case GlobalParam.FBType.TOF:{
						TOF_FB tofObject = new TOF_FB(point,this);						
						objList.UnselectAll();
						objList.AddObject(tofObject);
						GlobalParam.order ++;
						tofObject.ExecuteOrder = GlobalParam.order;
						tofObject.Selected = true;}
						break;
					case GlobalParam.FBType.TIMER:{
						TIMER_FB timerObject = new TIMER_FB(point,this);						
						objList.UnselectAll();
						objList.AddObject(timerObject);
						GlobalParam.order ++;
						timerObject.ExecuteOrder = GlobalParam.order;
						timerObject.Selected = true;}
						break;
					case GlobalParam.FBType.SR:{
						COS_FB srObject = new COS_FB(point,this);						
						objList.UnselectAll();
						objList.AddObject(srObject);
						GlobalParam.order ++;
						srObject.ExecuteOrder = GlobalParam.order;
						srObject.Selected = true;}
						break;
					case GlobalParam.FBType.COUNTER:{
						COUNTER_FB pulseObject = new COUNTER_FB(point,this);						
						objList.UnselectAll();
						objList.AddObject(pulseObject);
						GlobalParam.order ++;
						pulseObject.ExecuteOrder = GlobalParam.order;
						pulseObject.Selected = true;}
						break;
					case GlobalParam.FBType.LOG:{
						LOG_FB logObject = new LOG_FB(point,this);						
						objList.UnselectAll();
						objList.AddObject(logObject);
						GlobalParam.order ++;
						logObject.ExecuteOrder = GlobalParam.order;
						logObject.Selected = true;}
						break;
					case GlobalParam.FBType.SIN:{
						SIN_FB sinObject = new SIN_FB(point,this);						
						objList.UnselectAll();
						objList.AddObject(sinObject);
						GlobalParam.order ++;
						sinObject.ExecuteOrder = GlobalParam.order;
						sinObject.Selected = true;}
						break;
					case GlobalParam.FBType.DI:{
						DI_FB DIObject = new DI_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(DIObject);
						GlobalParam.order ++;
						DIObject.ExecuteOrder = GlobalParam.order;
						DIObject.Selected = true;}
						break;						
					case GlobalParam.FBType.DO:{
						DO_FB DOObject = new DO_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(DOObject);
						GlobalParam.order ++;
						DOObject.ExecuteOrder = GlobalParam.order;
						DOObject.Selected = true;}
						break;			
					case GlobalParam.FBType.DI_IN:{
						DINPARAM_FB DIINObject = new DINPARAM_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(DIINObject);
						GlobalParam.order ++;
						DIINObject.ExecuteOrder = GlobalParam.order;
						DIINObject.Selected = true;}
						break;						
					case GlobalParam.FBType.DO_OUT:{
						DOUTPARAM_FB DOOUTObject = new DOUTPARAM_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(DOOUTObject);
						GlobalParam.order ++;
						DOOUTObject.ExecuteOrder = GlobalParam.order;
						DOOUTObject.Selected = true;}
						break;						
					case GlobalParam.FBType.AI_IN:{
						AINPARAM_FB AIINObject = new AINPARAM_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(AIINObject);
						GlobalParam.order ++;
						AIINObject.ExecuteOrder = GlobalParam.order;
						AIINObject.Selected = true;}
						break;						
					case GlobalParam.FBType.AO_OUT:{
						AOUTPARAM_FB AOOUTObject = new AOUTPARAM_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(AOOUTObject);
						GlobalParam.order ++;
						AOOUTObject.ExecuteOrder = GlobalParam.order;
						AOOUTObject.Selected = true;}
						break;						
					case GlobalParam.FBType.ADD:{
						ADD_FB addObject = new ADD_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(addObject);
						GlobalParam.order ++;
						addObject.ExecuteOrder = GlobalParam.order;
						addObject.Selected = true;}
						break;
					case GlobalParam.FBType.SUB:{
						SUB_FB subObject = new SUB_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(subObject);
						GlobalParam.order ++;
						subObject.ExecuteOrder = GlobalParam.order;
						subObject.Selected = true;}
						break;
					case GlobalParam.FBType.MUL:{
						MUL_FB mulObject = new MUL_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(mulObject);
						GlobalParam.order ++;
						mulObject.ExecuteOrder = GlobalParam.order;
						mulObject.Selected = true;}
						break;
					case GlobalParam.FBType.DIV:{
						DIV_FB divObject = new DIV_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(divObject);
						GlobalParam.order ++;
						divObject.ExecuteOrder = GlobalParam.order;
						divObject.Selected = true;}
						break;
					case GlobalParam.FBType.AI:{
						AI_FB AIObject = new AI_FB(point,this);						
						objList.UnselectAll();
						objList.AddObject(AIObject);
						GlobalParam.order ++;
						AIObject.ExecuteOrder = GlobalParam.order;
						AIObject.Selected = true;}
						break;
					case GlobalParam.FBType.AO:{
						AO_FB AOObject = new AO_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(AOObject);
						GlobalParam.order ++;
						AOObject.ExecuteOrder = GlobalParam.order;
						AOObject.Selected = true;}
						break;					
					case GlobalParam.FBType.NOT:{
						NOT_FB notObject = new NOT_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(notObject);
						GlobalParam.order ++;
						notObject.ExecuteOrder = GlobalParam.order;
						notObject.Selected = true;}
						break;
					case GlobalParam.FBType.COS:{
						COS_FB cosObject = new COS_FB(point,this);						
						objList.UnselectAll();
						objList.AddObject(cosObject);
						GlobalParam.order ++;
						cosObject.ExecuteOrder = GlobalParam.order;
						cosObject.Selected = true;}
						break;
					case GlobalParam.FBType.PID:{
						PID_FB pidObject = new PID_FB(point,this);
						objList.UnselectAll();
						objList.AddObject(pidObject);
						GlobalParam.order ++;
						pidObject.ExecuteOrder = GlobalParam.order;
						pidObject.Selected = true;}
						break;
						// Types with no case, such as POINTER or the shape types, add nothing, but
						// activedFBType is still reset and the canvas repainted.
						default:break;
				}
				//在放下一个功能块以后，激活的功能块类型重新设为POINTER
				activedFBType = GlobalParam.FBType.POINTER;
				// Refresh repaints at once instead of waiting for the next paint message, so the
				// new block appears as soon as it is dropped.
				this.Refresh();
			}
		}

		//初始化
		protected void Initial()
		{	
			// Starts with an empty diagram; CreateObjName, the drop handler and the key handlers
			// all dereference this list.
			ObjList = new ObjList();
			tempList = new ArrayList();
			//置控件的风格
			SetStyle(ControlStyles.ContainerControl | 
					 ControlStyles.UserPaint | 
					 ControlStyles.Selectable | 
					 ControlStyles.UserMouse | 
					 ControlStyles.AllPaintingInWmPaint | 
					 ControlStyles.DoubleBuffer, 
					 true);
			// create two tools..
			tools = new Tool[2];
			//置当前激活的功能模块是POINTER
			ActivedFBType = GlobalParam.FBType.POINTER;
			// The array positions must match the indices ToolType returns: 0 for the pointer tool,
			// 1 for the shape tool.
			tools[0]= new ToolPointer();
			// The shape tool receives this canvas when it is built, while the pointer tool gets it
			// with each mouse call.
			tools[1] =new ToolShape( this );
			//置控件的运行模式为编辑
			runMode = GlobalParam.RunMode.EDIT;
		}

		//创建功能块的名字
		public string CreateObjName()
		{
			// Builds the type name plus a number starting at 1. The number goes up while an object
			// holds the candidate name, and the scan restarts after each raise, so list order does
			// not matter: with objects "AND2" then "AND1", the result is "AND3".
			int i = 1;
			// Count() is evaluated on every pass; with no objects the loop never runs and the name
			// ends in 1.
			for(int j=0;j<=this.ObjList.Count()-1;j++)
				if(this.ObjList[j].ObjName == ActivedFBType.ToString()+i.ToString())
				{
					i++;
					// Set to -1 because the loop's j++ runs next, so the scan restarts at index 0
					// with the raised number.
					j = -1;
				}
			// The enum name is the prefix: FBType.DO yields DO1, DO2 and so on.
			return ActivedFBType.ToString()+i.ToString();
		}

		// Draw the net selection rectangle if active.
		public void DrawNetSelection( Graphics g )
		{
			// Nothing is drawn until a tool switches the flag on.
			if( !DrawNetRectangle )	return;
			// Draw the net selection rectangle.
			ControlPaint.DrawFocusRectangle( g,
											 NetRectangle, 
											 Color.Black, 
											 Color.Transparent );
		}

		//画出连接线
		public void DrawNetLine(Graphics g)
		{
			// Called on every paint; the preview appears only while a tool has set DrawLine.
			if(!DrawLine)return;
			Pen pen = new Pen(Color.Black, 1);
			// From an output the wire leaves rightward; from an input, in the else branch, it
			// leaves leftward, mirroring the same two layouts.
			if(StartNodeType == GlobalParam.IO_Type.OUTPUT)
			{
				// The end lies to the right, so there are three segments with one vertical jog at
				// the midpoint X. Start (100,50) and end (200,80) give temp 150 and the path
				// (100,50), (150,50), (150,80), (200,80).
				if(connectStartPoint.X < connectEndPoint.X)
				{
					int temp = (connectStartPoint.X + connectEndPoint.X)/2;
					g.DrawLine(pen, connectStartPoint, 
						new Point(temp, connectStartPoint.Y));			
					g.DrawLine(pen, new Point(temp, connectStartPoint.Y),
						new Point(temp, connectEndPoint.Y));
					g.DrawLine(pen, new Point(temp, connectEndPoint.Y), 
						new Point(connectEndPoint.X, connectEndPoint.Y));
				}
				else
				{
					// The end is at or left of the start, so the wire steps 15 pixels right of the
					// start, turns at the midpoint Y and enters the end from 15 pixels to its
					// left. Start (200,50) and end (100,90) give temp 70 and the path (200,50),
					// (215,50), (215,70), (85,70), (85,90), (100,90).
					int temp = (connectStartPoint.Y+connectEndPoint.Y)/2;
					g.DrawLine(pen, connectStartPoint, 
						new Point(connectStartPoint.X+15, connectStartPoint.Y));
					g.DrawLine(pen, new Point(connectStartPoint.X+15,connectStartPoint.Y),
						new Point(connectStartPoint.X+15,temp));
					g.DrawLine(pen, new Point(connectStartPoint.X+15,temp),
						new Point(connectEndPoint.X-15, temp));
					g.DrawLine(pen, new Point(connectEndPoint.X-15,temp),
						new Point(connectEndPoint.X-15, connectEndPoint.Y));
					g.DrawLine(pen, new Point(connectEndPoint.X-15, connectEndPoint.Y), 
						connectEndPoint);
				}
			}
			else
			{
				// Mirror case for a wire begun at an input: a start right of the end uses the
				// single jog; otherwise the stubs go 15 pixels left of the start and 15 right of
				// the end.
				if(connectStartPoint.X > connectEndPoint.X)
				{
					int temp = (connectStartPoint.X + connectEndPoint.X)/2;
					g.DrawLine(pen, connectStartPoint, 
						new Point(temp, connectStartPoint.Y));			
					g.DrawLine(pen, new Point(temp, connectStartPoint.Y),
						new Point(temp, connectEndPoint.Y));
					g.DrawLine(pen, new Point(temp, connectEndPoint.Y), 
						new Point(connectEndPoint.X, connectEndPoint.Y));
				}
				else
				{
					int temp = (connectStartPoint.Y + connectEndPoint.Y)/2;
					g.DrawLine(pen, connectStartPoint, 
						new Point(connectStartPoint.X-15, connectStartPoint.Y));
					g.DrawLine(pen, new Point(connectStartPoint.X-15,connectStartPoint.Y),
						new Point(connectStartPoint.X-15,temp));
					g.DrawLine(pen, new Point(connectStartPoint.X-15,temp),
						new Point(connectEndPoint.X+15, temp));
					g.DrawLine(pen, new Point(connectEndPoint.X+15,temp),
						new Point(connectEndPoint.X+15, connectEndPoint.Y));
					g.DrawLine(pen, new Point(connectEndPoint.X+15, connectEndPoint.Y), 
						connectEndPoint);
				}
			}
			pen.Dispose();			
		}
	
		// Move all selected objects down one pixel.
		public void MoveDown()
		{
			// Each arrow method shifts every selected object by one unit along one axis and
			// repaints; with nothing selected it only repaints.
			int deltaX = 0;
			int deltaY = 1;			
			// We must use backward iteration.
			int count = this.ObjList.SelectionCount;
			for( int i=count-1; i >= 0; i-- )
			{
				// Get the current selected object.                                           
				this.ObjList.GetSelectedObject(i).Move(deltaX,deltaY);
			}
			// Repaints here, and DrawArea_KeyDown repaints again after its switch.
			this.Refresh();
		}
	
		// Move all selected objects up one pixel.
		public void MoveUp()
		{
			int deltaX = 0;
			int deltaY = -1;
			// We must use backward iteration.
			int count = this.ObjList.SelectionCount;
			for( int i=count-1; i >= 0; i-- )
			{
				// Get the current selected object.
				this.ObjList.GetSelectedObject(i).Move(deltaX,deltaY);
			}
			this.Refresh();
		}

		// Move all selected objects left one pixel.
		public void MoveLeft()
		{
			int deltaX = -1;
			int deltaY = 0;
			// We must use backward iteration.
			int count = this.ObjList.SelectionCount;
			for( int i=count-1; i >= 0; i-- )
			{
				// Get the current selected object.
				this.ObjList.GetSelectedObject(i).Move(deltaX, deltaY);
			}
			this.Refresh();
		}

		// Move all selected objects right one pixel.
		public void MoveRight()
		{
			int deltaX = 1;
			int deltaY = 0;
			// We must use backward iteration.
			int count = this.ObjList.SelectionCount;
			for( int i=count-1; i >= 0; i-- )
			{
				// Get the current selected object.
				this.ObjList.GetSelectedObject(i).Move(deltaX, deltaY);
			}
			this.Refresh();
		}

		/// <summary>
		/// 把鼠标在设备上的坐标转化为画布上的坐标
		/// </summary>
		/// <param name="MousePoint">鼠标在设备上的坐标</param>
		/// <returns>转化为画布上的坐标</returns>
		public Point[] ScalePoint(Point MousePoint)
		{
			// A temporary Graphics with the same translation and page scale as Paint, used only to
			// convert the point and then disposed.
			Graphics g = CreateGraphics();
			g.TranslateTransform(AutoScrollPosition.X / M_Scalef, AutoScrollPosition.Y / M_Scalef);
			g.PageUnit = GraphicsUnit.Pixel;
			g.PageScale = M_Scalef;
			// AutoScrollPosition is zero or negative, such as (0,-100) after scrolling down 100
			// pixels, so subtracting it adds the scrolled distance back.
			Size ps = new Size(AutoScrollPosition);
			Point[] pp = new Point[1];
			// The world translation on g plays no part in a Device-to-Page conversion, which only
			// divides by the page scale, so the scroll offset is taken off here. At zoom 2, scroll
			// (0,-100) and mouse (40,60), pp becomes (40,160) and then (20,80), the point that
			// Paint draws at that pixel.
			pp[0] = new Point(MousePoint.X-ps.Width, MousePoint.Y-ps.Height);
			g.TransformPoints(System.Drawing.Drawing2D.CoordinateSpace.Page,System.Drawing.Drawing2D.CoordinateSpace.Device, pp);
			g.Dispose();
			// Callers read element 0.
			return pp;
		}
		
		/// <summary>
		/// 响应键盘事件，用键盘中的四个箭头键控制FB模块的移动，
		/// 按下Ctrl+A时可选中全部FB模块
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DrawArea_KeyDown(object sender,System.Windows.Forms.KeyEventArgs e)
		{
			// Select-all is handled in every run mode; the remaining shortcuts apply only in edit
			// mode.
			if (e.Control && e.KeyCode == Keys.A)
			{
				objList.SelectAll();
				this.Refresh();
			}	
			if(runMode == GlobalParam.RunMode.EDIT)
			{
				if (e.Control && e.KeyCode == Keys.C)
				{
					this.ObjList.Clone(this);
					this.Refresh();
				}
				if (e.Control && e.KeyCode == Keys.V)
				{       
					this.Refresh();
				}
				if (e.KeyCode == Keys.Delete)
				{       
					this.ObjList.DeleteSelection();
					this.Refresh();
				}
				// The arrow keys reach this handler only because IsInputKey claims them, and each
				// one nudges the selection by one pixel.
				switch (e.KeyCode)
				{

					case Keys.Down:
						MoveDown();
						break;
				
					case Keys.Up:
						MoveUp();
						break;
				
					case Keys.Left:
						MoveLeft();
						break;
				
					case Keys.Right:
						MoveRight();
						break;
				}
				// Any key pressed in edit mode repaints the canvas, even one that no branch
				// handles.
				this.Refresh();
			}
		}

		// 四个箭头键是输入键，交给KeyDown移动对象，而不是移动焦点
		protected override bool IsInputKey(Keys keyData)
		{
			// keyData includes modifier flags, so only bare arrows match; Ctrl or Shift with an
			// arrow falls through to the base rules.
			if (keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right)
				return true;
			return base.IsInputKey(keyData);
		}

		protected override void Dispose( bool disposing )
		{
			// Components are released only when disposing is true; base.Dispose runs in both
			// cases.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DrawArea
			// 
			this.AllowDrop = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(1024, 1024);
			this.BackColor = System.Drawing.Color.White;
			this.Name = "DrawArea";
			this.Size = new System.Drawing.Size(1024, 1024);

			// 装入画图窗口上要触发的事件
			this.DoubleClick += new System.EventHandler(this.DrawArea_DoubleClick);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.DrawArea_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DrawArea_MouseMove);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DrawArea_DragDrop);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DrawArea_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DrawArea_MouseUp);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.DrawArea_DragEnter);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DrawArea_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
