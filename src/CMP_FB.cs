/*
 * Builds a block with two inputs and three outputs, named GT, EQ and LT at positions 1 to 3, typed
 * CMP. Unlike the single-output blocks, Draw loops over every output. The outputs set the height,
 * because they are the longer pin column.
 */
using System;
using System.Drawing;

namespace valdeLix
{
    [Serializable]
    public class CMP_FB : FBObject
    {
        public CMP_FB(Point point, DrawArea drawArea)
        {
            this.ObjName = drawArea.CreateObjName();

            InCount = 2;
            OutCount = 3;

            int width = GlobalParam.FBWidth;
            // Math.Max(2, 3) is 3, so height = 40 + 3·nodeHeight + 2·nodeDistance. The two input
            // pins fit within that span.
            int height = 40 + GlobalParam.nodeHeight * (Math.Max(InCount, OutCount)) + (GlobalParam.nodeDistance * (Math.Max(InCount, OutCount) - 1));

            FBRect = new Rectangle(point.X, point.Y, width, height);

            /** FB종류별 타입 **/
            FBType = GlobalParam.FBType.CMP;

            /** 입력 **/
            for (int i = 1; i <= InCount; i++)
            {
                // The inputs are named IN_D1 and IN_D2.
                string inName = "IN_D" + i.ToString();
                InNodeObject inNodeObject = new InNodeObject(FBRect, i, inName); this.InNodeList.Add(inNodeObject);
            }

            /** 출력 **/
            OutNodeObject out_1 = new OutNodeObject(FBRect, 1, "GT"); this.OutNodeList.Add(out_1);
            // The position numbers 1, 2 and 3 decide the order of the outputs down the block's
            // side.
            OutNodeObject out_2 = new OutNodeObject(FBRect, 2, "EQ"); this.OutNodeList.Add(out_2);
            OutNodeObject out_3 = new OutNodeObject(FBRect, 3, "LT"); this.OutNodeList.Add(out_3);
            
        }
        public override void Draw(System.Drawing.Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);

            for (int i = 0; i < this.InNodeList.Count; i++)
            {
                InNodeObject inNodeObject = (InNodeObject)this.InNodeList[i];
                inNodeObject.FBRect = this.FBRect;
                inNodeObject.Draw(g, drawArea);
            }

            // All three outputs are drawn here. Indexing only OutNodeList[0] would leave EQ and LT
            // undrawn.
            for (int i = 0; i < this.OutNodeList.Count; i++)
            {
                OutNodeObject outNodeObject = (OutNodeObject)OutNodeList[i];
                outNodeObject.FBRect = this.FBRect;
                outNodeObject.Draw(g, drawArea);
            }
        }

    }
}
