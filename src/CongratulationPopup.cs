using UnityEngine;

/// <summary>
/// Shows one of four congratulation layouts by switching the content objects on and off. Each Init
/// method records a type code that GetTypeCongratulation returns later.
/// </summary>
public class CongratulationPopup : MonoBehaviour {

	[SerializeField]
	private GameObject ContenForFacebook;

	[SerializeField]
	private GameObject ContenForPage;

	[SerializeField]
	private GameObject ContenForFullAlbum;
	
	[SerializeField]
	private GameObject ContenForSpentAll;

	[SerializeField]
	private GameObject ContenPageCommon;

	[SerializeField]
	private GameObject ContenPageUncommon;

	[SerializeField]
	private GameObject ContenPageRare;

	[SerializeField]
	private GameObject ExitButton;

	/// <summary>
	/// 0 is Facebook, 1 is a completed page, 2 is a full album and 3 is all spent; these values are
	/// set by the Init methods.
	/// </summary>
	private int typeCongratulation;

	public void InitForFacebook()
	{
		typeCongratulation = 0;
		ContenForFacebook.SetActive (true);
		ContenForPage.SetActive (false);
		ContenForFullAlbum.SetActive (false);
		ContenForSpentAll.SetActive(false);
		ExitButton.SetActive (true);
	}

	public void InitForFullAlbum()
	{
		typeCongratulation = 2;
		ContenForFacebook.SetActive (false);
		ContenForPage.SetActive (false);
		ContenForFullAlbum.SetActive (true);
		ContenForSpentAll.SetActive(false);		
		// The full-album layout is the only one that hides the exit button.
		ExitButton.SetActive (false);
	}

    //this is for free coins spent all
    public void InitSpentAll()
    {
		typeCongratulation = 3;
		ContenForSpentAll.SetActive(true);
		ContenForFacebook.SetActive(false);
		ContenForPage.SetActive(false);
		ContenForFullAlbum.SetActive(false);			
		ExitButton.SetActive(true);
    }

	/// <summary>
	/// type is compared with the StickerType values cast to int. At most one rarity content is
	/// shown, and none if type matches no value. The other Init methods leave these three objects
	/// as they were.
	/// </summary>
	public void InitForPage(int type)
	{
		typeCongratulation = 1;
		ContenForFacebook.SetActive (false);
		ContenForPage.SetActive (true);
		ContenForFullAlbum.SetActive (false);		
		ExitButton.SetActive (true);
		ContenForSpentAll.SetActive(false);	

		ContenPageCommon.SetActive (type == (int)StickerType.Common);
		ContenPageUncommon.SetActive (type == (int)StickerType.Uncommon);
		ContenPageRare.SetActive (type == (int)StickerType.Rare);			
	}

	/// <summary>
	/// Gets the type congratulation.
	/// </summary>
	/// <returns>The type congratulation.</returns>
	public int GetTypeCongratulation()
	{
		return typeCongratulation;
	}
}
