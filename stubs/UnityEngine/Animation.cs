// Stand-in for Unity's Animator and AnimationCurve. An animator has the states its controller would
// have, as the host configures them: the trigger or bool that enters each one, the forward speed it
// carries (the stand-in for root motion), how long it lasts and the animation events it fires. A
// one-shot state that hands back, played over one that carries the player forward, returns to it.
// Curves interpolate linearly between their keys.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        readonly Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
    }

    public class Animator : Behaviour
    {
        /// <summary>A state of the controller, as the host configures it.</summary>
        public class State
        {
            public string Name;
            public float ForwardSpeed;
            public float Length;
            public string Next;
            public bool HandsBack;
            public readonly List<KeyValuePair<float, string>> Events = new List<KeyValuePair<float, string>>();
        }

        public float speed = 1f;
        public readonly Dictionary<string, State> States = new Dictionary<string, State>();
        public string DefaultState = "Idle";
        public State Current;
        float stateTime;
        State resume;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char ch in name) h = (h ^ ch) * 16777619;
                return h;
            }
        }

        void Enter(string state)
        {
            State s;
            if (!States.TryGetValue(state, out s)) return;
            resume = s.HandsBack && Current != null && Current.ForwardSpeed > 0 ? Current : null;
            Current = s;
            stateTime = 0;
        }

        public void SetTrigger(string name) { Enter(name); }

        public void ResetTrigger(string name) { }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (value) Enter(name);
            else if (Current != null && Current.Name == name) Enter(DefaultState);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return new AnimatorStateInfo { nameHash = StringToHash(Current == null ? DefaultState : Current.Name) };
        }

        internal void Advance()
        {
            if (Current == null || !gameObject.activeInHierarchy) return;
            float dt = Time.deltaTime * speed;
            float before = stateTime;
            stateTime += dt;
            transform.position += transform.forward * (Current.ForwardSpeed * dt);
            State s = Current;
            foreach (KeyValuePair<float, string> e in s.Events)
                if (e.Key > before && e.Key <= stateTime) gameObject.SendMessage(e.Value);
            if (Current == s && s.Length > 0 && stateTime >= s.Length) Enter(s.Next ?? resume?.Name ?? DefaultState);
        }
    }
}
