namespace Welvirel.Eaf.Core.Helpers
{
    public static class BitHelper
    {
        /// <summary>
        /// True when the bit with the given number (0 = lowest) is set in the value.
        /// </summary>
        public static bool IsSet(int value, byte bit)
        {
            return (value & (1 << bit)) != 0;
        }
    }
}
