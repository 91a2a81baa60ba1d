/*
 * Forwards this object's trigger enter, stay and exit events to the ICollisionNotifiable component
 * on notifiableGO, passing this object and the other one.
 */
using UnityEngine;

public class CollisionNotifier : MonoBehaviour {

    public GameObject notifiableGO;

    private ICollisionNotifiable notifiable;

    // Use this for initialization
    void Start () {
        // Looked up once at start; if there is no notifiableGO, or it has no such component, every
        // event is dropped.
        notifiable = notifiableGO != null ? notifiableGO.GetComponent<ICollisionNotifiable>() : null;        
    }

    private void OnTriggerEnter(Collider col) {
        if (notifiable != null) {
            notifiable.OnCollisionTriggerEnter(gameObject, col.gameObject);
        }
    }
    private void OnTriggerStay(Collider col) {
        if (notifiable != null) {
            notifiable.OnCollisionTriggerStay(gameObject, col.gameObject);
        }
    }
    private void OnTriggerExit(Collider col) {
        if (notifiable != null) {
            notifiable.OnCollisionTriggerExit(gameObject, col.gameObject);
        }
    }
}
