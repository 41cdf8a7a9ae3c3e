/*
 * Builds a two-input, one-output block typed POW, with inputs named IN and BASE. The constructor
 * creates the pins and sizes the rectangle, and Draw paints the body and then loops over every
 * input and every output.
 */
using System;
using System.Drawing;

namespace valdeLix
{
    [Serializable]
    public class EXP_FB : FBObject

    {
        public EXP_FB(Point point, DrawArea drawArea)
        {
            this.ObjName = drawArea.CreateObjName();

            InCount = 2;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // Two inputs give a height of 40 + 2·nodeHeight + nodeDistance.
            int height = 40 + GlobalParam.nodeHeight * (Math.Max(InCount, OutCount)) + (GlobalParam.nodeDistance * (Math.Max(InCount, OutCount) - 1));

            FBRect = new Rectangle(point.X, point.Y, width, height);

            /** FB종류별 타입 **/
            FBType = GlobalParam.FBType.POW;

            /** 입력 **/
            InNodeObject in_1 = new InNodeObject(FBRect, 1, "IN"); this.InNodeList.Add(in_1);
            // Only IN is given a ValueType here.
            in_1.ValueType = GlobalParam.ValueType.DOUBLE;
            InNodeObject in_2 = new InNodeObject(FBRect, 2, "BASE"); this.InNodeList.Add(in_2);



            for (int i = 1; i <= OutCount; i++)
            {
                // With OutCount of 1 the loop makes a single output named OUT_D1 at position 1.
                string outName = "OUT_D" + i.ToString();
                OutNodeObject outNodeObject = new OutNodeObject(FBRect, i, outName); this.OutNodeList.Add(outNodeObject);
            }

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

            // All outputs are drawn by this loop, so raising OutCount needs no change to Draw.
            for (int i = 0; i < this.OutNodeList.Count; i++)
            {
                OutNodeObject outNodeObject = (OutNodeObject)OutNodeList[i];
                outNodeObject.FBRect = this.FBRect;
                outNodeObject.Draw(g, drawArea);
            }
        }

    }
}
