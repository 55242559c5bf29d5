// Stand-in for the Unity engine's coroutine types (Coroutine, WaitForSeconds), written for this project's scripts.
using System.Collections;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    /// <summary>A running routine and what it waits for.</summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _root;
        internal string _methodName; // when started by name
        internal bool _done;
        object _wait;
        double _until;
        int _frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            _owner = owner;
            _root = root;
        }

        internal void Wait(object instruction)
        {
            _wait = instruction;
            _frame = Time.frameCount;
            if (instruction is WaitForSeconds w) _until = PlayerLoop._time + w._seconds;
        }

        /// <summary>Never resumes in the frame the wait began; then by time, other routine, or request.</summary>
        internal bool Ready()
        {
            if (_frame >= Time.frameCount) return false;
            if (_wait is WaitForSeconds) return PlayerLoop._time + 1e-5 >= _until;
            if (_wait is Coroutine c) return c._done;
            if (_wait is WWW w) return w.isDone;
            return true;
        }
    }
}
