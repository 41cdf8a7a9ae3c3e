/*
 * Function block of type NOT with one DIGITAL input, IN_D1, and one DIGITAL output, OUT_D. The
 * constructor sets the counts, then the size, then the nodes. Draw copies FBRect into every node
 * before drawing it, so node positions follow the block after a move or resize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace valdeLix
{
	/// <summary>
	/// NOT_FB 非类型功能块	
	/// </summary>
	[Serializable]
	public class NOT_FB : FBObject
	{
        /// <summary>
        /// NOT_FB类的构造函数
        /// </summary>
        /// <param name="point">将要绘制的功能块的坐标（一个Point对象）</param>
        public NOT_FB(Point point, DrawArea drawArea)
        {
            ObjName = drawArea.CreateObjName();	
			InCount = 1;
			OutCount = 1;

			int width = GlobalParam.FBWidth ;
			//绘制框部分高度
            int height = 2 * GlobalParam.OffsetToTopBottomBorder + 10 + GlobalParam.nodeHeight * Math.Max(InCount, OutCount) + GlobalParam.nodeDistance * (Math.Max(InCount, OutCount) - 1);
			// One node row gives a height of 2*15 + 10 + 8 + 0 = 48 and a width of 100.
			FBRect = new Rectangle(point.X,point.Y,width,height);
			FBType = GlobalParam.FBType.NOT;
			string InNodeName;
            
			for (int InNodeNo=1;InNodeNo<=InCount;InNodeNo++)
			{
				// Names are numbered from 1, so the single input is named IN_D1.
				InNodeName = "IN_D" + InNodeNo.ToString();
				InNodeObject IN_D = new InNodeObject(FBRect,InNodeNo,InNodeName);
				InNodeList.Add(IN_D);
				IN_D.ValueType=GlobalParam.ValueType.DIGITAL;  //2010-01-14
			}
			OutNodeObject OUT_D = new OutNodeObject(FBRect,1,"OUT_D");
			OutNodeList.Add(OUT_D);
			OUT_D.ValueType=GlobalParam.ValueType.DIGITAL;  //2010-01-14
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
			OutNodeObject outNode = (OutNodeObject)OutNodeList[0];
			outNode.FBRect = FBRect;
			outNode.Draw(g,drawArea);
		}
	}
}
