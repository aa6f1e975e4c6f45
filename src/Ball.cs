using UnityEngine;

/// <summary>
/// A ball that falls on the over layer.
/// </summary>
public class Ball : MonoBehaviour
{
}
