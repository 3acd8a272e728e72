/*
 * Holds Inspector references to four account panels; its Start does nothing.
 */
using UnityEngine;
using CibaEvents;

public class VSAccountStatePanel : MonoBehaviour
{
    public GameObject panelMoney;
    public GameObject panelProductPoint;
    public GameObject panelBill;
    public GameObject panelFuel;
  
    void Start()
    {
      
    }
}
