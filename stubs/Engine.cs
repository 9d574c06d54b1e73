// A plain stand-in for the Unity engine, which is not rebuilt: the frame loop, coroutines and plain
// physics, run by the host at a fixed step on a simulated clock that never sleeps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly float deltaTime = 0.02f;
        public static int frameCount { get; private set; }
        public static double time => frameCount * (double)deltaTime;

        private static readonly List<Component> components = new List<Component>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static HashSet<(CircleCollider2D, CircleCollider2D)> contacts = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool isLoaded;

        /* Forgets the scene that was built, to build another */
        public static void Clear()
        {
            components.Clear();
            coroutines.Clear();
            contacts.Clear();
            isLoaded = false;
            frameCount = 0;
            Input.clear();
        }

        /* Loads the built scene: every component wakes before any starts */
        public static void Load()
        {
            // In this stub, Awake runs on scripts of every object, inactive prefabs included; in
            // Unity, a script on an inactive GameObject does not wake until that object becomes
            // active.
            isLoaded = true;
            foreach (Component component in components.ToArray())
            {
                call(component, "Awake");
            }
        }

        public static IEnumerable<GameObject> objects => components.OfType<Transform>().Select(t => t.gameObject);

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / deltaTime); frames > 0; frames--)
            {
                Step();
            }
        }

        /* One frame: Start, FixedUpdate, physics, Update, coroutines, animation events, input */
        public static void Step()
        {
            frameCount++;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.isStarted && behaviour.isActiveAndEnabled)
                {
                    behaviour.isStarted = true;
                    call(behaviour, "Start");
                }
            }
            sendToRunning("FixedUpdate");
            // In this stub, FixedUpdate and physics run exactly once per frame, before Update; in
            // Unity, the fixed step can run zero or several times in a rendered frame.
            stepPhysics();
            sendToRunning("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.isDone && coroutine.isReady)
                {
                    coroutine.moveNext();
                }
            }
            coroutines.RemoveAll(c => c.isDone);
            foreach (Animator animator in components.OfType<Animator>().ToArray())
            {
                animator.step();
            }
            Input.endFrame();
        }

        internal static void add(Component component)
        {
            components.Add(component);
            if (isLoaded)
            {
                call(component, "Awake");
            }
        }

        internal static void remove(Component component)
        {
            components.Remove(component);
            stopCoroutines(c => c.owner == component);
        }

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine coroutine = new Coroutine(owner, routine, methodName);
            coroutines.Add(coroutine);
            coroutine.moveNext();
            return coroutine;
        }

        internal static void stopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (Coroutine coroutine in coroutines.Where(which))
            {
                coroutine.isDone = true;
            }
        }

        /* Calls a script's method by name, private or not, as Unity calls its messages */
        internal static object call(Component component, string methodName, params object[] args)
        {
            Type type = component.GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public
                        | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                }
                methods[(type, methodName)] = method;
            }
            if (method == null || !(component is MonoBehaviour))
            {
                return null;
            }
            try
            {
                return method.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /* Sends a message to every script on the object, enabled or not */
        internal static void send(GameObject target, string methodName, params object[] args)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!target.isDestroyed)
                {
                    call(behaviour, methodName, args);
                }
            }
        }

        private static void sendToRunning(string methodName)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (behaviour.isStarted && behaviour.isActiveAndEnabled)
                {
                    call(behaviour, methodName);
                }
            }
        }

        /* Bodies move by their velocity; triggers start and stop as circles overlap, where one of
         * the two has a body; particles reach the colliders around their system */
        private static void stepPhysics()
        {
            foreach (Rigidbody2D body in components.OfType<Rigidbody2D>().Where(b => b.gameObject.activeInHierarchy))
            {
                Vector3 position = body.transform.position;
                body.transform.position = new Vector3(position.x + body.velocity.x * deltaTime,
                    position.y + body.velocity.y * deltaTime, position.z);
            }
            CircleCollider2D[] colliders = components.OfType<CircleCollider2D>().Where(c => c.isActiveAndEnabled).ToArray();
            var touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    // In this stub, any overlap of two circles starts a trigger once either side
                    // has a body, with no isTrigger check; in Unity, a trigger message needs one
                    // of the colliders marked as a trigger.
                    if ((colliders[i].GetComponent<Rigidbody2D>() != null || colliders[j].GetComponent<Rigidbody2D>() != null)
                        && distance(colliders[i], colliders[j].transform.position) < colliders[i].radius + colliders[j].radius)
                    {
                        touching.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((CircleCollider2D a, CircleCollider2D b) in contacts.Where(pair => !touching.Contains(pair)).ToArray())
            {
                send(a.gameObject, "OnTriggerExit2D", b);
                send(b.gameObject, "OnTriggerExit2D", a);
            }
            foreach ((CircleCollider2D a, CircleCollider2D b) in touching.Where(pair => !contacts.Contains(pair)).ToArray())
            {
                send(a.gameObject, "OnTriggerEnter2D", b);
                send(b.gameObject, "OnTriggerEnter2D", a);
            }
            contacts = touching;

            foreach (ParticleSystem particles in components.OfType<ParticleSystem>().ToArray())
            {
                foreach (CircleCollider2D collider in colliders)
                {
                    if (particles.isPlaying && particles.enableEmission && particles.gameObject.activeInHierarchy
                        && collider.gameObject != particles.gameObject
                        && distance(collider, particles.transform.position) <= particles.reach + collider.radius)
                    {
                        // In this stub, the message goes every frame a collider stays in reach,
                        // and only to the system's own object; in Unity, OnParticleCollision fires
                        // on actual particle hits and is also sent to the object that was hit.
                        send(particles.gameObject, "OnParticleCollision", collider.gameObject);
                    }
                }
            }
        }

        private static float distance(Component component, Vector3 point)
        {
            Vector2 offset = (Vector2)component.transform.position - (Vector2)point;
            return offset.magnitude;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        private readonly IEnumerator routine;
        private object waitingFor;
        private int yieldFrame;
        private double resumeTime;
        internal bool isDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        // null waits a frame, WaitForSeconds the simulated time, a Coroutine until it ends.
        internal bool isReady => waitingFor is Coroutine other ? other.isDone
            : waitingFor is WaitForSeconds ? Engine.time >= resumeTime - 1e-6
            : Engine.frameCount > yieldFrame;

        internal void moveNext()
        {
            if (!routine.MoveNext())
            {
                isDone = true;
                return;
            }
            waitingFor = routine.Current;
            yieldFrame = Engine.frameCount;
            if (waitingFor is WaitForSeconds wait)
            {
                resumeTime = Engine.time + wait.seconds;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
