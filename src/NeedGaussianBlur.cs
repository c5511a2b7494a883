using UnityEngine;

/// <summary>
/// Start and Update do nothing, so this only marks the GameObject it is on.
/// </summary>
public class NeedGaussianBlur : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
