using System;
using System.Collections.Generic;

namespace BoardKit
{
	/// <summary>
	/// A a board based on least Board class but with support for creating a 'rack' content
    /// that is the area around an N rowed board that makes the new, total area:  
    ///
    ///                     |  |N|  |
    ///                     |rs|rs|rs|
	///                  ---------------
    ///                 W| ...........|
    ///                 W| ...........|
    ///                 W| ...........|
    ///                 W| ...........|
    ///                 W| ...........|
    ///                 W| ...........|
    ///                 W| ...........|
    ///                 W| ...........|
    ///                 W| ...........|
    ///                 W| ...........|
    ///                 W| ...........|
    ///                 W| ...........|
    ///                 W| ...........|
	///                  ---------------
    ///                     |rs|rs|rs|
    ///                     |  |S|  |
	///                     
	/// The board is a total rows x cols.
    /// The racks is a padding area around the board.
    ///         
	///
    /// When 'racksize' = 0, the Rack class behaves exactly like the board class.
    ///
	/// </summary>
	/// <typeparam name="T">The type of object to store in the board</typeparam>
    public class RackedBoard<T>:Board<T>
    {
		#region Constructors 
        /// <summary>
        /// The base constructor runs first, so Rows and Columns are already known. RackSize must be
        /// assigned before SetupRacks, because every rack column is filled to that length.
        /// </summary>
        public RackedBoard(int rows, int columns, int rackSize):base(rows, columns) {
            this.RackSize = rackSize;
            SetupRacks();
        }
        /// <summary>
        /// A racked board with the default rack-size of 3.
        /// </summary>
        public RackedBoard(int rows, int columns):base(rows, columns) {
            this.RackSize = 3;
            SetupRacks();
        }
		#endregion

		#region Properties 
        /// <summary>
        /// Read when racks are filled and when lines are validated. Changing it does not resize
        /// existing columns until ClearRacks or ClearRack rebuilds them.
        /// </summary>
        public int RackSize { get; set; }
        protected List<List<T>> NorthRack { get; set; }
        protected List<List<T>> EastRack { get; set; }
        protected List<List<T>> SouthRack { get; set; }
        protected List<List<T>> WestRack { get; set; }
        /// <summary>
        /// x is the position along the side (a board column for N and S, a board row for E and W),
        /// and line is the depth away from the board. line is checked against RackSize rather than
        /// the column's own length, so each column is expected to hold RackSize items. line is
        /// tested first, so a line of int.MaxValue returns default(T) before the rack is looked up.
        /// </summary>
        public T this[Rack rack, int x, int line] {
            get {
                if (IsValidLine(line) && IsValidCol(x, rack)) {
                    List<List<T>> array = ArrayForRack(rack);
                    List<T> column = array[x];
                    return column[line];
                }
                return default(T);
            }
            set {
                if (!IsValidLine(line) || !IsValidCol(x, rack))
                    return;
                
                List<List<T>> array = ArrayForRack(rack);
                List<T> column = array[x];
                column[line] = value;
                
            }
        }
        public T this[RackCoord coord]
        { 
            get { return this[coord.rack, coord.x, coord.line]; }
            set { this[coord.rack, coord.x, coord.line] = value; }
        }
        #endregion

		#region Methods 
        /// <summary>
        /// Clears the rackpieces.
        /// </summary>
        public void ClearRacks() {
            // Rebuilds all four racks with the shared Default value, which also resizes them to
            // the current RackSize.
            ClearRacks(Default);
        }
        /// <summary>
        /// Clears the rackpieces with the given input.
        /// </summary>
        public void ClearRacks(T obj) {
            ClearRack(Rack.N, obj);
            ClearRack(Rack.E, obj);
            ClearRack(Rack.S, obj);
            ClearRack(Rack.W, obj);
        }
        /// <summary>
        /// Clears the rackpieces using the given objectGenerator delegate
        /// to generate new objects
        /// </summary>
        public void ClearRacks(ObjectGenerator objectGenerator) {
            ClearRack(Rack.N, objectGenerator);
            ClearRack(Rack.E, objectGenerator);
            ClearRack(Rack.S, objectGenerator);
            ClearRack(Rack.W, objectGenerator);
        }
        /// <summary>
        /// Clears the supplied rackpiece.
        /// </summary>
        public void ClearRack(Rack rack, T obj) {
            FillRack(rack, obj);
        }
        /// <summary>
        /// Clears the supplied rackpiece using the given objectGenerator 
        /// to generate new objects.
        /// </summary>
        public void ClearRack(Rack rack, ObjectGenerator objectGenerator) {
            FillRack(rack, objectGenerator);
        }

        public double DistanceFromRackToCoord(RackCoord rackCoord, Coord boardCoord) {
            Coord finalCoord = new Coord(0,0);
            switch(rackCoord.rack) {
                case Rack.N:
                    finalCoord = new Coord(-1 - rackCoord.line, rackCoord.x);
                    break;
                case Rack.E:
                    finalCoord = new Coord(rackCoord.x, this.Columns + rackCoord.line);
                    break;
                case Rack.S:
                    finalCoord = new Coord(this.Rows + rackCoord.line, rackCoord.x);
                    break;
                case Rack.W:
                    finalCoord = new Coord(rackCoord.x, -1 - rackCoord.line);
                    break;
            }
            return finalCoord.DistanceTo(boardCoord);
        }
        /// <summary>
        /// Returns the board cell touching the slot's side, whatever the line; any rack other than
        /// the four sides gives (0, 0).
        /// </summary>
        public Coord NeighbourCoord(RackCoord rackCoord) {
            switch(rackCoord.rack) {
                case Rack.N:
                    return new Coord(0, rackCoord.x);
                case Rack.E:
                    return new Coord(rackCoord.x, this.Columns - 1);
                case Rack.S:
                    return new Coord(this.Rows - 1, rackCoord.x);
                case Rack.W:
                    return new Coord(rackCoord.x, 0);
            }
            return new Coord(0,0);
        }
        /// <summary>
        /// Sets the item at depth line in every column of the rack; an invalid line does nothing.
        /// </summary>
        public void ClearLine(int line, Rack rack, T obj) {
            if (!IsValidLine(line)) 
                return;
            List<List<T>> array = ArrayForRack(rack);
            foreach(List<T> column in array)
                column[line] = obj;
        }
        public void ClearLine(int line, Rack rack, ObjectGenerator objectGenerator) {
            if (!IsValidLine(line)) 
                return;
            List<List<T>> array = ArrayForRack(rack);
            foreach(List<T> column in array)
                 column[line] = objectGenerator();
        }
        /// <summary>
        /// Returns a new list of the rack's items at that depth, ordered by x, or null for an
        /// invalid line.
        /// </summary>
        public List<T> GetLine(int line, Rack rack) {
            if (!IsValidLine(line))
                return null;
            List<T> newLine = new List<T>();
            List<List<T>> array = ArrayForRack(rack);
            foreach(List<T> column in array) {
               newLine.Add(column[line]);
            }
            return newLine;
        }
        /// <summary>
        /// Writes newLine[i] into column i at the given depth. Nothing changes unless the line is
        /// valid and newLine has exactly one item per column.
        /// </summary>
        public void ReplaceLine(int line, List<T> newLine, Rack rack) {
            List<List<T>> array = ArrayForRack(rack);
            if (!IsValidLine(line) || newLine.Count != array.Count)
                return;
            for (int i = 0; i < array.Count; i++) {
                List<T> column = array[i];
                column[line] = newLine[i];
            }
        }
        /// <summary>
        /// Returns the rack's own column list, not a copy, so changing it changes the rack.
        /// </summary>
        public List<T> GetColumn(int col, Rack rack) {
            if (IsValidCol(col, rack)) {
                List<List<T>> array = ArrayForRack(rack);
                return array[col];
            }
            return null;
        }
        /// <summary>
        /// Stores the given list itself without checking its length, while the indexer and line
        /// helpers expect RackSize items.
        /// </summary>
        public void ReplaceColumn(int col, List<T> newColumn, Rack rack) {
            if (IsValidCol(col, rack)) {
                List<List<T>> array = ArrayForRack(rack);
                array[col] = newColumn;
            }
        }
        public void PopAndInsertObject(int x, Rack rack, T insertedObject) {
            List<List<T>> array = ArrayForRack(rack);
            List<T> column = array[x];
            column.RemoveAt(0);
            column.Add(insertedObject);
        }
        
        public delegate void RackEnumerator(T obj, int x, int line, ref bool stop);
        public void EnumerateRackObjects(Rack rack, RackEnumerator enumeratorDelegate) {
            bool shouldStop = false;
            List<List<T>> array = ArrayForRack(rack);
            for (int i = 0; i < array.Count; i++) {
                List<T> column = array[i];
                for (int j = 0; j < column.Count; j++) {
                    T obj = column[j];
                    enumeratorDelegate(obj, i, j, ref shouldStop);
                    if (shouldStop)
                        break;
                }
                if (shouldStop)
                    break;
            }
        }
        public delegate void RacksEnumerator(T obj, Rack rack, int x, int line, ref bool stop);
        public void EnumerateAllRackObjects(RacksEnumerator enumeratorDelegate) {
            bool shouldStop = false;
            // Visits every Rack value numerically from N to W, and those values must be exactly
            // the four sides, since ArrayForRack has no list for others.
            for (Rack rack = Rack.N; rack <= Rack.W; rack++) {
                EnumerateRackObjects(rack, 
                     delegate(T obj, int x, int line, ref bool stop) {
                          enumeratorDelegate(obj, rack, x, line, ref shouldStop);
                          stop = shouldStop;
                     });
                if (shouldStop)
                    break;
            }
        }

        public override void DebugPrint(int stepSize) {
            Console.WriteLine("--- Start Racked BOARD-[{0} x {1}, rs = {2}] ---", Columns, Rows, RackSize);
            for (int line = RackSize - 1; line >= 0; line--) {
                PrintDebugRackFilling(stepSize);
                for (int col = 0; col < Columns; col++) {
                    Console.Write("{0," + stepSize + "}", this[Rack.N, col, line]);
                }
                PrintDebugRackFilling(stepSize);
                Console.WriteLine();
            }
            for (int row = 0; row < Rows; row++) {
                for (int line = RackSize - 1; line >= 0; line--) {
                    Console.Write("{0," + stepSize + "}", this[Rack.W, row, line]);
                }
                for (int col = 0; col < Columns; col++) {
                    Console.Write("{0," + stepSize + "}", this[row, col]);
                }
                for (int line = 0; line < RackSize; line++) {
                    Console.Write("{0," + stepSize + "}", this[Rack.E, row, line]);
                }
                Console.WriteLine();
            }
            for (int line = 0; line < RackSize; line++) {
                PrintDebugRackFilling(stepSize);
                for (int col = 0; col < Columns; col++) {
                    Console.Write("{0," + stepSize + "}", this[Rack.S, col, line]);
                }
                PrintDebugRackFilling(stepSize);
                Console.WriteLine();
            }
            Console.WriteLine("--- End Racked BOARD-[{0} x {1}, rs = {2}] ---", Columns, Rows, RackSize);
        }
		#endregion

        /// <summary>
        /// Each list must exist before FillRack, which fetches it through ArrayForRack and clears
        /// it; the capacity argument only reserves space.
        /// </summary>
        private void SetupRacks() {
            NorthRack = new List<List<T>>(Columns);
            FillRack(Rack.N, Default);
            EastRack = new List<List<T>>(Rows);
            FillRack(Rack.E, Default);
            SouthRack = new List<List<T>>(Columns);
            FillRack(Rack.S, Default);
            WestRack = new List<List<T>>(Rows);
            FillRack(Rack.W, Default);
        }

        // Validity
        private bool IsValidLine(int line) {
            return line >= 0 && line < RackSize;
        }
        private bool IsValidCol(int col, Rack rack) {
            // Compares against the rack's current number of columns. rack must be one of the four
            // sides, because ArrayForRack returns null otherwise.
            return col >= 0 && col < ArrayForRack(rack).Count;
        }

        private List<List<T>> ArrayForRack(Rack rack) {
            switch(rack) {
                case Rack.N:
                    return NorthRack;
                case Rack.E:
                    return EastRack;
                case Rack.S:
                    return SouthRack;
                case Rack.W:
                    return WestRack;
            }
            return null;
        }
        private int SizeForRack(Rack rack) {
            switch(rack) {
                case Rack.N:
                case Rack.S:
                    return Columns;
                case Rack.E:
                case Rack.W:
                    return Rows;
            }
            return 0;
        }

        /// <summary>
        /// For a reference type, every slot holds the same obj instance; the generator overload
        /// calls the generator once per slot.
        /// </summary>
        private List<T> FilledList(T obj, int count) {
            List<T> list = new List<T>(count);
            for (int i = 0; i < count; i++) {
                list.Add(obj);
            }
            return list;
        }
        private List<T> FilledList(ObjectGenerator generator, int count) {
            List<T> list = new List<T>(count);
            for (int i = 0; i < count; i++) {
                list.Add(generator());
            }
            return list;
        }
        /// <summary>
        /// Clears the rack in place and rebuilds SizeForRack(rack) columns of RackSize items, so it
        /// also applies the current board size and RackSize.
        /// </summary>
        private void FillRack(Rack rack, T obj) {
            List<List<T>> array = ArrayForRack(rack);
            int size = SizeForRack(rack);
            array.Clear();
            for (int i = 0; i < size; i++) {
                List<T> column = FilledList(obj, RackSize);
                array.Add(column);
            }
        }
        private void FillRack(Rack rack, ObjectGenerator objectGenerator) {
            List<List<T>> array = ArrayForRack(rack);
            int size = SizeForRack(rack);
            array.Clear();
            for (int i = 0; i < size; i++) {
                List<T> column = FilledList(objectGenerator, RackSize);
                array.Add(column);
            }
        }

        private void PrintDebugRackFilling(int stepSize) {
            for (int i = 0; i < RackSize; i++) {
                // Prints 0 zero-padded to stepSize digits (for example "000" for 3), RackSize
                // times, so that a corner keeps the rack and board columns aligned.
                Console.Write("{0," + stepSize + ":D" + stepSize + "}", 0);
            }
        }
    }
}
