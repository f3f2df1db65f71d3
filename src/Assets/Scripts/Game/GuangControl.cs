using UnityEngine;

/// <summary>
/// 控制摩托车光照效果的脚本
/// </summary>
public class GuangControl : MonoBehaviour {

    private Camera mCamera;

    // Use this for initialization
    void Start()
    {
        mCamera = GameObject.FindGameObjectWithTag(GameObjectTagName.CameraControl.ToString()).camera;
    }

    // Update is called once per frame
    void Update()
    {
        float angle = mCamera.transform.rotation.eulerAngles.x;
        // Doubles the camera pitch beyond 10 degrees. For example, a pitch of 15 gives 10, so z
        // becomes 100.
        float tempAngle = (angle - 10) * 2;
        transform.rotation = Quaternion.Euler(new Vector3(0, 90, 90 + tempAngle));
    }
}
