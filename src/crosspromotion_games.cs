/*
 * Builds and runs a carousel of promotion cards. Start takes the games list from the downloaded
 * copy (setting Web so cards read cached images) or from StreamingAssets, or returns to the main
 * menu if neither exists. LoadGames parses it, and CreateGameListAvatars makes a card for each
 * game on the current publisher except CurrentGameName and places it in a slot. Left and Right
 * rotate the Avatars list, and AnimateGamesList tweens each card to the slot for its new index.
 * Update steps right every five seconds unless a button resets the timer.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class crosspromotion_games : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so cards can read Web from their LoadSprite coroutine.
    /// </summary>
    public static crosspromotion_games instance;

    public string CurrentGameName;
    public Transform GamesArea;
    public bool Web = false;

    [Header("Runtime")]
    public List<crosspromotion_avatar> Avatars = new List<crosspromotion_avatar>();

    public cross_games Games = new cross_games();
    /// <summary>
    /// Seconds until the next automatic Right; Left and Right both reset it to 5.
    /// </summary>
    public float TimeToNextMoveRight = 5;

    public void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    private void Start()
    {
        string _streamingAssetsPath = Path.Combine(Application.streamingAssetsPath, "crosspromotion/games.txt");
        string _persistentPath = Path.Combine(Application.persistentDataPath, "crosspromotion/games.txt");

        if (File.Exists(_persistentPath))
        {
            Web = true;
            StartCoroutine(LoadGames(_persistentPath));
        }
        else if (File.Exists(_streamingAssetsPath))
        {
            Web = false;
            StartCoroutine(LoadGames(_streamingAssetsPath));
        }
        else
        {
            LoadingScreen.LoadLevel("mainmenu");
        }
        // A plain file path lets LoadGames finish inside StartCoroutine, so Right already sees the
        // cards. When the load waits on WWW, Right finds no cards and only resets the timer.
        Right();
    }

    private IEnumerator LoadGames(string gamesList)
    {
        string _loadData;
        // Paths with a URL scheme go through WWW; plain paths are read directly from disk.
        if (gamesList.Contains("://")) //Web
        {
            WWW www = new WWW(gamesList);
            yield return www;

            _loadData = www.text;
        }
        else
        {
            _loadData = File.ReadAllText(gamesList);
        }

        JsonUtility.FromJsonOverwrite(_loadData, Games);
        CreateGameListAvatars();
    }

    private void CreateGameListAvatars()
    {
        // Walking backwards and inserting at index 0 keeps Avatars in games-list order. The slot
        // comes from the game's index in the full list, not from the card's index in Avatars.
        for (int i = Games.Games.Count - 1; i >= 0; i--)
        {
            cross_game _game = Games.Games[i];

            if (_game.HavePlatform(Main.main.MainConfig.Publisher) && _game.Name != CurrentGameName)
            {
                crosspromotion_avatar _avatar = ((GameObject)Instantiate(Resources.Load("Avatar"))).GetComponent<crosspromotion_avatar>();
                _avatar.name = _game.Name;
                _avatar.Game = _game;
                _avatar.transform.SetParent(GamesArea);
                _avatar.Configure();
                Avatars.Insert(0, _avatar);

                int _seq = i + 1;

                // Slots: 1 is front and centre at full size, 2 is on the right, the last index is
                // on the left, the second-last is behind on the left, 3 is behind on the right,
                // and all others are small, faint and at the back. With 6 games, seq 4 takes the
                // back slot.
                if (_seq == 1)
                {
                    _avatar.transform.localScale = Vector3.one;
                    _avatar.GetComponent<RectTransform>().anchoredPosition = new Vector3(167, -92, 0);
                    _avatar.GetComponent<CanvasGroup>().alpha = 1f;
                }
                else if (_seq == 2)
                {
                    _avatar.transform.localScale = Vector3.one * 0.9f;
                    _avatar.GetComponent<RectTransform>().anchoredPosition = new Vector3(366, -49, 0);
                    _avatar.GetComponent<CanvasGroup>().alpha = 0.5f;
                    _avatar.transform.localEulerAngles = new Vector3(0, -30, -10);
                }
                else if (_seq == Games.Games.Count)
                {
                    _avatar.transform.localScale = Vector3.one * 0.9f;
                    _avatar.GetComponent<RectTransform>().anchoredPosition = new Vector3(-5, -49, 0);
                    _avatar.GetComponent<CanvasGroup>().alpha = 0.5f;
                    _avatar.transform.localEulerAngles = new Vector3(0, 30, 10);
                }
                else if (_seq == Games.Games.Count - 1)
                {
                    _avatar.transform.localScale = Vector3.one * 0.8f;
                    _avatar.GetComponent<RectTransform>().anchoredPosition = new Vector3(25, 62, 0);
                    _avatar.GetComponent<CanvasGroup>().alpha = 0.2f;
                    _avatar.transform.localEulerAngles = new Vector3(0, 30, -10);
                }
                else if (_seq == 3)
                {
                    _avatar.transform.localScale = Vector3.one * 0.8f;
                    _avatar.GetComponent<RectTransform>().anchoredPosition = new Vector3(336, 62, 0);
                    _avatar.GetComponent<CanvasGroup>().alpha = 0.2f;
                    _avatar.transform.localEulerAngles = new Vector3(0, -30, 10);
                }
                else
                {
                    _avatar.transform.localScale = Vector3.one * 0.7f;
                    _avatar.GetComponent<RectTransform>().anchoredPosition = new Vector3(188, 150, 0);
                    _avatar.GetComponent<CanvasGroup>().alpha = 0.02f;
                    _avatar.transform.localEulerAngles = Vector3.zero;
                }
            }
        }
    }

    private void Update()
    {
        // Reaching zero calls Right, which resets the timer, giving one automatic step every five
        // seconds.
        TimeToNextMoveRight -= Time.deltaTime;
        if (TimeToNextMoveRight <= 0)
            Right();
    }

    public void Left()
    {
        TimeToNextMoveRight = 5;
        // The timer is reset before the empty check, so a button press delays the next automatic
        // move even with no cards.
        if (Avatars.Count == 0)
            return;
        // The front card moves to the end: [A,B,C,D] becomes [B,C,D,A], and B comes to the front.
        Avatars.Add(Avatars[0]);
        Avatars.RemoveAt(0);

        AnimateGamesList();
    }

    public void Right()
    {
        TimeToNextMoveRight = 5;
        if (Avatars.Count == 0)
            return;
        // The last card moves to the front: [A,B,C,D] becomes [D,A,B,C], so D comes forward from
        // the left slot.
        Avatars.Insert(0, Avatars[Avatars.Count - 1]);
        Avatars.RemoveAt(Avatars.Count - 1);

        AnimateGamesList();
    }

    private void AnimateGamesList()
    {
        // Uses the same slot map as the first layout, keyed on the card's index in Avatars and
        // tweened over 0.5 s. Sibling indices set draw order, so the front card is drawn over the
        // side cards, and the side cards over the back ones.
        for (int i = Avatars.Count - 1; i >= 0; i--)
        {
            crosspromotion_avatar _avatar = Avatars[i];
            int _seq = i + 1;

            if (_seq == 1)
            {
                _avatar.transform.DOScale(Vector3.one, 0.5f);
                _avatar.transform.DOLocalMove(new Vector3(167, -92, 0), 0.5f);
                _avatar.GetComponent<CanvasGroup>().DOFade(1f, 0.5f);
                _avatar.transform.DOLocalRotate(Vector3.zero, 0.5f);
                _avatar.GetComponent<RectTransform>().SetSiblingIndex(Games.Games.Count + 1);
            }
            else if (_seq == 2)
            {
                _avatar.transform.DOScale(Vector3.one * 0.9f, 0.5f);
                _avatar.transform.DOLocalMove(new Vector3(366, -49, 0), 0.5f);
                _avatar.GetComponent<CanvasGroup>().DOFade(0.5f, 0.5f);
                _avatar.transform.DOLocalRotate(new Vector3(0, -30, -10), 0.5f);
                _avatar.GetComponent<RectTransform>().SetSiblingIndex(Games.Games.Count);
            }
            else if (_seq == Avatars.Count)
            {
                _avatar.transform.DOScale(Vector3.one * 0.9f, 0.5f);
                _avatar.transform.DOLocalMove(new Vector3(-5, -49, 0), 0.5f);
                _avatar.GetComponent<CanvasGroup>().DOFade(0.5f, 0.5f);
                _avatar.transform.DOLocalRotate(new Vector3(0, 30, 10), 0.5f);
                _avatar.GetComponent<RectTransform>().SetSiblingIndex(Games.Games.Count);
            }
            else if (_seq == Avatars.Count - 1)
            {
                _avatar.transform.DOScale(Vector3.one * 0.8f, 0.5f);
                _avatar.transform.DOLocalMove(new Vector3(25, 62, 0), 0.5f);
                _avatar.GetComponent<CanvasGroup>().DOFade(0.2f, 0.5f);
                _avatar.transform.DOLocalRotate(new Vector3(0, 30, -10), 0.5f);
                _avatar.GetComponent<RectTransform>().SetSiblingIndex(Games.Games.Count - 1);
            }
            else if (_seq == 3)
            {
                _avatar.transform.DOScale(Vector3.one * 0.8f, 0.5f);
                _avatar.transform.DOLocalMove(new Vector3(336, 62, 0), 0.5f);
                _avatar.GetComponent<CanvasGroup>().DOFade(0.2f, 0.5f);
                _avatar.transform.DOLocalRotate(new Vector3(0, -30, 10), 0.5f);
                _avatar.GetComponent<RectTransform>().SetSiblingIndex(Games.Games.Count - 1);
            }
            else
            {
                _avatar.transform.DOScale(Vector3.one * 0.7f, 0.5f);
                _avatar.transform.DOLocalMove(new Vector3(188, 150, 0), 0.5f);
                _avatar.GetComponent<CanvasGroup>().DOFade(0.02f, 0.5f);
                _avatar.transform.DOLocalRotate(Vector3.zero, 0.5f);
                _avatar.GetComponent<RectTransform>().SetSiblingIndex(Games.Games.Count - 2);
            }
        }
    }
}
