// Stand-in for Vectrosity's VectorLine: keeps its name, points, width, colour and active flag; draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public class VectorLine
    {
        public string name { get; set; }
        public List<Vector2> points2 { get; private set; }
        public float lineWidth { get; set; }
        public Color color { get; set; } = Color.white;
        public bool active { get; set; } = true;

        public VectorLine(string name, List<Vector2> points, float width)
        {
            this.name = name; points2 = points; lineWidth = width;
        }

        public void Draw() { }

        public static VectorLine SetLine(Color color, params Vector2[] points)
        {
            var line = new VectorLine("Line", new List<Vector2>(points), 1f) { color = color };
            line.Draw();
            return line;
        }
    }
}
