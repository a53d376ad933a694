/*
 * Loads a ground model from the file named on the command line and prints the ground height at one
 * x, y point, or says that the point lies outside the model. It then builds contour lines at the
 * given interval and prints each line's height and point count.
 */
using System;
using System.Globalization;
using OWLGroundMaster;

namespace OwlExample
{
    /// <summary>
    /// 地面モデル(vtkファイル)から、指定した点の地面の高さと等高線を表示する例
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// 使い方: OwlExample.exe vtkファイル x y 等高線の間隔
        /// </summary>
        private static int Main(string[] args)
        {
            // Exactly four arguments are expected; any other count prints usage and exits with
            // code 1.
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: OwlExample.exe <ground.vtk> <x> <y> <contour interval>");
                return 1;
            }

            // Invariant culture keeps '.' as the decimal separator on any locale; malformed input
            // throws and is not caught.
            float x = float.Parse(args[1], CultureInfo.InvariantCulture);
            float y = float.Parse(args[2], CultureInfo.InvariantCulture);
            float interval = float.Parse(args[3], CultureInfo.InvariantCulture);

            GroundData groundData = new GroundData(args[0]);
            float groundHeight;
            // groundHeight is printed only when this call returns true.
            if (GroundHeight.CanGetGroundHeight(groundData, x, y, out groundHeight))
            {
                Console.WriteLine("ground height at ({0}, {1}): {2:0.000} m", x, y, groundHeight);
            }
            else
            {
                Console.WriteLine("ground height at ({0}, {1}): outside the ground model", x, y);
            }

            Contour contour = new Contour(groundData, interval, true);
            Console.WriteLine("contour lines: {0}", contour.LineList.Count);
            foreach (ContourLine line in contour.LineList)
            {
                Console.WriteLine("  height {0:0.000} m: {1} points", line.GroundHeight, line.Points.Length);
            }

            return 0;
        }
    }
}
