// Plain stand-ins of Unity's Animator and ParticleSystem: nothing animates or is drawn. Animator records its
// parameters (triggers stay set; GetBool reads them, as in Unity) and the state last played (host-readable
// CurrentState). ParticleSystem.isPlaying holds from Play until Stop, or for main.duration of game time when
// main.loop is off.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Parameters by name; lists rather than a dictionary so that a clone gets its own copy.
        List<string> paramNames = new List<string>();
        List<object> paramValues = new List<object>();

        [SerializeField] float m_Speed = 1f;

        public float speed { get { return m_Speed; } set { m_Speed = value; } }

        // Host API (not Unity): the state last passed to Play.
        public string CurrentState { get; private set; }

        public void SetBool(string name, bool value) { Set(name, value); }
        public bool GetBool(string name) { return Get<bool>(name); }

        public void SetTrigger(string name) { Set(name, true); }

        void Set(string name, object value)
        {
            int i = paramNames.IndexOf(name);
            if (i < 0) { paramNames.Add(name); paramValues.Add(value); }
            else paramValues[i] = value;
        }

        T Get<T>(string name)
        {
            int i = paramNames.IndexOf(name);
            return i >= 0 && paramValues[i] is T v ? v : default(T);
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            CurrentState = stateName;
        }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] float m_Duration = 5f;
        [SerializeField] bool m_Loop = true;

        bool playing;
        float startTime;

        // Unity's main module: a handle whose properties write through to the system.
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public float duration { get { return system.m_Duration; } set { system.m_Duration = value; } }
            public bool loop { get { return system.m_Loop; } set { system.m_Loop = value; } }
        }

        public MainModule main { get { return new MainModule(this); } }

        public bool isPlaying
        {
            get { return playing && (m_Loop || Time.time - startTime < m_Duration); }
        }

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop() { playing = false; }
    }
}
