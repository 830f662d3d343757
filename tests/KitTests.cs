/*
 * Checks the BoardKit grids and layouts and the DrawingKit geometry. Small boards are filled with
 * counters through the delegate overloads of Clear and ClearRacks, so each cell's value tells
 * where it sits. The tests show that Coord takes the row first and then the column, that reads off
 * the grid give the type's default, and that writes off the grid are dropped. Layout tests trace
 * pixel rectangles from tile size, spacing and frame, and check the reverse lookup from a point to
 * a cell or rack slot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BoardKit;
using DrawingKit;
using Xunit;

public class BoardTests
{
    /// <summary>
    /// Numbers the cells 0, 1, 2 and so on, row by row, so cell [r, c] holds r * cols + c.
    /// </summary>
    static Board<int> Numbered(int rows, int cols)
    {
        Board<int> board = new Board<int>(rows, cols);
        int n = 0;
        board.Clear(delegate { return n++; });
        return board;
    }

    [Fact]
    public void GridHoldsCellsNeighboursAndPrints()
    {
        Board<int> board = Numbered(3, 4);
        // Row 1, column 2 of a 4-wide grid holds 1 * 4 + 2 = 6.
        Assert.Equal(6, board[1, 2]);
        // From (1, 1), NE is row 0 column 2 (value 2), S is row 2 column 1 (value 9), and W is row
        // 1 column 0 (value 4).
        Assert.Equal(2, board.Neighbour(new Coord(1, 1), Direction.NE));
        Assert.Equal(9, board.Neighbour(new Coord(1, 1), Direction.S));
        Assert.Equal(4, board.Neighbour(new Coord(1, 1), Direction.W));
        // Direction.None leaves the coordinate where it is.
        Assert.Equal(new Coord(1, 1), board.NeighbourCoord(new Coord(1, 1), Direction.None));

        List<string> seen = new List<string>();
        board.EnumerateObjects(delegate(int obj, int row, int col, ref bool stop) { seen.Add(row + "," + col + "=" + obj); });
        // The twelfth visit is the last cell, row 2 column 3, which holds 11.
        Assert.Equal("2,3=11", seen[11]);

        StringWriter output = new StringWriter();
        // Console output is captured so the printed grid can be checked; standard output is
        // restored before the assertion.
        Console.SetOut(output);
        board.DebugPrint(3);
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        // DebugPrint(3) pads each value to width 3, so row 1 prints as 4, 5, 6, 7, each with two
        // leading spaces.
        Assert.Contains("  4  5  6  7", output.ToString());

        // Clear with a plain value fills every cell with that value.
        board.Clear(7);
        Assert.Equal(7, board[2, 3]);
    }

    [Fact]
    public void OutsideTheGridReadsDefaultAndDropsWrites()
    {
        Board<string> board = new Board<string>(2, 2);
        board.Clear("x");
        // Both writes fall outside the 2 x 2 grid and are dropped; reads there give null, the
        // default for string.
        board[2, 0] = "lost";
        board[-1, 1] = "lost";
        Assert.Null(board[2, 0]);
        Assert.Null(board[new Coord(0, -1)]);
        // A starting point far off the grid also gives the default.
        Assert.Null(board.Neighbour(new Coord(5, 5), Direction.N));
        Assert.DoesNotContain("lost", new[] { board[0, 0], board[0, 1], board[1, 0], board[1, 1] });
    }

    [Fact]
    public void NeighbourPastTheEdgeStaysPut()
    {
        Board<int> board = Numbered(2, 2);
        // Row 0 column 1 is the top-right corner: NE leaves the grid, so the coordinate stays
        // where it is; SW stays inside, at row 1 column 0.
        Assert.Equal(new Coord(0, 1), board.ValidNeighbourCoord(new Coord(0, 1), Direction.NE));
        Assert.Equal(new Coord(1, 0), board.ValidNeighbourCoord(new Coord(0, 1), Direction.SW));
        Assert.Equal(0, board.Neighbour(new Coord(0, 0), Direction.N));
    }

    [Fact]
    public void EnumerationStopsWhenAsked()
    {
        Board<int> board = Numbered(3, 3);
        int calls = 0;
        // Values 0 to 4 are visited; setting stop on 4 ends the walk after five calls.
        board.EnumerateObjects(delegate(int obj, int row, int col, ref bool stop) { calls++; stop = obj == 4; });
        Assert.Equal(5, calls);

        // Two racks deep on a 2 x 2 board, the N rack holds 2 positions x 2 lines = 4 objects, all
        // visited before the first E object stops the walk.
        RackedBoard<int> racked = new RackedBoard<int>(2, 2, 2);
        List<Rack> racks = new List<Rack>();
        racked.EnumerateAllRackObjects(delegate(int obj, Rack rack, int x, int line, ref bool stop) { racks.Add(rack); stop = rack == Rack.E; });
        Assert.Equal(new[] { Rack.N, Rack.N, Rack.N, Rack.N, Rack.E }, racks);
    }

    [Fact]
    public void CoordinatesMeasureAndPrint()
    {
        // Both are 3-4-5 triangles, so integer and float coordinates each give 5.
        Assert.Equal(5.0, new Coord(0, 0).DistanceTo(new Coord(3, 4)));
        Assert.Equal(5.0, new CoordF(1f, 1f).DistanceTo(new CoordF(4f, 5f)), 5);
        // ToString labels the first value x and the second y.
        Assert.Equal("C[x:1 y:2]", new Coord(1, 2).ToString());
        Assert.Equal("RC[r:W x:1 l:0]", new RackCoord(Rack.W, 1, 0).ToString());
        Assert.Equal("HRC[r:S x:2 l:1]", new HexRackCoord(Rack.S, 2, 1).ToString());
    }
}

public class RackedBoardTests
{
    /// <summary>
    /// Numbers the racks from 100 in the order N, E, S, W, with the lines of each position kept
    /// together. So [rack, x, line] = start + 2 * x + line, where N starts at 100, E at 108, S at
    /// 114 and W at 122.
    /// </summary>
    static RackedBoard<int> Numbered()
    {
        RackedBoard<int> board = new RackedBoard<int>(3, 4, 2);
        int n = 100;
        board.ClearRacks(delegate { return n++; });
        return board;
    }

    [Fact]
    public void RacksHoldLinesColumnsAndPrint()
    {
        RackedBoard<int> board = Numbered();
        // N racks run along the 4 columns, E racks along the 3 rows, 2 lines each.
        Assert.Equal(103, board[Rack.N, 1, 1]);
        Assert.Equal(new[] { 108, 110, 112 }, board.GetLine(0, Rack.E));
        Assert.Equal(new[] { 114, 115 }, board.GetColumn(0, Rack.S));

        // A line of 3 fits the W rack, which runs along the 3 rows.
        board.ReplaceLine(1, new List<int> { 1, 2, 3 }, Rack.W);
        Assert.Equal(new[] { 1, 2, 3 }, board.GetLine(1, Rack.W));
        board.ClearLine(0, Rack.N, 9);
        Assert.Equal(new[] { 9, 9, 9, 9 }, board.GetLine(0, Rack.N));

        // Each rack position maps to the board cell next to it, whatever the line: N position 3 to
        // row 0 column 3, E position 1 to the last column, S position 0 to the last row.
        Assert.Equal(new Coord(0, 3), board.NeighbourCoord(new RackCoord(Rack.N, 3, 1)));
        Assert.Equal(new Coord(1, 3), board.NeighbourCoord(new RackCoord(Rack.E, 1, 0)));
        Assert.Equal(new Coord(2, 0), board.NeighbourCoord(new RackCoord(Rack.S, 0, 0)));

        StringWriter output = new StringWriter();
        Console.SetOut(output);
        board.DebugPrint(4);
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        string[] lines = output.ToString().Split('\n');
        // The header gives columns x rows, then the rack size.
        Assert.Equal("--- Start Racked BOARD-[4 x 3, rs = 2] ---", lines[0].TrimEnd());
        Assert.Equal("   1 122   0   0   0   0 108 109", lines[3].TrimEnd());
    }

    [Fact]
    public void LineOfTheWrongLengthIsIgnored()
    {
        RackedBoard<int> board = Numbered();
        board.ReplaceLine(0, new List<int> { 1, 2 }, Rack.N);
        Assert.Equal(new[] { 100, 102, 104, 106 }, board.GetLine(0, Rack.N));
        board.ReplaceLine(2, new List<int> { 1, 2, 3, 4 }, Rack.N);
        Assert.Null(board.GetLine(2, Rack.N));
    }

    [Fact]
    public void PopAndInsertShiftsTowardTheBoard()
    {
        RackedBoard<int> board = Numbered();
        board.PopAndInsertObject(2, Rack.E, 7);
        Assert.Equal(new[] { 113, 7 }, board.GetColumn(2, Rack.E));
        Assert.Equal(new[] { 108, 109 }, board.GetColumn(0, Rack.E));
    }

    [Fact]
    public void DistanceFromRackCountsOutwardLines()
    {
        RackedBoard<int> board = Numbered();
        Assert.Equal(2.0, board.DistanceFromRackToCoord(new RackCoord(Rack.N, 1, 1), new Coord(0, 1)));
        Assert.Equal(1.0, board.DistanceFromRackToCoord(new RackCoord(Rack.E, 2, 0), new Coord(2, 3)));
        Assert.Equal(5.0, board.DistanceFromRackToCoord(new RackCoord(Rack.S, 0, 0), new Coord(0, 4)));
        Assert.Equal(3.0, board.DistanceFromRackToCoord(new RackCoord(Rack.W, 0, 1), new Coord(0, 1)));
    }
}

public class LayoutTests
{
    [Fact]
    public void FixedTilesWithSpacingAreCentredAndFoundAtAPoint()
    {
        // Three rows and four columns of 20 x 10 tiles; spacing of 4 x 2 makes each cell 24 x 12,
        // with the tile inset by half the spacing.
        BoardLayout layout = new BoardLayout(3, 4, 20f, 10f);
        layout.SetSpacing(4f, 2f);
        // Cell (1, 1): x = 24 + 2 = 26, y = 12 + 1 = 13.
        Assert.Equal(new RectF(26f, 13f, 20f, 10f).ToString(), layout.RectForCoord(new Coord(1, 1)).ToString());
        // (35, 20) falls within 26..46 and 13..23, so it is cell (1, 1).
        Assert.Equal(new Coord(1, 1), layout.CoordAtPoint(new PointF(35f, 20f)));

        layout.CenterPoint = new PointF(0f, 0f);
        // The whole frame is 4 * 24 = 96 by 3 * 12 = 36; centring it on (0, 0) moves its origin to
        // (-48, -18).
        Assert.Equal(new RectF(-48f, -18f, 96f, 36f).ToString(), layout.Frame.ToString());
        // (40, 10) shifted by 48 and 18 becomes (88, 28): column 3 spans 74..94 and row 2 spans
        // 25..35.
        Assert.Equal(new Coord(2, 3), layout.CoordAtPoint(new PointF(40f, 10f)));
    }

    [Fact]
    public void GapsAndPointsBeforeTheOriginMiss()
    {
        BoardLayout layout = new BoardLayout(2, 2, 10f, 10f);
        layout.SetSpacing(4f, 4f);
        // int.MaxValue on both axes marks a point over no tile.
        Coord miss = new Coord(int.MaxValue, int.MaxValue);
        // The tiles span 2..12 and 16..26, so x = 13 lies in the gap, and x = -1 lies before the
        // first cell.
        Assert.Equal(miss, layout.CoordAtPoint(new PointF(13f, 5f)));
        Assert.Equal(miss, layout.CoordAtPoint(new PointF(-1f, 5f)));
        // A miss returns the default value of the board's element type.
        Assert.Equal(0, layout.GetObjectAt(new Board<int>(2, 2), new PointF(-0.5f, -0.5f)));
    }

    [Fact]
    public void FittedTilesShareTheFrameMinusSpacing()
    {
        // A 100 x 50 frame shared by 4 columns and 2 rows gives width 100 / 4 - 4 = 21 and height
        // 50 / 2 - 5 = 20; the frame itself keeps its size.
        BoardLayout layout = new BoardLayout(2, 4, new RectF(0f, 0f, 100f, 50f));
        layout.SetSpacing(4f, 5f);
        Assert.Equal(21f, layout.TileWidth);
        Assert.Equal(20f, layout.TileHeight);
        Assert.Equal(new RectF(0f, 0f, 100f, 50f).ToString(), layout.Frame.ToString());
    }

    [Fact]
    public void RackRectsAndLookupsAtAPoint()
    {
        RackedBoard<int> board = new RackedBoard<int>(3, 4, 2);
        int n = 0;
        board.ClearRacks(delegate { return n++; });
        // Rack size 2, 3 rows and 4 columns in a 120 x 60 frame at (50, 50): tiles are 30 x 20,
        // and each rack line sits one more tile out from its edge.
        RackedBoardLayout layout = new RackedBoardLayout(2, 3, 4, new RectF(50f, 50f, 120f, 60f));
        // Line 0 of the N rack lies next to the board, line 1 above it.
        Assert.Equal(new RectF(80f, 30f, 30f, 20f).ToString(), layout.RectForRackCoord(new RackCoord(Rack.N, 1, 0)).ToString());
        Assert.Equal(new RectF(-10f, 90f, 30f, 20f).ToString(), layout.RectForRackCoord(new RackCoord(Rack.W, 2, 1)).ToString());

        // (85, 15) is in column 1, 35 above the board, which is the second line. (175, 95) is just
        // right of the board in row 2, (165, 135) is two tiles below column 3, and (45, 55) is
        // just left of row 0.
        Assert.Equal(new RackCoord(Rack.N, 1, 1), layout.RackCoordAtPoint(new PointF(85f, 15f)));
        Assert.Equal(new RackCoord(Rack.E, 2, 0), layout.RackCoordAtPoint(new PointF(175f, 95f)));
        Assert.Equal(new RackCoord(Rack.S, 3, 1), layout.RackCoordAtPoint(new PointF(165f, 135f)));
        Assert.Equal(new RackCoord(Rack.W, 0, 0), layout.RackCoordAtPoint(new PointF(45f, 55f)));
        // A point on the board itself lies in no rack.
        Assert.Equal(Rack.None, layout.RackAtPoint(new PointF(100f, 80f)));
        Assert.Equal(board[Rack.S, 3, 1], layout.GetRackObjectAt(board, new PointF(165f, 135f)));
        // (0, 0) is above and to the left of the board, in no rack, so the lookup returns 0, the
        // default for int.
        Assert.Equal(0, layout.GetRackObjectAt(board, new PointF(0f, 0f)));
    }
}

public class GeometryTests
{
    static Polygon Square(float x, float y, float side)
    {
        return new Polygon(new List<PointF> { new PointF(x, y), new PointF(x + side, y), new PointF(x + side, y + side), new PointF(x, y + side) });
    }

    [Fact]
    public void RectsContainTheirEdgesAndFindTheirCentre()
    {
        // Contains includes the far edge: (5, 3) is inside a 5 x 3 rect at the origin, but (6, 0)
        // is not.
        Rect rect = new Rect(new Point(0, 0), new Size(5, 3));
        Assert.True(rect.Contains(new Point(5, 3)));
        Assert.False(rect.Contains(new Point(6, 0)));
        // The integer centre truncates: 5 / 2 and 3 / 2 give (2, 1).
        Assert.Equal(new Point(2, 1), rect.Center());
        RectF rectF = new RectF(new PointF(0f, 0f), new SizeF(5f, 3f));
        Assert.Equal(new PointF(2.5f, 1.5f), rectF.Center());
        // A rect with negative width contains nothing, not even its own origin.
        Assert.False(new RectF(0f, 0f, -1f, 1f).Contains(new PointF(0f, 0f)));
        Assert.Equal(5.0, new Point(0, 0).DistanceTo(new Point(3, 4)));
    }

    [Fact]
    public void PolygonsContainPointsOnEdges()
    {
        Polygon square = Square(0f, 0f, 4f);
        // (2, 4) lies on the top edge and counts as inside.
        Assert.True(square.ContainsPoint(new PointF(2f, 4f)));
        Assert.False(square.ContainsPoint(new PointF(5f, 2f)));
    }

    [Fact]
    public void PolygonsApartOverlappingTouchingAndInside()
    {
        Polygon square = Square(0f, 0f, 4f);
        Polygon triangle = new Polygon(new List<PointF> { new PointF(5f, 0f), new PointF(9f, 0f), new PointF(9f, 4f) });
        // Apart though their bounding boxes overlap: only the diagonal edge separates them.
        Polygon diagonal = new Polygon(new List<PointF> { new PointF(3f, 6f), new PointF(6f, 3f), new PointF(6f, 6f) });
        // The triangle starts at x = 5, past the square's right edge at 4.
        Assert.False(square.Intersects(triangle));
        // The diagonal edge from (3, 6) to (6, 3) lies on x + y = 9, while the square's nearest
        // corner (4, 4) sums to 8, so the two do not meet.
        Assert.False(square.Intersects(diagonal));
        Assert.True(square.Intersects(Square(3f, 3f, 4f)));
        // Sharing the edge x = 4 counts as intersecting, and so does one square lying inside the
        // other, in either order.
        Assert.True(square.Intersects(Square(4f, 0f, 2f)));
        Assert.True(square.Intersects(Square(1f, 1f, 1f)));
        Assert.True(Square(1f, 1f, 1f).Intersects(square));
    }
}
