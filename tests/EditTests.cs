using System.Windows.Forms;
using Xunit;

namespace valdeLix.Tests
{
	public class EditTests
	{
		// Job 4: a click selects one block, an empty click clears, the band takes the blocks wholly
		// inside it, Ctrl+A takes all.
		[Fact]
		public void ClickBandAndCtrlASelect()
		{
			using (TestArea a = new TestArea())
			{
				a.Drop(GlobalParam.FBType.AND, 50, 40);
				a.Drop(GlobalParam.FBType.OR, 250, 150);
				a.Press(100, 50, 100, 50);
				Assert.True(a.Block("AND1").Selected);
				Assert.False(a.Block("OR1").Selected);
				a.Press(450, 350, 450, 350);
				Assert.Equal(0, a.ObjList.SelectionCount);
				a.Press(30, 20, 300, 180);
				Assert.True(a.Block("AND1").Selected);
				Assert.False(a.Block("OR1").Selected);
				a.Key(Keys.Control | Keys.A);
				Assert.Equal(2, a.ObjList.SelectionCount);
			}
		}

		// Job 5: dragging a block moves it by the mouse's travel.
		[Fact]
		public void DragMovesBlock()
		{
			using (TestArea a = new TestArea())
			{
				a.Drop(GlobalParam.FBType.AND, 50, 40);
				a.Press(100, 50, 130, 70);
				Assert.Equal(new System.Drawing.Point(80, 60), a.Block("AND1").FBRect.Location);
			}
		}

		// Job 6: the top right corner handle of a selected block sets its width.
		[Fact]
		public void CornerHandleResizes()
		{
			using (TestArea a = new TestArea())
			{
				a.Drop(GlobalParam.FBType.AND, 50, 40);
				a.Press(150, 40, 170, 40);
				Assert.Equal(new System.Drawing.Rectangle(50, 40, 120, 64), a.Block("AND1").FBRect);
			}
		}

		// A drag past 180 or below 50 keeps the last width within the bounds.
		[Fact]
		public void WidthStaysWithinBounds()
		{
			using (TestArea a = new TestArea())
			{
				a.Drop(GlobalParam.FBType.AND, 50, 40);
				a.Down(150, 40);
				a.Drag(220, 40);
				a.Drag(300, 40);
				Assert.Equal(170, a.Block("AND1").FBRect.Width);
				a.Drag(90, 40);
				a.Up(90, 40);
				Assert.Equal(170, a.Block("AND1").FBRect.Width);
			}
		}
	}
}
