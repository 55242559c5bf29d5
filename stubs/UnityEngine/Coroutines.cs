// Stand-in for the Unity engine's coroutine types (Coroutine, YieldInstruction, WaitForSeconds), written for this project's scripts.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    /// <summary>A running routine: a stack of nested enumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _root;
        internal readonly string _method;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal bool _done;
        object _wait;
        double _until;
        int _frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string method)
        {
            _owner = owner;
            _root = root;
            _method = method;
            _stack.Push(root);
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
