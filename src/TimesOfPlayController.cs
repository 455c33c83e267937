/*
 * Accumulates real play time while ignoring time scale. About once per second it adds that time to
 * the saved play time, copies the total into GameData and saves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TimesOfPlayController : MonoBehaviour
{
    [SerializeField]
    private GameDataController gameDataController;

    public float  DeltaTime = 0;

    public void Start()
    {
        if (GameEntry.gameEntry.gameDataController != null)
            gameDataController = GameEntry.gameEntry.gameDataController;
    }
    void Update()
    {

        DeltaTime += Time.unscaledDeltaTime;
        // With frames of 0.3 seconds, the total after four frames is 1.2, which exceeds 1.0, so
        // 1.2 is added and the counter resets.
        if ( DeltaTime > 1.0f && gameDataController != null )
        {
            gameDataController.SavedData.playtimes += DeltaTime;
            Singleton<GameData>.Instance.Playtimes = gameDataController.SavedData.playtimes;
            DeltaTime = 0;
            gameDataController.SaveData();

        }
    }
}
