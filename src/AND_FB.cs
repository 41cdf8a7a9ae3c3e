/*
 * Builds a two-input, one-output block whose pins are all typed DIGITAL. The inputs are named
 * IN_D1 and IN_D2 and the output is OUT_D. Draw paints the body and then every pin against the
 * block's current rectangle.
 */
using System;
using System.Drawing;

namespace valdeLix
{
    [Serializable]
    public class AND_FB : FBObject

    {
        public AND_FB(Point point, DrawArea drawArea)
        {
            this.ObjName = drawArea.CreateObjName();

            InCount = 2;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // With two inputs, height = 40 + 2·nodeHeight + nodeDistance.
            int height = 40 + GlobalParam.nodeHeight * (Math.Max(InCount, OutCount)) + (GlobalParam.nodeDistance * (Math.Max(InCount, OutCount) - 1));

            FBRect = new Rectangle(point.X, point.Y, width, height);

            /** FB종류별 타입 **/
            FBType = GlobalParam.FBType.AND;

            /** 입력 **/
            for (int i = 1; i <= InCount; i++)
            {
                // Counting from 1 yields IN_D1 and IN_D2, and the positions passed to the pins are
                // 1 and 2.
                string inName = "IN_D" + i.ToString();
                InNodeObject inNodeObject = new InNodeObject(FBRect, i, inName); this.InNodeList.Add(inNodeObject);
                inNodeObject.ValueType = GlobalParam.ValueType.DIGITAL;
            }

            /** 출력 **/
            OutNodeObject out_1 = new OutNodeObject(FBRect, 1, "OUT_D"); this.OutNodeList.Add(out_1);
            out_1.ValueType = GlobalParam.ValueType.DIGITAL;
        }
        public override void Draw(System.Drawing.Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);

            for (int i = 0; i < this.InNodeList.Count; i++)
            {
                InNodeObject inNodeObject = (InNodeObject)this.InNodeList[i];
                // Each pin takes the current rectangle before drawing so that it stays attached to
                // the block.
                inNodeObject.FBRect = this.FBRect;
                inNodeObject.Draw(g, drawArea);
            }

            OutNodeObject outNodeObject = (OutNodeObject)OutNodeList[0];
            outNodeObject.FBRect = this.FBRect;
            outNodeObject.Draw(g, drawArea);
        }

    }
}
