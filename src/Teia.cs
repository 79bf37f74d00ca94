using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// Empty behaviour with no logic.
/// </summary>
public class Teia : MonoBehaviour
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
