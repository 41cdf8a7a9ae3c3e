/*
 * Builds a block with no inputs and one DIGITAL output named OUT_D, typed DI_IN. Draw paints the
 * body and then that output against the block's current rectangle.
 */
using System;
using System.Drawing;

namespace valdeLix
{
    [Serializable]
    public class DINPARAM_FB : FBObject
    {

        public DINPARAM_FB(Point point, DrawArea drawArea)
        {
            this.ObjName = drawArea.CreateObjName();

            InCount = 0;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // Math.Max(0, 1) is 1, giving a height of 40 + nodeHeight.
            int height = 40 + GlobalParam.nodeHeight * (Math.Max(InCount, OutCount)) + (GlobalParam.nodeDistance * (Math.Max(InCount, OutCount) - 1));

            FBRect = new Rectangle(point.X, point.Y, width, height);

            /** FB종류별 타입 **/
            FBType = GlobalParam.FBType.DI_IN;

            /** 출력 **/
            OutNodeObject out_1 = new OutNodeObject(FBRect, 1, "OUT_D"); this.OutNodeList.Add(out_1);
            out_1.ValueType = GlobalParam.ValueType.DIGITAL;


        }
        public override void Draw(System.Drawing.Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);

            OutNodeObject outNodeObject = (OutNodeObject)OutNodeList[0];
            // The output is refreshed with the current rectangle so that it stays on the block's
            // edge.
            outNodeObject.FBRect = this.FBRect;
            outNodeObject.Draw(g, drawArea);
        }

    }
}
