/*
 * Holds a success flag and a log string for callers to fill in.
 */
namespace zenraRio
{
    public class IntegrityCheckResult
    {
        public bool _success;
        public string _log;

        /// <summary>
        /// Sets nothing, so _success starts false and _log starts null.
        /// </summary>
        public IntegrityCheckResult()
        {
        }
    }
}
