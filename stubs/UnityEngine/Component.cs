// Stand-in for the Unity engine's Component, Behaviour, MonoBehaviour and coroutine waits (the
// engine cannot be had here). Engine.cs runs their messages.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject owner;

        internal void attachTo(GameObject gameObject)
        {
            owner = gameObject;
        }

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return owner.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return owner.GetComponentInParent<T>();
        }

        /// <summary>
        /// Called on a clone after Instantiate copied its fields, to drop engine bookkeeping.
        /// </summary>
        internal virtual void afterCopy()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator routine;
        internal float resumeTime;
        internal int resumeFrame;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            // Like the engine, the routine runs at once up to its first yield.
            Engine.stepCoroutine(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            coroutine.done = true;
        }

        internal override void afterCopy()
        {
            started = false;
            coroutines = new List<Coroutine>();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
