/*
 * Renames the current unit inline. A click swaps the name label for an input field filled with the
 * unit's nickname and disables the button. Ending the edit cleans the text, saves it to the unit
 * and restores the label.
 */
using UnityEngine;
using DataLife;
using UnityEngine.UI;
using DG.Tweening;

public class VSUnitEditorUnitRenameButton : MonoBehaviour
{
	public InputField inputField;
	public AssembleUnitInfo_NickName infoName;

	private CustomUnit unit;

	private bool inInput;

	void Awake()
	{		
		GetComponent<Button>().onClick.AddListener(OnClick);
		inputField.onEndEdit.AddListener(OnEndEdit);

		inputField.gameObject.SetActive(false);
		infoName.gameObject.SetActive(true);
	}

	void OnClick()
	{
		if(inInput)
			return;
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
		
		inputField.gameObject.SetActive(true);
		infoName.gameObject.SetActive(false);

		unit = CustomUnitModelList.Get(VSUnitEditorUIEvent.curUnitId);
		inputField.text = unit.nickName;
		inputField.ActivateInputField();

		inInput = true;
		GetComponent<Button>().interactable = false;
	}

	void OnEndEdit(string str)
	{
		if(!inInput)
			return;

		// Drops quotes and angle brackets, turns newlines and tabs into spaces and removes
		// carriage returns; "<b>A\tB</b>" becomes "bA B/b".
		str = str.Replace("\"", string.Empty);
		str = str.Replace("'", string.Empty);
		str = str.Replace("<", string.Empty);
		str = str.Replace(">", string.Empty);
		str = str.Replace("\n", " ");
		str = str.Replace("\r", string.Empty);
		str = str.Replace("\t", " ");

		// A blank name leaves the field open and inInput set, so editing goes on; a kept name is
		// not trimmed.
		if(str.Trim() == string.Empty)
		{
			return;
		}

		unit.nickName = str;
		unit.Save();
		infoName.MC_Show(unit);

		inputField.gameObject.SetActive(false);
		infoName.gameObject.SetActive(true);

		// inInput and the disabled button stay locked for 0.25 seconds on unscaled time
		// (SetUpdate(true)), so a paused timescale does not hold them.
		DOVirtual.DelayedCall(0.25f, delegate {

			inInput = false;
			GetComponent<Button>().interactable = true;

		}).SetUpdate(true);
	}
}
