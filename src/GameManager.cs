/*
 * Stores the finished act count in PlayerPrefs. SaveProgress leaves completedActs unchanged until
 * LoadProgress rereads it, with zero as the default.
 */
using UnityEngine;

public static class GameManager
{
    public static int completedActs;

    public static void SaveProgress(int currentAct)
    {
        PlayerPrefs.SetInt("CompletedActs", currentAct);
    }

    public static void LoadProgress()
    {
        completedActs = PlayerPrefs.GetInt("CompletedActs", 0);
    }

}
