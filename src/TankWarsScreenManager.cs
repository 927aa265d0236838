/*
 * Maps ScreenID values to screen name strings and forwards push and replace requests to
 * ScreenManager.Instance under that name, checking SeasonalScreenNames before ScreenNames at the
 * enum's integer index.
 */
using UnityEngine;
using TankWars.UI;
using Screen = TankWars.UI.Screen;

public static class TankWarsScreenManager
{

    /// <summary>
    /// Each position is read as the ScreenID with that integer value.
    /// </summary>
    public static string[] ScreenNames = new string[]
    {
        "NONE",
        "Screens/StartScreen",
        "Screens/GameplayScreen",
        "Screens/CustomiseScreen",
        null,
        null,
        null,
        null,
        "Screens/ResultsScreen",
        null,
        null,
        "Screens/GameOverScreen",
    };

    /// <summary>
    /// All entries start null, and setting one overrides the ScreenNames entry at that index.
    /// </summary>
    public static string[] SeasonalScreenNames = new string[ScreenNames.Length];

    public static Screen PushScreen(ScreenID screen, bool pushBehind = false)
    {
        var name = GetScreenName(screen);
        return ScreenManager.Instance.PushScreen(name, pushBehind);
    }

    public static Screen ReplaceScreen(ScreenID screen, bool pushBehind = false)
    {
        var name = GetScreenName(screen);
        return ScreenManager.Instance.ReplaceScreen(name, pushBehind);
    }

    public static void ReplaceAllScreens(ScreenID screen)
    {
        var name = GetScreenName(screen);
        ScreenManager.Instance.ReplaceAllScreens(name);
    }

    private static string GetScreenName(ScreenID screen)
    {
        var index = (int)screen;

        if (SeasonalScreenNames[index] != null)
        {
            return SeasonalScreenNames[index];
        }

        // Null slots such as index 4 fall back to this fixed name, and out-of-range values throw.
        return ScreenNames[index] ?? "non-registered-screen";
    }
}
