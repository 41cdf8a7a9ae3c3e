using System.Drawing;
using Xunit;

namespace valdeLix.Tests
{
	public class PlaceTests
	{
		// Job 3: a drop in EDIT mode places the active type where it falls, named and ordered.
		[Fact]
		public void DropPlacesNamedBlocksInDropOrder()
		{
			using (TestArea a = new TestArea())
			{
				a.Drop(GlobalParam.FBType.AND, 50, 40);
				a.Drop(GlobalParam.FBType.OR, 250, 150);
				a.Drop(GlobalParam.FBType.AND, 50, 200);
				FBObject and2 = a.Block("AND2");
				Assert.Equal(new Rectangle(50, 200, 100, 64), and2.FBRect);
				Assert.Equal(1, a.Block("AND1").ExecuteOrder);
				Assert.Equal(2, a.Block("OR1").ExecuteOrder);
				Assert.Equal(3, and2.ExecuteOrder);
				Assert.True(and2.Selected);
				Assert.Equal(1, a.ObjList.SelectionCount);
				Assert.Equal(GlobalParam.FBType.POINTER, a.ActivedFBType);
			}
		}

		// ABS and AO take a DOUBLE in and give a DOUBLE out, as the other arithmetic and analog blocks do.
		[Fact]
		public void AbsAndAoOutputsAreDouble()
		{
			using (TestArea a = new TestArea())
			{
				a.Drop(GlobalParam.FBType.ABS, 50, 40);
				a.Drop(GlobalParam.FBType.AO, 250, 40);
				OutNodeObject abs = (OutNodeObject)a.Block("ABS1").OutNodeList[0];
				Assert.Equal("OUT", abs.NodeName);
				Assert.Equal(GlobalParam.ValueType.DOUBLE, abs.ValueType);
				Assert.Equal(GlobalParam.ValueType.DOUBLE, ((OutNodeObject)a.Block("AO1").OutNodeList[0]).ValueType);
			}
		}

		// A type that the drop does not handle, and any drop in ONLINE or DEBUG, places nothing.
		[Fact]
		public void DropPlacesNothingForUnhandledTypeOrOutsideEdit()
		{
			using (TestArea a = new TestArea())
			{
				a.Drop(GlobalParam.FBType.TAN, 50, 40);
				a.RunMode = GlobalParam.RunMode.ONLINE;
				a.Drop(GlobalParam.FBType.AND, 50, 40);
				a.RunMode = GlobalParam.RunMode.DEBUG;
				a.Drop(GlobalParam.FBType.AND, 50, 40);
				Assert.Equal(0, a.ObjList.Count());
				Assert.Equal(0, GlobalParam.order);
			}
		}
	}
}
