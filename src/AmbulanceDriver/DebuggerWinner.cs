/*
 * Button handler that ends the current mini game by calling OnExitMiniGame directly.
 */
using UnityEngine;
namespace AmbulanceDriver
{
    public class DebuggerWinner : MonoBehaviour
    {
        public void OnClick()
        {
            NPCEventMaster.Instance.OnExitMiniGame();
        }
    }
}
