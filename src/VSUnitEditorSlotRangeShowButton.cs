/*
 * Toggle for showing slot ranges, visible only in the Overall layer. Entering Overall turns ranges
 * on for 3 seconds using a delayed call tagged with this component. A click flips showRange. Both
 * paths first kill tweens with this id, so a click cancels a pending auto-off and each layer
 * change restarts it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class VSUnitEditorSlotRangeShowButton : MonoBehaviour
{
	[HideInInspector]
	public bool showRange;

	public Image imageHighlight;

	void OnSlotLayerChange(int unitId, SlotLayer slotLayer)
	{
		DOTween.Kill(this);
		if (slotLayer == SlotLayer.Overall)
		{
			gameObject.SetActive(true);
			showRange = true;
			imageHighlight.enabled = true;
			DOVirtual.DelayedCall(3, delegate
			{
				showRange = false;
				imageHighlight.enabled = false;

			}).SetId(this);
		}
		else
		{
			showRange = false;
			gameObject.SetActive(false);
		}
	}

	void Awake()
	{
		VSUnitEditorUIEvent.onSlotLayerChange += OnSlotLayerChange;
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	private void OnClick()
	{
		DOTween.Kill(this);
		showRange = !showRange;
		if (showRange)
		{
			imageHighlight.enabled = true;
		}
		else
		{
			imageHighlight.enabled = false;
		}
	}
}
