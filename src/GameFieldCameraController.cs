using UnityEngine;

/// <summary>
/// Gives the scripts the camera of the game field.
/// </summary>
[RequireComponent(typeof(Camera))]
public class GameFieldCameraController : MonoBehaviour
{
    public static Camera GameCamera { get; private set; } = null;

    void Awake()
    {
        GameCamera = GetComponent<Camera>();
    }
}
