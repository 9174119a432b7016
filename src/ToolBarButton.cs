/*
 * Toolbar button for one album page that scales, fades and lifts its child Icon image to show
 * pressed and selected states and toggles a HaveStickers marker. Clicks are passed to
 * ToolbarController with the page id.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolBarButton : MenuButton
{
	[SerializeField]
	private Google2u.AlbumPages.rowIds IdPage;

	private Image icon;
	private Image haveStickers;
	private bool isSelected = false;
	private bool isHaveNotStickedStickers = false;

	[SerializeField]
	private Vector3 SelectedScale = new Vector3(1.2f,1.2f,1.2f);
	[SerializeField]
	private float SelectedAlpha = 1f;
	/// <summary>
	/// Default is 125 of 255, about 0.49 opacity.
	/// </summary>
	[SerializeField]
	private float UnSelectedAlpha = 125/255f;
	[SerializeField]
	private float OffsetYForSelect = 20f;

	private Vector3 defaultPosIcon;
	private Vector3 selectedPosIcon;

	public bool IsHaveNotStickedStickers
	{
		get { return isHaveNotStickedStickers; }
		set 
		{
			isHaveNotStickedStickers = value;
			// The marker is looked up in Awake, so a value set earlier is stored but not shown
			// until set again.
			if (haveStickers)
				haveStickers.gameObject.SetActive( value );
		}
	}

	public Google2u.AlbumPages.rowIds Id
	{
		get { return IdPage; }
	}

	protected void Awake()
	{
		base.Awake();
		// Children are found by name; base.Awake runs first so the inherited setup is done before
		// them.
		icon = transform.Find ("Icon").GetComponent<Image>();
		haveStickers = transform.Find( "HaveStickers" ).GetComponent<Image>();
	}

	protected void Start()
	{
		btn.onClick.AddListener(OnClick);
		defaultPosIcon = icon.rectTransform.anchoredPosition;
		selectedPosIcon = defaultPosIcon;
		// The selected icon sits OffsetYForSelect above its laid-out spot, e.g. y 0 becomes 20
		// with the default.
		selectedPosIcon.y += OffsetYForSelect;
	}

	void OnDestroy()
	{
		btn.onClick.RemoveListener(OnClick);
	}

	private void OnClick()
	{
		ToolbarController.Instance.OnClickButton( IdPage );
	}

	private void SetColor( float alpha )
	{
		var color = icon.color;
		color.a = alpha;
		icon.color = color;
	}

	private void SetSelected()
	{
		icon.transform.localScale = SelectedScale;
		SetColor( SelectedAlpha );
		icon.rectTransform.anchoredPosition = selectedPosIcon;
	}

	public override void SetPressed()
	{
		icon.transform.localScale = PressedScale;
		SetColor(SelectedAlpha);
	}

	public override void SetNotPressed()
	{
		icon.transform.localScale = DefaultScale;
		SetColor(UnSelectedAlpha);
		// Resetting the position undoes the lift applied by SetSelected.
		icon.rectTransform.anchoredPosition = defaultPosIcon;
	}

	public void SetSelect( bool newState )
	{
		isSelected = newState;
		UpdateState();
	}

	public override void UpdateState()
	{
		// Selection overrides whatever pressed or not-pressed state the base class would pick.
		if ( isSelected )
			SetSelected();
		else
			base.UpdateState();
	}

	public Sprite GetSpriteButton()
	{
		return icon.sprite;
	}
}
