// Stand-in for UnityEngine's coroutine types: Coroutine, yield instructions, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal long waitFrame, waitFixed;
        internal double waitUntil;
        internal bool waitInEnd, done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float waitTime;
        double until = -1;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.unscaledTimeD + waitTime;
                if (Time.unscaledTimeD < until - 1e-6) return true;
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

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool finished;
        internal float progressValue;
        bool allowActivation = true;

        protected AsyncOperation() { }
        internal AsyncOperation(bool internalCtor) { }

        public bool isDone => IsDoneCore();
        public float progress => isDone ? 1f : progressValue;
        public bool allowSceneActivation { get => allowActivation; set => allowActivation = value; }
        /// <summary>
        /// A plain event here: a handler added after Finish is never called, whereas Unity calls a
        /// handler added to an already finished operation straight away.
        /// </summary>
        public event Action<AsyncOperation> completed;

        protected internal virtual bool IsDoneCore() => finished;

        internal void Finish()
        {
            finished = true;
            completed?.Invoke(this);
        }
    }
}
