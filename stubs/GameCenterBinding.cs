// Stand-in for the Game Center plug-in, a sign-in service that is not rebuilt:
// no player is ever signed in and nothing is shown.
public static class GameCenterBinding
{
	public static bool isGameCenterAvailable() { return false; }
	public static bool isPlayerAuthenticated() { return false; }
	public static void authenticateLocalPlayer() { }
	public static void showAchievements() { }
}
