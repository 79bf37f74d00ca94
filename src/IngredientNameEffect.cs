using UnityEngine;
using TMPro;
using DG.Tweening;

public class IngredientNameEffect : MonoBehaviour
{

    public TextMeshProUGUI label;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Runs again on every enable, so the name types out anew each time it shows.
    /// </summary>
    void OnEnable()
    {
        label.maxVisibleCharacters = 0;

        DOTween.To(() =>
            label.maxVisibleCharacters, x =>
            label.maxVisibleCharacters = x,
            label.text.Length,
            .5f).SetEase(Ease.InOutSine);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
