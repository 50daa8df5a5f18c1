/*
 * Fills an arena result panel with the current and best-ever stage and rank and a diamond amount,
 * and goes back to the MainCity scene when close is pressed. Init must run after the inspector
 * references are set. It wires the close button, picks a "stage_N" sprite for each stage, formats
 * both ranks with one localized pattern, and maps stages 1 to 8 to localized stage names.
 */
using UnityEngine;

public class ArenaFightResult : MonoBehaviour {

    public UISprite mCurrentRankSprite;
    public UILabel mCurrentRankLabel1;
    public UILabel mCurrentRankLabel2;
    public UILabel mDaimondLabel;
    public UISprite mHistoryRankSprite;
    public UILabel mHistoryRankLabel1;
    public UILabel mHistoryRankLabel2;
    public UIImageButton mClose;

    public void Init(int currentStage, int currentRank, int historyStage, int historyRank, int daimond)
    {
        // Assigning onClick replaces any earlier handler, so calling Init again does not stack
        // close handlers.
        UIEventListener.Get(this.mClose.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickClose);
        // The sprite name is built from the stage number, e.g. stage 3 gives "stage_3".
        this.mCurrentRankSprite.spriteName = "stage_" + currentStage;
        // Both stage sprites get an explicit 100 by 100 scale right after their sprite is set.
        this.mCurrentRankSprite.gameObject.transform.localScale = new Vector3(100, 100, 1);
        this.mHistoryRankSprite.spriteName = "stage_" + historyStage;
        this.mHistoryRankSprite.gameObject.transform.localScale = new Vector3(100, 100, 1);
        this.mDaimondLabel.text = daimond.ToString();

        // The same localized pattern is used for both ranks, with the rank number filling its
        // first placeholder.
        mCurrentRankLabel2.text = string.Format(LocalizationManager.Instance.GetLocText("4-77-22"), currentRank);
        mHistoryRankLabel2.text = string.Format(LocalizationManager.Instance.GetLocText("4-77-22"), historyRank);

        // Stages outside 1 to 8 match no case, so the label keeps whatever text it had.
        switch (currentStage)
        {
            case 1:
                mCurrentRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-18"); break;
            case 2:
                mCurrentRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-16"); break;
            case 3:
                mCurrentRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-14"); break;
            case 4:
                mCurrentRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-12"); break;
            case 5:
                mCurrentRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-4"); break;
            case 6:
                mCurrentRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-6"); break;
            case 7:
                mCurrentRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-8"); break;
            case 8:
                mCurrentRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-10"); break;
        }

        // Uses the same stage-to-text table as above and as ArenaReward, so a change to one
        // mapping has to be made in every copy.
        switch (historyStage)
        {
            case 1:
                mHistoryRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-18"); break;
            case 2:
                mHistoryRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-16"); break;
            case 3:
                mHistoryRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-14"); break;
            case 4:
                mHistoryRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-12"); break;
            case 5:
                mHistoryRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-4"); break;
            case 6:
                mHistoryRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-6"); break;
            case 7:
                mHistoryRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-8"); break;
            case 8:
                mHistoryRankLabel1.text = LocalizationManager.Instance.GetLocText("4-77-10"); break;
        }
    }

    void OnClickClose(GameObject go)
    {
        // Closing leaves the result screen by loading another scene rather than hiding the panel.
        SwitchLevel.Instance.Switch("MainCity");
    }

    void OnDestroy()
    {
        // Drops the UI references when this object is destroyed.
        mCurrentRankSprite=null;
    mCurrentRankLabel1=null;
    mCurrentRankLabel2=null;
    mDaimondLabel = null;
    mHistoryRankSprite = null;
    mHistoryRankLabel1 = null;
    mHistoryRankLabel2 = null;
    mClose=null;
    }
}
