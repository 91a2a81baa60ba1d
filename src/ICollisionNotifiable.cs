/*
 * Receives collision or trigger enter, stay and exit notices, each naming two game objects.
 */
using UnityEngine;

public interface ICollisionNotifiable {

	void OnCollisionTriggerEnter(GameObject source, GameObject other);

	void OnCollisionTriggerStay(GameObject source, GameObject other);

	void OnCollisionTriggerExit(GameObject source, GameObject other);
}
