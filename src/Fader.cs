using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen overlay in, loads a scene and fades it out. Each call queues a step and the
/// steps run in order. Made on first use and kept across scenes.
/// </summary>
public class Fader : MonoBehaviour {
    private static Fader instance;

    private readonly Queue<IEnumerator> Steps = new Queue<IEnumerator>(); //Steps still to run.
    private bool Running; //Whether the steps are being run.
    private Image Overlay; //Full-screen overlay.

    public static Fader Instance {
        get {
            if (instance == null) {
                GameObject faderObject = new GameObject("Fader");
                DontDestroyOnLoad(faderObject);
                instance = faderObject.AddComponent<Fader>();
                instance.Overlay = faderObject.AddComponent<Image>();
                instance.Overlay.color = Color.clear;
            }
            return instance;
        }
    }

    /// <summary>
    /// Method to darken the screen over the duration.
    /// </summary>
    public Fader FadeIn(float duration) {
        return Queue(Fade(0f, 1f, duration));
    }

    /// <summary>
    /// Method to load a scene.
    /// </summary>
    public Fader LoadLevel(string sceneName) {
        return Queue(Load(sceneName));
    }

    /// <summary>
    /// Method to clear the screen over the duration.
    /// </summary>
    public Fader FadeOut(float duration) {
        return Queue(Fade(1f, 0f, duration));
    }

    private Fader Queue(IEnumerator step) {
        Steps.Enqueue(step);
        if (!Running) {
            Running = true;
            StartCoroutine(RunSteps());
        }
        return this;
    }

    private IEnumerator RunSteps() {
        while (Steps.Count > 0) {
            IEnumerator step = Steps.Dequeue();
            while (step.MoveNext()) {
                yield return step.Current;
            }
        }
        Running = false;
    }

    private IEnumerator Fade(float from, float to, float duration) {
        for (float elapsed = 0f; elapsed < duration; elapsed += Time.deltaTime) {
            Overlay.color = new Color(0f, 0f, 0f, from + (to - from) * elapsed / duration);
            yield return null;
        }
        Overlay.color = new Color(0f, 0f, 0f, to);
    }

    private IEnumerator Load(string sceneName) {
        SceneManager.LoadScene(sceneName);
        yield return null;
    }
}
