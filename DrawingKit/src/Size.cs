namespace DrawingKit
{
    /// <summary>
    /// Plain data with no checks: zero or negative sizes are stored as given.
    /// </summary>
    public struct Size
    {
        public int w;
        public int h;

        public Size(int w, int h)
        {
            this.w = w;
            this.h = h;
        }
    }

    /// <summary>
    /// Float counterpart of Size.
    /// </summary>
    public struct SizeF
    {
        public float w;
        public float h;

        public SizeF(float w, float h)
        {
            this.w = w;
            this.h = h;
        }
    }
}
