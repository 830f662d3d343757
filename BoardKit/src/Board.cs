/*
 * Stores a rectangular grid in one flat row-major list and reads it by (row, column) or by Coord,
 * where a Coord's x is the row and its y the column. Every access is bounds-checked: out-of-range
 * reads give default(T) and out-of-range writes are dropped. Neighbour lookups turn a Direction
 * into offsets from a fixed table. Enumeration turns each flat index back into a row and column.
 * New and cleared boards are filled with a value shared by all boards of the same T.
 */
using System;
using System.Collections.Generic;

namespace BoardKit
{
	/// <summary>
	/// A canvas of objects with N rows and M columns.
	/// Contains methods for accessing these and enumeration.
	/// </summary>
	/// <typeparam name="T">The type of object to store in the board</typeparam>
    public class Board<T>
    {
		#region Fields 
        /// <summary>
        /// Static, so there is one value per closed type Board&lt;T&gt;. Setting it, directly or
        /// through Default, changes the fill that every board of that T uses when it is next built
        /// or cleared without arguments.
        /// </summary>
        public static T DefaultObject { get; set; }
		public delegate void Enumerator(T obj, int row, int col, ref bool shouldStop);
        public T Default {
            get { return Board<T>.DefaultObject; } 
            protected set { 
                Board<T>.DefaultObject = value; 
            } 
        }

        public int Columns { get; protected set; }
        public int Rows  { get; protected set; }
        public int Count { get { return Columns * Rows; } }
        private List<T> Datasource { get; set; }
        /// <summary>
        /// Out-of-range reads return default(T), not Default, and out-of-range writes are silently
        /// ignored, so a miss looks like a stored default value.
        /// </summary>
        public T this[int row, int col] {
            get {
                if (IsValid(row, col))
                    return Datasource[Index(row, col)];
                return default(T);
            }
            set {
                if (IsValid(row, col))
                    Datasource[Index(row, col)] = value;
            }
        }
        public T this[Coord coord]
        { 
            get { return this[coord.x, coord.y]; } 
            set { 
                this[coord.x, coord.y] = value;
            } 
        }
		#endregion

		#region Constructors 
        static Board() {
            Board<T>.DefaultObject = default(T);
        }
        /// <summary>
        /// Rows and Columns must be set before SetupDatasource, because it sizes the list from
        /// Count.
        /// </summary>
        public Board(int rows, int columns) {
            Rows = rows;
            Columns = columns;
            SetupDatasource();
        }
        #endregion

		#region Methods 
        public void Clear() {
            SetupDatasource();
        }
        /// <summary>
        /// For a reference type, the same instance is placed in every cell; the generator overload
        /// gives distinct objects.
        /// </summary>
        public void Clear(T obj) {
            for (int i = 0; i < Datasource.Count; i++) {
                Datasource[i] = obj;
            }
        }
        public delegate T ObjectGenerator();
        public void Clear(ObjectGenerator objGenerator) {
            for (int i = 0; i < Datasource.Count; i++) {
                Datasource[i] = objGenerator();
            }
        }

        // Coordinates
        public bool IsValid(Coord coord) {
            return IsValidX(coord.x) && IsValidY(coord.y);
        }
        public Coord NeighbourCoord(Coord coord, Direction direction) {
            // Each entry is a {row, column} offset indexed by the Direction's numeric value, so
            // the enum order must match this table. Value 0 yields the coordinate itself, and a
            // value outside 0 to 8 throws IndexOutOfRangeException.
            int[,] offsets = { 
                { 0, 0 }, { -1, 0 }, { -1, 1 }, { 0, 1 }, { 1, 1 }, { 1, 0 }, { 1, -1 }, { 0, -1 }, { -1, -1 } 
            };
            int rowOffset = offsets[(int) direction, 0];
            int colOffset = offsets[(int) direction, 1];
            return new Coord(coord.x + rowOffset, coord.y + colOffset);
        }
        /// <summary>
        /// Falls back to the input both when it is off the board and when its neighbour would be,
        /// so a valid input always yields an on-board coordinate.
        /// </summary>
        public Coord ValidNeighbourCoord(Coord coord, Direction direction) {
            if (!IsValid(coord))
                return coord;
            Coord neighbourCoord = NeighbourCoord(coord, direction);
            if (IsValid(neighbourCoord))
                return neighbourCoord;
            return coord;
        }
        public T Neighbour(Coord coord, Direction direction) {
            if (!IsValid(coord))
                return default(T);
            Coord neighbourCoord = NeighbourCoord(coord, direction);
            // Index is only arithmetic here; the list is read only after the neighbour passes the
            // validity check, and otherwise default(T) is returned.
            int index = Index(neighbourCoord.x, neighbourCoord.y);
            if (IsValid(neighbourCoord))
                return Datasource[index];
            return default(T);
        }

        // Enumeration
        public void EnumerateObjects(Enumerator enumeratorDelegate) {
            // Visits cells in row-major order and derives row and column from the flat index; the
            // callback can set shouldStop to end the walk right after its own call.
            bool shouldStop = false;
            for (int i = 0; i < Datasource.Count; i++) {
                T obj = Datasource[i];
                enumeratorDelegate(obj, Row(i), Col(i), ref shouldStop);
                if (shouldStop)
                    break;
            }
        }

        public virtual void DebugPrint(int stepSize) {
            Console.WriteLine("--- Start ---");
            Console.WriteLine("--- Rows:{0} x Cols:{1}, Cnt:{2} ---",
                    Rows, Columns, Count);
            for (int row = 0; row < Rows; row++) {
                for (int col = 0; col < Columns; col++) {
                    // Builds a format such as "{0,4}", so each value is right-aligned in a field
                    // stepSize wide; a negative stepSize left-aligns it.
                    Console.Write(string.Format("{0," + stepSize 
                                                + "}", this[row, col]));
                }
                Console.WriteLine();
            }
            Console.WriteLine("--- End ---");
        }
		#endregion

        // Validity
        protected bool IsValid(int index) {
            return index >= 0 && index < Datasource.Count;
        }
        protected bool IsValid(int x, int y) {
            return IsValidX(x) && IsValidY(y);
        }
        protected bool IsValidX(int x) {
            return x >= 0 && x < Rows;
        }
        protected bool IsValidY(int y) {
            return y >= 0 && y < Columns;
        }

        private void SetupDatasource() {
            // Replaces the list instead of overwriting it and adds Count entries of Default, which
            // for a reference type are all the same instance.
            Datasource = new List<T>();
            for (int i = 0; i < Count; i++) {
                Datasource.Add(Default);
            }
        }

        /// <summary>
        /// Row-major mapping: with 3 columns, (2, 1) maps to 2*3+1 = 7, and Row(7) = 2 and Col(7) =
        /// 1 map it back.
        /// </summary>
        private int Index(int row, int col) {
            return row * Columns + col;
        }
        private int Row(int index) {
            return index / Columns;
        }
        private int Col(int index) {
            return index % Columns;
        }
    }
}
