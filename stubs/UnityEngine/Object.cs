// Stand-in for the Unity engine's Object: names, the destroyed-equals-null rule, Instantiate's deep
// copy of a GameObject tree, Destroy at the end of the frame and the scene's object lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized]
        internal bool destroyed;
        [NonSerialized]
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a;
            bool bNull = !b;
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

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return !this;
            }
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float delay)
        {
            if (!obj)
            {
                return;
            }
            Engine.QueueDestroy(obj, Time.time + delay);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go)
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (c && type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, false, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, false, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Clone(original, parent, worldPositionStays, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, false, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, false, position, rotation);
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, null, false, null);
        }

        private static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation = null)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType());
                CopyFields(original, copy, new Dictionary<object, object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(source, map);
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map, pair.Key.GetType().Assembly == typeof(Object).Assembly);
                }
            }
            root.name = source.name + "(Clone)";
            if (parent != null)
            {
                root.transform.SetParent(parent, worldPositionStays);
            }
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            root.ActivateTree(true);
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, true);
            copy.activeSelfValue = source.activeSelf;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || !c)
                {
                    continue;
                }
                Component cc = copy.components.FirstOrDefault(x => x.GetType() == c.GetType() && !map.ContainsValue(x)) ?? copy.AddComponentSilently(c.GetType());
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static bool IsSerialized(FieldInfo f, bool engineType)
        {
            if (f.IsStatic || f.IsLiteral || f.IsNotSerialized)
            {
                return false;
            }
            if (engineType)
            {
                return f.DeclaringType != typeof(Object) && f.DeclaringType != typeof(Component);
            }
            if (f.DeclaringType == typeof(Behaviour) || f.DeclaringType == typeof(MonoBehaviour))
            {
                return false;
            }
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        internal static void CopyFields(object from, object to, Dictionary<object, object> map, bool engineType)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = engineType || t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "enabledValue" || IsSerialized(f, engine))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, engine));
                    }
                }
            }
        }

        private static object CopyValue(object value, Type type, Dictionary<object, object> map, bool engine)
        {
            if (value == null || value is string || type.IsPrimitive || type.IsEnum || value is Delegate)
            {
                return value;
            }
            if (value is Object)
            {
                object mapped;
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), array.GetType().GetElementType(), map, engine), i);
                }
                return copy;
            }
            Type vt = value.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, vt.GetGenericArguments()[0], map, engine));
                }
                return copy;
            }
            if (vt.IsValueType)
            {
                return value;
            }
            if (engine || vt.IsDefined(typeof(SerializableAttribute), false))
            {
                if (vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                {
                    return value;
                }
                object copy = Activator.CreateInstance(vt, true);
                CopyFields(value, copy, map, engine);
                return copy;
            }
            return null;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return Activator.CreateInstance<T>();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped in this stub, unlike Unity, whose HeaderAttribute keeps it in
        /// its header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute()
        {
        }

        /// <summary>
        /// The height is dropped in this stub, unlike Unity, whose SpaceAttribute keeps it in its
        /// height field.
        /// </summary>
        public SpaceAttribute(float height)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type m_Type0;

        public RequireComponent(Type type)
        {
            m_Type0 = type;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is dropped in this stub, unlike Unity, whose AddComponentMenu keeps it.
        /// </summary>
        public AddComponentMenu(string menuName)
        {
        }
    }

    public enum RuntimeInitializeLoadType
    {
        AfterSceneLoad,
        BeforeSceneLoad
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute()
        {
        }

        /// <summary>
        /// The load type is dropped in this stub, unlike Unity, which keeps it in loadType and uses
        /// it to decide when the method runs.
        /// </summary>
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType)
        {
        }
    }
}
