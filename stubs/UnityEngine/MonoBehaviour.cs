// Stand-in for Unity's Behaviour and MonoBehaviour: enabling, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool on = true, awoken, started, live; // live: OnEnable called and OnDisable not since
        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; Engine.Refresh(this); }
        }
        public bool isActiveAndEnabled => on && go.activeInHierarchy;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal string name;
        internal object wait;
        internal int frame;
        internal double until;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> routines = new List<Coroutine>();

        // Runs to the first yield now; the rest goes on each frame after Update. Not on inactive objects.
        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
        public Coroutine StartCoroutine(string methodName)
        {
            for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null) return Begin((IEnumerator)m.Invoke(this, null), methodName);
            }
            throw new ArgumentException("no coroutine " + methodName + " on " + GetType().Name);
        }

        Coroutine Begin(IEnumerator e, string n)
        {
            // An inactive or destroyed behaviour gets null back and nothing is logged. Unity logs
            // an error when a coroutine is started on an inactive object.
            if (!go.activeInHierarchy || destroyed) return null;
            var c = new Coroutine { name = n };
            c.stack.Push(e);
            routines.Add(c);
            Engine.Resume(this, c);
            return c;
        }

        public void StopCoroutine(string methodName) { foreach (var c in routines.ToArray()) if (c.name == methodName) Stop(c); }
        public void StopAllCoroutines() { foreach (var c in routines.ToArray()) Stop(c); }
        void Stop(Coroutine c) { c.done = true; routines.Remove(c); }
    }
}
