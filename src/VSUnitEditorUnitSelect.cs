/*
 * Prev and next buttons step through CustomUnitModelList.unitIdList. A click raises a unit change
 * event. This component's own handler for that event stores the new id and disables whichever
 * button sits at a list end.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSUnitEditorUnitSelect : MonoBehaviour
{
	public Button buttonNext;
	public Button buttonPrev;

	private int curUnitId;

	private void Awake()
	{
		buttonPrev.onClick.AddListener(OnClickPrev);
		buttonNext.onClick.AddListener(OnClickNext);
		VSUnitEditorUIEvent.onUnitChange += OnUnitChange;
	}

	void OnUnitChange(int unitId)
	{
		curUnitId = unitId;
		_Set();
	}

	void Update()
	{
	}

	void _Set()
	{
		int index = CustomUnitModelList.unitIdList.FindIndex(id => id == curUnitId);

		// For an id missing from a non-empty list, index -1 leaves both buttons enabled, while the
		// click handlers then return early.
		buttonNext.interactable = index != CustomUnitModelList.unitIdList.Count - 1;
		buttonPrev.interactable = index != 0;
	}

	void OnClickPrev()
	{
		int index = CustomUnitModelList.unitIdList.FindIndex(id => id == curUnitId);
		if (index == -1 || index == 0)
		{
			return;
		}

		index--;

		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
		int unitId = CustomUnitModelList.unitIdList[index];
		VSUnitEditorUIEvent.UnitChange(unitId);
	}

	void OnClickNext()
	{
		int index = CustomUnitModelList.unitIdList.FindIndex(id => id == curUnitId);
		if (index == -1 || index == CustomUnitModelList.unitIdList.Count - 1)
		{
			return;
		}

		index++;

		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
		int unitId = CustomUnitModelList.unitIdList[index];
		VSUnitEditorUIEvent.UnitChange(unitId);
	}
}
