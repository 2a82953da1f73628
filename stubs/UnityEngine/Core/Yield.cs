// Stands in for Unity's yield instructions (WaitForSeconds, WaitForSecondsRealtime, WaitUntil, WaitForFixedUpdate,
// WaitForEndOfFrame, Coroutine, AsyncOperation) and the old WWW/WWWForm download classes. There is no network:
// a WWW finishes at once with an error and empty text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;          // what the top routine yielded last
        internal int yieldFrame;
        internal double resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // As in Unity, a custom instruction is a nested routine that yields null while keepWaiting.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double until = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.unscaled + waitTime;
                if (Time.unscaled < until - 1e-9) return true;
                until = -1;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value) =>
            fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        public string url { get; }
        public WWW(string url) { this.url = url; }
        /// <summary>
        /// The form is ignored, and no request is made with or without it, unlike Unity's WWW,
        /// which posts the form's data.
        /// </summary>
        public WWW(string url, WWWForm form) { this.url = url; }
        public bool isDone => true;
        public string error => "Cannot resolve destination host";
        public string text => "";
        public override bool keepWaiting => false;
        public void Dispose() { }
    }
}
