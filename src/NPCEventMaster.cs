using System;
using UnityEngine;

/// <summary>
/// The shift's event hub. Each delegate starts empty, so it can be raised with no listener.
/// </summary>
public class NPCEventMaster : MonoBehaviour
{
    public static NPCEventMaster Instance;

    /// <summary>
    /// Raised with the patient's Transform when the ambulance picks it up.
    /// </summary>
    public Action<Transform> OnNPCMovingToCar = delegate { };
    public Action OnNPCMovingToEmergency = delegate { };
    public Action OnExitMiniGame = delegate { };
    public Action OnStartMiniGame1 = delegate { };
    public Action OnStartMiniGame2 = delegate { };

    void Awake()
    {
        Instance = this;
    }
}
