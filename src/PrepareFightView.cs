/*
 * Pre-fight introduction screen. Setup skins both portrait skeletons from the fighter config
 * records, indexed by the chosen player and NPC. Once the view has walked in, it plays the prepare
 * music and runs a coroutine that slides each portrait into place, waits, and then enters battle
 * and swaps to the empty view. Leaving the view stops the music.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PrepareFightView : View
{
    public SkeletonGraphic p1Image;
    public SkeletonGraphic p2Image;

    public override void Setup(ViewParams viewParams)
    {
        base.Setup(viewParams);

        var p1config = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.player];
        p1Image.Skeleton.SetSkin(p1config.skin_name);
        // Resets slot attachments so the new skin shows instead of whatever the previous setup
        // left attached.
        p1Image.Skeleton.SetSlotsToSetupPose();

        var p2config = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.npc];
        p2Image.Skeleton.SetSkin(p2config.skin_name);
        p2Image.Skeleton.SetSlotsToSetupPose();
    }

    public override void WalkedIn()
    {
        base.WalkedIn();
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.PREPARE);
        StartCoroutine(PrepareCoroutine());
    }

    public override bool PreWalkIn()
    {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.ARCADE);
        return base.PreWalkIn();
    }

    public override void WalkedOut()
    {
        SingletonMono<AudioManager>.I.StopMusic();
    }

    IEnumerator PrepareCoroutine()
    {
        // Portraits slide in one after the other: p1 to x 250, then after half a second p2 to x
        // -250, each over one second with cubic ease-out.
        yield return p1Image.GetComponent<RectTransform>().DOAnchorPosX(250, 1.0f).SetEase(Ease.OutCubic).WaitForCompletion();

        yield return new WaitForSeconds(0.5f);

        yield return p2Image.GetComponent<RectTransform>().DOAnchorPosX(-250, 1.0f).SetEase(Ease.OutCubic).WaitForCompletion();

        // After a 3-second hold the battle loader takes over, and the view only switches once its
        // callback runs.
        yield return new WaitForSeconds(3.0f);

        SingletonMono<GlobalGUI>.I.loadBattle.EnterBattle(delegate
        {
            ViewManager.SwitchView(ViewIndex.EmptyView);
        });
    }
}
