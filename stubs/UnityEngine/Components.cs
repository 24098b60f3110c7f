// Stand-in for Unity's built-in components and assets (colliders, rigid body, animator, audio,
// materials, textures, sprites). No physics, animation or sound runs: a played sound is a log line.
namespace UnityEngine {
    public class Collider : Component {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider {
    }

    public class Rigidbody : Component {
        public Vector3 velocity { get; set; }

        /// <summary>Applies the force as one impulse on a body of mass 1.</summary>
        public void AddForce(Vector3 force) {
            velocity += force;
        }
    }

    public class Animator : Behaviour {
        /// <summary>No animation runs here; the trigger is only logged.</summary>
        public void SetTrigger(string name) {
            Debug.Log("Animation: " + name);
        }
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
            Debug.Log("Music: " + clip.name + (loop ? " (loop)" : ""));
        }

        public void PlayOneShot(AudioClip oneShot) {
            Debug.Log("Sound: " + oneShot.name);
        }
    }

    public class Texture : Object {
    }

    public class Texture2D : Texture {
    }

    public class Sprite : Object {
        public Texture2D texture { get; set; }
    }

    public class Material : Object {
        public Texture mainTexture { get; set; }
    }
}
