// Stand-in for Unity's DownloadHandler: receives the body of a web request.
using System;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        private byte[] received;

        public bool isDone { get; private set; }

        public byte[] data => received;

        // Called on the main thread when the answer has arrived.
        internal virtual void Receive(byte[] body)
        {
            received = body;
            isDone = true;
        }

        public void Dispose()
        {
        }
    }
}
