/// <summary>
/// Ad settings and the game state that the ad component is told about.
/// </summary>
public static class AdConstants
{
    public enum States { OnMenu, OnPlaying }
    public static States currentState;
    // 1: a banner shows in a match.
    public static int shouldBannerShowInMatch = 1;
}
