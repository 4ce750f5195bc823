/*
 * Moves an auto-running character and handles its input, gravity inversion, magic attacks and
 * death. Running yields once per frame. Each pass it adds score, reads swipe input, moves the
 * CharacterController at a level-based speed, applies jumps and gravity, fills the kick and burst
 * gauges and scrolls the camera. Gravity.changeGravity calls InverseGravity, which swaps the
 * collision flag that counts as ground. Kick and burst set flags that OnControllerColliderHit
 * reads to knock away side-hit rigidbodies. Death reports the x position through dead and
 * deactivates the object, which also ends the Running loop.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// キャラの動きや挙動の処理、他キャラとの衝突処理など
/// </summary>
[RequireComponent (typeof(Swipe))]
public class CharactorSetup : MonoBehaviour
{
	const float BASE_SPEED		 = 6.5f;	// 基本速度
	const float GRAVITY 			= 25;		// 重力
	const float BOUND_JUMP		= 1.5f;	// バウンドジャンプ用のジャンプ力
	const float FALL_VELOCITY 	= -4f;	// 落下時の力
	const float JUMP_POWER 		= 8.4f;	// ジャンプ力
	/// <summary>
	/// jumpCount resets only when grounded, so this allows a double jump in the air.
	/// </summary>
	const byte MAX_JUMP_COUNT	= 2;		// 最大ジャンプ回数
	const float STEP_OFFSET		= 0.3f;	// 階段の段差判定

	/// <summary>
	/// コントローラボタンで操作しているか
	/// </summary>
	public static bool isButtonControl = true;


	/// <summary>
	/// デスデリゲート
	/// </summary>
	public delegate void DeadCallBack (float score);
	public DeadCallBack dead;

	/// <summary>
	/// キックの魔法
	/// </summary>
	[System.Serializable]
	public class Kick
	{
		public const float KICK_POWER = 25;

		/// <summary>
		/// Both the cost of one kick and the minimum gauge needed; Running refills 0.2 × 0.75 =
		/// 0.15 per second, so one kick's cost returns in about 1.33 s.
		/// </summary>
		public const float ENERGY = 0.2f;
		public ParticleSystem HitParticle;
		
		public UISlider gauge;
		
		[System.NonSerialized] public MeleeWeaponTrail	Trail;

		[System.NonSerialized] public bool isPlay;
	}
	public Kick kick;
	
	/// <summary>
	/// When set, the next grounded frame launches a bounce of 8.4 × 1.5 = 12.6 (times
	/// gravityPower), and then the flag is cleared.
	/// </summary>
	[System.NonSerialized] public bool isBound;
	
	/// <summary>
	/// ジャンプのカウント
	/// </summary>
	private byte jumpCount;
	
	private Animator animator;
	private CharacterController charaController;
	private TweenRotation inverseRotation;

	/// <summary>
	/// 移動ベクトル
	/// </summary>
	Vector3 movePosition = Vector3.zero;

	private float moveSpeed;
	private float addSpeed;
	private bool isGrounded;
	
	/// <summary>
	/// 当たり判定格納
	/// </summary>
	private CollisionFlags collisionFlags = CollisionFlags.Below;
	
	/// <summary>
	/// カメラ中央と自キャラの位置を記録するのに使用
	/// </summary>
	private float defaultPosition;
	
	private Transform cameraTrans;
	private Transform myTrans;
	
	private Swipe swipe;
	private Burst burst;
	
	void Awake ()
	{
		animator = GetComponent<Animator>();
		charaController = GetComponent<CharacterController>();
		swipe = GetComponent<Swipe>();
		inverseRotation = GetComponent<TweenRotation>();
		burst = GetComponent<Burst>();
		
		cameraTrans = Camera.main.transform;
		myTrans = transform;

		kick.Trail = GetComponent<MeleeWeaponTrail>();
	}
	
	void OnEnable ()
	{
		// Paired with the removal in OnDisable, so a character deactivated by Death no longer
		// reacts to gravity changes.
		Gravity.changeGravity += InverseGravity;
	}
	
	void OnDisable ()
	{
		Gravity.changeGravity -= InverseGravity;
	}
	
	void Start ()
	{
		// 格納
		defaultPosition = cameraTrans.position.x - myTrans.position.x;
	}
	
	public void ReadyAnimation ()
	{
		animator.SetTrigger("Ready");
	}
	
	public IEnumerator Running ()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.PlayFootstep(1.3f);

		myTrans.FindChild("CFXM3_Hit_Misc_B").gameObject.SetActive(true);

		// 走る
		animator.SetTrigger("Run");

		while (true)
		{
			// スコアの加算
			SingletonMonoBehaviour<Level>.Instance.ScoreAdd(myTrans.position.x);
			
			// スワイプ操作しているならボタン操作はできない
			if (!isButtonControl)
				SwipeAction(swipe.Detect());
			
			// Recomputed every frame from the animator's current state, compared by full path
			// hash, so it follows the Kick animation.
			kick.isPlay = animator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.Kick");
			
			// 基本速度+レベル毎に上がっていくスピード
			moveSpeed = BASE_SPEED + SingletonMonoBehaviour<Level>.Instance.data.param[SingletonMonoBehaviour<Level>.Instance.level].speedUp;

			// カメラより遅れていたら加速する
			addSpeed = cameraTrans.position.x - myTrans.position.x > defaultPosition
				? SingletonMonoBehaviour<Level>.Instance.data.param[SingletonMonoBehaviour<Level>.Instance.level].axcelSpeed
				: 1;
			
			// The camera only moves at moveSpeed, so the extra axcelSpeed factor lets the
			// character close the gap until it falls back to defaultPosition.
			movePosition.x = moveSpeed * addSpeed;

			// 移動
			CollisionFlags flag = charaController.Move(movePosition*Time.deltaTime);
			
			// Ground is the flag set for the current gravity direction: Below normally, Above when
			// inverted.
			isGrounded = (flag & collisionFlags) != 0;
			if (isGrounded)
			{
				jumpCount = 0;
				// Keeps a small velocity into the surface so the next Move still reports contact
				// and the grounded test stays true.
				movePosition.y = FALL_VELOCITY * Gravity.gravityPower;

				if (isBound)
				{
					movePosition.y = JUMP_POWER * Gravity.gravityPower * BOUND_JUMP;
					
					// サウンド
					SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(6, 2);

					isBound = false;
				}
			}
			else
			{
				// Accumulates 25 units/s² toward the current gravity direction while airborne.
				movePosition.y -= GRAVITY * Gravity.gravityPower * Time.deltaTime;
			}

			// 走る動作の音
			SingletonMonoBehaviour<SoundManager>.Instance.FootstepOFF(!isGrounded);

			// キックゲージを加算
			kick.gauge.value += Kick.ENERGY * 0.75f * Time.deltaTime;
			// バーストゲージを加算
			burst.GaugeAdd();
			
			// 移動
			cameraTrans.Translate (Vector3.right * moveSpeed * Time.deltaTime);
			yield return null;
		}
	}
	
	/// <summary>
	/// 重力反転
	/// </summary>
	public void InverseGravity ()
	{
		// Clears vertical velocity so motion from before the flip does not carry over.
		movePosition.y = 0;

		if (Gravity.gravityPower < 0)
		{
			// 反転
			inverseRotation.PlayForward();
			// 当たり判定の取つ位置を変更する
			collisionFlags = CollisionFlags.Above;
			// 階段の段差判定に使うYOffsetを反転
			charaController.stepOffset = 0;
		}
		else
		{
			// 解除
			inverseRotation.PlayReverse();
			//当たり判定の取つ位置を変更
			collisionFlags = CollisionFlags.Below;
			// 階段の段差判定に使うYOffsetを反転
			charaController.stepOffset = STEP_OFFSET;
		}
	}

	private void SwipeAction (Swipe.Direction dir)
	{
		// Swipe directions other than these three do nothing.
		switch (dir)
		{
			case Swipe.Direction.UP:
				JumpAction();
				break;
			case Swipe.Direction.RIGHT:
				KickAction();
				break;
			case Swipe.Direction.LEFT:
				BurstAction();
				break;
		}
	}

	/// <summary>
	/// ジャンプする
	/// </summary>
	public void JumpAction ()
	{
		// 2回までしかジャンプ出来なくする
		if (jumpCount < MAX_JUMP_COUNT)
		{
			jumpCount ++;
			// Replaces the vertical velocity rather than adding to it, so a second jump gives full
			// height even while falling.
			movePosition.y = JUMP_POWER * Gravity.gravityPower;

			// ジャンプの音
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(5, BOUND_JUMP);
		}
	}
	
	/// <summary>
	/// キックの魔法
	/// </summary>
	public void KickAction ()
	{
		// If the gauge is too low, a sound plays and the gauge is left unchanged.
		if (kick.gauge.value < Kick.ENERGY)
		{
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(9);
			return;
		}

		// キックアニメーション
		animator.SetTrigger("Kick");
		kick.gauge.value -= Kick.ENERGY;
		
		kick.isPlay = kick.Trail.Emit = true;
		
		// キックの音
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(0, 2f);
	}
	
	/// <summary>
	/// バーストの魔法のアクション
	/// </summary>
	public void BurstAction ()
	{
		burst.Activate();
	}
	
	void OnControllerColliderHit (ControllerColliderHit other)
	{
		if (!burst.IsBurst && !kick.isPlay)
		{
			// バーストかキックがないと何もしない
			return;
		}
		
		// Only mostly horizontal contacts, with a y component within ±0.3, push objects.
		if (other.moveDirection.y > 0.3f || other.moveDirection.y < -0.3f)
		{
			// 上下から当たった場合
			return;
		}
		
		// 当たったRigidbodyを取得
		Rigidbody rbody = other.collider.attachedRigidbody;
		if (rbody == null || rbody.isKinematic)
		{
			// 当たったのが物体ではない、又は物理挙動をしないならreturn
			return;
		}
		
		// Push direction is the character's horizontal movement; the vertical part is filled in
		// below.
		Vector3 force = new Vector3 (other.moveDirection.x, 0, other.moveDirection.z);
		
		if (burst.IsBurst)
		{
			force.y = Random.Range (0.4f, 1) * Gravity.gravityPower;
			// 物体に力を加える
			rbody.velocity = force * Burst.POWER;
			
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(3);
		}
		// If burst and kick are both active, this assignment runs last and overrides the burst
		// velocity.
		if (kick.isPlay)
		{
			force.y = Random.Range (0.2f, 1) * Gravity.gravityPower;
			// 物体に力を加える
			rbody.velocity = force * Kick.KICK_POWER;

			// 当たった触った時のパーティクル
			kick.HitParticle.Play();
			
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(1, 1.3f);
			// Cleared after one hit, so a single kick launches only the first body it touches.
			kick.isPlay = false;
		}
	}

	/// <summary>
	/// 死亡した時
	/// </summary>
	public void Death ()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.FootstepOFF(true);

		animator.SetTrigger("Death");
		burst.particle.Stop();
		
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(4);
		if (dead != null)
			dead (myTrans.position.x);
		
		// 光のパーティクルだけ削除されたキャラの位置に残しておく
		GameObject rays = myTrans.FindChild("CFXM3 Rays").gameObject;
		// Detached first so the rays stay in the scene after the character is deactivated.
		rays.transform.parent = null;
		rays.SetActive(true);
		
		gameObject.SetActive(false);
	}
}
