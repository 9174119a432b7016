using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UIObject must attached to UI.GameObject
/// This class help to control common that UIButton,UIText, ... 
/// and the same thing is help control object (Sprite GameObject)
/// </summary>
public class UIObject : MonoBehaviour
{
	public string uniqueID;

	public bool Active
	{
		get
		{
			return gameObject.activeSelf;
		}
		set
		{
			gameObject.SetActive(value);
		}
	}

	/// <summary>
	/// Reads and writes the Image on this same GameObject. The setter copies only the sprite, so
	/// color and other settings stay as they are.
	/// </summary>
	public Image ObjectImage
	{
		get
		{
			return GetComponent<Image>();
		}
		set
		{
			// Throws if value is null or this object has no Image component.
			GetComponent<Image>().sprite = value.sprite;
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
