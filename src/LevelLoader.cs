/*
 * Loads the "Game" scene asynchronously in single mode, which replaces the current scene. The
 * coroutine does the same load with activation held back, and shows progress through a material's
 * _Alpha value.
 */
using UnityEngine;
using SceneManagement = UnityEngine.SceneManagement;
using System.Collections;

public class LevelLoader : MonoBehaviour
{
    public Renderer m_Progress;

    void Start()
    {
        SceneManagement.SceneManager.LoadSceneAsync("Game", SceneManagement.LoadSceneMode.Single);
    }

    private IEnumerator AsynchronousLoad(string scene)
    {
        yield return null;

        AsyncOperation ao = SceneManagement.SceneManager.LoadSceneAsync(scene, SceneManagement.LoadSceneMode.Single);
        // While activation is held, progress stops at 0.9 and isDone stays false until activation
        // is allowed again below.
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            // [0, 0.9] > [0, 1]
            float progress = Mathf.Clamp01(ao.progress / .9f);
            Debug.Log("Loading progress: " + (progress * 100) + "%");

            // sharedMaterial changes the material that every renderer using it shares. A raw
            // progress of 0.45 sets _Alpha to 0.5.
            m_Progress.sharedMaterial.SetFloat("_Alpha", progress);

            // Loading completed
            if (Mathf.Approximately(ao.progress, .9f))
            {
                ao.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
