using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace valdeLix.Tests
{
	public class KeyTests
	{
		// Job 5: with another focusable control in the window, Right moves the selection one pixel.
		[Fact]
		public void ArrowKeyMovesSelectionOnePixel()
		{
			using (TestArea a = new TestArea())
			{
				TextBox other = new TextBox();
				other.Dock = DockStyle.Top;
				a.Host.Controls.Add(other);
				a.Drop(GlobalParam.FBType.AND, 50, 40);
				a.Focus();
				a.Send(Keys.Right);
				Assert.Equal(new Point(51, 40), a.Block("AND1").FBRect.Location);
				Assert.True(a.Focused);
			}
		}

		// Job 10: Ctrl+C places a copy of the selected AND block 10 pixels right of and below it,
		// with the next execution order; deleting the copy leaves the other orders as they were.
		[Fact]
		public void CtrlCCopiesSelectedAndBlock()
		{
			using (TestArea a = new TestArea())
			{
				a.Drop(GlobalParam.FBType.AND, 50, 40);
				a.Drop(GlobalParam.FBType.OR, 250, 150);
				a.Press(100, 50, 100, 50);
				a.Key(Keys.Control | Keys.C);
				FBObject copy = a.Block("AND2");
				Assert.Equal(new Rectangle(60, 50, 100, 64), copy.FBRect);
				Assert.True(copy.Selected);
				Assert.False(a.Block("AND1").Selected);
				Assert.Equal(3, copy.ExecuteOrder);
				a.Key(Keys.Delete);
				Assert.Null(a.Block("AND2"));
				Assert.Equal(1, a.Block("AND1").ExecuteOrder);
				Assert.Equal(2, a.Block("OR1").ExecuteOrder);
			}
		}
	}
}
