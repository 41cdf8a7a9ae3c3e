/*
 * Builds a block with no inputs and one output named OUT typed INT, with block type PI. Draw
 * paints the body and then that output against the block's current rectangle.
 */
using System;
using System.Drawing;

namespace valdeLix
{
    [Serializable]
    public class PI_FB : FBObject
    {
        /** 생성자 **/
        public PI_FB(Point point, DrawArea drawArea)
        {
            this.ObjName = drawArea.CreateObjName();

            InCount = 0;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // With one output the height is 40 + nodeHeight.
            int height = 40 + GlobalParam.nodeHeight * (Math.Max(InCount, OutCount)) + (GlobalParam.nodeDistance * (Math.Max(InCount, OutCount) - 1));

            FBRect = new Rectangle(point.X, point.Y, width, height);

            /** FB종류별 타입 **/
            FBType = GlobalParam.FBType.PI;

            /** 출력 **/
            OutNodeObject out_1 = new OutNodeObject(FBRect, 1, "OUT"); this.OutNodeList.Add(out_1);
            out_1.ValueType = GlobalParam.ValueType.INT;

        }
        public override void Draw(System.Drawing.Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);

            OutNodeObject outNodeObject = (OutNodeObject)OutNodeList[0];
            // The pin takes the current rectangle before drawing so that it tracks a moved block.
            outNodeObject.FBRect = this.FBRect;
            outNodeObject.Draw(g, drawArea);
        }

    }
}
