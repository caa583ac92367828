/*
 * Keeps one character's current and max blood and shows a "-N" HUD text each time blood drops. The
 * bar's fill is redrawn only when a CHANGE_BLOOD event arrives from that same character, using the
 * last values ChangeBlood stored.
 */
using UnityEngine;
using UnityEngine.UI;

using ZendaRa;
using ZendaRa.StrategyGameKit;

public class BloodPanel : MonoBehaviour {

	public HUDText hudText;
	public Image bloodBar;

	private float lastTimeBlood = 0;
	private float currentBlood = 0;
	private float bloodMax = 0;
	private float lerp_fillAmount = 0;

	private Character character;

	private void OnEnable()
	{
		Singleton<XJEventManager>.Instance.AddListener (XJEventType.CHANGE_BLOOD, OnBloodChange);
	}

	private void OnDisable()
	{
		Singleton<XJEventManager>.Instance.RemoveListener (XJEventType.CHANGE_BLOOD, OnBloodChange);
	}

	private void OnBloodChange(object sender, System.EventArgs e)
	{
		var character = (Character)sender;
		if (character == this.character) {
			// The fill is current over max: 30 of 120 gives 0.25.
			bloodBar.fillAmount = currentBlood / bloodMax;
		}
	}

	/// <summary>
	/// 初始化血条
	/// </summary>
	/// <param name="currentBlood">Current blood.</param>
	/// <param name="bloodMax">Blood max.</param>
	public void Init(Character character, float currentBlood, float bloodMax)
	{
		this.currentBlood = currentBlood;
		this.bloodMax = bloodMax;
		// Seeding lastTimeBlood makes the first ChangeBlood measure its drop from the starting
		// blood.
		this.lastTimeBlood = currentBlood;
		bloodBar.fillAmount = currentBlood / bloodMax;
		this.character = character;
	}

	public void ChangeBlood(float currentBlood, float bloodMax)
	{
		this.currentBlood = currentBlood;
		this.bloodMax = bloodMax;

		// Only a drop shows text: going from 100 to 75 adds "-25", and a rise shows nothing but
		// still resets the baseline.
		if (currentBlood < lastTimeBlood)
		{
			hudText.Add("-" + (lastTimeBlood - currentBlood), 0, 0, 2, false);
		}
		lastTimeBlood = currentBlood;
	}
}
