/*
 * One cell of the part warehouse grid. Awake reads the frame colour from the first child's Image
 * and the bottom colour from its own Image. It then creates a PartGridDragButton child and the
 * sell and level-up buttons for the info popup. The owning view hands itself in through Init, and
 * Take, Put and the sell callback all reload that whole view rather than changing this cell, so
 * Init must run before any of them. Get returns the button's part data for callers that use the
 * IPartSlot interface.
 */
using UnityEngine;
using DataLife;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;


public class VSUnitEditorPartWarehouseSlot : MonoBehaviour,IPartSlot
{
	/// <summary>
	/// Setter only: true sets alpha 0.6 on both images; false sets 0.15 and also hides the drag
	/// button, which true does not bring back.
	/// </summary>
	public bool frameEnable{
		set
		{
			if(value)
			{
				imageFrame.color = colorFrame.Alpha(0.6f);
				imageBottom.color = colorBottom.Alpha(0.6f);
			}
			else
			{
				imageFrame.color = colorFrame.Alpha(0.15f);
				imageBottom.color = colorBottom.Alpha(0.15f);
				partGridButton.gameObject.SetActive(false);
			}
		}
	}

	public GameObject prefabPartGridDragButton;

	[HideInInspector]
	public PartGridDragButton partGridButton;

	protected Image imageBottom;
	protected Image imageFrame;
	protected Color colorBottom;
	protected Color colorFrame;

	private PartInfoOperButtonInfo[] _buttonInfos;
	private VSUnitEditorPartWarehouseView _view;

	public void Init(VSUnitEditorPartWarehouseView v)
	{
		_view = v;
	}

	void Awake()
	{
		// Colours are captured here, before frameEnable changes alpha, so both setter branches
		// scale the prefab's original colours.
		imageFrame = transform.GetChild(0).GetComponent<Image>();
		colorFrame = imageFrame.color;

		imageBottom = transform.GetComponent<Image>();
		colorBottom = imageBottom.color;

		GameObject go = Instantiate<GameObject>(prefabPartGridDragButton);
		go.transform.SetParent(transform);
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		partGridButton = go.GetComponent<PartGridDragButton>();
		partGridButton.Init(PartButton_OnClick, this);

		_buttonInfos = new PartInfoOperButtonInfo[]{
			new PartInfoOperButtonInfoSell(OperButton_OnClickSell_Post),
			new PartInfoOperButtonInfoLevel(OperButton_OnClickLevelUp_Post),
		};
	}

	public void Refresh()
	{
		if(partGridButton != null)
		{
			partGridButton.Refresh();
		}
	}

	public void Take()
	{
		_view.Reload();
	}

	public void Put(PartData partData)
	{
		_view.Reload();
	}

	public PartData Get()
	{
		return partGridButton.partData;
	}


	private void PartButton_OnClick(PartGridDragButton button)
	{
		// Anchors the popup at the button's top edge by adding half its rect height to its world
		// position.
		Vector3 p = button.transform.position + new Vector3(0,  (button.transform as RectTransform).rect.height/2);
		Vector2 pp = p;
		PartInfoPanel window = PartInfoPopupWindow.Show(pp, false);
		window.Show(button.partData, null, _buttonInfos);
	}
		
	public void OperButton_OnClickLevelUp_Post(PartInfoOperButton button)
	{
		Refresh();
		button.panelPartInfo.Refresh(false);
	}

	public void OperButton_OnClickSell_Post(PartInfoOperButton button)
	{
		PartInfoPopupWindow.Hide();
		_view.Reload();
	}

	public void OperButton_OnClickClose(PartInfoOperButton button)
	{
		PartInfoPopupWindow.Hide();
	}
}
