using UnityEngine;

/// <summary>
/// The driver shown in the menu. Refresh shows the helmet, the unlimited helmet and the magnet
/// that are switched on.
/// </summary>
public class UIDude : MonoBehaviour
{
    public GameObject Helmet;
    public GameObject UnlimitedHelmet;
    public GameObject Magnet;

    void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        // The unlimited helmet also switches the normal helmet on, so only one of them is worn.
        Helmet.SetActive(GameInfo.HelmetEnabled && !GameInfo.UnlimitedHelmetEnabled);
        UnlimitedHelmet.SetActive(GameInfo.UnlimitedHelmetEnabled);
        Magnet.SetActive(GameInfo.MagnetEnabled);
    }
}
