/*
 * Resets time to normal speed, then loads the one-lobby scene.
 */
using UnityEngine;

public class G5_Loading : MonoBehaviour
{
    public void Start()
    {
        Time.timeScale = 1.0f;
        Application.LoadLevel("_G5_onelobby");
    }
}
