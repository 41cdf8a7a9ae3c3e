/*
 * Builds a one-input, one-output block typed SQR, with the input named IN_D1 and the output OUT_D.
 * Draw paints the body and then loops over every input and every output, copying the block's
 * current rectangle into each pin before it is drawn.
 */
using System;
using System.Drawing;

namespace valdeLix
{
    [Serializable]
    public class SQR_FB : FBObject

    {
        public SQR_FB(Point point, DrawArea drawArea)
        {
            this.ObjName = drawArea.CreateObjName();

            InCount = 1;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // With one pin per side the height is 40 + nodeHeight, because the nodeDistance term
            // is zero.
            int height = 40 + GlobalParam.nodeHeight * (Math.Max(InCount, OutCount)) + (GlobalParam.nodeDistance * (Math.Max(InCount, OutCount) - 1));

            FBRect = new Rectangle(point.X, point.Y, width, height);

            /** FB종류별 타입 **/
            FBType = GlobalParam.FBType.SQR;

            /** 입력 **/
            for (int i = 1; i <= InCount; i++)
            {
                // The loop runs once, creating IN_D1 at position 1.
                string inName = "IN_D" + i.ToString();
                InNodeObject inNodeObject = new InNodeObject(FBRect, i, inName); this.InNodeList.Add(inNodeObject);
            }

            /** 출력 **/
            OutNodeObject out_1 = new OutNodeObject(FBRect, 1, "OUT_D"); this.OutNodeList.Add(out_1);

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

            // Every output is drawn by this loop, not only the first.
            for (int i = 0; i < this.OutNodeList.Count; i++)
            {
                OutNodeObject outNodeObject = (OutNodeObject)OutNodeList[i];
                outNodeObject.FBRect = this.FBRect;
                outNodeObject.Draw(g, drawArea);
            }
        }

    }
}
