[System.Serializable]
public class Level {
    /// <summary>
    /// Tray numbers of the level's dishes, in order: dish n is the prefab "Grill_Tray_" + Dishes[n].
    /// </summary>
    public int[] Dishes;
}
