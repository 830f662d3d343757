using System;
using System.Collections.Generic;
using BoardKit;
using DrawingKit;

/// <summary>
/// One short example of the two kits: each line prints what the kits computed.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // A 3 x 4 board with racks of 2, every cell and rack slot numbered.
        RackedBoard<int> board = new RackedBoard<int>(3, 4, 2);
        int n = 1;
        board.Clear(delegate { return n++; });
        board.ClearRacks(delegate { return 100 + n++; });
        board.DebugPrint(4);
        Console.WriteLine("neighbour of (1,1) to the NE: {0}", board.Neighbour(new Coord(1, 1), Direction.NE));
        Console.WriteLine("distance from {0} to (2,3): {1:F3}",
            new RackCoord(Rack.N, 1, 0), board.DistanceFromRackToCoord(new RackCoord(Rack.N, 1, 0), new Coord(2, 3)));

        // Tiles of 20 x 10 with 4 of spacing, from the origin.
        BoardLayout layout = new BoardLayout(3, 4, 20f, 10f);
        layout.SetSpacing(4f, 4f);
        foreach (PointF p in new[] { new PointF(35f, 20f), new PointF(23f, 5f) })
            Console.WriteLine("board layout at {0}: {1}", p, layout.CoordAtPoint(p));

        // Racks of 2 around a 3 x 4 board fitted into 120 x 60 at (50, 50).
        RackedBoardLayout rackedLayout = new RackedBoardLayout(2, 3, 4, new RectF(50f, 50f, 120f, 60f));
        foreach (PointF p in new[] { new PointF(80f, 35f), new PointF(175f, 95f), new PointF(10f, 10f) })
            Console.WriteLine("racked layout at {0}: {1}, object {2}", p, rackedLayout.RackCoordAtPoint(p),
                rackedLayout.GetRackObjectAt(board, p));

        Rect rect = new Rect(new Point(0, 0), new Size(5, 3));
        Console.WriteLine("{0} contains {1}: {2}, centre {3}", rect, new Point(5, 3), rect.Contains(new Point(5, 3)), rect.Center());

        Polygon square = new Polygon(new List<PointF> { new PointF(0, 0), new PointF(4, 0), new PointF(4, 4), new PointF(0, 4) });
        Polygon triangle = new Polygon(new List<PointF> { new PointF(3, 3), new PointF(8, 3), new PointF(3, 8) });
        Polygon far = new Polygon(new List<PointF> { new PointF(5, 0), new PointF(9, 0), new PointF(9, 1) });
        Console.WriteLine("square contains {0}: {1}", new PointF(2, 4), square.ContainsPoint(new PointF(2, 4)));
        Console.WriteLine("square intersects triangle: {0}", square.Intersects(triangle));
        Console.WriteLine("square intersects far triangle: {0}", square.Intersects(far));
    }
}
