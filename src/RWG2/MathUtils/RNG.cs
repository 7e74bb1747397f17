namespace RWG2.MathUtils
{
    /// <summary>
    /// The seeded random numbers of world generation.
    /// </summary>
    public class RNG
    {
        private System.Random random;

        public RNG(int _seed)
        {
            this.random = new System.Random(_seed);
        }

        /// <summary>A number from _min to _max, both included.</summary>
        public int NextInt(int _min, int _max)
        {
            return this.random.Next(_min, _max + 1);
        }
    }
}
