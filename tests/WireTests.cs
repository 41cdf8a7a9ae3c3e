using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace valdeLix.Tests
{
	// AND1 at (50,40): OUT_D at (141,64). OR1 at (250,150): IN_D1 at (259,174), IN_D2 at (259,190).
	public class WireTests
	{
		static TestArea TwoBlocks()
		{
			TestArea a = new TestArea();
			a.Drop(GlobalParam.FBType.AND, 50, 40);
			a.Drop(GlobalParam.FBType.OR, 250, 150);
			return a;
		}

		static OutNodeObject Out(FBObject fb) { return (OutNodeObject)fb.OutNodeList[0]; }
		static InNodeObject In(FBObject fb, int index) { return (InNodeObject)fb.InNodeList[index]; }

		// Job 7: one output pin feeds two input pins.
		[Fact]
		public void DragFromOutputToInputsWires()
		{
			using (TestArea a = TwoBlocks())
			{
				a.Press(141, 64, 259, 174);
				a.Press(141, 64, 259, 190);
				Assert.Equal(2, a.Count(GlobalParam.ObjectType.Connection));
				Assert.Equal(2, Out(a.Block("AND1")).ConnectionCount);
				Assert.True(In(a.Block("OR1"), 0).Linked);
				Assert.True(In(a.Block("OR1"), 1).Linked);
				Assert.Same(a.Block("OR1"), a.Wire().AttachToFB);
			}
		}

		// A wire may start at the input; a second wire into a linked input is refused with the error box.
		[Fact]
		public void SecondWireIntoLinkedInputIsRefused()
		{
			using (TestArea a = TwoBlocks())
			{
				a.Press(259, 174, 141, 64);
				Assert.Equal(1, a.Count(GlobalParam.ObjectType.Connection));
				string text = CloseErrorBox(() => a.Press(141, 64, 259, 174));
				Assert.Equal("OR1/IN_D1 已经被连线!", text);
				Assert.Equal(1, a.Count(GlobalParam.ObjectType.Connection));
				Assert.Equal(1, Out(a.Block("AND1")).ConnectionCount);
			}
		}

		// MessageBox.Show blocks: a timer in its modal loop reads the box's text and closes it.
		static string CloseErrorBox(System.Action action)
		{
			string text = null;
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f.Text == "Error")
					{
						text = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
						timer.Stop();
						f.Close();
						break;
					}
			};
			timer.Start();
			action();
			timer.Dispose();
			return text;
		}

		// Job 8: a click selects the wire, a drag on its vertical segment moves that segment.
		[Fact]
		public void DragOnSelectedWireMovesSegment()
		{
			using (TestArea a = TwoBlocks())
			{
				a.Press(141, 64, 259, 174);
				Connection c = a.Wire();
				Assert.Equal(200, c.Mid0);
				a.Press(200, 120, 200, 120);
				Assert.True(c.Selected);
				a.Press(200, 120, 230, 120);
				Assert.Equal(230, c.Mid0);
				Assert.True(c.PointInObject(new System.Drawing.Point(230, 120)));
			}
		}

		// Job 9: Delete removes the selected block with its wire, and unlinks the other end.
		[Fact]
		public void DeleteRemovesBlockAndItsWires()
		{
			using (TestArea a = TwoBlocks())
			{
				a.Press(141, 64, 259, 174);
				a.Press(300, 160, 300, 160);
				a.Key(Keys.Delete);
				Assert.Null(a.Block("OR1"));
				Assert.Equal(1, a.ObjList.Count());
				Assert.Equal(0, Out(a.Block("AND1")).ConnectionCount);
				Assert.Empty(a.Block("AND1").AttachConnections);
			}
		}

		// Deleting a wire alone unlinks its input; deleting a block closes the gap in the orders.
		[Fact]
		public void DeleteUnlinksPinsAndClosesOrderGap()
		{
			using (TestArea a = TwoBlocks())
			{
				a.Press(141, 64, 259, 174);
				a.Press(200, 120, 200, 120);
				a.Key(Keys.Delete);
				Assert.Equal(0, a.Count(GlobalParam.ObjectType.Connection));
				Assert.False(In(a.Block("OR1"), 0).Linked);
				a.Press(141, 64, 259, 174);
				a.Press(200, 120, 200, 120);
				Assert.True(a.ObjList.DeleteSelection());
				a.Press(141, 64, 259, 174);
				Assert.Equal(1, a.Count(GlobalParam.ObjectType.Connection));

				a.Drop(GlobalParam.FBType.AND, 50, 250);
				a.Press(100, 50, 100, 50);
				a.Key(Keys.Delete);
				Assert.Equal(1, a.Block("OR1").ExecuteOrder);
				Assert.Equal(2, a.Block("AND2").ExecuteOrder);
				a.Drop(GlobalParam.FBType.NOT, 400, 40);
				Assert.Equal(3, a.Block("NOT1").ExecuteOrder);
			}
		}
	}
}
