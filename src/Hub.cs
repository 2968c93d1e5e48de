/*
 * Drives a battle HUD: an avatar image, a health bar with a trailing delayed bar, and a ki
 * percentage label; SetHp and Update share the delay timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hub : MonoBehaviour
{
	public Image IMG_AVATAR;
	public Image IMG_HP;
	public Image IMG_DELAYHP;
	public Text TXT_KI;

	private const float DELAY_TIME = 0.8f;
	private float delaytime;

	public void SetAvatar(Sprite spr)
	{
		IMG_AVATAR.sprite = spr;
	}

    public void SetMaxHp(float maxHp)
	{
	}

	public void SetHp(float hp_)
	{
		// The trailing bar is reset to the old health when health grew or the previous drain
		// finished; otherwise it stays where it is.
		if (IMG_HP.fillAmount > IMG_DELAYHP.fillAmount ||
			delaytime < 0)
		{
            IMG_DELAYHP.fillAmount = IMG_HP.fillAmount;
        }

		delaytime = DELAY_TIME;
		IMG_HP.fillAmount = hp_;
	}

	public void SetKi(float ki_)
	{
		TXT_KI.text = string.Format("{0}%", (int)ki_);
	}

	public void SetAvatar(string image)
	{
		IMG_AVATAR.sprite = Resources.Load<Sprite>("UI/MenuAvatar/" + image);
	}

	// Update is called once per frame
	void Update()
	{
		delaytime -= Time.deltaTime;
		if (delaytime < 0)
		{
			// Drains 0.001 per frame after the delay, never below current health.
			IMG_DELAYHP.fillAmount = Mathf.Max(IMG_HP.fillAmount, IMG_DELAYHP.fillAmount - 0.001f);
		}
    }
}
