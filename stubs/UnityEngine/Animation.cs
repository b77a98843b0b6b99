// Stand-in for UnityEngine.Animation: holds its clips as named AnimationStates and which of them play; no posing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        [SerializeField] private AnimationClip m_Animation;
        [SerializeField] private bool m_PlayAutomatically = true;
        [SerializeField] private List<AnimationState> m_States = new List<AnimationState>();

        // The default clip (Unity's "Animation" field); setting it also adds it under its name.
        public AnimationClip clip
        {
            get { return m_Animation; }
            set
            {
                m_Animation = value;
                if (value != null && Find(value.name) == null)
                    GetOrCreate(value.name).clip = value;
            }
        }

        public bool playAutomatically
        {
            get { return m_PlayAutomatically; }
            set { m_PlayAutomatically = value; }
        }

        // Like Unity's indexer, but a missing state is created on demand (the host need not add clips).
        public AnimationState this[string name]
        {
            get { return GetOrCreate(name); }
        }

        public bool Play()
        {
            if (m_Animation == null)
                return false;
            return Play(m_Animation.name);
        }

        // Plays the named state, stopping the others as Unity's default play mode does.
        public bool Play(string animation)
        {
            // Unlike Unity, whose Play returns false when no state has that name, this stub
            // creates the missing state, so it always returns true.
            AnimationState target = GetOrCreate(animation);
            foreach (AnimationState state in m_States)
            {
                if (state != target && state.enabled)
                    Stop(state);
            }
            target.enabled = true;
            return true;
        }

        public void CrossFade(string animation, float fadeLength = 0.3f)
        {
            // This stub ignores fadeLength and switches at once, as Play does, where Unity blends
            // the states over fadeLength seconds.
            Play(animation);
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = Find(name);
            return state != null && state.enabled;
        }

        public void Stop()
        {
            foreach (AnimationState state in m_States)
                Stop(state);
        }

        public void Stop(string name)
        {
            AnimationState state = Find(name);
            if (state != null)
                Stop(state);
        }

        private static void Stop(AnimationState state)
        {
            state.enabled = false;
            state.time = 0f;
        }

        public void Rewind()
        {
            foreach (AnimationState state in m_States)
                state.time = 0f;
        }

        public void Rewind(string name)
        {
            AnimationState state = Find(name);
            if (state != null)
                state.time = 0f;
        }

        // Nothing is posed here.
        public void Sample()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AnimationState>(m_States).GetEnumerator();
        }

        private AnimationState Find(string name)
        {
            foreach (AnimationState state in m_States)
                if (state.name == name)
                    return state;
            return null;
        }

        private AnimationState GetOrCreate(string name)
        {
            AnimationState state = Find(name);
            if (state == null)
            {
                state = new AnimationState(name);
                m_States.Add(state);
            }
            return state;
        }
    }
}
