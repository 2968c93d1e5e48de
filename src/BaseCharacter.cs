/*
 * Base component for a fighter that holds references to its animator, effects, ghost effect,
 * audio, movement controller, opponent and on-screen hub, together with its HP, ki, power level
 * and current state. Power data comes from powerInfoList at the index currentLVPower, and hit data
 * is looked up inside that entry. The HP and KI setters push each change to the hub and effects,
 * and HP can trigger death. Most lifecycle and combat methods are empty virtual hooks for
 * subclasses to override.
 */
using UnityEngine;

public class BaseCharacter : MonoBehaviour
{
	public LayerMask opMask;

	[HideInInspector]	
	public SpineAnimator animator;
	[HideInInspector]	
	public FighterEffectSpam effectSpam;
	[HideInInspector]	
	public GhostEffect ghostEffect;
	[HideInInspector]	
	public AudioHandle audioHandle;
	[HideInInspector]	
	public FighterMoveController2D moveHandler;
	[HideInInspector]	
	public BaseCharacter _oppenent;


	/// <summary>
	/// One entry per power level, indexed by currentLVPower; it must be filled before any power
	/// property or GetHitData is read.
	/// </summary>
	protected CharacterInfo[] powerInfoList;
	protected int currentLVPower = 0;
	protected Transform attackOriginTransform;
	protected Transform auxTransform;
	[HideInInspector]
	public Transform _trans;
	[HideInInspector]
	public bool isFacingRight;
	[HideInInspector]
	public bool canBeDashAtk;
	[HideInInspector]
	public bool canBeAtkCombo = true;
	[HideInInspector]
	public bool canCounterAtk = false;
	protected bool deadFlag = false;

	public BasicState currentState;

	protected bool inTraining = false;
	protected bool inputLocked;

	[HideInInspector]
	public Hub hub;
	protected int maxHp;
	private int _hp;
	protected float superThreshold;
	private float _ki;

	protected int attackComboIndex = 0;


	protected  HitDataIndexName currentHitDataIndex;

	/// <summary>
	/// Reads currentState, so a state must be assigned first.
	/// </summary>
	public StateID stateID {
		get {
			return currentState.ID;
		}
	}

	/// <summary>
	/// Entry one level below the current one, so it is only meaningful from level 1 upward.
	/// </summary>
	public CharacterInfo previousPowerData {
		get {
			return powerInfoList [currentLVPower - 1];
		}
	}

	/// <summary>
	/// True on the last entry; with three levels that is currentLVPower 2.
	/// </summary>
	public bool isMaxPowerLevel {
		get {
			return currentLVPower == powerInfoList.Length - 1;
		}
	}

	public bool showPowerAura {
		get {
			return currentLVPower > 0;
		}
	}

	public bool isDead {
		get {
			return this.deadFlag;
		}
	}

	public bool isTraining
	{
		get {
			return this.inTraining;
		}
	}


	public int HP {
		get {
			return _hp;
		}
		set{
			_hp = value;
			// In training mode HP at or below a fifth of the maximum is refilled, e.g. maxHp 100
			// gives 100/5 = 20, so setting 20 restores 100; with a positive maxHp this runs before
			// the death check, so training never reaches OnDead here.
			if (SingletonMono<GameManager>.I.gameMode == GameMode.TRANING &&  _hp <= maxHp/5) {
				_hp = maxHp;
			}
			if (_hp <= 0) {
				OnDead ();
			} else {
				// The float cast keeps the fraction from truncating: 75 of 100 sends 0.75 rather
				// than 0.
				hub.SetHp (_hp / (float)maxHp);
			}
		}
	}

	public void SetHitDataIndex(HitDataIndexName index){
		currentHitDataIndex = index;
	}

	/// <summary>
	/// Linear search of the current power level's list; returns the first entry with a matching
	/// index, or null when none matches.
	/// </summary>
	public HitData GetHitData(HitDataIndexName index){
		HitData hitData = null;
		int len = currentPowerData.hitDataList.Length;
		for(int i = 0; i < len;i++){
			if(currentPowerData.hitDataList [i].index == index){
				hitData = currentPowerData.hitDataList [i];
				break;
			}
		}

		return hitData;
	}

	public float KI {
		get {
			return _ki;
		}
		set{
			_ki = value;
			// The hub receives the raw ki value, not a fraction, and the super effect stays on
			// while ki is at or above superThreshold.
			hub.SetKi (_ki);	
			effectSpam.ShowSuperFX (_ki >= superThreshold);
		}
		
	}

	public CharacterInfo currentPowerData {
		get {
			return powerInfoList [currentLVPower];
		}
	}

	public virtual void InitFighter (CharacterInfo[] _lvPowerInfo)
	{
		
	}

	public virtual void OnPause ()
	{
		
	}

	public virtual void StartFight ()
	{
		
	}

	public virtual void AlertUltimateMove ()
	{
		
	}

	public virtual void hitOpponent (Vector3 position)
	{

	}

	public virtual void OnDead ()
	{
		// Sets the flag that isDead reports and empties the hub bar; the HP setter calls this when
		// HP drops to zero or below.
		deadFlag = true;
		hub.SetHp (0);
	}

	public virtual void OnWin ()
	{

	}

	public virtual void OnGetHit (HitData hit,Vector3 position)
	{

	}

	public virtual void Reborn (float hp)
	{
		// The hp argument is a fraction of maxHp, e.g. 0.5 with maxHp 200 gives 100, and the value
		// goes through the HP setter, so the hub is updated.
		HP = (int)(hp * maxHp);

		// Cleared after the setter, so the character ends alive even if the setter called OnDead.
		deadFlag = false;
	}

	public virtual void AlertAI (StateID stateID)
	{
		
	}

	public virtual void PlayAnimation(AnimationIndex.eAnimationIndex animName){
		animator.Play (animName);
	}

	public virtual void PlaySound(SoundIndex sound){
		audioHandle.PlaySound (sound);
	}

	#region RESUME_PAUSE

	public virtual void OnResume()
	{
		
	}

	#endregion /* RESUME_PAUSE */
}
