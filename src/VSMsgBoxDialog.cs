using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The story dialog box: it plays a stage's lines one by one, each with its speaker's name and
/// avatar, and closes with OK after the last line or a skip. The stage counts as played once shown.
/// </summary>
public class VSMsgBoxDialog : MonoBehaviour
{
    public Text textName;
    public Text textContent;
    public Image imageAvatar;
    public RectTransform panelBox;
    public GameObject buttonSkip;

    VSDialogStage _stage;
    GameObject _tutorialShowPanel;
    int _index;

    /// <summary>
    /// Shows the stage's first line; tutorialShowPanel, when given, holds the screen's parts that a
    /// line's uiShow points out.
    /// </summary>
    public void Init(VSDialogStage stage, GameObject tutorialShowPanel)
    {
        _stage = stage;
        _tutorialShowPanel = tutorialShowPanel;
        VSWorldData.dialogPlay.AddPlay(stage);
        buttonSkip.SetActive(!stage.disableSkip);
        _Show(0);
    }

    public void OnClickNext()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        if (_index + 1 < _stage.dialogItems.Length)
        {
            _Show(_index + 1);
        }
        else
        {
            _Close();
        }
    }

    public void OnClickSkip()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        _Close();
    }

    void _Show(int index)
    {
        _index = index;
        VSDialogItem item = _stage.dialogItems[index];
        textName.text = item.name;
        textContent.text = item.content;
        imageAvatar.sprite = Resources.Load<Sprite>("GUI/Avatar/" + item.avatar);
        imageAvatar.gameObject.SetActive(!item.hide);
        // lr puts the avatar on the right, positionUp the box at the top of the screen.
        imageAvatar.transform.localPosition = new Vector3(item.lr ? 300f : -300f, 0f, 0f);
        panelBox.anchoredPosition = new Vector2(0f, item.positionUp ? 400f : -400f);
        if (_tutorialShowPanel != null)
        {
            _tutorialShowPanel.SetActive(item.uiShow != string.Empty);
            foreach (Transform one in _tutorialShowPanel.transform)
            {
                one.gameObject.SetActive(one.name == item.uiShow);
            }
        }
    }

    void _Close()
    {
        if (_tutorialShowPanel != null)
        {
            _tutorialShowPanel.SetActive(false);
        }
        GetComponent<CibaModalDialog>().Exit(ModalDialogExitCode.OK);
    }
}
