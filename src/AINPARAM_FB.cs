/*
 * Builds a block with no inputs and one DOUBLE output named OUT, typed AI_IN. Draw paints the body
 * and then that single output against the block's current rectangle.
 */
using System;
using System.Drawing;

namespace valdeLix
{
    [Serializable]
    public class AINPARAM_FB : FBObject
    {
        public AINPARAM_FB(Point point, DrawArea drawArea)
        {
            this.ObjName = drawArea.CreateObjName();

            InCount = 0;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // Math.Max(0, 1) is 1, so the height is 40 + nodeHeight with no gap term.
            int height = 40 + GlobalParam.nodeHeight * (Math.Max(InCount, OutCount)) + (GlobalParam.nodeDistance * (Math.Max(InCount, OutCount) - 1));

            FBRect = new Rectangle(point.X, point.Y, width, height);

            /** FB종류별 타입 **/
            FBType = GlobalParam.FBType.AI_IN;

            /** 출력 **/
            OutNodeObject out_1 = new OutNodeObject(FBRect, 1, "OUT"); this.OutNodeList.Add(out_1);
            out_1.ValueType = GlobalParam.ValueType.DOUBLE;

        }
        public override void Draw(System.Drawing.Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);

            OutNodeObject outNodeObject = (OutNodeObject)OutNodeList[0];
            // The single output is refreshed with the current rectangle before drawing.
            outNodeObject.FBRect = this.FBRect;
            outNodeObject.Draw(g, drawArea);
        }

    }
}
