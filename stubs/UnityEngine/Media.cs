// Stand-in for the Unity engine (it can't run here): sound, animation, camera and UI text. There
// is no sound and no picture: what plays and what is shown is kept for the example's screen.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public AudioClip playing { get; private set; }

        public void Play()
        {
            playing = clip;
        }
    }

    public class Animator : Component
    {
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect = 1;

        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject obj in Engine.objects)
                {
                    if (obj.tag == "MainCamera" && obj.activeInHierarchy && obj.GetComponent<Camera>() != null)
                    {
                        return obj.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SocialPlatforms
{
}
