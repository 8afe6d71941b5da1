/*
 * Cycles the AutoCam rig's main camera through a list of preset local poses, and forwards the
 * pause button to the game manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Cameras;

[System.Serializable]
public class CameraPosition
{
    public Vector3 position;
    public Vector3 angle;
}
public class CameraPanel : MonoBehaviour
{
    public AutoCam autoCam;
    public CameraPosition[] positions;

    public int index;

    public void OnCamera()
    {
        // The index advances before the pose is applied, so with 3 positions and index 0 the first
        // press shows entry 1, and the press after entry 2 wraps back to 0.
        index = (index + 1) % positions.Length;
        autoCam.mainCamera.transform.localPosition = positions[index].position;
        autoCam.mainCamera.transform.localEulerAngles = positions[index].angle;
    }

    public void OnPause()
    {
        GameManager.Instance.Pause();
    }
}
