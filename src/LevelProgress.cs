/*
 * Loads the level named in StaticVariables.sv_sLevelSelected in the background and shows its
 * progress on a fill bar and a percentage label. Start launches the load coroutine, and Update
 * reads the shared async handle each frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelProgress : MonoBehaviour
{

    public Image ProgressBar;
    private AsyncOperation async;
    public Text mtext_Load;

    // Use this for initialization
    void Start()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
        StartCoroutine(LoadLevel(StaticVariables.sv_sLevelSelected));
    }

    IEnumerator LoadLevel(string Level)
    {
        async = Application.LoadLevelAsync(Level);
        yield return(async);
    }

    void Update()
    {
        if (async != null)
        {
            // At 0.8 or above the value is scaled by ten, and Image clamps fillAmount to 1, so a
            // progress of 0.9 shows as a full bar and 100 %.
            if (async.progress >= 0.8f)
            {
                ProgressBar.fillAmount = async.progress * 10.0F;
            }
            else
            {
                ProgressBar.fillAmount = async.progress;
            }
            mtext_Load.text = "Loading... " + ((int)(ProgressBar.fillAmount*100)).ToString() + " %";
        }
    }

    public void SupportClick()
    {
        Debug.Log("Support tap");
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FeedBack, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
    }
}
