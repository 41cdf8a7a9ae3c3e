/*
 * Builds a two-input, one-output block with all pins typed DOUBLE, placed at the given point. The
 * constructor names the pins and sizes the rectangle, and Draw paints the body and then every pin
 * against the current rectangle.
 */
using System;
using System.Drawing;

namespace valdeLix
{
    [Serializable]
    public class ADD_FB : FBObject
    {
        public ADD_FB(Point point, DrawArea drawArea)
        {
            this.ObjName = drawArea.CreateObjName();

            InCount = 2;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // With two inputs, Math.Max picks 2, so height = 40 + 2·nodeHeight + 1·nodeDistance,
            // which leaves one gap between the two input pins.
            int height = 40 + GlobalParam.nodeHeight * (Math.Max(InCount, OutCount)) + (GlobalParam.nodeDistance * (Math.Max(InCount, OutCount) - 1));

            FBRect = new Rectangle(point.X, point.Y, width, height);

            /** FB종류별 타입 **/
            FBType = GlobalParam.FBType.ADD;

            /** 입력 **/
            for (int i = 1; i <= InCount; i++)
            {
                // The loop counts from 1, so the names are IN1 and IN2, and the position passed to
                // each pin also starts at 1.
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
                // The current rectangle is copied into each pin so that pins follow the block.
                inNodeObject.FBRect = this.FBRect;
                inNodeObject.Draw(g, drawArea);
            }

            OutNodeObject outNodeObject = (OutNodeObject)OutNodeList[0];
            outNodeObject.FBRect = this.FBRect;
            outNodeObject.Draw(g, drawArea);
        }

    }
}
