/*
 * Builds a source block with no inputs and one DOUBLE output named OUT, typed AI. Draw paints the
 * body and then that output at the block's current position.
 */
using System;
using System.Drawing;

namespace valdeLix
{
    [Serializable]
    public class AI_FB : FBObject
    {
        public AI_FB(Point point, DrawArea drawArea)
        {
            this.ObjName = drawArea.CreateObjName();

            InCount = 0;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // The single output decides the size, so the height is 40 + nodeHeight.
            int height = 40 + GlobalParam.nodeHeight * (Math.Max(InCount, OutCount)) + (GlobalParam.nodeDistance * (Math.Max(InCount, OutCount) - 1));

            FBRect = new Rectangle(point.X, point.Y, width, height);

            /** FB종류별 타입 **/
            FBType = GlobalParam.FBType.AI;

            /** 출력 **/
            OutNodeObject out_1 = new OutNodeObject(FBRect, 1, "OUT"); this.OutNodeList.Add(out_1);
            out_1.ValueType = GlobalParam.ValueType.DOUBLE;

        }
        public override void Draw(System.Drawing.Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);

            OutNodeObject outNodeObject = (OutNodeObject)OutNodeList[0];
            // The rectangle is copied into the pin so that it tracks a moved block.
            outNodeObject.FBRect = this.FBRect;
            outNodeObject.Draw(g, drawArea);
        }

    }
}
