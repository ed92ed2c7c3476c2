// Headless stand-in for the game engine's coroutine scheduler, yield instructions and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string methodName;
        internal bool done;
        internal object wait;
        internal int frame;
        internal double until;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
    }

    internal enum Phase { Fixed, Update, End }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        class Timer { public MonoBehaviour owner; public string name; public double due; public float repeat; }
        static readonly List<Timer> timers = new List<Timer>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (Object.IsNull(owner) || !owner.go.activeInHierarchy)
            {
                SceneRunner.LogError("Coroutine couldn't be started because the the game object '" + owner?.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { routine = routine, owner = owner, methodName = name };
            owner._coroutines.Add(c);
            running.Add(c);
            Advance(c);
            return c;
        }

        public static void Stop(Coroutine c)
        {
            if (c.done) return;
            c.done = true;
            c.owner._coroutines.Remove(c);
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception ex) { SceneRunner.Report(ex, c.owner, "coroutine"); more = false; }
                if (c.done) return;
                if (!more) { Finish(c); return; }
                object y = c.routine.Current;
                if (y is IEnumerator nested) y = Start(c.owner, nested, null);
                if (y is Coroutine child)
                {
                    if (child.done) continue;
                    c.wait = child;
                    child.waiters.Add(c);
                    return;
                }
                c.wait = y;
                c.frame = SceneRunner.frame;
                if (y is WaitForSeconds w) c.until = SceneRunner.time + w.seconds;
                else if (y is WaitForFixedUpdate) c.frame = SceneRunner.fixedCount;
                else if (y is WaitForEndOfFrame && !(SceneRunner.inStep && SceneRunner.phase != Phase.End)) c.frame++;
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            Stop(c);
            foreach (var w in c.waiters.ToArray())
                if (!w.done && ReferenceEquals(w.wait, c)) { w.wait = null; Advance(w); }
        }

        static bool Ready(Coroutine c, Phase p)
        {
            object y = c.wait;
            if (y is Coroutine) return false;
            if (y is WaitForFixedUpdate) return p == Phase.Fixed && SceneRunner.fixedCount > c.frame;
            if (y is WaitForEndOfFrame) return p == Phase.End && SceneRunner.frame >= c.frame;
            if (p != Phase.Update || SceneRunner.frame <= c.frame) return false;
            if (y is WaitForSeconds) return SceneRunner.time >= c.until - 1e-5;
            if (y is WWW www) return www.isDone;
            return true;
        }

        public static void Resume(Phase p)
        {
            running.RemoveAll(c => c.done);
            foreach (var c in running.ToArray())
            {
                if (c.done) continue;
                if (Object.IsNull(c.owner)) { Stop(c); continue; }
                if (Ready(c, p)) Advance(c);
            }
        }

        public static void CancelInvoke(MonoBehaviour owner, string name) =>
            timers.RemoveAll(t => ReferenceEquals(t.owner, owner) && (name == null || t.name == name));

        public static void RunInvokes()
        {
            timers.RemoveAll(t => Object.IsNull(t.owner));
            foreach (var t in timers.ToArray())
            {
                if (SceneRunner.time < t.due - 1e-5 || !timers.Contains(t)) continue;
                if (t.repeat > 0) t.due += t.repeat; else timers.Remove(t);
                var mi = SceneRunner.Methods(t.owner.GetType(), t.name).FirstOrDefault(m => m.GetParameters().Length == 0);
                if (mi == null) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.name + " couldn't be called.");
                else if (SceneRunner.Call(t.owner, mi, null) is IEnumerator e) t.owner.StartCoroutine(e);
            }
        }
    }
}
