// Stand-in for UnityEngine.Animator: nothing animates; it records what it was asked.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public AnimatorUpdateMode updateMode;
        public readonly List<string> asked = new List<string>();
        int state;

        public void SetTrigger(string name) => asked.Add("SetTrigger " + name);

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            state = stateNameHash;
            asked.Add("Play " + stateNameHash);
        }

        /// <summary>
        /// Gives back the last hash passed to Play at once, for any layer; Unity reports the state
        /// the animator reached on its last update.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { fullPathHash = state };
    }
}
