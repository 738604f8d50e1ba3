using UnityEngine;

/// <summary>
/// The camera blur the tutorial demo fades in and out. It only holds its strength: nothing is
/// rendered here.
/// </summary>
public class Blur : MonoBehaviour
{
    /// <summary>
    /// Blur strength; 0 is none.
    /// </summary>
    [Range(0f, 10f)]
    public float _iteration;
}
