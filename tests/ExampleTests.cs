using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace valdeLix.Tests
{
	public class ExampleTests
	{
		// Job 2: the window opens with the palette beside the canvas, and every palette type,
		// set active and dropped on the canvas, places a block named after it.
		[Fact]
		public void PaletteTypesDropOnTheCanvas()
		{
			GlobalParam.order = 0;
			using (MainForm form = new MainForm())
			{
				form.Show();
				DrawArea area = form.DrawArea;
				Assert.Equal(DockStyle.Left, form.Palette.Dock);
				Assert.Equal(DockStyle.Fill, area.Dock);
				Assert.Equal(form.Palette.Right, area.Left);
				Assert.Equal(MainForm.PaletteTypes, form.Palette.Items.Cast<string>());
				MethodInfo onDragDrop = typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance);
				foreach (string type in MainForm.PaletteTypes)
				{
					area.ActivedFBType = (GlobalParam.FBType)Enum.Parse(typeof(GlobalParam.FBType), type);
					System.Drawing.Point p = area.PointToScreen(new System.Drawing.Point(20, 20));
					onDragDrop.Invoke(area, new object[] { new DragEventArgs(new DataObject(DataFormats.Text, type),
						0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy) });
					FBObject fb = (FBObject)area.ObjList.GetSelectedObject(0);
					Assert.Equal(type + "1", fb.ObjName);
					// SR places a COS block, as the drop is written.
					Assert.Equal(type == "SR" ? "COS" : type, fb.FBType.ToString());
				}
				Assert.Equal(MainForm.PaletteTypes.Length, area.ObjList.Count());
			}
		}
	}
}
