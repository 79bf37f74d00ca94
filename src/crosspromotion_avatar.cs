/*
 * Fills one promotion card from its cross_game: title, discount badge, new-game marker and an
 * avatar image loaded by coroutine. Configure must run after Game is set, and OpenGameLink opens
 * the link for the current publisher.
 */
using System.Collections;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class crosspromotion_avatar : MonoBehaviour
{

	public cross_game Game;
	public Image GameImage;
	public TextMeshProUGUI LabelTitle;
	public TextMeshProUGUI OffPorcentage;
	public RectTransform NewGame;

	private void Start()
	{

	}

	private void Update()
	{

	}

	public void Configure()
	{
		LabelTitle.text = Game.Name;
		OffPorcentage.SetText(I2.Loc.LocalizationManager.GetTermTranslation("discountporcentage"), Game.DiscountPorcentage);

		// The badge's parent is hidden when the discount is 0 or less.
		OffPorcentage.transform.parent.gameObject.SetActive(Game.DiscountPorcentage > 0);

		NewGame.gameObject.SetActive(Game.New);
		StartCoroutine(LoadSprite());
	}

	protected IEnumerator LoadSprite()
	{
		Texture texture;

		// Web mode reads the image synchronously from the download cache; otherwise it is fetched
		// through WWW from the StreamingAssets Avatar folder.
		if (crosspromotion_games.instance.Web)
			texture = LoadPNG(Application.persistentDataPath + "/crosspromotion/avatar/" + Game.AvatarImageName);
		else
		{
			string finalPath = "file:///" + Application.streamingAssetsPath + "/Avatar/" + Game.AvatarImageName;
			var localFile = new WWW(finalPath);
			yield return localFile;

			texture = localFile.texture;
		}

		// A missing image leaves the card's current sprite unchanged.
		if (texture == null)
			yield break;
		Sprite sprite = Sprite.Create(texture as Texture2D, new Rect(0, 0, texture.width, texture.height), Vector2.zero);

		GameImage.sprite = sprite;
	}

	public static Texture2D LoadPNG(string filePath)
	{
		Texture2D tex = null;
		if (File.Exists(filePath))
		{
			byte[] fileData = File.ReadAllBytes(filePath);
			// The 2x2 size is only a start; LoadImage resizes the texture to the decoded image.
			tex = new Texture2D(2, 2);
			tex.LoadImage(fileData);
		}
		return tex;
	}

	public void OpenGameLink()
	{
		Application.OpenURL(Game.GetLink());
	}
}
