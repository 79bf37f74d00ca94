/*
 * Moves a UI element rightward each frame. It starts at a random X between LeftX and RightX and
 * wraps back to LeftX once it passes RightX.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{

    public RectTransform Nuvem;

    public int LeftX;
    public int RightX;
    public float Speed = 100;

    // Use this for initialization
    void Start()
    {
        Nuvem = gameObject.GetComponent<RectTransform>();

        Nuvem.anchoredPosition = new Vector2(UnityEngine.Random.Range(LeftX, RightX), Nuvem.anchoredPosition.y);
    }

    // Update is called once per frame
    void Update()
    {

        // Speed is divided by 10, so the default 100 moves 10 units per second.
        Nuvem.anchoredPosition = new Vector2(Nuvem.anchoredPosition.x + (Speed / 10) * Time.deltaTime, Nuvem.anchoredPosition.y);
        if (Nuvem.anchoredPosition.x > RightX)
            Nuvem.anchoredPosition = new Vector2(LeftX, Nuvem.anchoredPosition.y);
    }
}
