/*
 * Enumerates three scan control actions: Start, Dispose and SelectSource.
 */
namespace Simple.TWAIN
{
    public enum ScanControlAction
    {
        Start,
        Dispose,
        SelectSource
    }
}
