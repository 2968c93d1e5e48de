/*
 * Shows the picture of the fighter record indexed by GameManager's npc, loaded from Resources
 * under UI/Intro by that record's image name; OK switches to the arcade view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UnlockFighterView : View
{
    public Image newFighterImage;

    public override void Setup(ViewParams viewParams)
    {
        base.Setup(viewParams);

        var fighterRecord = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.npc];
        newFighterImage.sprite = Resources.Load<Sprite>(string.Format("UI/Intro/{0}", fighterRecord.image));
    }

    public void OnOK()
    {
        ViewManager.SwitchView(ViewIndex.ArcadeView);
    }

    public override bool PreWalkIn()
    {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.ARCADE);
        return base.PreWalkIn();
    }
}
