// A plain stand-in for the Unity engine, which is not rebuilt: objects and components, only as far
// as the game's scripts use them. There is no object hierarchy: every object stands alone.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool isDestroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = a is null || a.isDestroyed;
            bool bIsNull = b is null || b.isDestroyed;
            return aIsNull || bIsNull ? aIsNull == bIsNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        // Copies the object with its components; fields that point at the original or at its
        // components point at the copy's. The copy is active, and its components wake at once.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            var copies = new Dictionary<Object, Object> { [original] = copy, [original.transform] = copy.transform };
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private and non-serialized ones too, and
                // shares any list or array with the original; Unity copies only serialized fields,
                // deep-copying their lists, and gives the others their initial values.
                Component componentCopy = (Component)component.MemberwiseClone();
                if (componentCopy is MonoBehaviour behaviour)
                {
                    behaviour.isStarted = false;
                }
                copies[component] = componentCopy;
            }
            foreach (Component componentCopy in copies.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (System.Type type = componentCopy.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public
                        | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(componentCopy) is Object value && copies.TryGetValue(value, out Object target))
                        {
                            field.SetValue(componentCopy, target);
                        }
                    }
                }
                copy.components.Add(componentCopy);
                Engine.add(componentCopy);
            }
            return copy;
        }

        /// <summary>
        /// Removal happens at once, so the target is gone within the same step; Unity's Destroy
        /// waits until the end of the current frame.
        /// </summary>
        public static void Destroy(Object target)
        {
            if (target is GameObject gameObject)
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    Destroy(component);
                }
            }
            else if (target is Component component)
            {
                component.gameObject.components.Remove(component);
                Engine.remove(component);
            }
            target.isDestroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool isActive = true;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy => isActive && !isDestroyed;

        // Activating an object starts its animators' entry clips; deactivating it stops the
        // coroutines of its scripts.
        public void SetActive(bool value)
        {
            if (value && !isActive)
            {
                foreach (Animator animator in components.OfType<Animator>())
                {
                    animator.enter();
                }
            }
            isActive = value;
            if (!value)
            {
                Engine.stopCoroutines(c => c.owner.gameObject == this);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // With no hierarchy, an object's only child is itself.
        public T GetComponentInChildren<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && !isDestroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool isStarted;

        /// <summary>
        /// Nothing checks that the object is active; Unity refuses to start a coroutine on an
        /// inactive object and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.startCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName)
            => Engine.startCoroutine(this, (IEnumerator)Engine.call(this, methodName), methodName);

        public void StopCoroutine(string methodName) => Engine.stopCoroutines(c => c.owner == this && c.methodName == methodName);

        public void StopAllCoroutines() => Engine.stopCoroutines(c => c.owner == this);
    }
}
