// Stand-in for Vectrosity's VectorLine: keeps its points, colour and active flag; draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public class VectorLine
    {
        public List<Vector2> points2 { get; private set; }
        public Color color { get; set; } = Color.white;
        public bool active { get; set; } = true;

        public VectorLine(string name, List<Vector2> points, float width) { points2 = points; }

        public void Draw() { }

        public static VectorLine SetLine(Color color, params Vector2[] points)
        {
            return new VectorLine("Line", new List<Vector2>(points), 1f) { color = color };
        }
    }
}
