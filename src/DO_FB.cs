/*
 * Builds a digital function block at the given point, with one input node IN_D1 and one output
 * node OUT_D, both typed DIGITAL, and a name from the canvas. Draw paints the shared background,
 * then each node against the block's current rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace valdeLix
{
	/// <summary>
	/// 数字输出类
	/// </summary>
	/// 
	[Serializable]
	public class DO_FB : FBObject
	{		
		//类的构造函数
		public DO_FB(Point point,DrawArea drawArea)
		{
			ObjName = drawArea.CreateObjName();
			//在本FB，输入端子的个数为1
			InCount = 1;
			OutCount = 1;
			int width = GlobalParam.FBWidth;
			// With one node per side the distance term is zero, so the height is 40 plus one node
			// height.
			int height = 40+GlobalParam.nodeHeight*Math.Max(InCount, OutCount)+GlobalParam.nodeDistance * (Math.Max(InCount, OutCount) - 1);
			FBRect = new Rectangle(point.X,point.Y, width,height);
			FBType = GlobalParam.FBType.DO;			
			//创建输入端子对象
			string strName;
			for(int i=1;i<=InCount;i++)
			{				
				strName = "IN_D" + i.ToString();
				InNodeObject inNode = new InNodeObject(FBRect, i,strName);
				InNodeList.Add(inNode);
				inNode.ValueType = GlobalParam.ValueType.DIGITAL;
			}
			//创建输出端子对象
			OutNodeObject outNode = new OutNodeObject(FBRect,1,"OUT_D");
			OutNodeList.Add(outNode);
			outNode.ValueType = GlobalParam.ValueType.DIGITAL;
		}
	
		/// <summary>
		/// 画出本功能块
		/// </summary>
		/// <param name="g"></param>
		public override void Draw(Graphics g,DrawArea drawArea)
		{
			DrawBackground(InCount,OutCount,g);
			for(int i=0;i<InNodeList.Count;i++)
			{
				InNodeObject inNode = (InNodeObject)InNodeList[i];
				// Rectangle is a value type, so each node holds its own copy; refreshing it here
				// keeps the nodes on a moved block.
				inNode.FBRect = FBRect;				
				inNode.Draw(g,drawArea);
			}
			OutNodeObject outNode = (OutNodeObject)OutNodeList[0];
			outNode.FBRect = FBRect;			
			//画出输出端子
			outNode.Draw(g,drawArea);
		}		
	}
}
