/*
 * Builds a block with one DOUBLE input and one DOUBLE output, typed AO_OUT. It is sized from its
 * pin count and placed at the given point. Draw paints the body and then the input and output,
 * each repositioned against the block's current rectangle.
 */
using System;
using System.Drawing;

namespace valdeLix
{
    [Serializable]
    public class AOUTPARAM_FB : FBObject
    {

        public AOUTPARAM_FB(Point point, DrawArea drawArea)
        {
            this.ObjName = drawArea.CreateObjName();

            InCount = 1;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // One pin per side gives a height of 40 + nodeHeight, because the nodeDistance factor
            // is zero.
            int height = 40 + GlobalParam.nodeHeight * (Math.Max(InCount, OutCount)) + (GlobalParam.nodeDistance * (Math.Max(InCount, OutCount) - 1));

            FBRect = new Rectangle(point.X, point.Y, width, height);

            /** FB종류별 타입 **/
            FBType = GlobalParam.FBType.AO_OUT;

            /** 입력 **/
            for (int i = 1; i <= InCount; i++)
            {
                // With InCount of 1 the loop runs once and creates IN1 at position 1.
                string inName = "IN" + i.ToString();
                InNodeObject inNodeObject = new InNodeObject(FBRect, i, inName); this.InNodeList.Add(inNodeObject);
                inNodeObject.ValueType = GlobalParam.ValueType.DOUBLE;
            }

            /** 출력 **/
            OutNodeObject out_1 = new OutNodeObject(FBRect, 1, "OUT"); this.OutNodeList.Add(out_1);
            out_1.ValueType = GlobalParam.ValueType.DOUBLE;
        }
        public override void Draw(System.Drawing.Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);

            for (int i = 0; i < this.InNodeList.Count; i++)
            {
                InNodeObject inNodeObject = (InNodeObject)this.InNodeList[i];
                // The current rectangle is handed to each pin so that pins move with the block.
                inNodeObject.FBRect = this.FBRect;
                inNodeObject.Draw(g, drawArea);
            }

            OutNodeObject outNodeObject = (OutNodeObject)OutNodeList[0];
            outNodeObject.FBRect = this.FBRect;
            outNodeObject.Draw(g, drawArea);
        }

    }
}
