/*
 * Builds the host's scenes from code. Register maps scene names to builder methods, and Boot
 * builds the persistent Main root at once. Each builder makes a root, adds the behaviours and
 * wires their fields to newly made children, then activates the root. Obj, Child and Inactive are
 * the shared helpers that create and parent objects. Publisher and UpdateUrl are read while
 * building, so the host assigns them before Boot.
 */
using PathologicalGames;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code: engine scenes are not written as files. Missing art is a blank sprite with the
/// name that the code looks up. Roots are built inactive, so their fields are set before Awake.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Boot copies this value into MainConfig, so changing it after Boot does not reach the running
    /// Main.
    /// </summary>
    public static Publisher Publisher;
    /// <summary>
    /// When null, crosspromotion keeps its own UpdateUrl; otherwise CrossPromotion overwrites it.
    /// </summary>
    public static string UpdateUrl;

    /// <summary>
    /// Each builder is handed over here, not run, so a scene is built only when its name is loaded.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("achievements", Achievements);
        SceneManager.Register("credits", Credits);
        SceneManager.Register("ending", Ending);
        SceneManager.Register("crosspromotion", CrossPromotion);
        SceneManager.Register("board", Board);
    }

    static GameObject Obj(string name, GameObject parent, bool rect = false)
    {
        // UI objects get their RectTransform at construction rather than having one added later.
        var go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null)
        {
            // The local position is zeroed after parenting, so each child sits on its parent until
            // moved.
            go.transform.SetParent(parent.transform);
            go.transform.localPosition = Vector3.zero;
        }
        return go;
    }

    /// <summary>
    /// Returns the added component rather than the GameObject, so callers reach the object through
    /// .gameObject.
    /// </summary>
    static T Child<T>(string name, GameObject parent, bool rect = false) where T : Component
    {
        return Obj(name, parent, rect).AddComponent<T>();
    }

    static GameObject Inactive(string name, bool rect = false)
    {
        var go = Obj(name, null, rect);
        // Also used for the pool prefabs and the Avatar template, which are never activated here.
        go.SetActive(false);
        return go;
    }

    static Sprite Blank(string name)
    {
        // The texture is 1x1 with its pivot at the corner; lookups such as getSprite and
        // getTokenSprite match only the name.
        var sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    /// <summary>Main and what stays with it: the black cover, the achievement pop-up, the rate prompt.</summary>
    public static void Boot()
    {
        var root = Inactive("Main");
        var main = root.AddComponent<Main>();
        main.MainConfig.Publisher = Publisher;
        // The names run from achiev_01 to achiev_36, padded to two digits, which matches the entry
        // names the achievements scene looks up.
        for (int i = 1; i <= 36; i++)
            main.MainConfig.Sprites.Add(Blank($"achiev_{i:00}"));
        var black = Child<SpriteRenderer>("Black", root);
        // Opaque black, so the cover hides everything until FadeOutBlack fades it.
        black.color = new Color(0, 0, 0, 1);
        main.Black = black.gameObject.AddComponent<SpriteFadeInOut>();

        var ui = Obj("UI", root, true);
        var popup = Obj("formAchievementUnlocked", ui, true);
        // The pop-up and the rate form start inactive and appear only when activated.
        popup.SetActive(false);
        main.formAchievementUnlocked = popup.AddComponent<formAchievementUnlocked>();
        main.formAchievementUnlocked.labelTitle = Child<TextMeshProUGUI>("labelTitle", popup, true);
        main.formAchievementUnlocked.labelDescription = Child<TextMeshProUGUI>("labelDescription", popup, true);
        main.formAchievementUnlocked.Icon = Child<Image>("Icon", popup, true);

        var dialogs = Obj("Dialogs", ui, true);
        var rate = dialogs.AddComponent<RateControl>();
        var form = Obj("formRate", dialogs, true);
        form.SetActive(false);
        rate.formRate = form.AddComponent<formRate>();
        rate.formRate.btRateNow = Child<Button>("btRateNow", form, true);
        // Loading is an empty object with no component.
        Obj("Loading", dialogs, true);

        // Kept across scene loads, so Main, the cover and the dialogs outlive every later scene.
        Object.DontDestroyOnLoad(root);
        // Activating the root wakes Main, which sets Main.main, loads the save and starts the
        // achievements; later builders depend on that.
        root.SetActive(true);
    }

    static void Achievements()
    {
        // Entries are stacked 60 units apart going down: achiev_01 sits at y -60 and achiev_36 at
        // y -2160.
        var root = Inactive("Achievements", true);
        for (int i = 1; i <= 36; i++)
        {
            var entry = Obj($"achiev_{i:00}", root, true);
            entry.transform.localPosition = new Vector3(0, -60 * i);
            var achievement = entry.AddComponent<Achievement>();
            // Needs Main.main, so this scene can only be built after Boot. The sprite is found
            // under the entry's own name, for example achiev_07.
            achievement.Sprite = Main.main.MainConfig.getSprite(entry.name);
            // Each entry gets a new, empty save record instead of one taken from SaveData.
            achievement.AchievementSave = new AchievementSave();
            achievement.Image = Child<Image>("Image", entry, true);
            achievement.labelTitle = Child<TextMeshProUGUI>("labelTitle", entry, true);
            achievement.labelDescription = Child<TextMeshProUGUI>("labelDescription", entry, true);
            achievement.labelProgress = Child<TextMeshProUGUI>("labelProgress", entry, true);
            achievement.labelCompleted = Child<TextMeshProUGUI>("labelCompleted", entry, true);
            achievement.labelCompleted.text = "Completed";
            achievement.Check = Child<Image>("Check", entry, true);
        }
        root.SetActive(true);
    }

    static void Credits()
    {
        var root = Inactive("Credits", true);
        var credits = root.AddComponent<Credits>();
        credits.CreditsTime = 5;
        credits.MaxY = 1200;
        // The cast holds because the object was made with a RectTransform.
        credits.Scroll = (RectTransform)Obj("Scroll", root, true).transform;
        // LabelVersion is a world-space TextMeshPro, not the UGUI text used for the other labels.
        credits.LabelVersion = Child<TextMeshPro>("LabelVersion", root, true);
        credits.LogoGroup = Child<CanvasGroup>("Logo", root, true);
        root.SetActive(true);
    }

    static void Ending()
    {
        var root = Inactive("Ending");
        var ending = root.AddComponent<Ending>();
        ending.Black = Child<SpriteRenderer>("Black", root);
        ending.Black.color = new Color(0, 0, 0, 1);
        ending.Intro01 = Obj("Intro01", root);
        ending.Amulet = Child<SpriteRenderer>("Amulet", root);
        ending.AmuletParticle = Child<ParticleSystem>("AmuletParticle", root);
        // The amulet particles loop, but their object starts inactive.
        ending.AmuletParticle.loop = true;
        ending.AmuletParticle.gameObject.SetActive(false);
        ending.Chain1 = Chain("Chain1", root);
        ending.Chain2 = Chain("Chain2", root);
        ending.Witch = Child<SpriteRenderer>("Witch", root);
        ending.labelText = Child<TextMeshProUGUI>("labelText", root, true);
        root.SetActive(true);
    }

    static SpriteRenderer Chain(string name, GameObject root)
    {
        var chain = Child<SpriteRenderer>(name, root);
        // Each chain gets two child particle systems, such as Chain1Particles1 and
        // Chain1Particles2, set not to play on awake.
        for (int i = 1; i <= 2; i++)
            Child<ParticleSystem>(name + "Particles" + i, chain.gameObject).playOnAwake = false;
        return chain;
    }

    static void CrossPromotion()
    {
        var root = Inactive("crosspromotion", true);
        var cross = root.AddComponent<crosspromotion>();
        cross.CrossGroup = root.AddComponent<CanvasGroup>();
        cross.Email = "contact@studio-games.example";
        cross.FacebookURL = "https://facebook.example/studio-games";
        cross.TwitterURL = "https://twitter.example/studio-games";
        // Set only when --url was given.
        if (UpdateUrl != null) cross.UpdateUrl = UpdateUrl;
        var games = Child<crosspromotion_games>("crosspromotion_games", root, true);
        games.CurrentGameName = Application.productName;
        games.GamesArea = Obj("GamesArea", root, true).transform;

        // Avatar is an inactive template registered with Resources under the name Avatar, so
        // loading that name returns this object.
        var avatarPrefab = Inactive("Avatar", true);
        var avatar = avatarPrefab.AddComponent<crosspromotion_avatar>();
        avatarPrefab.AddComponent<CanvasGroup>();
        avatar.GameImage = Child<Image>("GameImage", avatarPrefab, true);
        avatar.LabelTitle = Child<TextMeshProUGUI>("LabelTitle", avatarPrefab, true);
        avatar.OffPorcentage = Child<TextMeshProUGUI>("OffPorcentage", Obj("Discount", avatarPrefab, true), true);
        avatar.NewGame = (RectTransform)Obj("NewGame", avatarPrefab, true).transform;
        Resources.Register("Avatar", avatarPrefab);
        root.SetActive(true);
    }

    /// <summary>
    /// Gives an object the Board layer, a sprite child carrying the two effect behaviours, an 80 by
    /// 80 collider and the selection effect. Used both for the tab tokens and for the power-up
    /// prefabs.
    /// </summary>
    static Token MakeToken(GameObject go, TipoToken kind, Sprite sprite)
    {
        go.layer = LayerMask.NameToLayer("Board");
        var token = go.AddComponent<Token>();
        token.Info.TipoToken = kind;
        token.tokenSprite = Child<SpriteRenderer>("Sprite", go);
        token.tokenSprite.sprite = sprite;
        token.tokenSprite.gameObject.AddComponent<_2dxFX_Wave>();
        token.tokenSprite.gameObject.AddComponent<_2dxFX_ColorRGB>();
        // The tabs are 100 apart, so neighbouring 80-wide colliders leave a gap of 20.
        go.AddComponent<Collider>().size = new Vector3(80, 80, 1);
        go.AddComponent<TokenSelecionadoEffect>();
        return token;
    }

    /// <summary>
    /// Five tabs in a row 100 apart (a plain token, one trapped in a web, a cocoon with its key, a level item,
    /// a power-up), the pool BoardItems with what the effects spawn, and the small effects.
    /// </summary>
    static void Board()
    {
        var root = Inactive("Board");
        var board = root.AddComponent<Board>();
        // The scene always starts at level 1.
        board.Info.Level = 1;
        for (int i = 1; i <= 5; i++)
            board.TokenSprites.Add(Blank($"token_{i:00}"));

        var pool = Child<SpawnPool>("BoardItems", root);
        // Token.Extermina looks this pool up as BoardItems in PoolManager.Pools.
        pool.poolName = "BoardItems";
        var score = Inactive("prefab_score", true);
        var scoreEffect = score.AddComponent<ScoreEffect>();
        scoreEffect.label = Child<TextMeshPro>("label", score, true);
        scoreEffect.label.gameObject.AddComponent<Renderer>();
        scoreEffect.labelMultiplier = Child<TextMeshPro>("labelMultiplier", score, true);
        scoreEffect.labelMultiplier.gameObject.AddComponent<Renderer>();
        pool.prefabs.Add(score.transform);

        var rocket = Inactive("Rocket");
        rocket.AddComponent<SpriteRenderer>();
        // 20 by 20, smaller than the 80 by 80 token collider.
        rocket.AddComponent<Collider>().size = new Vector3(20, 20, 1);
        rocket.AddComponent<PowerUp3>();
        pool.prefabs.Add(rocket.transform);

        var explode = Inactive("ExplodePowerUp2");
        explode.AddComponent<ParticleSystem>().duration = 0.5f;
        explode.AddComponent<TokenMatchScript>();
        pool.prefabs.Add(explode.transform);

        // Four power-up prefabs, each a StarPower token with a blank sprite of its own name.
        foreach (var name in new[] { "PowerUp01", "PowerUp03A", "PowerUp03B", "PowerUp04" })
            pool.prefabs.Add(MakeToken(Inactive(name), TipoToken.StarPower, Blank(name)).transform);

        var torch = Inactive("TorchParticle");
        torch.AddComponent<ParticleSystem>().loop = true;
        torch.AddComponent<TorchParticle>();
        pool.prefabs.Add(torch.transform);

        var wand = Inactive("WandParticle");
        wand.AddComponent<ParticleSystem>().loop = true;
        wand.AddComponent<WandParticle>();
        pool.prefabs.Add(wand.transform);

        var fall = Inactive("FallSprite");
        fall.AddComponent<SpriteRenderer>();
        fall.AddComponent<FallSprite>();
        pool.prefabs.Add(fall.transform);

        // Kinds by tab index: tabs 0 and 1 are plain tokens, 2 a cocoon, 3 a level item and 4 a
        // power-up.
        var kinds = new[] { TipoToken.Token, TipoToken.Token, TipoToken.Cocoon01, TipoToken.LevelItem, TipoToken.StarPower };
        for (int i = 0; i < kinds.Length; i++)
        {
            var tab = Child<BoardTab>("Tab" + i, root);
            // 100 * i - 200 places the five tabs at x -200, -100, 0, 100 and 200, centred on the
            // root.
            tab.transform.localPosition = new Vector3(100 * i - 200, 0);
            tab.Token = MakeToken(Obj("Token" + i, tab.gameObject), kinds[i], board.TokenSprites[i]);
            // Tab and token point at each other; Token.Extermina clears both links.
            tab.Token.AnexadoEm = tab;
            board.TokenList.Add(tab.Token);
        }
        // Only tab 1's token is trapped, so QuebraSeTiverAlgo returns true there and false on the
        // other tabs.
        board.TokenList[1].PresoPattern = TokenPattern.Web;
        // Only the cocoon at index 2 gets a Key child.
        board.TokenList[2].Key = Child<SpriteRenderer>("Key", board.TokenList[2].gameObject);
        board.TokenList[2].Key.sprite = Blank("key");

        var cloud = Child<Cloud>("Cloud", root, true);
        // The bounds at -300 and 300 lie 100 beyond the outer tabs at -200 and 200.
        cloud.LeftX = -300;
        cloud.RightX = 300;
        Child<SpriteRenderer>("Glow", root).gameObject.AddComponent<Glow>();
        var ingredient = Child<TextMeshProUGUI>("IngredientName", root, true);
        ingredient.text = "Ingredient";
        ingredient.gameObject.AddComponent<IngredientNameEffect>().label = ingredient;
        var help = Obj("HelpBonusPowerUp", root, true);
        // HelpBonusPowerUp starts inactive.
        help.SetActive(false);
        help.AddComponent<HelpBonusPowerUp>();
        root.SetActive(true);
    }
}
