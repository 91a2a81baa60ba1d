// Stand-in for the Unity engine types Keyframe and AnimationCurve, used because the engine cannot be had here.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Keyframe
    {
        private float m_Time;
        private float m_Value;
        private float m_InTangent;
        private float m_OutTangent;

        public Keyframe(float time, float value)
        {
            m_Time = time;
            m_Value = value;
            m_InTangent = 0f;
            m_OutTangent = 0f;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            m_Time = time;
            m_Value = value;
            m_InTangent = inTangent;
            m_OutTangent = outTangent;
        }

        public float time { get { return m_Time; } set { m_Time = value; } }
        public float value { get { return m_Value; } set { m_Value = value; } }
        public float inTangent { get { return m_InTangent; } set { m_InTangent = value; } }
        public float outTangent { get { return m_OutTangent; } set { m_OutTangent = value; } }
    }

    // evaluates linearly between keys (tangents are kept but not used), clamped at the ends
    public class AnimationCurve
    {
        private List<Keyframe> keyList = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public AnimationCurve()
        {
        }

        public Keyframe[] keys
        {
            get { return keyList.ToArray(); }
            set
            {
                keyList = new List<Keyframe>(value ?? new Keyframe[0]);
                keyList.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }

        public int length { get { return keyList.Count; } }

        public Keyframe this[int index] { get { return keyList[index]; } }

        public int AddKey(float time, float value)
        {
            return AddKey(new Keyframe(time, value));
        }

        public int AddKey(Keyframe key)
        {
            int index = 0;
            while (index < keyList.Count && keyList[index].time < key.time)
            {
                index++;
            }
            if (index < keyList.Count && keyList[index].time == key.time)
            {
                return -1;
            }
            keyList.Insert(index, key);
            return index;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
        {
            return new AnimationCurve(new Keyframe(timeStart, value), new Keyframe(timeEnd, value));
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
                    return from.value + (to.value - from.value) * t;
                }
            }
            return keyList[last].value;
        }
    }
}
