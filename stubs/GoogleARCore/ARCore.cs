// Stand-in for Google's ARCore SDK 1.x (the device and the SDK cannot be had here): the host plays
// the device. It sets the session status, the APK check results, the device pose, the light
// colour correction, and declares the planes the device has found; raycasts hit those planes.
// Install requests are printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleARCore
{
    public enum SessionStatus
    {
        None,
        Initializing,
        Tracking,
        LostTracking,
        NotTracking,
        FatalError,
        ErrorApkNotAvailable,
        ErrorPermissionNotGranted,
        ErrorSessionConfigurationNotSupported,
        ErrorCameraNotAvailable,
        ErrorIllegalState
    }

    public enum ApkAvailabilityStatus
    {
        UnknownError,
        UnknownChecking,
        UnknownTimedOut,
        UnsupportedDeviceNotCapable,
        SupportedNotInstalled,
        SupportedApkTooOld,
        SupportedInstalled
    }

    public enum ApkInstallationStatus
    {
        Uninitialized,
        Requested,
        Success,
        Error,
        ErrorDeviceNotCompatible,
        ErrorAndroidVersionNotSupported,
        ErrorUserDeclined
    }

    public enum TrackingState
    {
        Tracking
    }

    public enum TrackableQueryFilter
    {
        All,
        New
    }

    [Flags]
    public enum TrackableHitFlags
    {
        PlaneWithinPolygon = 2,
        FeaturePointWithSurfaceNormal = 16
    }

    /// <summary>A task that is already complete: ThenAction calls the action at once.</summary>
    public class AsyncTask<T>
    {
        public T Result { get; private set; }

        internal AsyncTask(T result)
        {
            Result = result;
        }

        public AsyncTask<T> ThenAction(Action<T> doAfterTaskComplete)
        {
            doAfterTaskComplete(Result);
            return this;
        }
    }

    public static class Session
    {
        private static readonly List<TrackedPlane> planes = new List<TrackedPlane>();

        /// <summary>Set by the host.</summary>
        public static SessionStatus Status { get; set; } = SessionStatus.Tracking;

        /// <summary>For the host: what CheckApkAvailability reports.</summary>
        public static ApkAvailabilityStatus apkAvailabilityStatus = ApkAvailabilityStatus.SupportedInstalled;

        /// <summary>For the host: what RequestApkInstallation reports.</summary>
        public static ApkInstallationStatus apkInstallationStatus = ApkInstallationStatus.Success;

        /// <summary>For the host: the device has found a horizontal plane.</summary>
        public static TrackedPlane declarePlane(Pose center, float extentX, float extentZ)
        {
            TrackedPlane plane = new TrackedPlane(center, extentX, extentZ);
            planes.Add(plane);
            return plane;
        }

        /// <summary>For the host: a fresh device, as at the start of a run.</summary>
        public static void reset()
        {
            planes.Clear();
            Status = SessionStatus.Tracking;
            apkAvailabilityStatus = ApkAvailabilityStatus.SupportedInstalled;
            apkInstallationStatus = ApkInstallationStatus.Success;
            Frame.Pose = new Pose(new Vector3(0f, 1.5f, 0f), Quaternion.identity);
            Frame.colorCorrection = Color.white;
        }

        internal static List<TrackedPlane> getPlanes()
        {
            return planes;
        }

        /// <summary>New lists each plane once, on the first call after it was declared; All lists every plane.</summary>
        public static void GetTrackables<T>(List<T> trackables, TrackableQueryFilter filter = TrackableQueryFilter.All) where T : Trackable
        {
            trackables.Clear();
            foreach (TrackedPlane plane in planes)
            {
                if (filter == TrackableQueryFilter.New && plane.listed)
                {
                    continue;
                }
                plane.listed = true;
                if (plane is T t)
                {
                    trackables.Add(t);
                }
            }
        }

        public static AsyncTask<ApkAvailabilityStatus> CheckApkAvailability()
        {
            return new AsyncTask<ApkAvailabilityStatus>(apkAvailabilityStatus);
        }

        public static AsyncTask<ApkInstallationStatus> RequestApkInstallation(bool userRequested)
        {
            Engine.print("ARCore install requested");
            return new AsyncTask<ApkInstallationStatus>(apkInstallationStatus);
        }
    }

    public abstract class Trackable
    {
        public TrackingState TrackingState { get; } = TrackingState.Tracking;

        public Anchor CreateAnchor(Pose pose)
        {
            Anchor anchor = new GameObject("Anchor").AddComponent<Anchor>();
            anchor.transform.position = pose.position;
            anchor.transform.rotation = pose.rotation;
            return anchor;
        }
    }

    public class TrackedPlane : Trackable
    {
        internal bool listed;

        public Pose CenterPose { get; set; }
        public float ExtentX { get; set; }
        public float ExtentZ { get; set; }

        internal TrackedPlane(Pose centerPose, float extentX, float extentZ)
        {
            CenterPose = centerPose;
            ExtentX = extentX;
            ExtentZ = extentZ;
        }
    }

    public class Anchor : MonoBehaviour
    {
    }

    public struct TrackableHit
    {
        public Pose Pose { get; private set; }
        public float Distance { get; private set; }
        public TrackableHitFlags Flags { get; private set; }
        public Trackable Trackable { get; private set; }

        internal TrackableHit(Pose pose, float distance, TrackableHitFlags flags, Trackable trackable)
        {
            Pose = pose;
            Distance = distance;
            Flags = flags;
            Trackable = trackable;
        }
    }

    public static class Frame
    {
        /// <summary>The AR device's pose, set by the host.</summary>
        public static Pose Pose { get; set; } = new Pose(new Vector3(0f, 1.5f, 0f), Quaternion.identity);

        /// <summary>For the host: the light estimate's colour correction.</summary>
        public static Color colorCorrection = Color.white;

        /// <summary>
        /// Casts from the device through the screen point (vertical field of view 60) onto the
        /// tracked planes; only hits inside a plane's extents count, the nearest wins.
        /// </summary>
        public static bool Raycast(float x, float y, TrackableHitFlags filter, out TrackableHit hitResult)
        {
            hitResult = new TrackableHit();
            if ((filter & TrackableHitFlags.PlaneWithinPolygon) == 0)
            {
                return false;
            }
            Vector3 origin = Pose.position;
            Vector3 direction = Pose.rotation * Camera.screenDirection(x, y, 60f);
            bool found = false;
            foreach (TrackedPlane plane in Session.getPlanes())
            {
                if (plane.TrackingState != TrackingState.Tracking)
                {
                    continue;
                }
                Vector3 center = plane.CenterPose.position;
                Vector3 normal = plane.CenterPose.rotation * Vector3.up;
                float facing = Vector3.Dot(direction, normal);
                if (Mathf.Abs(facing) < 1e-6f)
                {
                    continue;
                }
                float distance = Vector3.Dot(center - origin, normal) / facing;
                if (distance <= 0f || (found && distance >= hitResult.Distance))
                {
                    continue;
                }
                Vector3 point = origin + direction * distance;
                Vector3 local = Quaternion.Inverse(plane.CenterPose.rotation) * (point - center);
                if (Mathf.Abs(local.x) <= plane.ExtentX / 2f && Mathf.Abs(local.z) <= plane.ExtentZ / 2f)
                {
                    hitResult = new TrackableHit(new Pose(point, plane.CenterPose.rotation), distance, TrackableHitFlags.PlaneWithinPolygon, plane);
                    found = true;
                }
            }
            return found;
        }
    }

    public class ARCoreSession : MonoBehaviour
    {
    }

    /// <summary>Puts the host's colour correction in the shader global "_GlobalColorCorrection" each frame.</summary>
    public class EnvironmentalLight : MonoBehaviour
    {
        private void Update()
        {
            Shader.SetGlobalColor("_GlobalColorCorrection", Frame.colorCorrection);
        }
    }
}
