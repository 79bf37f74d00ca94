/*
 * Shows a floating score popup from the BoardItems pool and adds the points to the player's saved
 * score and the board statistics. Spawn places the prefab and sets its text, multiplier label and
 * layers. Animate scales the label in, moves it down and fades it, then despawns it when the move
 * ends.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using PathologicalGames;
using DarkTonic.MasterAudio;

public class ScoreEffect : MonoBehaviour
{

    public TextMeshPro label, labelMultiplier;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnSpawned()
    {
        label.color = new Color(label.color.r, label.color.g, label.color.b, 1);
    }

    public static void Spawn(float _score, Vector3 _position, float Multiplier = 1, bool NoBoard = true)
    {
        var sc = PoolManager.Pools["BoardItems"].Spawn("prefab_score", _position, Quaternion.identity).GetComponent<ScoreEffect>();
        // Animate receives the truncated score and shows it times the multiplier, while the totals
        // below add the truncated product. With score 10.5 and multiplier 2, the label reads +20
        // and 21 is added.
        sc.Animate((int)(_score), Multiplier);
        sc.label.gameObject.GetComponent<Renderer>().sortingOrder = 10;
        Main.main.player.SaveData.Score += (int)(_score * Multiplier);

        Board.board.Statistics.Score += (int)(_score * Multiplier);

        sc.labelMultiplier.text = "x " + Multiplier;
        sc.labelMultiplier.gameObject.GetComponent<Renderer>().sortingOrder = 10;
        sc.labelMultiplier.gameObject.SetActive(Multiplier > 1);

        // NoBoard true puts the popup on the Board layer and false puts it on UIGlobal, applied to
        // the root and each RectTransform child.
        sc.gameObject.layer = NoBoard ? LayerMask.NameToLayer("Board") : LayerMask.NameToLayer("UIGlobal");
        foreach (var a in sc.gameObject.GetComponentsInChildren<RectTransform>())
            a.gameObject.layer = NoBoard ? LayerMask.NameToLayer("Board") : LayerMask.NameToLayer("UIGlobal");
    }

    void Animate(float score, float BonusMultiplier)
    {
        label.text = "+" + score * BonusMultiplier;

        label.transform.localScale = new Vector3(0, 0, 1);
        label.color = new Color(label.color.r, label.color.g, label.color.b, 1);

        if (BonusMultiplier > 1)
        {
            labelMultiplier.color = new Color(labelMultiplier.color.r, labelMultiplier.color.g, labelMultiplier.color.b, 1);
            DOTween.ToAlpha(() => labelMultiplier.color, x => labelMultiplier.color = x, 0, 0.8f).SetDelay(0.7f);
        }

        transform.DOLocalMoveY(-50, 2f).SetRelative().OnComplete(() =>
        {
            Despawn();
        });

        label.transform.DOScale(Vector3.one, .5f).SetEase(Ease.OutBack).SetDelay(.1f);

        DOTween.ToAlpha(() => label.color, x => label.color = x, 0, 0.8f).SetDelay(0.7f);
    }

    void Despawn()
    {
        PoolManager.Pools["BoardItems"].Despawn(transform);
    }
}
