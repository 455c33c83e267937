using UnityEngine;
using DG.Tweening;

public class ScreenUnit : MonoBehaviour
{

    public Vector3 startPos = new Vector3(0, 1, -10);
    private float screenRate;
    private float height = 1280;
    private float width = 720;
    private float designRate = 1280.0f / 720.0f;

    public Transform daopao;
    // Use this for initialization

    void Awake()
    {
        // GameEntry.gameEntry must already be set by GameEntry.Awake, or this throws.
        GameEntry.gameEntry.screenUnit = this;
    }

    void Start()
    {
        screenRate = (float)Screen.height / Screen.width;

        CameraMove();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CameraMove()
    {
        if (Singleton<GameData>.Instance.isCameraMove)
        {
            // A loop count of -1 with Yoyo moves back and forth forever, taking 10 s each way,
            // between the current position and (0,3,-5).
            transform
                     .DOLocalMove(new Vector3(0, 3, -5), 10)
                     .SetEase(Ease.Linear)
                     .SetLoops(-1, LoopType.Yoyo).SetAutoKill().onUpdate += () =>
                    {
                        // This is checked on every tween update. When movement is switched off,
                        // the loop is killed and the camera returns to startPos over 1 s.
                        if (!Singleton<GameData>.Instance.isCameraMove)
                        {
                            transform.DOKill();
                            CameraMoveToStart();
                        }
                    };
        }
    }
    public void CameraMoveToStart()
    {
        transform.DOLocalMove(startPos, 1);
    }
}
