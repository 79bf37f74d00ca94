/*
 * While this help panel is enabled, tokens of type StarPower or above move with all their children
 * onto the UIGlobal layer. They go back to the Board layer when the panel is disabled.
 */
using UnityEngine;

public class HelpBonusPowerUp : MonoBehaviour
{
    public float Y;
    
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        foreach (var a in Board.board.TokenList)
        {
            if (a.Info.TipoToken >= TipoToken.StarPower)
            {
                a.gameObject.layer = LayerMask.NameToLayer("UIGlobal");
                foreach (Transform b in a.transform.GetComponentsInChildren<Transform>())
                {
                    b.gameObject.layer = LayerMask.NameToLayer("UIGlobal");
                    Y = b.localPosition.y;
                }
            }
        }

        // Y holds the local Y of the last child transform visited. The panel sits at 220 when that
        // value is below 500 and at -220 otherwise.
        GetComponent<RectTransform>().anchoredPosition = Y < 500 ? new Vector3(27, 220) : new Vector3(27, -220);

    }

    void OnDisable()
    {
        foreach (var a in Board.board.TokenList)
        {
            if (a.Info.TipoToken >= TipoToken.StarPower)
            {
                a.gameObject.layer = LayerMask.NameToLayer("Board");
                foreach (Transform b in a.transform.GetComponentsInChildren<Transform>())
                {
                    b.gameObject.layer = LayerMask.NameToLayer("Board");
                }
            }
        }
    }
}
