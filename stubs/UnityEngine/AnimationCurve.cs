// Stand-in for the Unity engine types Keyframe and AnimationCurve, used because the engine cannot be had here.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Keyframe
    {
        private float m_Time;
        private float m_Value;

        public Keyframe(float time, float value)
        {
            m_Time = time;
            m_Value = value;
        }

        public float time { get { return m_Time; } }
        public float value { get { return m_Value; } }
    }

    // evaluates linearly between keys, clamped at the ends
    public class AnimationCurve
    {
        private List<Keyframe> keyList = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            set
            {
                keyList = new List<Keyframe>(value ?? new Keyframe[0]);
                keyList.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        public float Evaluate(float time)
        {
            if (keyList.Count == 0)
            {
                return 0f;
            }
            if (time <= keyList[0].time)
            {
                return keyList[0].value;
            }
            int last = keyList.Count - 1;
            if (time >= keyList[last].time)
            {
                return keyList[last].value;
            }
            for (int i = 0; i < last; i++)
            {
                Keyframe from = keyList[i];
                Keyframe to = keyList[i + 1];
                if (time <= to.time)
                {
                    float t = (time - from.time) / (to.time - from.time);
                    // This stub blends in a straight line between neighbouring keys. Unity instead
                    // interpolates with each key's tangents, so only curves with straight
                    // segments, such as those from Linear, evaluate the same.
                    return from.value + (to.value - from.value) * t;
                }
            }
            return keyList[last].value;
        }
    }
}
