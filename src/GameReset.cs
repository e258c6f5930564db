/*
 * Reloads the currently loaded scene once more than resetTime seconds have accumulated after
 * StartResetTimer is called.
 */
using UnityEngine;

public class GameReset : MonoBehaviour {
    public float resetTime = 3f;
    private bool reset;
    private float timer;

    public void StartResetTimer() {
        reset = true;
    }

    void Update () {
        if (reset) {
            timer += Time.deltaTime;
            if (timer > resetTime) {
                // Clearing the flag stops the timer, so the reload is requested only once.
                reset = false;
                Debug.Log("Reset");
                Application.LoadLevel(Application.loadedLevel);
            }
        }
    }
}
