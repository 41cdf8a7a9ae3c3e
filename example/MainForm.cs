/*
 * Hosts a drawing canvas that fills the window, with a palette list docked on its left. Pressing
 * the mouse on a palette entry parses its text into a GlobalParam.FBType and makes that the
 * canvas's active block type. It then starts a copy drag carrying the same text, so a drop on the
 * canvas places that type. Main runs the form on an STA thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace valdeLix
{
	/// <summary>
	/// 示例宿主窗口：左侧为功能块托盘，右侧为画图区域
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		//托盘上列出的功能块类型，即DrawArea_DragDrop所能放置的类型
		public static readonly string[] PaletteTypes = {
			"AND", "OR", "PI", "SQR", "POW", "CMP", "ABS", "TON", "TOF", "TIMER", "SR", "COUNTER", "LOG", "SIN",
			"DI", "DO", "DI_IN", "DO_OUT", "AI_IN", "AO_OUT", "ADD", "SUB", "MUL", "DIV", "AI", "AO", "NOT", "COS", "PID" };
		//功能块托盘
		private ListBox palette;
		//画图区域
		private DrawArea drawArea;

		public MainForm()
		{
			this.Text = "valdeLix";
			this.ClientSize = new System.Drawing.Size(800, 600);
			drawArea = new DrawArea();
			drawArea.Dock = DockStyle.Fill;
			palette = new ListBox();
			palette.Dock = DockStyle.Left;
			palette.Width = 100;
			palette.Items.AddRange(PaletteTypes);
			palette.MouseDown += new MouseEventHandler(this.Palette_MouseDown);
			// Fill 的控件先加入，使托盘占据左侧
			this.Controls.Add(drawArea);
			this.Controls.Add(palette);
		}

		public ListBox Palette
		{
			get{ return palette; }
		}
		public DrawArea DrawArea
		{
			get{ return drawArea; }
		}

		//在托盘上按下鼠标：设置激活的功能块类型并开始拖拽
		private void Palette_MouseDown(object sender, MouseEventArgs e)
		{
			int index = palette.IndexFromPoint(e.Location);
			// IndexFromPoint gives a negative index when the press lands below the last item, so
			// no type is set and nothing is dragged.
			if (index < 0) return;
			string typeName = (string)palette.Items[index];
			// Enum.Parse throws if an entry is not an FBType member, so every PaletteTypes string
			// must name one.
			drawArea.ActivedFBType = (GlobalParam.FBType)Enum.Parse(typeof(GlobalParam.FBType), typeName);
			palette.DoDragDrop(typeName, DragDropEffects.Copy);
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new MainForm());
		}
	}
}
