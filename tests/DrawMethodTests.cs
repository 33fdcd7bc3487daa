/*
 * Runs the ZT_PZ plug-in through IDrawMethod against the in-memory drawing: it checks the offered
 * name, draws three sections built by Numbers() and inspects the single resulting solid, and
 * expects an empty string map to throw. Drawing is static, so the drawing test clears it before
 * each run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MainFormWithIterface;
using Mrx.Plugin;
using Xunit;

public class DrawMethodTests
{
    static readonly IDrawMethod Plugin = new DrawMethod_ZT_PZ.DrawMethod_ZT_PZ();

    static Dictionary<string, double> Numbers()
    {
        var d = new Dictionary<string, double> { ["右偏角"] = 90, ["H"] = 10 };
        // Keys get suffixes _0 to _2; for i = 2 this gives X_2 = 20, Y_2 = 6, Z_2 = -2.
        for (int i = 0; i < 3; i++)
            foreach (var (k, v) in new[] { ("P", 5.0), ("X", 10.0 * i), ("Y", 3.0 * i), ("Z", -i), ("北偏角", 0.5), ("W", 0), ("W1", 0), ("W2", 4) })
                d[k + "_" + i] = v;
        return d;
    }

    [Fact]
    public void OffersZT_PZ() => Assert.Equal(new[] { "ZT_PZ" }, Plugin.DrawMethod().Item1);

    [Fact]
    public void DrawsOneColouredSolid()
    {
        CCreateObject.Drawing.Clear();
        var s = new Dictionary<string, string> { ["color"] = "Red", ["name"] = "a" };
        var d = Numbers();
        Plugin.DrawMethod().Item2(s, d, new List<ulong>());
        var solid = Assert.Single(CCreateObject.Drawing.Values);
        // W1_i = 0 puts each outline's first point at the origin before it is moved to (X_i, Y_i, Z_i).
        Assert.Equal(new[] { (0.0, 0.0, 0.0), (10, 3, -1), (20, 6, -2) },
            solid.Outlines.Select(o => (Math.Round(o[0].X, 9), Math.Round(o[0].Y, 9), Math.Round(o[0].Z, 9))));
        Assert.All(solid.Outlines, o => Assert.Equal(4, o.Length));
        // Each string and each number, via ToString, must appear as XData; both sides are sorted
        // by key.
        Assert.Equal(s.Concat(d.Select(e => new KeyValuePair<string, string>(e.Key, e.Value.ToString()))).OrderBy(e => e.Key), solid.XData.OrderBy(e => e.Key));
        Assert.Equal(new[] { 255, 0, 0 }, solid.Color);
        // With X_2 back at 0 only the first X test holds; all three sections still face one way.
        CCreateObject.Drawing.Clear();
        d["X_2"] = 0;
        Plugin.DrawMethod().Item2(s, d, new List<ulong>());
        // Each outline's last-minus-first X must be 4 · cos 0.5 ≈ 3.51, to 9 places.
        Assert.All(CCreateObject.Drawing.Values.Single().Outlines, o => Assert.Equal(4 * Math.Cos(0.5), o[3].X - o[0].X, 9));
    }

    [Fact]
    public void ThrowsWithoutColor() =>
        Assert.Throws<KeyNotFoundException>(() => Plugin.DrawMethod().Item2(new Dictionary<string, string>(), Numbers(), new List<ulong>()));
}
