/*
 * Function block of type SIN with one input, IN, and one output, OUT, sized for a single node row
 * at 100 by 48. No ValueType is assigned here, so the input keeps DIGITAL, its field's default.
 * Draw copies FBRect into the nodes before drawing them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace valdeLix
{
	/// <summary>
	/// SIN_FB 三角函数类型
	/// </summary>
	[Serializable]
	public class SIN_FB : FBObject
	{
		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="point">定位点</param>
		public SIN_FB(Point point, DrawArea drawArea)
		{
			ObjName = drawArea.CreateObjName();	
			InCount = 1;
			OutCount = 1;

			int width = GlobalParam.FBWidth ;
            //绘制框部分高度	
            int height = 2 * GlobalParam.OffsetToTopBottomBorder + 10 + GlobalParam.nodeHeight * Math.Max(InCount, OutCount) + GlobalParam.nodeDistance * (Math.Max(InCount, OutCount) - 1);
			FBRect = new Rectangle(point.X,point.Y,width,height);

			FBType = GlobalParam.FBType.SIN;

			InNodeObject IN = new InNodeObject(FBRect,1,"IN");
			InNodeList.Add(IN);

			OutNodeObject OUT = new OutNodeObject(FBRect,1,"OUT");
			OutNodeList.Add(OUT);
		}


		/// <summary>
		/// 重载FBObject类的Draw方法
		/// </summary>
		/// <param name="g">Graphics对象参数</param>
		public override void Draw(Graphics g,DrawArea drawArea)
		{
			DrawBackground(InCount,OutCount,g);
			for (int i=0;i<InNodeList.Count;i++)
			{
				InNodeObject node = (InNodeObject)InNodeList[i];
				node.FBRect = FBRect;
				node.Draw(g,drawArea);
			}

			// The output is taken from index 0, the only one the constructor added.
			OutNodeObject outNode1 = (OutNodeObject)OutNodeList[0];
			outNode1.FBRect = FBRect;
			outNode1.Draw(g,drawArea);
		}
	}
}
