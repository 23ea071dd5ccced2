// Stand-in for Unity's UnityWebRequestAsyncOperation: done when the request's answer has arrived.
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }
}
