/*
 * Drives a promotion screen with contact buttons and refreshes the cached promotion data in the
 * background. UpdateCrossPromotion downloads games.txt and missing avatar images into
 * persistentDataPath, where crosspromotion_games looks first on a later load. Close fades the
 * panel out while the main menu loads.
 */
using DarkTonic.MasterAudio;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class crosspromotion : MonoBehaviour
{


	[Header("Runtime")]
	public bool Closing = false;

	[Header("Editor")]

	public CanvasGroup CrossGroup;
	public string Email;
	public string FacebookURL;
	public string TwitterURL;

	[Header("Config")]
	public string UpdateUrl = "http://www.promo-host.example/crosspromotion/";

	// Start is called before the first frame update
	void Start()
	{
		// The coroutine runs on Main.main rather than on this component, so it is tied to that
		// object's lifetime instead of this screen's.
		Main.main.StartCoroutine(UpdateCrossPromotion());
	}

	// Update is called once per frame
	void Update()
	{
		// Fades at 2 alpha per second, so an opaque panel vanishes in 0.5 s. The panel is
		// deactivated whenever alpha reaches 0, even if Closing was never set.
		if (Closing)
			CrossGroup.alpha -= Time.deltaTime * 2f;
		if (CrossGroup.alpha <= 0)
			CrossGroup.gameObject.SetActive(false);
	}

	public void SendEmail()
	{
		SendMailCrossPlatform.SendEmail(Email, Application.productName, string.Empty);
		MasterAudio.PlaySound("sfx-click");
	}

	public void Facebook()
	{
		Application.OpenURL(FacebookURL);
		MasterAudio.PlaySound("sfx-click");

	}
	public void Twitter()
	{
		Application.OpenURL(TwitterURL);
		MasterAudio.PlaySound("sfx-click");

	}

	public void Close()
	{
		Closing = true;
		MasterAudio.PlaySound("sfx-click");

		LoadingScreen.LoadLevel("mainmenu");
	}


	public IEnumerator UpdateCrossPromotion()
	{

		cross_games Games = new cross_games();

		Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "crosspromotion/"));
		Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "crosspromotion/avatar"));

		WWW www = new WWW(UpdateUrl + "games.txt");
		yield return www;

		JsonUtility.FromJsonOverwrite(www.text, Games);
		string fullPath = Path.Combine(Application.persistentDataPath, "crosspromotion/games.txt");
		// The response is saved as received, so the next promotion screen finds this copy in
		// persistentDataPath.
		File.WriteAllBytes(fullPath, www.bytes);

		string avatarFolder = Path.GetFullPath(Path.Combine(Application.persistentDataPath, "crosspromotion/avatar")) + Path.DirectorySeparatorChar;

		foreach (var _game in Games.Games)
		{
			string imageName = Path.GetFullPath(Path.Combine(Application.persistentDataPath, "crosspromotion/avatar/" + _game.AvatarImageName));
			// Each resolved image path must still lie inside the avatar folder; a name such as
			// "../x" that resolves elsewhere is skipped.
			if (!imageName.StartsWith(avatarFolder, System.StringComparison.Ordinal))
				continue;
			// Only missing images are fetched, and a failed download writes nothing, so it is
			// tried again on a later run.
			if (!File.Exists(imageName))
			{
				Debug.Log("Downloading - " + UpdateUrl + "/avatar/" + _game.AvatarImageName);

				WWW imageDownload = new WWW(UpdateUrl + "/avatar/" + _game.AvatarImageName);
				yield return imageDownload;

				if (imageDownload.error == null)
					File.WriteAllBytes(imageName, imageDownload.bytes);

				imageDownload.Dispose();
			}
		}
		Debug.Log("CrossPromotion - Update Completed");
	}
}
