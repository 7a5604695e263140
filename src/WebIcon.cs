using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Opens Url on click and gives hover feedback by scaling the icon.
    /// </summary>
    public class WebIcon : MonoBehaviourBase
    {
        public string Url;

        public void OnMouseUp()
        {
            Application.OpenURL(Url);
        }

        public void OnMouseOver()
        {
            // On hover, the x scale shrinks from 0.1 to 0.09. The negative sign keeps the mirrored
            // orientation used by OnMouseExit.
            transform.localScale = new Vector3(-0.09f, 0.01f, 1f);
        }

        public void OnMouseExit()
        {
            transform.localScale = new Vector3(-0.1f, 0.01f, 1f);
        }
    }
}
