// Stand-in for the more-games panel plug-in: prints what it was asked.
using UnityEngine;

public class MoreGamesManager
{
    public void Show() => Debug.Log("MoreGames: more games panel shown");
}
