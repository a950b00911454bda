// A plain stand-in for the Unity engine, not Unity itself: values, input, physics, navigation, sound, UI and
// scenes, with only what the game's scripts call. Nothing is drawn; sounds are lines on standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;

        public void Normalize() {
            this = normalized;
        }

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion {
        public float x, y, z, w;
    }

    public static class Mathf {
        public const float Infinity = float.PositiveInfinity;
    }

    public static class Random {
        static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time {
        public static float deltaTime = 0.02f;
        public static int frameCount;
        public static float time => frameCount * deltaTime;
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    // Stands for the keyboard: the host sets the axes.
    public static class Input {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// An axis that was never set reads 0 here, whereas Unity throws for an axis name that is
        /// not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public class TooltipAttribute : Attribute {
        public TooltipAttribute(string tooltip) {
        }
    }

    public static class Application {
        public static bool hasQuit;

        public static void Quit() {
            hasQuit = true;
        }
    }

    public class Collider : Behaviour {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider {
    }

    public class CharacterController : Collider {
        /// <summary>
        /// Moves by the full motion with no collision, unlike Unity, which stops the controller
        /// against colliders.
        /// </summary>
        public void Move(Vector3 motion) {
            transform.position += motion;
        }
    }

    public class Collision {
        public GameObject gameObject;
    }

    public class Animator : Behaviour {
        /// <summary>
        /// Empty here, whereas Unity stores the parameter on the animator.
        /// </summary>
        public void SetBool(string name, bool value) {
        }
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;

        public void Play() {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip) {
            Console.WriteLine("Sound: " + clip);
        }
    }

    public class ParticleSystem : Component {
        public void Play() {
        }
    }
}

namespace UnityEngine.AI {
    public class NavMeshAgent : Behaviour {
        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 velocity;
        Vector3? destination;

        public void SetDestination(Vector3 target) {
            destination = target;
        }

        // Straight toward the destination: the whole plane is walkable.
        internal void Step() {
            if (destination != null && !isStopped) {
                Vector3 way = destination.Value - transform.position;
                velocity = way.normalized * speed;
                transform.position += way.magnitude <= speed * Time.deltaTime ? way : velocity * Time.deltaTime;
            }
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // The host places each scene by name.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>
        /// Clears the scene and builds the new one at once, whereas Unity finishes the load in the
        /// next frame.
        /// </summary>
        public static void LoadScene(string sceneName) {
            Engine.Clear();
            scenes[sceneName]();
        }
    }
}
