// Stand-in for Unity: camera, renderer and audio components. Nothing is drawn and no sound is heard.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // the active camera on an object tagged "MainCamera"
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // a plain orthographic mapping: from the camera moved by the screen point, along its forward
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position + new Vector3(pos.x, pos.y, 0), transform.forward);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    // a blank placeholder for a sound file
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Stays playing until Pause; in Unity a non-looping clip stops at its end.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }
}

namespace UnityEngine.Audio
{
    // Stand-in for Unity: a placeholder, so that the namespace that Sound.cs names exists
    public class AudioMixer : Object { }
}

namespace UnityEngine.UI
{
    // Stand-in for Unity's UI: components with nothing drawn
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour { }
}
