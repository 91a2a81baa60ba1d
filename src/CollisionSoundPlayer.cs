/*
 * Plays a tag-specific clip when another object enters the trigger. It looks up this object's
 * CollisionAudioClip components by the other object's tag, and stays silent while the start delay
 * of delayOnStart seconds is running.
 */
using System.Collections;
using UnityEngine;

public class CollisionSoundPlayer : MonoBehaviour {

    private Timer muteOnStart;
    public float delayOnStart = 1;

    private AudioSource audioSource;
    private Hashtable collisionAudioClipMap;

    // Use this for initialization
    void Start () {
        muteOnStart = new Timer(delayOnStart);
        muteOnStart.start();

        // All sounds share the first AudioSource, so a new hit restarts it and cuts off the
        // previous clip.
        audioSource = GetComponents<AudioSource>()[0];

        collisionAudioClipMap = new Hashtable();
        CollisionAudioClip[] collisionAudioClipComponents = GetComponents<CollisionAudioClip>();
        foreach (CollisionAudioClip collisionAudioClip in collisionAudioClipComponents) {
            // Hashtable.Add throws on a repeated key, so two components with the same tag make
            // Start fail.
            collisionAudioClipMap.Add(collisionAudioClip.tagOfCollisionObject, collisionAudioClip);
        }
    }

    private void OnTriggerEnter(Collider col) {
        playAppropriateCollisionSound(col);
    }
    private void OnTriggerStay(Collider col) {
        //nothing to do
    }
    private void OnTriggerExit(Collider col) {
        //nothing to do
    }

    public void playAppropriateCollisionSound(Collider col) {
        if (muteOnStart.isStillRunning()) {
            return;
        }

        string otherTag = col.gameObject.tag;
        if (collisionAudioClipMap.Contains(otherTag)) {
            CollisionAudioClip collisionAudioClip = (CollisionAudioClip)collisionAudioClipMap[otherTag];
            audioSource.clip = collisionAudioClip.audioClip;

            if (collisionAudioClip.scaleMaxSpeed > 0) { //only if value is bigger than 0, the sound is scaled by impact velocity
                Vector3 relativeVelocity = GetComponent<Rigidbody>().velocity - col.gameObject.GetComponent<Rigidbody>().velocity;
                // Example: with scaleMaxSpeed 4, a relative speed of 2 gives volume 0.5, and any
                // speed of 4 or more gives full volume. Both objects need a Rigidbody here.
                float volumeScale = Mathf.Clamp01(relativeVelocity.magnitude / collisionAudioClip.scaleMaxSpeed);
                audioSource.volume = volumeScale;
            } else {
                audioSource.volume = 1;
            }
            
            audioSource.Play();
        }                
    }
}
