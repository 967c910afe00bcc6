using System.IO;

namespace TORDABEX.Galaxy.Communication
{
    /// <summary>
    /// Opens the physical link to one panel and hands out its stream. Only the opening differs
    /// between Ethernet and RS232; frames, PIN and requests go through the same code in
    /// GalaxyClient. Instances are used under the client's lock, so they are not thread safe.
    /// </summary>
    internal abstract class CommunicationModule
    {
        /// <summary>
        /// Read and write timeout of a link, in milliseconds, when its settings give none.
        /// </summary>
        internal const int DEFAULT_TIMEOUT = 2000;

        /// <summary>
        /// Where the link goes, for the log, e.g. "127.0.0.1:10002" or "COM1".
        /// </summary>
        internal abstract string Description { get; }

        /// <summary>
        /// Opens the link and returns its stream, with read and write timeouts set. Throws when the
        /// panel cannot be reached.
        /// </summary>
        internal abstract Stream Open();

        /// <summary>
        /// True when the open link can carry a new request: still open, not closed by the panel,
        /// and with no stray bytes waiting that would be taken for the answer.
        /// </summary>
        internal abstract bool IsReadyForRequest();

        /// <summary>
        /// Closes the link. Safe to call when it is already closed.
        /// </summary>
        internal abstract void Close();
    }
}
