using System.Drawing;
using Xunit;

namespace valdeLix.Tests
{
	public class SlipTests
	{
		// Clicking AND1 paints it last, so the list reads AND2, AND1: the next name is still new.
		[Fact]
		public void NamesNeverRepeatWhateverTheListOrder()
		{
			using (TestArea a = new TestArea())
			{
				a.Drop(GlobalParam.FBType.AND, 50, 40);
				a.Drop(GlobalParam.FBType.AND, 250, 40);
				a.Press(100, 50, 100, 50);
				a.Drop(GlobalParam.FBType.AND, 50, 200);
				Assert.NotNull(a.Block("AND3"));
				Assert.Equal(3, a.ObjList.Count());
			}
		}

		// A wire into a block whose left edge is the source's right edge runs around the blocks.
		[Fact]
		public void LevelWireRunsAroundTheBlocks()
		{
			using (TestArea a = new TestArea())
			{
				a.Drop(GlobalParam.FBType.AND, 50, 40);
				a.Drop(GlobalParam.FBType.OR, 150, 150);
				a.Press(141, 64, 159, 174);
				Connection c = a.Wire();
				Assert.Equal(165, c.Mid0);
				Assert.Equal(135, c.Mid2);
			}
		}

		// Scrolled down 100 pixels, a block at canvas Y 140 is painted and clicked at client Y 40.
		[Fact]
		public void BlocksScrollWithTheCanvas()
		{
			using (TestArea a = new TestArea())
			{
				a.AutoScrollPosition = new Point(0, 100);
				a.Drop(GlobalParam.FBType.AND, 50, 40);
				Assert.Equal(new Point(50, 140), a.Block("AND1").FBRect.Location);
				Assert.Equal(Color.Black.ToArgb(), a.Picture().GetPixel(100, 40).ToArgb());
				a.Press(450, 300, 450, 300);
				a.Press(100, 50, 100, 50);
				Assert.True(a.Block("AND1").Selected);
			}
		}
	}
}
