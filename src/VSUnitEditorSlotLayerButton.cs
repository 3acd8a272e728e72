/*
 * Tab button for one slot layer. It dims its icon and hides its highlight when another layer
 * becomes current, and restores both when its own does. A click is ignored during a drag, and
 * otherwise always plays the click sound but only raises a layer change when this layer isn't
 * already active.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class VSUnitEditorSlotLayerButton : MonoBehaviour
{
	public SlotLayer slotLayer;
	public Image imageHighlight;
	public Image imageIcon;

	private Color _colorOrign;
	private bool _active;

	void Awake()
	{
		VSUnitEditorUIEvent.onSlotLayerChange += OnSlotLayerChange;
		_colorOrign = imageIcon.color;

		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	void OnSlotLayerChange(int unitId, SlotLayer slotLayer)
	{
		if(this.slotLayer != slotLayer)
		{
			// Multiplying a Color by a float scales all four channels, so alpha is halved too.
			imageIcon.color = _colorOrign * 0.5f;
			imageHighlight.enabled = false;
			_active = false;
		}
		else
		{
			imageIcon.color = _colorOrign;
			imageHighlight.enabled = true;
			_active = true;
		}
	}

	void OnClick()
	{
		if (VSUnitEditorUIEvent.inDragging)
			return;
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
		
		if (!_active)
		{
			VSUnitEditorUIEvent.SlotLayerChange(slotLayer);
		}
	}
}
