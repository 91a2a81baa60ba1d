// Stand-in for the Unity engine's XR input (the engine cannot be had here): no headset or
// controllers; the host sets whether XR is on and each device's feature values (the headset's
// position moves the cameras, see Camera), and haptic pulses are recorded and printed.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static bool enabled;
    }

    public enum XRNode
    {
        Head = 3,
        RightHand = 5
    }

    public struct InputFeatureUsage<T>
    {
        public string name { get; }

        public InputFeatureUsage(string usageName)
        {
            name = usageName;
        }
    }

    public static class CommonUsages
    {
        public static readonly InputFeatureUsage<bool> gripButton = new InputFeatureUsage<bool>("GripButton");
        public static readonly InputFeatureUsage<bool> triggerButton = new InputFeatureUsage<bool>("TriggerButton");
        public static readonly InputFeatureUsage<Vector3> devicePosition = new InputFeatureUsage<Vector3>("DevicePosition");
        public static readonly InputFeatureUsage<Quaternion> deviceRotation = new InputFeatureUsage<Quaternion>("DeviceRotation");
        public static readonly InputFeatureUsage<Vector3> deviceVelocity = new InputFeatureUsage<Vector3>("DeviceVelocity");
        public static readonly InputFeatureUsage<Vector3> deviceAngularVelocity = new InputFeatureUsage<Vector3>("DeviceAngularVelocity");
    }

    public static class InputDevices
    {
        internal static readonly Dictionary<(XRNode, string), object> features = new Dictionary<(XRNode, string), object>();

        /// <summary>The haptic pulses sent, as printed, in order.</summary>
        public static readonly List<string> hapticImpulses = new List<string>();

        public static InputDevice GetDeviceAtXRNode(XRNode node)
        {
            return new InputDevice(node);
        }

        /// <summary>For the host: the value the device at node reports for usage from now on.</summary>
        public static void setFeatureValue<T>(XRNode node, InputFeatureUsage<T> usage, T value)
        {
            features[(node, usage.name)] = value;
        }
    }

    /// <summary>A device reports only the features the host has set for its node.</summary>
    public struct InputDevice
    {
        private readonly XRNode node;

        internal InputDevice(XRNode node)
        {
            this.node = node;
        }

        public bool TryGetFeatureValue(InputFeatureUsage<bool> usage, out bool value)
        {
            return tryGet(usage, out value);
        }

        public bool TryGetFeatureValue(InputFeatureUsage<Vector3> usage, out Vector3 value)
        {
            return tryGet(usage, out value);
        }

        public bool TryGetFeatureValue(InputFeatureUsage<Quaternion> usage, out Quaternion value)
        {
            return tryGet(usage, out value);
        }

        private bool tryGet<T>(InputFeatureUsage<T> usage, out T value)
        {
            if (InputDevices.features.TryGetValue((node, usage.name), out object stored))
            {
                value = (T)stored;
                return true;
            }
            value = default(T);
            return false;
        }

        public bool SendHapticImpulse(uint channel, float amplitude, float duration)
        {
            string line = "Haptic: " + node + " " + amplitude.ToString(CultureInfo.InvariantCulture) + " " + duration.ToString(CultureInfo.InvariantCulture);
            InputDevices.hapticImpulses.Add(line);
            Engine.print(line);
            return true;
        }
    }
}
