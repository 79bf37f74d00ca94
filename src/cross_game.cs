/*
 * Describes one promoted game loaded from JSON: display data plus platform entries pairing a
 * publisher with a store link. HavePlatform filters games for the current publisher, and GetLink
 * picks the link to open.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class cross_game_platform
{
	public Publisher GamePlatform = Publisher.GoogleAndroidFree;

	public string Link = "http://www.studio-games.example";
}

[System.Serializable]
public class cross_game
{
	public string AvatarImageName;
	public int DiscountPorcentage;
	public string Name;
	public bool New;

	public string DefaultLink = "http://www.promo-host.example";

	public List<cross_game_platform> Platforms = new List<cross_game_platform>();

	public cross_game(string _name, string _avatarimagename, bool _new, int _discountporcentage)
	{
		Name = _name;
		AvatarImageName = _avatarimagename;
		New = _new;
		DiscountPorcentage = _discountporcentage;

		// Every constructed game starts with one default platform entry, so it matches
		// GoogleAndroidFree unless that entry is removed.
		Platforms.Add(new cross_game_platform());
	}

	public bool HavePlatform(Publisher _platform)
	{
		foreach (var item in Platforms)
		{
			if (item.GamePlatform == _platform)
				return true;
		}
		return false;
	}

	public string GetLink()
	{
		foreach (var item in Platforms)
		{
			// The first matching entry wins; with no match DefaultLink is returned.
			if (item.GamePlatform == Main.main.MainConfig.Publisher)
				return item.Link;
		}
		return DefaultLink;
	}
}
