// Stand-in for Unity's legacy UnityEngine.Animation: clips and their states kept, nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8,
    }

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        internal AnimationState(string name)
        {
            this.name = name;
        }

        public string name { get; }
        /// <summary>Clips are blank placeholders, each given a plain one-second length.</summary>
        public float length => 1f;
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public WrapMode wrapMode { get; set; }

        public float normalizedTime
        {
            get => time / length;
            set => time = value * length;
        }
    }

    public class Animation : Behaviour
    {
        private readonly List<AnimationState> _states = new List<AnimationState>();

        public AnimationClip clip { get; set; }

        /// <summary>The state of the clip of that name; an unknown name gets a blank clip, as art is blank here.</summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state = _states.Find(s => s.name == name);
                if (state == null)
                {
                    state = new AnimationState(name);
                    _states.Add(state);
                }
                return state;
            }
        }

        public int GetClipCount() => _states.Count;

        /// <summary>Plays the named clip from its start.</summary>
        public bool Play(string animation)
        {
            this[animation].time = 0f;
            return true;
        }

        /// <summary>Applies the states' times to the pose; there is no pose here.</summary>
        public void Sample()
        {
        }
    }
}
