// Stand-in for SmoothMoves (Echo17): BoneAnimation plays named clips over frames. There are no bone
// or clip data here, so every clip lasts one second; a clip that is not looping then ends, and
// IsPlaying / isPlaying report it, which is how the game waits for a clip's end.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace SmoothMoves
{
    /// <summary>The play state of one clip of a BoneAnimation.</summary>
    public class BoneAnimationState
    {
        internal float time;

        /// <summary>How the clip ends: Default takes the Animation component's wrap mode; Default or Once plays it once.</summary>
        public WrapMode wrapMode { get; set; }

        /// <summary>The clip's length in seconds.</summary>
        public float length
        {
            get { return BoneAnimation.ClipLength; }
        }
    }

    [RequireComponent(typeof(Animation))]
    [RequireComponent(typeof(MeshRenderer))]
    public class BoneAnimation : MonoBehaviour, IFrameWork
    {
        internal const float ClipLength = 1f;

        /// <summary>The clip that Play() plays: the animation's first clip.</summary>
        const string DefaultClip = "0";

        /// <summary>Whether the default clip plays when the animation starts.</summary>
        public bool playAutomatically = true;

        /// <summary>Whether the mesh takes mMeshColor.</summary>
        public bool updateColors;
        public Color mMeshColor = Color.white;

        readonly Dictionary<string, BoneAnimationState> states = new Dictionary<string, BoneAnimationState>();
        string playing;

        public BoneAnimationState this[string name]
        {
            get
            {
                BoneAnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    states[name] = state = new BoneAnimationState();
                }
                return state;
            }
        }

        public bool isPlaying
        {
            get { return playing != null; }
        }

        bool IFrameWork.Working
        {
            get { return playing != null && !Loops(this[playing]); }
        }

        public bool IsPlaying(string name)
        {
            return playing != null && playing == name;
        }

        /// <summary>Plays the default clip from its start.</summary>
        public bool Play()
        {
            return Play(DefaultClip);
        }

        /// <summary>Plays the clip with that index in the animation's clip list from its start.</summary>
        public bool Play(int clipIndex)
        {
            return Play(clipIndex.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>Plays the named clip from its start, stopping the one playing.</summary>
        public bool Play(string name)
        {
            if (name == null)
            {
                return false;
            }
            if (playing != null)
            {
                Rewind(playing);
            }
            playing = name;
            Rewind(name);
            return true;
        }

        public void Stop(string name)
        {
            if (playing == name)
            {
                Rewind(playing);
                playing = null;
            }
        }

        void Start()
        {
            if (playAutomatically && playing == null)
            {
                Play();
            }
        }

        void Update()
        {
            if (playing == null)
            {
                return;
            }
            BoneAnimationState state = this[playing];
            SetTime(playing, state.time + Time.deltaTime);
            if (state.time >= ClipLength)
            {
                if (Loops(state))
                {
                    SetTime(playing, state.time - ClipLength);
                }
                else
                {
                    Rewind(playing);
                    playing = null;
                }
            }
        }

        void LateUpdate()
        {
            if (updateColors)
            {
                Renderer r = renderer;
                if (r != null)
                {
                    r.material.SetColor("_Color", mMeshColor);
                }
            }
        }

        bool Loops(BoneAnimationState state)
        {
            WrapMode mode = state.wrapMode;
            if (mode == WrapMode.Default)
            {
                Animation anim = animation;
                mode = anim != null ? anim.wrapMode : WrapMode.Default;
            }
            return mode == WrapMode.Loop;
        }

        void Rewind(string name)
        {
            SetTime(name, 0f);
        }

        /// <summary>Keeps the clip's time, and the time of the Animation component's state of that name, as SmoothMoves drives it.</summary>
        void SetTime(string name, float t)
        {
            this[name].time = t;
            Animation anim = animation;
            if (anim != null)
            {
                anim[name].time = t;
            }
        }
    }
}
