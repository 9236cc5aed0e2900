namespace EltaTor.ConfigGenerator
{
    /// <summary>
    /// Class for defining a Range of magnitude values.
    /// </summary>
    public class Range
    {
        public int Min { get; set; }

        public int Max { get; set; }

        /// <summary>
        /// True also when Min equals Max; nothing enforces it on assignment.
        /// </summary>
        public bool Validate()
        {
            return Min <= Max;
        }
    }
}
