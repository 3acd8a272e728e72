/*
 * Shows fuel as current/max every frame and fills an image with the recovery rate. A localized
 * recovery-time line is shown only while fuel is below its maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSFuelPanel: MonoBehaviour
{
    public Text textFuel;
    public Text textFuelRecover;
    public Image imageFuelRecoverProcess;

    // Update is called once per frame
    void Update()
    {
        textFuel.text = VSWorldData.info.fuel + "/" + VSWorldData.info.maxFuel;
        if (VSWorldData.info.fuel >= VSWorldData.info.maxFuel)
        {
            // At or above the maximum the recovery line is cleared, though the fill image still
            // updates.
            textFuelRecover.text = string.Empty;
        }
        else
        {
            textFuelRecover.text = CibaLocalization.FormatUI("FuelRecover", VSWorldData.info.GetFuelAddLeftTime());
        }
        imageFuelRecoverProcess.fillAmount = VSWorldData.info.GetFuelAddLeftRate();
    }
}
