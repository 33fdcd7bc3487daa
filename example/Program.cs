// Does the host's part: creates the plug-in, calls its action on a parameter file and prints the drawing.
using System;
using System.Collections.Generic;
using System.IO;
using MainFormWithIterface;
using Mrx.Plugin;

class Program
{
    static void Main(string[] args)
    {
        IDrawMethod plugin = new DrawMethod_ZT_PZ.DrawMethod_ZT_PZ();
        // DrawMethod returns the offered method names and the drawing action.
        var (names, action) = plugin.DrawMethod();
        Console.WriteLine(string.Join(", ", names));
        var s = new Dictionary<string, string>();
        var d = new Dictionary<string, double>();
        foreach (var line in File.ReadAllLines(args[0]))
        {
            // Limit 2 keeps later '=' in the value; a line without '=' makes kv[1] throw.
            var kv = line.Split(new[] { '=' }, 2);
            // Numeric values go to d, others to s; a repeated key keeps its last value.
            if (double.TryParse(kv[1], out var v)) d[kv[0]] = v; else s[kv[0]] = kv[1];
        }
        action(s, d, new List<ulong>());
        // The action leaves its objects in the static Drawing map, keyed by id.
        foreach (var o in CCreateObject.Drawing)
        {
            Console.WriteLine($"object {o.Key}, colour {string.Join(", ", o.Value.Color)}");
            foreach (var p in o.Value.Outlines) Console.WriteLine("  outline " + string.Join(" ", p));
            foreach (var x in o.Value.XData) Console.WriteLine($"  {x.Key} = {x.Value}");
        }
    }
}
