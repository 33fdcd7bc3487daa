// Stand-in for the CAD host's drawing API: keeps the drawing in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mrx.Plugin
{
    public struct Point
    {
        public double X, Y, Z;
        public Point(double x, double y, double z) { X = x; Y = y; Z = z; }
        public override string ToString() => $"({X}, {Y}, {Z})";
    }

    public class DrawObject
    {
        public List<Point[]> Outlines = new List<Point[]>();
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public int[] Color;
    }

    public static class CCreateObject
    {
        public static readonly Dictionary<ulong, DrawObject> Drawing = new Dictionary<ulong, DrawObject>();
        static ulong next;

        // Reads count values laid one after another from first.
        static unsafe T[] Read<T>(ref T first, int count) where T : unmanaged
        {
            var a = new T[count];
            fixed (T* p = &first)
                for (int i = 0; i < count; i++) a[i] = p[i];
            return a;
        }

        static ulong Add(IEnumerable<Point[]> outlines)
        {
            var o = new DrawObject();
            o.Outlines.AddRange(outlines);
            Drawing[++next] = o;
            return next;
        }

        static void Each(ulong id, Func<Point, Point> f)
        {
            foreach (var o in Drawing[id].Outlines)
                for (int i = 0; i < o.Length; i++) o[i] = f(o[i]);
        }

        public static ulong CreatePline(ref Point first, int count, bool closed) => Add(new[] { Read(ref first, count) });

        public static void ObjectTransform_Z(ulong id, double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            Each(id, p => new Point(p.X * c - p.Y * s, p.X * s + p.Y * c, p.Z));
        }

        public static void ObjectMove(ulong id, Point from, Point to) =>
            Each(id, p => new Point(p.X + to.X - from.X, p.Y + to.Y - from.Y, p.Z + to.Z - from.Z));

        public static ulong LoftSolid(ref ulong first, int count) =>
            Add(Read(ref first, count).SelectMany(i => Drawing[i].Outlines).Select(p => (Point[])p.Clone()));

        public static void ObjectDelete(ulong id) => Drawing.Remove(id);
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value) => CCreateObject.Drawing[id].XData[key] = value;

        public static void SetObjectColor(ulong id, int r, int g, int b) => CCreateObject.Drawing[id].Color = new[] { r, g, b };
    }
}
