/*
 * Registers one drawing method, "ZT_PZ", whose action builds a lofted solid through three closed
 * cross-sections. Each section is a four-point outline built in the local XZ plane from its widths
 * W1 and W2, the shared height H and a tilt taken from P and the right deflection angle. Each
 * outline is then rotated about Z and moved to its station point. The middle section uses the
 * average of the first and third rotations. After lofting, the outlines are deleted, every input
 * is attached to the solid as extended data, and s["color"] sets its colour.
 */
using System;
using System.Collections.Generic;
using Mrx.Plugin;
using MainFormWithIterface;
using System.Windows.Forms;

namespace DrawMethod_ZT_PZ
{
    public class DrawMethod_ZT_PZ : IDrawMethod
    {
        /// <summary>
        /// Returns the method's name list and the action that draws it; the action reads fixed keys
        /// from s and d, and a missing key throws KeyNotFoundException.
        /// </summary>
        public (string[], Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod()
        {
            //绘图方式名称
            string[] strs = { "ZT_PZ" };
            //绘图方法
            Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> action = (s, d, tempIds) =>
            {


                // Converts degrees to radians; the 北偏角 values are later added to this without
                // conversion, so they are taken as radians.
                double angle = d["右偏角"] * Math.PI / 180;


                double H = d["H"];

                // cos(angle - π/2) equals sin(angle), so the tilt is P scaled by the sine of the
                // deflection, in radians; for example, P = 10 at 90° gives tilt = -10°, and at 30°
                // it gives -5°.
                double tilt = -d["P_0"] * Math.Cos(angle - Math.PI / 2) * Math.PI / 180;
                double y = d["Y_0"], x = d["X_0"], z = d["Z_0"];
                double angle_bei = d["北偏角_0"];
                double angle2 = d["W_0"];
                double w1 = d["W1_0"], w2 = d["W2_0"];

                double tilt1 = -d["P_1"] * Math.Cos(angle - Math.PI / 2) * Math.PI / 180;
                double y1 = d["Y_1"], x1 = d["X_1"], z1 = d["Z_1"];
                double angle2_1 = d["W_1"], angle_bei_1 = d["北偏角_1"];
                double w1_1 = d["W1_1"], w2_1 = d["W2_1"];


                double tilt2 = -d["P_2"] * Math.Cos(angle - Math.PI / 2) * Math.PI / 180;
                double y2 = d["Y_2"], x2 = d["X_2"], z2 = d["Z_2"];
                double angle_bei_2 = d["北偏角_2"];
                double w2_2 = d["W2_2"], angle2_2 = d["W_2"];
                var w1_2 = d["W1_2"];


                // Each section's X is compared with the next station's X; equal X values take no
                // flip.
                if (x1 - x > 0)
                {
                    angle_bei -= Math.PI;
                }
                if (x2 - x1 > 0)
                {
                    angle_bei_2 -= Math.PI;
                }

                // The x1 - x test is applied again here and turns angle_bei's π back, so each
                // rotateAngle keeps its unflipped value and the middle section's average stays true.
                double rotateAngle = angle_bei + angle - Math.PI / 2;
                if (x1 - x > 0)
                {
                    rotateAngle += Math.PI;
                }

                // The third section follows the same flip-and-restore pattern as the first, using
                // x2 - x1.
                double rotateAngle2 = angle_bei_2 + angle - Math.PI / 2;
                if (x2 - x1 > 0)
                {
                    rotateAngle2 += Math.PI;
                }


                // Closed four-point outline in the XZ plane. X is divided by sin(angle), so a
                // right deflection of 0 or 180 degrees divides by zero. The Z offsets follow the
                // tilt, and the depth is H / cos(tilt).
                Point[] pline1 = new Point[]
                {
                    new Point((-w1) / Math.Sin(angle), 0, (-w1) / Math.Sin(angle) * Math.Tan(tilt)),
                    new Point((-w1) / Math.Sin(angle), 0, (-H) / Math.Cos(tilt) - w1/ Math.Sin(angle) * Math.Tan(tilt)),
                    new Point((-w1 + w2) / Math.Sin(angle), 0, (-H) / Math.Cos(tilt) + (-(w1 - w2) / Math.Sin(angle) * Math.Tan(tilt))),
                  new Point((-w1 + w2) / Math.Sin(angle), 0, ( - (w1 - w2) / Math.Sin(angle) * Math.Tan(tilt)))
                };

                // The pline is built from the first array element and the point count; the
                // returned id is used by the later transform, loft and delete calls.
                var id1 = CCreateObject.CreatePline(ref pline1[0], pline1.Length, true);
                //旋转到指定位置
                CCreateObject.ObjectTransform_Z(id1, rotateAngle);
                //平移到指定位置
                CCreateObject.ObjectMove(id1, new Point(), new Point(x, y, z));


                Point[] pline1_2 = new Point[]
                {
                    new Point((-w1_1) / Math.Sin(angle), 0, (-w1_1) / Math.Sin(angle) * Math.Tan(tilt1)),
                    new Point((-w1_1) / Math.Sin(angle), 0, (-H) / Math.Cos(tilt1) - w1_1/ Math.Sin(angle) * Math.Tan(tilt1)),
                    new Point((-w1_1 + w2_1) / Math.Sin(angle), 0, (-H) / Math.Cos(tilt1) + (-(w1_1 - w2_1) / Math.Sin(angle) * Math.Tan(tilt1))),
                    new Point((-w1_1 + w2_1) / Math.Sin(angle), 0, (-(w1_1 - w2_1) / Math.Sin(angle) * Math.Tan(tilt1)))
                };
                var id1_2 = CCreateObject.CreatePline(ref pline1_2[0], pline1_2.Length, true);
                //旋转并平移到指定位置
                CCreateObject.ObjectTransform_Z(id1_2, (rotateAngle + rotateAngle2) * 0.5);
                CCreateObject.ObjectMove(id1_2, new Point(), new Point(x1, y1, z1));


                Point[] pline3 = new Point[]
                {
                    new Point((-w1_2) / Math.Sin(angle), 0, (-w1_2) / Math.Sin(angle) * Math.Tan(tilt2)),
                    new Point((-w1_2) / Math.Sin(angle), 0, (-H) / Math.Cos(tilt2) - w1_2/ Math.Sin(angle) * Math.Tan(tilt2)),
                    new Point((-w1_2 + w2_2) / Math.Sin(angle), 0, (-H) / Math.Cos(tilt2) + (-(w1_2 - w2_2) / Math.Sin(angle) * Math.Tan(tilt2))),
                    new Point((-w1_2 + w2_2) / Math.Sin(angle), 0, (-(w1_2 - w2_2) / Math.Sin(angle) * Math.Tan(tilt2))),
                };

                var id3 = CCreateObject.CreatePline(ref pline3[0], pline3.Length, true);
                //旋转到指定位置
                CCreateObject.ObjectTransform_Z(id3, rotateAngle2);
                //平移到指定位置
                CCreateObject.ObjectMove(id3, new Point(), new Point(x2, y2, z2));

                // The array order sets the loft order: first station, middle, third.
                ulong[] ids = {
                    id1, id1_2, id3,
                };
                var id = CCreateObject.LoftSolid(ref ids[0], ids.Length);
                foreach (var v in ids)
                {
                    // Only the lofted solid remains; the three outlines are removed once the loft
                    // has used them.
                    CCreateObject.ObjectDelete(v);
                }
                foreach (var item in s)
                {
                    Tools.AddXData(id, item.Key, item.Value);
                }
                foreach (var item in d)
                {
                    // Numbers are stored as text through ToString(), so their format follows the
                    // current culture.
                    Tools.AddXData(id, item.Key, item.Value.ToString());
                }

                // WebColorConverter accepts colour names such as "Red" or hex forms such as
                // "#FF0000"; only the RGB channels are applied.
                var color = (System.Drawing.Color)new System.Web.UI.WebControls.WebColorConverter().ConvertFromString(s["color"]);
                Tools.SetObjectColor(id, color.R, color.G, color.B);
            };
            return (strs, action);
        }
    }
}
