using UnityEngine;

/// <summary>
/// The player's saved progress: name, chosen character, health and stamina per character, and coins.
/// </summary>
public static class GameConstants
{
    public static bool isUnlockLevelDialog;
    public static int MapLevelNo;

    public static string getPlayerName()
    {
        return PlayerPrefs.GetString("PlayerName", "Player");
    }

    // Index into UFE.config.characters; enemies are 1 to 10 and the player's own start at 11.
    public static int getCurrentPlayer()
    {
        return PlayerPrefs.GetInt("CurrentPlayer", 11);
    }

    public static int getHealth(int player)
    {
        return PlayerPrefs.GetInt("Health" + player, 1000);
    }

    public static void setHealth(int player, int health)
    {
        PlayerPrefs.SetInt("Health" + player, health);
    }

    public static int getStamina(int player)
    {
        return PlayerPrefs.GetInt("Stamina" + player, 1000);
    }

    public static void setStamina(int player, int stamina)
    {
        PlayerPrefs.SetInt("Stamina" + player, stamina);
    }

    public static int getCoins()
    {
        return PlayerPrefs.GetInt("Coins", 0);
    }

    public static void updateCoins(int coins)
    {
        PlayerPrefs.SetInt("Coins", coins);
    }
}
