// Stand-in for Unity's Component, Behaviour and MonoBehaviour, with coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, onEnabled;
        [NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        // The first part runs at once; the rest after Update, each time its wait is over.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(routine);
            coroutines.Add(c);
            if (!c.Step()) coroutines.Remove(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            coroutines.RemoveAll(c => c.routine == routine);
        }
    }

    public sealed class Coroutine
    {
        internal readonly IEnumerator routine;
        float resumeAt;
        int resumeFrame;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        internal bool Ready => EngineHost.frameCount >= resumeFrame && Time.time >= resumeAt;

        // Runs the routine to its next yield; false once it has ended.
        internal bool Step()
        {
            try
            {
                if (!routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            resumeFrame = EngineHost.frameCount + 1;
            resumeAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            return true;
        }
    }

    // Counts scaled time.
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
