// Blends two image files in a named mode and saves the result as PNG:
//   dotnet run --project example -- a.png b.png SCREEN out.png
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using JALVETEC.Core.NColor;

if (args.Length != 4)
{
    Console.Error.WriteLine("usage: a.png b.png MODE out.png");
    return 1;
}
string[] modes = Enum.GetNames<NColorBlending.BLENDING_MODE>();
if (Array.IndexOf(modes, args[2]) < 0)
{
    Console.Error.WriteLine($"unknown mode '{args[2]}'; one of: {string.Join(", ", modes)}");
    return 1;
}
foreach (string path in new[] { args[0], args[1] })
{
    if (!File.Exists(path))
    {
        Console.Error.WriteLine($"no such file: {path}");
        return 1;
    }
}

using var a = new Bitmap(args[0]);
using var b = new Bitmap(args[1]);
var mode = Enum.Parse<NColorBlending.BLENDING_MODE>(args[2]);
using Bitmap c = NColorBlending.GetBlendingImgs(a, b, mode);
c.Save(args[3], ImageFormat.Png);
Console.WriteLine($"{mode}: wrote {args[3]} ({c.Width}x{c.Height})");
return 0;
