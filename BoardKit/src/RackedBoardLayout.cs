using System;
using DrawingKit;

namespace BoardKit
{
	/// <summary>
	/// A board layout that also places the rack pieces around the board.
	/// </summary>
    public class RackedBoardLayout:BoardLayout
    {
		#region Constructors 
        /// <summary>
        /// This RackSize is separate from any RackedBoard's, so slot positions match only a board
        /// built with the same value.
        /// </summary>
        public RackedBoardLayout(int rackSize, int boardRows, int boardCols, RectF targetRect):base(boardRows, boardCols, targetRect) {
            RackSize = rackSize;
        }
        public RackedBoardLayout(int rackSize, int boardRows, int boardCols, float tileWidth, float tileHeight):base(boardRows, boardCols, tileWidth, tileHeight) {
            RackSize = rackSize;
        }
		#endregion

		#region Properties 
        protected int RackSize { get; set; }
		#endregion

		#region Methods 
        public RectF RectForRackCoord(RackCoord coord) {
            RectF rackRect = GetRectForRack(coord.rack);
            float left = rackRect.x;
            float top = rackRect.y;
            float line = coord.line;
            switch(coord.rack) {
                case Rack.N:
                case Rack.S:
                    if (coord.rack == Rack.N)
                        line = RackSize - coord.line - 1;
                    left = rackRect.x + HorizSpacing * 0.5f + coord.x * (TileWidth + HorizSpacing);
                    top = rackRect.y + VertSpacing * 0.5f + line * (TileHeight + VertSpacing);
                    break;
                case Rack.E:
                case Rack.W:
                    if (coord.rack == Rack.W)
                        line = RackSize - coord.line - 1;
                    // For east and west, line chooses the column within the band and x chooses the
                    // row.
                    left = rackRect.x + HorizSpacing * 0.5f + line * (TileWidth + HorizSpacing);
                    top = rackRect.y + VertSpacing * 0.5f + coord.x * (TileHeight + VertSpacing);
                    break;
            }
            return new RectF(left, top, TileWidth, TileHeight);
        }
        public PointF CenterForRackCoord(RackCoord coord) {
            return RectForRackCoord(coord).Center();
        }
        public Rack RackAtPoint(PointF point) {
            // Bands are checked in the order N, E, S, W, so a point on a shared edge goes to the
            // first band whose Contains accepts it.
            if (GetRectForRack(Rack.N).Contains(point))
                return Rack.N;
            if (GetRectForRack(Rack.E).Contains(point))
                return Rack.E;
            if (GetRectForRack(Rack.S).Contains(point))
                return Rack.S;
            if (GetRectForRack(Rack.W).Contains(point))
                return Rack.W;
            return Rack.None;
        }
        public int RackLineAtPoint(PointF point) {
            Rack rack = RackAtPoint(point);
            RectF rackRect = GetRectForRack(rack);
            int line = 0;
            switch(rack) {
                case Rack.N:
                    // Inside the band the offset is non-negative, so truncation picks the slot.
                    // Points in spacing gaps are not rejected here, unlike in CoordAtPoint.
                    line = (int) ((point.y - rackRect.y) / (TileHeight + VertSpacing));
                    return RackSize - line - 1;
                case Rack.E:
                    return (int) ((point.x - rackRect.x) / (TileWidth + HorizSpacing));
                case Rack.S:
                    return (int) ((point.y - rackRect.y) / (TileHeight + VertSpacing));
                case Rack.W:
                    line = (int) ((point.x - rackRect.x) / (TileWidth + HorizSpacing));
                    return RackSize - line - 1;
            }
            // Reached for Rack.None, whose rectangle is all zeros.
            return int.MaxValue;
        }
        public int RackIndexAtPoint(PointF point) {
            Rack rack = RackAtPoint(point);
            RectF rackRect = GetRectForRack(rack);
            switch(rack) {
                case Rack.N:
                case Rack.S:
                    return (int) ((point.x - rackRect.x) / (TileWidth + HorizSpacing));
                case Rack.E:
                case Rack.W:
                    return (int) ((point.y - rackRect.y) / (TileHeight + VertSpacing));
            }
            return int.MaxValue;
        }
        /// <summary>
        /// A point outside every band yields (Rack.None, int.MaxValue, int.MaxValue).
        /// </summary>
        public RackCoord RackCoordAtPoint(PointF point) {
            Rack rack = RackAtPoint(point);
            int index = RackIndexAtPoint(point);
            int line = RackLineAtPoint(point);
            return new RackCoord(rack, index, line);
        }
        public T GetRackObjectAt<T>(RackedBoard<T> board, PointF point) {
            Rack rack = RackAtPoint(point);
            int index = RackIndexAtPoint(point);
            int line = RackLineAtPoint(point);
            // On a miss the line is int.MaxValue, which the board indexer rejects before looking
            // up the rack, so default(T) is returned.
            return board[rack, index, line];
        }
		#endregion

        private float GetWERackWidth() {
            return (TileWidth + HorizSpacing) * RackSize;
        }
        private float GetWERackHeight() {
            return Frame.h;
        }
        private float GetNSRackWidth() {
            return Frame.w;
        }
        private float GetNSRackHeight() {
            return (TileHeight + VertSpacing) * RackSize;
        }
        /// <summary>
        /// North sits above the frame and west to its left, each shifted back by its own band size;
        /// east and south start at the frame's far edges.
        /// </summary>
        private RectF GetRectForRack(Rack rack) {
            RectF frame = Frame;
            switch(rack) {
                case Rack.N:
                    return new RectF(frame.x, frame.y - GetNSRackHeight(), GetNSRackWidth(), GetNSRackHeight());
                case Rack.E:
                    return new RectF(frame.MaxX(), frame.y, GetWERackWidth(), GetWERackHeight());
                case Rack.S:
                    return new RectF(frame.x, frame.MaxY(), GetNSRackWidth(), GetNSRackHeight());
                case Rack.W:
                    return new RectF(frame.x - GetWERackWidth(), frame.y, GetWERackWidth(), GetWERackHeight());
            }
            return new RectF(0f, 0f, 0f, 0f);
        }
    }
}
