/*
 * Loads the saved achievement counters into Achievements when this component starts.
 */
using UnityEngine;

[System.Serializable]
public class achievementManager : MonoBehaviour
{
    public void Start()
    {
        Achievements.Start();
    }
}
