// Stand-in for the Unity engine's GameObject (the engine cannot be had here): tag, layer, active
// state, components, and the tag searches over the loaded scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            attach(t);
            Engine.register(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return active && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            return addComponentOfType(type, true);
        }

        internal Component addComponentOfType(Type type, bool awake)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform replacement)
            {
                // A RectTransform takes the place of the plain Transform, as in the engine.
                c.attachTo(this);
                transform.replaceWith(replacement);
                components[0] = c;
                return c;
            }
            attach(c);
            if (awake)
            {
                Engine.componentAdded(c);
            }
            return c;
        }

        private void attach(Component c)
        {
            c.attachTo(this);
            components.Add(c);
        }

        internal void removeComponent(Component c)
        {
            components.Remove(c);
            Engine.componentRemoved(c);
            c.destroyed = true;
        }

        internal List<Component> getComponentList()
        {
            return components;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            collectInChildren(found);
            return found.ToArray();
        }

        private void collectInChildren<T>(List<T> found)
        {
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transform.getChildren())
            {
                child.gameObject.collectInChildren(found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        internal void destroyGameObject()
        {
            foreach (Transform child in new List<Transform>(transform.getChildren()))
            {
                child.gameObject.destroyGameObject();
            }
            foreach (Component c in new List<Component>(components))
            {
                Engine.componentRemoved(c);
                c.destroyed = true;
            }
            transform.SetParent(null, true);
            destroyed = true;
            Engine.unregister(this);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Like the engine, only active objects of the loaded scene are found, in creation order.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.getGameObjects())
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.getGameObjects())
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
