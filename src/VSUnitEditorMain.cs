/*
 * Sets up the unit editor scene. Awake starts shared game systems, takes the first player's data,
 * builds the unit model list and subscribes to unit and slot-layer change events. Start places the
 * model list under a UI anchor, picks a unit and then switches to SlotLayer.None.
 * OnSlotLayerChange, reached through those events, sets the model scale and chooses the side
 * panel. HideMainPanel and ShowMainPanel park and restore the model list, and world data is saved
 * when the scene is destroyed or the app loses focus.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class VSUnitEditorMain : MonoBehaviour
{
	public static VSUnitEditorMain instance;

	public static int  unitSelect = -1;

	public GameObject panelLoading;

	public RectTransform panelUnitModelPosInUI;
	public Transform nodeUnitModelList;
	public Camera gameCamera;

	public VSUnitEditorUI ui;
	public PlayerData playerData;

	public GameObject prefabPartButtonGrid;

	private Vector3 _positionUnitModelList;

	void Awake()
	{
		instance = this;

		CibaNetworkTime.Init();
		CibaLocalization.sceneName = SceneManager.GetActiveScene().name;

		Common.Init(GameState.UnitEditor);
		VSMissionDefine.SetDiffcult();
		VSGlobalBattle.ApplyTech();

		playerData = PlayerData.player[0];
		CustomUnitModelList.Init(nodeUnitModelList);

		VSUnitEditorUIEvent.Init();

		VSUnitEditorUIEvent.onUnitChange += OnUnitChange;
		VSUnitEditorUIEvent.onSlotLayerChange += OnSlotLayerChange;

		//preload
		List<GameObject>  itemList = new List<GameObject>();
		// Takes all 50 grid buttons from the pool before freeing any of them, so 50 separate
		// instances are created up front rather than one object being taken and returned 50 times.
		for(int i=0; i<50; i++)
		{
			itemList.Add(CibaGameObjectPool.Get(prefabPartButtonGrid));
		}
		itemList.ForEach(t=>CibaGameObjectPool.Free(t));


		Time.timeScale = 1f;
		Common.pause = false;
	}

	void Start()
	{
		VSAudioPlayer.PlayBGM(VSAudio.StationBGM);

		panelLoading.SetActive(false);

		// Turns the UI anchor into a screen point (a null camera, as for an overlay canvas), then
		// back into a world point on the game camera's near clip plane.
		Vector3 pos = RectTransformUtility.WorldToScreenPoint(null, panelUnitModelPosInUI.position);
		pos.z = gameCamera.nearClipPlane;
		nodeUnitModelList.position = gameCamera.ScreenToWorldPoint(pos).Z0();

		// unitSelect starts at -1, so unless something sets it above zero, the first id in the
		// player's custom unit list is used; 0 also falls through to the list.
		if(unitSelect>0)
		{
			VSUnitEditorUIEvent.UnitChange(unitSelect);
		}
		else
		{
			VSUnitEditorUIEvent.UnitChange(playerData.customUnit.unitIdList[0]);
		}

		// Raised after the unit change so the chosen unit starts with the unit info panel and the
		// 2x scale.
		VSUnitEditorUIEvent.SlotLayerChange(SlotLayer.None);
	}

	public void OnUnitChange(int unitId)
	{
		CustomUnitModelList.Show(unitId);
	}

	public void OnSlotLayerChange(int unitId, SlotLayer slotLayer)
	{
		CustomUnit unit = CustomUnitModelList.Get(unitId);
		unit.rootPart.ShowLayer(slotLayer);
		// Scale is 2 for no layer, 1.75 for Overall and 2.5 for any other layer; z always stays 1.
		if(slotLayer == SlotLayer.None)
		{
			ui.ShowUnitInfo();
			unit.transform.localScale = new Vector3(2,2,1);
		}
		else
		{
			ui.ShowPartWarehouse();
			if(slotLayer == SlotLayer.Overall)
				unit.transform.localScale = new Vector3(1.75f,1.75f,1);
			else 
				unit.transform.localScale = new Vector3(2.5f,2.5f,1);
		}
	}

	public void HideMainPanel()
	{
		// Remembers the position before moving the list far outside the view, so ShowMainPanel
		// must come after HideMainPanel; if it runs first, the list goes to Vector3.zero, the
		// field's default.
		_positionUnitModelList = nodeUnitModelList.position;
		nodeUnitModelList.transform.position = new Vector3(9999, 9999, 0);

		ui.panelMain.SetActive(false);
	}

	public void ShowMainPanel()
	{
		nodeUnitModelList.transform.position = _positionUnitModelList;

		ui.panelMain.SetActive(true);
	}

	public void OnClickReturn()
	{
		// Leaving the scene is ignored while a part is being dragged.
		if(VSUnitEditorUIEvent.inDragging)
			return;
		VSLoadingPanel.Load("VSFleet");
	}

	void Update()
	{
		VSWorldData.TimeRefresh();
	}

	void OnDestroy()
	{
		VSWorldData.SaveAll();
	}
		
	void OnApplicationFocus(bool focus)
	{
		if(!focus)
		{
			VSWorldData.SaveAll();
		}
	}
}
