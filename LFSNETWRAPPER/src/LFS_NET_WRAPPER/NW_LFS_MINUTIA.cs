namespace LFS_NET_WRAPPER
{
    /// <summary>
    /// One minutia: position in pixels from the top-left corner, direction, reliability and type
    /// (1 ridge ending, 0 bifurcation).
    /// </summary>
    public class NW_LFS_MINUTIA
    {
        public int x;
        public int y;
        public int type;
        /// <summary>
        /// From 0 to 1.
        /// </summary>
        public double reliability;
        /// <summary>
        /// In 11.25-degree units, 0 to 31.
        /// </summary>
        private int direction;

        public NW_LFS_MINUTIA(int x, int y, int direction, double reliability, int type)
        {
            this.x = x;
            this.y = y;
            this.direction = direction;
            this.reliability = reliability;
            this.type = type;
        }

        public double Direction_Degrees
        {
            get
            {
                return direction * 11.25;
            }
        }
    }
}
