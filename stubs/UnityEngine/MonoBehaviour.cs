// Stand-in for the Unity engine (UnityEngine): Behaviour, MonoBehaviour and coroutines. Engine.cs
// sends the messages (Awake, OnEnable, Start, Update, OnDisable, OnApplicationQuit) and resumes
// the coroutines once a frame.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awake;
        internal bool live;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                Engine.OnEnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && gameObject.activeInHierarchy; }
        }

        internal override Object ShallowCopy()
        {
            var copy = (Behaviour)base.ShallowCopy();
            copy.awake = copy.live = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> routines = new List<Coroutine>();

        /// <summary>
        /// There is no check that the object is active: for an inactive game object Unity logs an
        /// error and starts nothing, while here the routine runs.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Start(new Coroutine(routine, null));
        }

        /// <summary>Starts the method of that name; StopCoroutine can then stop it by the name.</summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            // A name with no such method gives null here and a NullReferenceException on the next
            // line, where Unity logs an error and goes on.
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            return Start(new Coroutine((IEnumerator)method.Invoke(this, arguments), methodName));
        }

        public void StopCoroutine(string methodName)
        {
            routines.RemoveAll(r => r.methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        Coroutine Start(Coroutine routine)
        {
            // Like Unity, the routine runs at once up to its first yield.
            if (routine.Resume(this))
                routines.Add(routine);
            return routine;
        }

        internal void ResumeRoutines()
        {
            foreach (Coroutine routine in routines.ToArray())
            {
                if (!routines.Contains(routine) || !routine.IsReady)
                    continue;
                if (!routine.Resume(this))
                    routines.Remove(routine);
            }
        }

        internal override Object ShallowCopy()
        {
            var copy = (MonoBehaviour)base.ShallowCopy();
            copy.routines = new List<Coroutine>();
            return copy;
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>Waits in scaled time, so it stands still while Time.timeScale is 0.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        // A little slack, so a wait of 0.5 s ends on the frame where the summed frame times reach it.
        const double Slack = 1e-4;

        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        int resumeFrame;
        double resumeTime, resumeRealtime;
        Coroutine awaited;
        internal bool done;

        internal Coroutine(IEnumerator routine, string methodName)
        {
            stack.Push(routine);
            this.methodName = methodName;
        }

        internal bool IsReady
        {
            get
            {
                return Time.frameCount >= resumeFrame && Time.exactTime + Slack >= resumeTime
                    && Time.exactUnscaledTime + Slack >= resumeRealtime && (awaited == null || awaited.done);
            }
        }

        /// <summary>Runs to the next yield; false once the routine has ended or failed.</summary>
        internal bool Resume(MonoBehaviour owner)
        {
            awaited = null;
            resumeTime = resumeRealtime = 0;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    stack.Clear();
                    break;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds wait:
                        resumeTime = Time.exactTime + wait.seconds;
                        break;
                    case WaitForSecondsRealtime wait:
                        resumeRealtime = Time.exactUnscaledTime + wait.seconds;
                        break;
                    case Coroutine other:
                        awaited = other;
                        break;
                    case IEnumerator nested:
                        stack.Push(nested);
                        continue;
                }
                resumeFrame = Time.frameCount + 1;
                return true;
            }
            done = true;
            return false;
        }
    }
}
