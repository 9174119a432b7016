/*
 * Holds one promoted game's picture and name and opens its install link when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreGame : MonoBehaviour
{
    public Image Picture;
    public Text Name;
    [System.NonSerialized]
    public string LinkInstall;
   
    public void OnClick()
    {
        Application.OpenURL(LinkInstall);
    }
}
