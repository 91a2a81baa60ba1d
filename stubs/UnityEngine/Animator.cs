// Stand-in for the Unity engine's Animator, StateMachineBehaviour and AnimatorStateInfo (the engine
// cannot be had here): nothing is animated. It holds its parameters; the host declares states with
// addState: setting a state's bool true enters it (OnStateEnter), and once its clip length has
// passed on the loop's clock, it is left (OnStateExit).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : MonoBehaviour
    {
        private class State
        {
            public string boolParameter;
            public float clipLength;
            public StateMachineBehaviour behaviour;
            public bool running;
            public float enterTime;
        }

        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private List<State> states = new List<State>();

        /// <summary>For the host: a state entered when boolParameter is set true, left after clipLength seconds.</summary>
        public void addState(string boolParameter, float clipLength, StateMachineBehaviour behaviour)
        {
            states.Add(new State { boolParameter = boolParameter, clipLength = clipLength, behaviour = behaviour });
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (!value)
            {
                return;
            }
            foreach (State state in new List<State>(states))
            {
                if (state.boolParameter == name && !state.running)
                {
                    state.running = true;
                    state.enterTime = Time.time;
                    state.behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0);
                }
            }
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        private void Update()
        {
            foreach (State state in states)
            {
                if (state.running && Time.time - state.enterTime >= state.clipLength - 1e-5f)
                {
                    state.running = false;
                    state.behaviour.OnStateExit(this, new AnimatorStateInfo(), 0);
                }
            }
        }

        internal override void afterCopy()
        {
            base.afterCopy();
            bools = new Dictionary<string, bool>(bools);
            floats = new Dictionary<string, float>(floats);
            states = states.ConvertAll(s => new State { boolParameter = s.boolParameter, clipLength = s.clipLength, behaviour = s.behaviour });
        }
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public struct AnimatorStateInfo
    {
    }
}
