using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Declares no members of its own beyond what MonoBehaviourBase provides.
    /// </summary>
    public class WallsInfo : MonoBehaviourBase
    {
    }
}
