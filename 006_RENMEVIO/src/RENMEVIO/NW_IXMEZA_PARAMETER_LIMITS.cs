namespace RENMEVIO
{
    /// <summary>
    /// Parameters limits exported by the DLL.
    /// </summary>
    public class NW_IXMEZA_PARAMETER_LIMITS
    {
        /// <summary>
        /// Taken from MAX_INPUT_SIZE_X_500 in IXMEZA_Globals; these fields are static and
        /// not readonly, so an assignment at run time changes only this copy.
        /// </summary>
        public static int NW_IXMEZA_MAX_INPUT_SIZE_X              = PelteLio.IXMEZA_Globals.MAX_INPUT_SIZE_X_500;
        /// <summary>
        /// Computed once during static initialization, so a later change to the 500 dpi value does
        /// not update it: 2520 * 2 = 5040.
        /// </summary>
        public static int NW_IXMEZA_MAX_INPUT_SIZE_X_1000DPI      = NW_IXMEZA_MAX_INPUT_SIZE_X * 2;
        public static int NW_IXMEZA_MAX_INPUT_SIZE_Y              = PelteLio.IXMEZA_Globals.MAX_INPUT_SIZE_Y_500;
        public static int NW_IXMEZA_MAX_INPUT_SIZE_Y_1000DPI      = NW_IXMEZA_MAX_INPUT_SIZE_Y * 2;
    }
}
