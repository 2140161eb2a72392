/*
 * Keeps one camera from the cameras array active and moves to the next one in order each time
 * ChooseCamera is called. After the last camera it wraps back to the first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraManager : MonoBehaviour
{
    public Camera[] cameras;
    private int currentCameraIndex;

    void Start()
    {
        currentCameraIndex = 0;

        // Starts at 1 so every camera except the first is switched off. The first is then enabled
        // only if the array is not empty.
        for (int x = 1; x < cameras.Length; x++)
        {
            cameras[x].gameObject.SetActive(false);
        }

        if (cameras.Length > 0)
        {
            cameras[0].gameObject.SetActive(true);
            Debug.Log("Camera with name: " + cameras[0].GetComponent<Camera>().name + ", is now enabled");
        }
    }

    public void ChooseCamera()
    {
        // toggle between cameras
        currentCameraIndex++;
        Debug.Log("C Button has been pressed, switching to next camera");

        if (currentCameraIndex < cameras.Length)
        {
            // choose next camera
            cameras[currentCameraIndex - 1].gameObject.SetActive(false);
            cameras[currentCameraIndex].gameObject.SetActive(true);
            Debug.Log("Camera with name: " + cameras[currentCameraIndex].GetComponent<Camera>().name + ", is now enabled");
        }
        else
        {
            // loop back to first camera
            cameras[currentCameraIndex - 1].gameObject.SetActive(false);
            currentCameraIndex = 0;
            cameras[currentCameraIndex].gameObject.SetActive(true);
            Debug.Log("Camera with name: " + cameras[currentCameraIndex].GetComponent<Camera>().name + ", is now enabled");
        }
    }
}
