// Other names, some the older screens', for the classes that do their work.
global using VSGenericSource = VS2GenericSource;
global using VSGenericInfo_MainPanel = VS2GenericInfoMainPanel;
global using VSGenericInfo_PopupWindow = VS2GenericInfo_PopupWindow;
global using VSGenericPlayerFleet = VS2GenericSourceList;
global using VSFleetMain = VS2FleetMain;
global using VSFleetUIEvent = VS2FleetUIEvent;
global using VSUnitConfig = VSUnitConfigDefine;
global using CibaPopupFixWidthWindow = CibaPopupTextWindow;
