/*
 * Data only: the clip to play on contact with objects carrying the given tag.
 */
using UnityEngine;

public class CollisionAudioClip : MonoBehaviour {

    public string tagOfCollisionObject;
    public float scaleMaxSpeed;
    public AudioClip audioClip;
}
