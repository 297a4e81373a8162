// Stand-in for the Unity engine (UnityEngine): Object, GameObject and Component as the game calls
// them. Instantiate clones an object tree and points the copies' references at the copies, as
// Unity does; the frame loop that wakes and updates them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = string.Empty;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString()
        {
            // This gives only the name, while Unity's Object.ToString adds the type in brackets,
            // as in "Cube (UnityEngine.GameObject)".
            return name;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject or a Component can be cloned here; any other Object fails the
            // cast, though Unity's Instantiate accepts every Object.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(map);
            foreach (Object clone in map.Values.ToList())
            {
                RemapFields(clone, map);
            }
            copy.transform.parent = null;
            copy.name = source.name + "(Clone)";
            Engine.OnInstantiated(copy);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Vector3 oldPosition = source.transform.position;
            Quaternion oldRotation = source.transform.rotation;
            // The clone wakes with its place already set, as in Unity.
            source.transform.position = position;
            source.transform.rotation = rotation;
            T copy = Instantiate(original);
            source.transform.position = oldPosition;
            source.transform.rotation = oldRotation;
            return copy;
        }

        /// <summary>The game has one scene, so every object already lives as long as the run.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>The components of type T on objects that are active in the scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        internal virtual Object ShallowCopy()
        {
            // MemberwiseClone copies every field, including private ones without SerializeField,
            // while Unity copies only serialized fields and leaves the rest at their initial
            // values.
            return (Object)MemberwiseClone();
        }

        static void RemapFields(object target, Dictionary<Object, Object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only Object references, arrays and generic lists are remapped; any other
                    // object a field holds stays shared by the original and the clone, where
                    // Unity's serializer gives the clone its own copy of a serializable class.
                    object value = field.GetValue(target);
                    if (value is Object reference && map.TryGetValue(reference, out Object mapped))
                    {
                        field.SetValue(target, mapped);
                    }
                    else if (value is Array array && !(value is string))
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy.GetValue(i) is Object item && map.TryGetValue(item, out Object mappedItem))
                                copy.SetValue(mappedItem, i);
                        }
                        field.SetValue(target, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType)
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list)
                        {
                            copy.Add(item is Object o && map.TryGetValue(o, out Object mappedItem) ? mappedItem : item);
                        }
                        field.SetValue(target, copy);
                    }
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>Asking for a RectTransform gives the object one in place of its Transform.</summary>
        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.Objects.Add(this);
            foreach (Type type in components.Where(c => c != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.OnAddComponent(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy)
                Engine.OnActiveChanged(this, activeInHierarchy);
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = (GameObject)ShallowCopy();
            map[this] = copy;
            copy.components = new List<Component>();
            foreach (Component component in components)
            {
                Component componentCopy = (Component)component.ShallowCopy();
                map[component] = componentCopy;
                copy.components.Add(componentCopy);
            }
            copy.transform = (Transform)map[transform];
            copy.transform.children = new List<Transform>();
            foreach (Transform child in transform.children)
            {
                GameObject childCopy = child.gameObject.CloneTree(map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            Engine.Objects.Add(copy);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }
}
