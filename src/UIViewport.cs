/*
 * Each LateUpdate, the two corner transforms are projected through sourceCamera into a normalised
 * screen rect. That rect becomes this camera's viewport, and its orthographic size is scaled by
 * the rect height. The camera is disabled while topLeft is inactive.
 */
using UnityEngine;
/// <summary>
/// 视口控制面板
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            if (topLeft.gameObject.activeInHierarchy)
            {
                Vector3 a = sourceCamera.WorldToScreenPoint(topLeft.position);
                Vector3 b = sourceCamera.WorldToScreenPoint(bottomRight.position);

                // On a 720x1280 screen with a=(72,1152) and b=(648,128), the rect is x=0.1, y=0.1,
                // w=0.8, h=0.8, so size is fullSize*0.8.
                Rect rect = new Rect(a.x / Screen.width, b.y / Screen.height,
                    (b.x - a.x) / Screen.width, (a.y - b.y) / Screen.height);

                float size = fullSize * rect.height;

                if (rect != mCam.rect) mCam.rect = rect;
                if (mCam.orthographicSize != size) mCam.orthographicSize = size;
                
                mCam.enabled = true;
            }
            else
                mCam.enabled = false;
        }
    }
}
