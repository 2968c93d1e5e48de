/*
 * Fills one tournament bracket slot: finds the fighter by name in the config to load its avatar,
 * gives the player's own slot another background, and grays the icon on a loss.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentFighterUI : MonoBehaviour
{
    public Image FighterIcon;
    public Image LoseImage;

    public void SetFighter(string fighterName)
    {
        var fighter = ConfigDataManager.configFighter.records.Find(x => x.name == fighterName);
        FighterIcon.sprite = (fighter == null) ? SingletonMono<GlobalGUI>.I.QuestionSprite : Resources.Load<Sprite>(string.Format("UI/MenuAvatar/{0}", fighter.image));
        // Clearing the material undoes a grayscale left by an earlier SetLose, so a reused slot
        // shows normally.
        FighterIcon.material = null;
        FighterIcon.preserveAspect = true;

        if (fighterName == Singleton<TournamentManager>.I.GetPlayerFighterName())
        {
            GetComponent<Image>().sprite = SingletonMono<GlobalGUI>.I.PlayerTournamentBGSprite;
        }
        LoseImage.gameObject.SetActive(false);
    }

    public void SetLose()
    {
        FighterIcon.material = SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
        LoseImage.gameObject.SetActive(true);
    }
}
