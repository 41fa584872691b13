/*
 * True only when a string is neither null nor empty.
 */
namespace Hineini.Utility
{
    public static class StringExtensions
    {
        public static bool StringHasValue(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }
    }
}
