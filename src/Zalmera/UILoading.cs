/*
 * A loading spinner. Show activates the object and restarts a coroutine that turns it about z at
 * 100° per second while active; Hide stops the coroutine and resets the rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
	public class UILoading : MonoBehaviour
	{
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

		public void Show()
		{
			gameObject.SetActive(true);
			StopAllCoroutines();
			StartCoroutine(Animate());
		}

		public void Hide()
		{
			StopAllCoroutines();
			transform.eulerAngles = Vector3.zero;
			gameObject.SetActive(false);
		}

		IEnumerator Animate()
		{
			while(Active)
			{
				transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles + Vector3.forward * 100f * Time.deltaTime);
				yield return null;
			}
		}
	}
}
