/*
 * Defines a counter function block with two input nodes and one output node, whose height grows
 * with its node count. The constructor fixes the node layout once. Draw then paints the background
 * and passes the block's current rectangle to every node before drawing it, so the nodes follow
 * the block wherever it is.
 */
using System;
using System.Drawing;

namespace valdeLix
{
    [Serializable()]
    public class COUNTER_FB : FBObject
    {
        public COUNTER_FB(Point point, DrawArea drawArea)
        {
            ObjName = drawArea.CreateObjName();

            InCount = 2;
            OutCount = 1;
            int width = GlobalParam.FBWidth;
            // The height is 40 plus room for the larger side's nodes and the gaps between them:
            // with InCount 2 and OutCount 1 the maximum is 2, giving 40 + 2*nodeHeight +
            // 1*nodeDistance.
            int height = 40 + GlobalParam.nodeHeight * System.Math.Max(InCount, OutCount) + GlobalParam.nodeDistance * (System.Math.Max(InCount, OutCount) - 1);
            FBRect = new Rectangle(point.X, point.Y, width, height);
            FBType = GlobalParam.FBType.COUNTER;
            // 2 inputs
            InNodeObject inNode1 = new InNodeObject(FBRect, 1, "IN_D");
            InNodeList.Add(inNode1);
            InNodeObject inNode2 = new InNodeObject(FBRect, 2, "COUNTER"); //shown a name, inNode2 name is "COUNTER" is a display word.
            InNodeList.Add(inNode2);
            // 1 output
            OutNodeObject outNode1 = new OutNodeObject(FBRect, 1, "OUT_D");
            OutNodeList.Add(outNode1);
        }

        public override void Draw(Graphics g, DrawArea drawArea)
        {
            DrawBackground(InCount, OutCount, g);

            for (int i = 0; i < InNodeList.Count; i++)
            {
                InNodeObject inNode = (InNodeObject)InNodeList[i];
                // FBRect is copied into each node just before drawing, because the nodes position
                // themselves against it and the block may have been moved or resized since the
                // last paint.
                inNode.FBRect = FBRect;
                inNode.Draw(g, drawArea);
            }
            // Only index 0 is drawn, which matches the single output node added in the
            // constructor.
            OutNodeObject outNode = (OutNodeObject)OutNodeList[0];
            outNode.FBRect = FBRect;
            outNode.Draw(g, drawArea);
        }
    }
}
