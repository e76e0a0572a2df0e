// Stand-in for the Unity engine's built-in components the scripts get from their objects: AudioSource
// (plays nothing), Animator (only switched on and off), ParticleSystem (Play shows nothing) and
// BoxCollider (its size, kept in a serialized field so that Instantiate copies it).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public class Animator : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }

    public class BoxCollider : Component
    {
        // A new box collider is a unit cube, as in Unity.
        [SerializeField]
        private Vector3 mSize = Vector3.one;

        public Vector3 size
        {
            get { return mSize; }
            set { mSize = value; }
        }
    }
}
