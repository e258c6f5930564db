/*
 * When a collider enters this trigger, it marks the player complete, which stops further moves,
 * and starts the game controller's reload timer.
 */
using UnityEngine;

public class LevelComplete : MonoBehaviour {
    public float resetTime = 2f;
    private float timer;
    private GameReset reset;
    private PlayerStretch player;

    /// <summary>
    /// Both lookups expect tagged objects carrying these components to exist when Awake runs.
    /// </summary>
    void Awake() {
        reset = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameReset>();
        player = GameObject.FindGameObjectWithTag(Tags.player).GetComponent<PlayerStretch>();
    }

    /// <summary>
    /// Takes no Collider, so it reacts to any object entering.
    /// </summary>
    void OnTriggerEnter() {
        Debug.Log("Complete");
        player.SetIsComplete();
        reset.StartResetTimer();
    }
}
