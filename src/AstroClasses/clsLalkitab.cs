/*
 * Holds static lookup tables of twelve entries each, using jagged or flat int arrays whose values
 * run from 1 to 9; instances keep no state, so the tables are read through the type.
 */
namespace birthData.AstroClasses
{
    public class clsLalkitab
    {

        public clsLalkitab()
        {
        }

        public static int[][] arrGrahPakkeGhar = new int[][] {
 new int[]{1},
 new int[]{5},
 new int[]{3},
 new int[]{2},
 new int[]{5},
 new int[]{9},
 new int[]{6,4},
 new int[]{3,7},
 new int[]{5},
 new int[]{7},
 new int[]{5},
 new int[]{8}
}
        ;



        public static int[][] arrrashiMalikGrah = new int[][] {
 new int[]{3},
 new int[]{6},
 new int[]{4},
 new int[]{2},
 new int[]{1},
 new int[]{4,9},
 new int[]{6},
 new int[]{3},
 new int[]{5},
 new int[]{7},
 new int[]{7},
 new int[]{8,5}
}
        ;

        /// <summary>
        /// This table and the next have some empty entries, so code reading an entry must handle
        /// zero elements as well as one or two.
        /// </summary>
        public static int[][] arrrashiucchGrah = new int[][] {
 new int[]{1},
 new int[]{2},
 new int[]{8},
 new int[]{5},
 new int[]{},
 new int[]{4,8},
 new int[]{7},
 new int[]{},
 new int[]{9},
 new int[]{3},
 new int[]{},
 new int[]{6,9}
}
        ;

        public static int[][] arrrashineechGrah = new int[][] {
 new int[]{7},
 new int[]{},
 new int[]{9},
 new int[]{3},
 new int[]{},
 new int[]{6,9},
 new int[]{1},
 new int[]{2},
 new int[]{8},
 new int[]{5},
 new int[]{},
 new int[]{4,8}
}
        ;

        /// <summary>
        /// A flat array with exactly one value per position, unlike the jagged tables above.
        /// </summary>
        public static int[] arrKismat = new int[] {
        3,2,4,2,1,9,6,2,5,7,5,9
};
    }
}
