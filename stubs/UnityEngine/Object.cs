// Stand-in for Unity's object model: Object with its fake null, Instantiate's deep clone, Destroy and
// FindObjectOfType. The engine's own bookkeeping lives in EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null and tests false, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => ReferenceEquals(this, other) || (other is null && destroyed);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = SourceOf(original);
            return Clone(original, null, source.transform.position, source.transform.rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            Transform source = SourceOf(original).transform;
            // The parent's rotation and scale are ignored here: the clone sits at the parent's
            // position plus the source's local offset, with the source's world rotation, whereas
            // Unity keeps the source's local position and rotation under the new parent.
            return Clone(original, parent, parent.position + source.localPosition, source.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, parent, position, rotation);
        }

        // Removed at the end of the frame.
        public static void Destroy(Object obj)
        {
            EngineHost.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false)
        {
            // allowDestroyingAssets is ignored here; Unity refuses to destroy an asset and logs an
            // error unless it is true.
            EngineHost.DestroyNow(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        // Components of active objects.
        public static T[] FindObjectsOfType<T>() where T : Object => EngineHost.ActiveComponents<T>().ToArray();

        static GameObject SourceOf(Object original) => original as GameObject ?? ((Component)original).gameObject;

        // Clones the whole hierarchy: fields are copied, references into the cloned hierarchy point at
        // the clones, lists, arrays and UnityEvents are copied rather than shared.
        static T Clone<T>(T original, Transform parent, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = SourceOf(original);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            EngineHost.quiet++;
            GameObject copy = CloneStructure(source, map);
            EngineHost.quiet--;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            }
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            EngineHost.Activate(EngineHost.Hierarchy(copy, true));
            return (T)map[original];
        }

        static GameObject CloneStructure(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform.GetType());
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                map[c] = copy.AddComponent(c.GetType());
            }
            foreach (Transform child in source.transform.children)
            {
                CloneStructure(child.gameObject, map).transform.SetParentKeepLocal(copy.transform);
            }
            return copy;
        }

        // Game scripts keep their public fields, as Unity serialises them; the stand-in's own types keep
        // every field but the bookkeeping marked NonSerialized.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields that a game script marks with SerializeField are not copied
                    // here, though Unity copies them to the clone.
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || engineType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array array:
                    Array arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(Remap(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    IList listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) listCopy.Add(Remap(item, map));
                    return listCopy;
                case Events.UnityEvent unityEvent:
                    return unityEvent.Copy(d => (Delegate)Remap(d, map));
                case Delegate d:
                    Delegate result = null;
                    foreach (Delegate single in d.GetInvocationList())
                    {
                        object target = Remap(single.Target, map);
                        result = Delegate.Combine(result, target == single.Target ? single : Delegate.CreateDelegate(single.GetType(), target, single.Method));
                    }
                    return result;
                default:
                    return value;
            }
        }
    }
}
