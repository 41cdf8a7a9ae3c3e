using System.Drawing;
using System.Windows.Forms;
using Xunit;

// One canvas and one X display for all: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace valdeLix.Tests
{
	/// <summary>
	/// A DrawArea in a shown window, driven the way a host and a user drive it: through the
	/// control's own drag, mouse, key and paint handlers.
	/// </summary>
	class TestArea : DrawArea
	{
		public Form Host = new Form();

		public TestArea()
		{
			GlobalParam.order = 0;
			Host.ClientSize = new Size(600, 400);
			Dock = DockStyle.Fill;
			Host.Controls.Add(this);
			Host.Show();
		}

		// The host's palette has set the type; the drop carries text, in screen coordinates.
		public void Drop(GlobalParam.FBType type, int x, int y)
		{
			ActivedFBType = type;
			Point s = PointToScreen(new Point(x, y));
			OnDragDrop(new DragEventArgs(new DataObject(DataFormats.Text, type.ToString()), 0, s.X, s.Y,
				DragDropEffects.Copy, DragDropEffects.Copy));
		}

		public void Down(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
		public void Drag(int x, int y) { OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, y, 0)); }
		public void Up(int x, int y) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }

		// Press at one point, drag to another and release there.
		public void Press(int x1, int y1, int x2, int y2)
		{
			Down(x1, y1);
			Drag((x1 + x2) / 2, (y1 + y2) / 2);
			Drag(x2, y2);
			Up(x2, y2);
		}

		public void Key(Keys keys) { OnKeyDown(new KeyEventArgs(keys)); }

		// A key as the message loop hands it on: pre-processing first, then the window procedure.
		public void Send(Keys key)
		{
			Message m = Message.Create(Handle, 0x100, (System.IntPtr)key, System.IntPtr.Zero);  // WM_KEYDOWN
			if (!PreProcessMessage(ref m)) WndProc(ref m);
		}

		// Painting moves the selected object to the end of the list, so objects are found by name.
		public FBObject Block(string name)
		{
			for (int i = 0; i < ObjList.Count(); i++)
				if (ObjList[i].ObjName == name) return (FBObject)ObjList[i];
			return null;
		}

		public int Count(GlobalParam.ObjectType type)
		{
			int n = 0;
			for (int i = 0; i < ObjList.Count(); i++)
				if (ObjList[i].ObjectType == type) n++;
			return n;
		}

		public Connection Wire()
		{
			for (int i = 0; i < ObjList.Count(); i++)
				if (ObjList[i] is Connection) return (Connection)ObjList[i];
			return null;
		}

		// What the canvas paints, as a picture.
		public Bitmap Picture()
		{
			Bitmap b = new Bitmap(ClientSize.Width, ClientSize.Height);
			using (Graphics g = Graphics.FromImage(b))
				OnPaint(new PaintEventArgs(g, ClientRectangle));
			return b;
		}

		protected override void Dispose(bool disposing)
		{
			Form host = Host;
			Host = null;
			if (disposing && host != null) host.Dispose();
			base.Dispose(disposing);
		}
	}
}
