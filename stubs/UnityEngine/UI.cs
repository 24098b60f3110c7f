// Stand-in for Unity's UI components and scene manager: plain holders of what the screen shows.
namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.black;
    }

    public class Image : Behaviour {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }

    public class Button : Behaviour {
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name { get; internal set; }
    }

    public static class SceneManager {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) {
            Engine.RequestLoad(sceneName);
        }

        public static Scene GetActiveScene() {
            return new Scene { name = Engine.ActiveScene };
        }
    }
}
