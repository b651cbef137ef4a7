// Stand-in for the ad component on the object tagged "UI": it shows no ads, only keeps and prints
// whether the banner shows and the last state it was told.
using UnityEngine;

public class AdController : MonoBehaviour
{
    public bool bannerShowing = true;
    public AdConstants.States state;

    public void HideBannerAd()
    {
        bannerShowing = false;
        Debug.Log("Ad banner hidden");
    }

    public void ChangeState()
    {
        state = AdConstants.currentState;
        Debug.Log("Ad state: " + state);
    }
}
