// Stand-in for the Game Center sign-in: it logs the request and answers at once, with success and
// a plain local player id, or with an error when playerId is empty (a test may set it so).
using System;
using UnityEngine;

public static class GameCenterSignIn
{
	public static string playerId = "G:local-player";
	public static string playerName = "Player";

	public static void Authenticate(Action<string, string> success, Action error)
	{
		Debug.Log("[GameCenter] Authenticate: " + (string.IsNullOrEmpty(playerId) ? "error" : playerId));
		if (string.IsNullOrEmpty(playerId)) error();
		else success(playerId, playerName);
	}
}
