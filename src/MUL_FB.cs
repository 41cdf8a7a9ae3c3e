/*
 * Function block of type MUL with two DOUBLE inputs, IN1 and IN2, and one DOUBLE output, OUT. The
 * constructor sets the counts first because the height depends on them, then builds the nodes from
 * the initial FBRect. Draw copies FBRect into each node before drawing it, so nodes follow moves
 * and resizes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace valdeLix
{
	/// <summary>
	/// MUL_FB 乘运算类型功能块，派生自FBObject类
	/// </summary>
	[Serializable]
	public class MUL_FB : FBObject
	{
        /// <summary>
        /// MUL_FB类的构造函数
        /// </summary>
        /// <param name="point">将要绘制的功能块的坐标（一个Point对象）</param>
		public MUL_FB(Point point,DrawArea drawArea)
		{
			ObjName = drawArea.CreateObjName();	
			InCount = 2;
			OutCount = 1;

			int width = GlobalParam.FBWidth ;
			//绘制框部分高度	
			int height = 2*GlobalParam.OffsetToTopBottomBorder + 10 + GlobalParam.nodeHeight*Math.Max(InCount,OutCount) + GlobalParam.nodeDistance*(Math.Max(InCount,OutCount) -1);
			// With two node rows the height is 2*15 + 10 + 8*2 + 8*1 = 64, and the width starts at
			// 100.
			FBRect = new Rectangle(point.X,point.Y,width,height);

			FBType = GlobalParam.FBType.MUL;
			string InNodeName;

			for (int InNodeNo=1;InNodeNo<=InCount;InNodeNo++)
			{
				InNodeName = "IN" + InNodeNo.ToString() ;
				InNodeObject IN = new InNodeObject(FBRect,InNodeNo,InNodeName);
				InNodeList.Add(IN);
				IN.ValueType=GlobalParam.ValueType.DOUBLE;  //2010-01-14
			}
            
			OutNodeObject OUT = new OutNodeObject(FBRect,1,"OUT");
			OutNodeList.Add(OUT);
			OUT.ValueType=GlobalParam.ValueType.DOUBLE;  //2010-01-14
		}
		
		/// <summary>
		/// 重载FBObject的Draw方法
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
			// Only the first output node is drawn; the constructor creates exactly one.
			OutNodeObject outNode = (OutNodeObject)OutNodeList[0];
			outNode.FBRect = FBRect;
			outNode.Draw(g,drawArea);
		}
	}
}
