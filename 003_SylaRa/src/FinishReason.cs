/*
 * Two outcomes: Finished for normal completion, Timeout for running out of time.
 */
namespace SylaRa
{
    internal enum FinishReason
    {
        Finished = 0,
        Timeout = 1
    }
}
