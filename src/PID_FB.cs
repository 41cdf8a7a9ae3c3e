using System;
using System.Drawing;

namespace valdeLix
{
    [Serializable]
    public class PID_FB : FBObject
    {
        public PID_FB(Point point, DrawArea drawArea)
        {
            this.ObjName = drawArea.CreateObjName();

            InCount = 5;
            OutCount = 1;

            int width = GlobalParam.FBWidth;
            // Math.Max(5, 1) is 5, so height = 40 + 5·nodeHeight + 4·nodeDistance. The one output
            // sits within that span.
            int height = 40 + GlobalParam.nodeHeight * (Math.Max(InCount, OutCount)) + (GlobalParam.nodeDistance * (Math.Max(InCount, OutCount) - 1));

            FBRect = new Rectangle(point.X, point.Y, width, height);

            /** FB종류별 타입 **/
            FBType = GlobalParam.FBType.PID;

            /** 입력 **/
            InNodeObject in_1 = new InNodeObject(FBRect, 1, "PV"); this.InNodeList.Add(in_1);
            InNodeObject in_2 = new InNodeObject(FBRect, 2, "SP"); this.InNodeList.Add(in_2);
            InNodeObject in_3 = new InNodeObject(FBRect, 3, "P"); this.InNodeList.Add(in_3);
            InNodeObject in_4 = new InNodeObject(FBRect, 4, "I"); this.InNodeList.Add(in_4);
            InNodeObject in_5 = new InNodeObject(FBRect, 5, "D"); this.InNodeList.Add(in_5);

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
                // Each input is repositioned against the current rectangle so that it moves with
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
