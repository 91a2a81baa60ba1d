// Stand-in for the Unity engine's Object (the engine cannot be had here): names, cloning and
// destruction of scene objects, with the engine's "destroyed equals null" comparison.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public HideFlags hideFlags { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        /// <summary>
        /// Equals compares references only, so a destroyed object does not equal null here, whereas
        /// Unity's Equals, like its ==, treats a destroyed object as null.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // This gives the short type name, as "Cube (GameObject)", where Unity gives the full
            // one, "Cube (UnityEngine.GameObject)".
            return name + " (" + GetType().Name + ")";
        }

        /// <summary>The components of that type on the active objects of the loaded scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.getGameObjects())
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go.GetComponents<T>());
                }
            }
            return found.ToArray();
        }

        public static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.destroyGameObject();
            }
            else if (obj is Component c)
            {
                c.gameObject.removeComponent(c);
            }
            else
            {
                // Other objects count as null at once in this stub, whereas Unity's Destroy takes
                // effect only after the current Update loop.
                obj.destroyed = true;
            }
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            // The clone keeps the original's name, unlike Unity, which appends "(Clone)" to it.
            T clone = (T)cloneObject(original, parent);
            Transform t = clone is GameObject g ? g.transform : ((Component)(Object)clone).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        private static Object cloneObject(Object original, Transform parent)
        {
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = cloneHierarchy(source, parent, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    copyFields(from, (Component)pair.Value, map);
                }
            }
            foreach (Object clone in map.Values)
            {
                if (clone is Component c && !(c is Transform))
                {
                    Engine.componentAdded(c);
                }
            }
            return map[original];
        }

        private static GameObject cloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.getComponentList())
            {
                if (c is Transform)
                {
                    continue;
                }
                map[c] = copy.addComponentOfType(c.GetType(), false);
            }
            foreach (Transform child in source.transform.getChildren())
            {
                cloneHierarchy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static void copyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        value = mapped;
                    }
                    field.SetValue(to, value);
                }
            }
            to.afterCopy();
        }
    }

    public enum HideFlags
    {
        DontSave = 52
    }
}
