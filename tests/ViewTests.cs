/*
 * Checks what the canvas paints by rendering a TestArea into a bitmap and counting the pixels
 * inside chosen rectangles that pass a color test. One test expects pin values to appear in blue
 * beside a block only after RunMode leaves EDIT. The other expects ShowGrid to dot an empty patch.
 */
using System.Drawing;
using Xunit;

namespace valdeLix.Tests
{
	public class ViewTests
	{
		static int Count(Bitmap b, Rectangle r, System.Func<Color, bool> match)
		{
			int n = 0;
			for (int x = r.Left; x < r.Right; x++)
				for (int y = r.Top; y < r.Bottom; y++)
					if (match(b.GetPixel(x, y))) n++;
			return n;
		}

		static bool Blue(Color c) { return c.B > 150 && c.R < 100 && c.G < 100; }

		// Job 11: pin values show in blue beside the block in DEBUG and ONLINE, not in EDIT.
		[Fact]
		public void ValuesShowBesideBlockOnlyWhenRunning()
		{
			using (TestArea a = new TestArea())
			{
				a.Drop(GlobalParam.FBType.AND, 100, 40);
				((InNodeObject)a.Block("AND1").InNodeList[0]).CurrentValue = "1";
				// The AND block dropped at (100,40) is 100 wide and 64 high, so left spans the 40
				// pixels before x 100, and right starts one pixel past its right edge at 200.
				Rectangle left = new Rectangle(60, 40, 40, 64), right = new Rectangle(201, 40, 40, 64);
				Bitmap edit = a.Picture();
				Assert.Equal(0, Count(edit, left, Blue) + Count(edit, right, Blue));
				a.RunMode = GlobalParam.RunMode.DEBUG;
				Bitmap debug = a.Picture();
				Assert.True(Count(debug, left, Blue) > 0);
				Assert.True(Count(debug, right, Blue) > 0);
			}
		}

		// ShowGrid dots the empty canvas.
		[Fact]
		public void ShowGridDrawsDots()
		{
			using (TestArea a = new TestArea())
			{
				Rectangle empty = new Rectangle(100, 100, 50, 50);
				System.Func<Color, bool> dark = c => c.R < 128;
				Assert.Equal(0, Count(a.Picture(), empty, dark));
				a.ShowGrid = true;
				Assert.True(Count(a.Picture(), empty, dark) >= 25);
			}
		}
	}
}
