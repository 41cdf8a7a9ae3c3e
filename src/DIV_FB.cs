/*
 * Builds a two-input, one-output block with all pins typed DOUBLE, typed DIV, at the given point.
 * Draw paints the body, then each input, then the output, after copying the current rectangle into
 * every pin.
 */
using System;
using System.Drawing;

namespace valdeLix
{
    [Serializable]
    public class DIV_FB : FBObject
    {
        public DIV_FB(Point point, DrawArea drawArea)
        {
            this.ObjName = drawArea.CreateObjName();

            InCount = 2;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // Two inputs give a height of 40 + 2·nodeHeight + nodeDistance.
            int height = 40 + GlobalParam.nodeHeight * (Math.Max(InCount, OutCount)) + (GlobalParam.nodeDistance * (Math.Max(InCount, OutCount) - 1));

            FBRect = new Rectangle(point.X, point.Y, width, height);

            /** FB종류별 타입 **/
            FBType = GlobalParam.FBType.DIV;

            /** 입력 **/
            for (int i = 1; i <= InCount; i++)
            {
                // The names run IN1, IN2, and the positions passed in also start at 1.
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
                // Pins take the block's current rectangle so they track moves.
                inNodeObject.FBRect = this.FBRect;
                inNodeObject.Draw(g, drawArea);
            }

            OutNodeObject outNodeObject = (OutNodeObject)OutNodeList[0];
            outNodeObject.FBRect = this.FBRect;
            outNodeObject.Draw(g, drawArea);
        }

    }
}
