/*
 * Singleton holding inspector-set references to the loading overlays, a mask object, a grayscale
 * material and sprites.
 */
using UnityEngine;

public class GlobalGUI : SingletonMono<GlobalGUI>
{
	public LoadBattle loadBattle;
	public LoadMainMenu loadMainMenu;
	public LoadUIView loadUIView;
	public GameObject cheatMask;
    public Material GrayscaleMaterial;
    public Sprite PlayerTournamentBGSprite;
    public Sprite QuestionSprite;

}
