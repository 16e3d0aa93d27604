/*
 * Wraps its arguments in an array, returning the params array itself.
 */
namespace Simple.FileFunctions
{
    public static class Strings
    {
        public static string[] StringArray(params string[] Items)
        {
            return Items;
        }
    }
}
