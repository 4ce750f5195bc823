/*
 * Runs a gauge that fills over time and, once full, lets the player start a timed burst state with
 * a particle effect and sound. GaugeAdd relies on Time.deltaTime, so it is meant to be called once
 * per frame. It also turns the button on when the gauge is full and off otherwise. Activate starts
 * the burst only at a full gauge and schedules Timer to end it. While the burst is active,
 * GaugeAdd holds the gauge at zero and IsBurst reports true to callers.
 */
using UnityEngine;
/// <summary>
/// 破壊の魔法
/// </summary>
public class Burst : MonoBehaviour
{
	public const float POWER = 30;
	const float TIME = 7.5f;

	/// <summary>
	/// Fill rate per second: from empty, the gauge reaches 1 after 1 / 0.05 = 20 seconds of
	/// per-frame calls.
	/// </summary>
	const float ADD_GAUGE = 0.05f;

	/// <summary>
	/// バーストの魔法を使ったかどうか
	/// </summary>
	private bool isBurst;
	public bool IsBurst
	{
		get{ return isBurst; }
	}
	
	[SerializeField] private UISlider burstGauge;
	public TweenAlpha gaugeEffect;

	public ParticleSystem particle;

	public UIButton button;
	private UIButtonScale buttonScale;

	void Awake ()
	{
		buttonScale = button.GetComponent<UIButtonScale>();
	}

	void Start ()
	{
		buttonScale.enabled = false;
		button.defaultColor = button.disabledColor;
	}

	/// <summary>
	/// ゲージを加算
	/// </summary>
	public void GaugeAdd ()
	{
		if (isBurst) {
			// ゲージを0にする
			burstGauge.value = 0;
		}
		else {
			// ゲージを加算
			burstGauge.value += ADD_GAUGE * Time.deltaTime;
		}

		// Exact equality with 1 only holds if the slider keeps the value at exactly 1 once it is
		// full.
		if (burstGauge.value == 1) {
			// ゲージを満タンにしている場合にプレイヤーが見えるように輝かせる
			if (!gaugeEffect.enabled) {
				gaugeEffect.PlayForward();
			}

			if (!button.isEnabled) {
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(10);
				button.enabled = true;
				button.ResetDefaultColor();
				buttonScale.enabled = true;
			}
		}
		else {
			if (	button.isEnabled) {
				button.defaultColor = button.disabledColor;
				button.enabled = false;
				buttonScale.enabled = false;
			}
		}
	}

	/// <summary>
	/// バーストを有効化
	/// </summary>
	public void Activate ()
	{
		if (burstGauge.value != 1) {
			// ゲージが満タンではないので中止
			return;
		}

		// 光を消す
		gaugeEffect.value = 0;
		gaugeEffect.enabled = false;
		
		// エフェクトの再生
		particle.Play();
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(2, 2f);
		
		isBurst = true;

		// Timer is called by its method name after 7.5 seconds, so renaming it would silently stop
		// the burst from ever ending.
		Invoke("Timer", TIME);
	}
	
	private void Timer()
	{
		isBurst = false;

		particle.Stop();
	}

	/// <summary>
	/// 魔法のデバッグ実装
	/// </summary>
	public void DebugBurst ()
	{
		if (isBurst) {
			isBurst = false;

			particle.Stop();
		}
		else {
			// エフェクトの再生
			particle.Play();
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(2, 2f);
			
			isBurst = true;
		}
	}
}
