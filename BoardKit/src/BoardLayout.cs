/*
 * Maps board coordinates to screen rectangles and back, in one of two modes chosen by the
 * constructor. With a fixed tile size, the frame is derived from the top-left point and the tile
 * pitch. With a target rectangle, the frame is stored and tile sizes are recomputed whenever the
 * frame or spacing changes. Each tile sits inside its pitch cell with half the spacing on each
 * side, and CoordAtPoint inverts RectForCoord.
 */
using System;
using DrawingKit;

namespace BoardKit
{
	/// <summary>
	/// Computes the on-screen placement of the tiles of a board.
	/// </summary>
    public class BoardLayout
    {
		#region Fields 
        protected RectF _Frame;
		#endregion

		#region Constructors 
        public BoardLayout(int boardRows, int boardCols, float tileWidth, float tileHeight) {
            ShouldUpdateTiles = false;
            BoardRows = boardRows;
            BoardCols = boardCols;
            TileWidth = tileWidth;
            TileHeight = tileHeight;
            SetupDefaults();
        }
        /// <summary>
        /// Order matters here. SetupDefaults runs first so it cannot reset TopLeftPoint afterwards.
        /// The flag is set before Frame so the setter resizes the tiles. The counts are set before
        /// Frame because UpdateTileSize divides by them.
        /// </summary>
        public BoardLayout(int boardRows, int boardCols, RectF targetRect) {
            SetupDefaults();
            ShouldUpdateTiles = true;
            BoardRows = boardRows;
            BoardCols = boardCols;
            Frame = targetRect;
        }
		#endregion

		#region Properties 
        public PointF TopLeftPoint { get; set; }
        public PointF CenterPoint {
            get { return Frame.Center(); }
            set {
                // Subtracts half the total pitch width and height from the centre. In fit mode
                // that total equals the frame size, so only the position moves.
                float left = value.x - ComputeTotalWidth() * 0.5f;
                float top = value.y - ComputeTotalHeight() * 0.5f;
                Frame = new RectF(left, top, Frame.w, Frame.h);
            }
        }
        public RectF Frame {
            get {
                if (ShouldUpdateTiles)
                    return _Frame;
                return new RectF(TopLeftPoint, ComputeTotalWidth(), ComputeTotalHeight());
            }
            protected set {
                _Frame = value;
                TopLeftPoint = new PointF(value.x, value.y);
                if (ShouldUpdateTiles)
                    UpdateTileSize();
            }
        }
        public float TileWidth { get; protected set; }
        public float TileHeight { get; protected set; }
        protected int BoardCols { get; set; }
        protected int BoardRows { get; set; }
        protected float HorizSpacing { get; set; }
        protected float VertSpacing { get; set; }
        protected bool ShouldUpdateTiles { get; set; }
		#endregion

		#region Methods 
        public void SetSpacing(float horizSpacing, float vertSpacing) {
            HorizSpacing = horizSpacing;
            VertSpacing = vertSpacing;
            if (ShouldUpdateTiles)
                UpdateTileSize();
        }
        public RectF RectForCoord(Coord coord) {
            PointF topLeft = TopLeftPoint;
            // The column comes from coord.y and the row from coord.x. For example, tiles 20 wide
            // with spacing 5 put column 2 at 2.5 + 25*2 = 52.5 from the left edge.
            float left = topLeft.x + HorizSpacing * 0.5f + (TileWidth + HorizSpacing) * coord.y;
            float top = topLeft.y + VertSpacing * 0.5f + (TileHeight + VertSpacing) * coord.x;
            return new RectF(left, top, TileWidth, TileHeight);
        }
        public PointF CenterForCoord(Coord coord) {
            return RectForCoord(coord).Center();
        }
        public Coord CoordAtPoint(PointF point) {
            PointF topLeft = TopLeftPoint;
            float row = (point.y - topLeft.y) / (TileHeight + VertSpacing);
            // The int cast truncates toward zero, so points above or left of the origin are
            // shifted down by one to land in a negative row or column instead of row 0.
            if (point.y < topLeft.y)
                row -= 1f;
            float col = (point.x - topLeft.x) / (TileWidth + HorizSpacing);
            if (point.x < topLeft.x)
                col -= 1f;
            Coord coord = new Coord((int) row, (int) col);
            // The division finds the right pitch cell, but points in the spacing gaps lie outside
            // every tile. Such misses give (int.MaxValue, int.MaxValue), which the Board indexer
            // rejects, so GetObjectAt then returns default(T).
            if (RectForCoord(coord).Contains(point))
                return coord;
            return new Coord(int.MaxValue, int.MaxValue);
        }
        public T GetObjectAt<T>(Board<T> board, PointF point) {
            return board[CoordAtPoint(point)];
        }
		#endregion

        private void SetupDefaults() {
            TopLeftPoint = new PointF(0f, 0f);
            HorizSpacing = 0f;
            VertSpacing = 0f;
        }
        private void UpdateTileSize() {
            // Spacing is charged once per tile. For example, width 100, 4 columns and spacing 5
            // give (100 - 20) / 4 = 20, so four pitches of 25 fill the frame exactly.
            float totalHorizSpacing = BoardCols * HorizSpacing;
            float totalVertSpacing = BoardRows * VertSpacing;
            TileWidth = (Frame.w - totalHorizSpacing) / BoardCols;
            TileHeight = (Frame.h - totalVertSpacing) / BoardRows;
        }
        private float ComputeTotalWidth() {
            return (TileWidth + HorizSpacing) * BoardCols;
        }
        private float ComputeTotalHeight() {
            return (TileHeight + VertSpacing) * BoardRows;
        }
    }
}
