/*
 * Drives the player character in a Unity scene. Each frame it reads swipes and the A/D keys, plays
 * attack, hit, combo and lose animations by enabling one exSprite and disabling the previous one,
 * and updates the timer, HP bar and score text. Shared state ties the methods together: direction,
 * attacking, isCombo/isComboSuper and the currentSprite/currentSprite_anim pair. combo or
 * superCombo enters a combo pose and slows every item, comboAttack plays the strike and kicks
 * items, and Update ends the combo when its clip finishes. endGame stops play, saves stats to
 * PlayerPrefs and passes the results to the ScoreBoard.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Player : MonoBehaviour
{
	/// <summary>
	/// One sprite per pose and facing. Each pose change disables currentSprite before enabling the
	/// next, so normally only one is visible.
	/// </summary>
	public exSprite idleLeft;
	public exSprite idleRight;
	public exSprite attackLeft0;
	public exSprite attackLeft1;
	public exSprite attackLeft2;
	public exSprite attackRight0;
	public exSprite attackRight1;
	public exSprite attackRight2;
	public exSprite hitLeft;
	public exSprite hitRight;
	public exSprite comboLeft;
	public exSprite comboRight;
	public exSprite loseLeft;
	public exSprite loseRight;
	public GameObject leftTrigger;
	public GameObject centerTrigger;
	public GameObject rightTrigger;
	public GameObject leftIceWall;
	public GameObject rightIceWall;
	IceWall iceWallL;
	IceWall iceWallR;
	public GameObject comboFireL;
	public GameObject comboFireR;
	TriggerSide triggerL;
	TriggerSide triggerR;
	GameObject icon_2x;
	GameObject icon_combo1;
	GameObject icon_combo2;
	GameObject icon_combo3;
	GameObject comboButtonL;
	GameObject comboButtonM;
	GameObject comboButtonR;
	Button comboM;
	Button comboL;
	Button comboR;
	public GameObject comboLensFlare;
	GameObject lensFlare;
	public GameObject good;
	public GameObject great;
	public GameObject excellent;
	public GameObject fantastic;
	public GameObject unbelievable;
	public GameObject doubleScore;
	GameObject damageEffect;
	//sounds
	public AudioClip attackSound;
	public AudioClip iceFormationSound;
	public AudioClip iceDestroySound;
	public AudioClip comboSound;
	public AudioClip goodSound;
	public AudioClip greatSound;
	public AudioClip excellentSound;
	public AudioClip fantasticSound;
	public AudioClip unbelievableSound;
	//current sprite properties
	[HideInInspector]
	public exSprite currentSprite;
	/// <summary>
	/// PlayDefault is called on these named fields, while Update reads progress through
	/// currentSprite_anim, which is fetched from the newly enabled sprite.
	/// </summary>
	public exSpriteAnimation idleLeft_anim;
	public exSpriteAnimation idleRight_anim;
	public exSpriteAnimation attackLeft0_anim;
	public exSpriteAnimation attackLeft1_anim;
	public exSpriteAnimation attackLeft2_anim;
	public exSpriteAnimation attackRight0_anim;
	public exSpriteAnimation attackRight1_anim;
	public exSpriteAnimation attackRight2_anim;
	public exSpriteAnimation hitLeft_anim;
	public exSpriteAnimation hitRight_anim;
	public exSpriteAnimation comboLeft_anim;
	public exSpriteAnimation comboRight_anim;
	public exSpriteAnimation loseLeft_anim;
	public exSpriteAnimation loseRight_anim;
	/// <summary>
	/// Start leaves this null. Update reads it only when attacking is true or a hit or combo sprite
	/// is enabled, and every method that sets those states assigns it first.
	/// </summary>
	exSpriteAnimation currentSprite_anim;
	//fx
	public GameObject fxSmall;
	public GameObject fxMedium;
	public GameObject fxBig;
	public GameObject fxExplosion;
	public GameObject fxBlue;
	public GameObject fxRed;
	exSprite hpBarFront;
	exSpriteFont timeDisplay;
	exSpriteFont scoreDisplay;
	exSpriteFont bestScoreDisplay;
	ScoreBoard scoreBoard;
	exSpriteAnimation monk;
	//sound
	public AudioClip smallSound;
	public AudioClip mediumSound;
	public AudioClip bigSound;
	public AudioClip explosionSound;
	public AudioClip itemSound;
	public AudioClip metalSound;
	public AudioClip applauseSound;
	//Score FX
	public GameObject addScore;
	public GameObject minusScore;
	//Reference to the Boss
	[HideInInspector]
	public WoodenGiant giant;
	//---PUBLIC VARIABLES---
	public int score = 0;
	int myBestScore;
	float maxHP = 100;
	public float hp = 100;
	/// <summary>
	/// Caps currentCombo, so addCombo can raise the meter at most to three.
	/// </summary>
	float maxCombo = 3;
	public float currentCombo = 0;
	/// <summary>
	/// Gates all input and the arcade countdown. lose and endGame clear it.
	/// </summary>
	public bool started = true;
	/// <summary>
	/// 0, 1 and 2 select the best-score keys survival, arcade and insane. Mode 1 runs on a timer
	/// instead of HP, and mode 2 swaps the swipe and key directions.
	/// </summary>
	public int gameMode;
	bool canHit = true;
	/// <summary>
	/// 0 means facing left and 1 means facing right. idle, hit, lose and the combo methods pick
	/// their sprite from this value.
	/// </summary>
	float direction = 1; //direction that the player is facing
	bool attacking = false;
	[HideInInspector]
	public bool isCombo;
	[HideInInspector]
	public bool isComboSuper;
	[HideInInspector]
	public bool is2x;
	/// <summary>
	/// Length in seconds of the double-score state. get2x sets endTime2x to Time.time plus this,
	/// and Update clears is2x once that time passes.
	/// </summary>
	public float duration2x = 10;
	float endTime2x;
	[HideInInspector]
	public float gameStartTime; //gameTime when the player click play button
	public float gameEndTime;
	public float gameTime = 120; //gameTime of the current level
	int minute;
	int second;
	int fraction;
	public bool canUseIceWall = false;
	/// <summary>
	/// Holds the random attack variant 0, 1 or 2.
	/// </summary>
	float attackIndex = 0;
	//Stats
	int attackCount;
	/// <summary>
	/// Names of items seen for the first time, collected by checkNewItem and handed to
	/// ScoreBoard.showResult.
	/// </summary>
	public UnityScript.Lang.Array newItems;
	int iceWallCount;
	int comboCount;
	int superComboCount;
	int explosiveCount;
	
	public virtual void Start() {
		newItems = new UnityScript.Lang.Array();
		//Set Sprite Visibility
		idleLeft.enabled = false;
		idleRight.enabled = true;
		attackLeft0.enabled = false;
		attackLeft1.enabled = false;
		attackLeft2.enabled = false;
		attackRight0.enabled = false;
		attackRight1.enabled = false;
		attackRight2.enabled = false;
		hitLeft.enabled = false;
		hitRight.enabled = false;
		comboLeft.enabled = false;
		comboRight.enabled = false;
		loseLeft.enabled = false;
		loseRight.enabled = false;
		
		currentSprite = idleRight;
		idleRight_anim.PlayDefault();
		
		triggerL = (TriggerSide)this.leftTrigger.GetComponent(typeof(TriggerSide));
		triggerR = (TriggerSide)this.rightTrigger.GetComponent(typeof(TriggerSide));
		iceWallL = (IceWall)this.leftIceWall.GetComponent(typeof(IceWall));
		iceWallR = (IceWall)this.rightIceWall.GetComponent(typeof(IceWall));
		icon_2x = GameObject.Find("Icon_2x");
		icon_combo1 = GameObject.Find("Icon_Combo1");
		icon_combo2 = GameObject.Find("Icon_Combo2");
		icon_combo3 = GameObject.Find("Icon_Combo3");
		comboButtonL = GameObject.Find("ComboButtonL");
		comboButtonM = GameObject.Find("ComboButtonM");
		comboButtonR = GameObject.Find("ComboButtonR");
		// Each combo button is found by name and hidden until addCombo shows it. A missing object
		// leaves its Button reference null.
		if(comboButtonL)
		{
			comboL = (Button)comboButtonL.GetComponent(typeof(Button));
			comboButtonL.SetActiveRecursively(false);
		}
		if(comboButtonM)
		{
			comboM = (Button)comboButtonM.GetComponent(typeof(Button));
			comboButtonM.SetActiveRecursively(false);
		}
		if(comboButtonR)
		{
			comboR = (Button)comboButtonR.GetComponent(typeof(Button));
			comboButtonR.SetActiveRecursively(false);
		}
		damageEffect = GameObject.Find("DamageEffect");
		
		// Arcade mode uses the countdown text and never looks up hpBarFront. That is why Update
		// touches the HP bar only when gameMode is not 1.
		if(gameMode == 1)
		{
			timeDisplay = (exSpriteFont)GameObject.Find("TimeCountDown").GetComponent(typeof(exSpriteFont));
			updateTimeDisplay();
		}
		else
			hpBarFront = (exSprite)GameObject.Find("HP_Bar_Front").GetComponent(typeof(exSprite));
		scoreDisplay = (exSpriteFont)GameObject.Find("Score").GetComponent(typeof(exSpriteFont));
		updateScoreDisplay();
		bestScoreDisplay = (exSpriteFont)GameObject.Find("BestScore").GetComponent(typeof(exSpriteFont));
		// For example, a stored arcade best of 1234 shows as "BEST 00001234". An unknown mode
		// leaves myBestScore at 0.
		if(gameMode == 0)
			myBestScore = PlayerPrefs.GetInt("bestScore_survival", 0);
		else if(gameMode == 1)
		{
			myBestScore = PlayerPrefs.GetInt("bestScore_arcade", 0);
			monk = (exSpriteAnimation)GameObject.Find("Monk").GetComponent(typeof(exSpriteAnimation));
		}
		else if(gameMode == 2)
			myBestScore = PlayerPrefs.GetInt("bestScore_insane", 0);
		bestScoreDisplay.text = "BEST ";
		bestScoreDisplay.text += myBestScore.ToString("00000000");
		
		scoreBoard = (ScoreBoard)GameObject.Find("ScoreBoard").GetComponent(typeof(ScoreBoard));
		
		// endGame subtracts this from gameEndTime to get the play duration passed to the
		// scoreboard.
		gameStartTime = Time.time;		
	}
	
	public virtual void Update() {
		//Handle touch events
		if(Input.touchCount > 0)
		{
			// Only the first touch counts. A Moved phase with a horizontal delta beyond 3 in
			// either direction counts as a swipe, and smaller drags are ignored.
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Moved && started && !isCombo && !isComboSuper && Time.timeScale != 0)
			{
				if (touch.deltaPosition.x < -3)
				{
					// Moved fires every frame while the finger slides. The attacking check stops
					// one swipe from restarting the attack until its clip ends.
					if(!attacking)
					{
						if(gameMode != 2)
							attack(0);
						else
							attack(1);
						// iceWall reads the direction that attack has just set, so attack must run
						// first. iceWall also clears canUseIceWall, so one grant gives one wall.
						if(canUseIceWall)
							iceWall();
					}
				}
				else if(touch.deltaPosition.x > 3)
				{
					if(!attacking)
					{
						if(gameMode != 2)
							attack(1);
						else
							attack(0);
						if(canUseIceWall)
							iceWall();
					}
				}
			}
		}
		//Handle keyboard events
		if (Input.GetKeyDown(KeyCode.A) && started && !isCombo && !isComboSuper && Time.timeScale != 0)
			if (direction == 0)
			{
				// A press toward the current facing waits for the running attack to finish. The
				// else branch below attacks at once when facing the other way, which cuts the
				// running attack short.
				if(!attacking)
				{
					if(gameMode != 2)
						attack (0);
					else
						attack (1);
					if(canUseIceWall)
						iceWall();
				}
			}
			else
			{
				if(gameMode != 2)
					attack (0);
				else
					attack (1);
				if(canUseIceWall)
					iceWall();
			}
		
		if(Input.GetKeyDown(KeyCode.D) && started && !isCombo && !isComboSuper && Time.timeScale != 0)
			if (direction == 1)
			{
				// Mirror of the A key. Note that direction is compared against 1 before mode 2
				// swaps the side attacked.
				if(!attacking)
				{
					if(gameMode != 2)
						attack (1);
					else
						attack (0);
					if(canUseIceWall)
						iceWall();
				}
			}
			else
			{
				if(gameMode != 2)
					attack (1);
				else
					attack (0);
				if(canUseIceWall)
					iceWall();
			}
		
		//Arcade mode counting down game time
		if(started && gameMode == 1)
		{
			// When the time runs out it is clamped to 0 and endGame starts. endGame clears started
			// before its first yield, so the countdown block does not run again and the coroutine
			// starts only once.
			if(gameTime > 0)
			{
				gameTime -= Time.deltaTime;
				updateTimeDisplay();
			}
			else
			{
				gameTime = 0;
				StartCoroutine(endGame());
			}
		}
		
		if(gameMode != 1)
		{			
			// The bar scales horizontally by the HP fraction. For example, hp 40 of 100 gives a
			// scale x of 0.4.
			float percentage = hp/maxHP; 
			Vector2 barScale = hpBarFront.scale;
			barScale.x = percentage;
			hpBarFront.scale = barScale;
		}
		updateScoreDisplay();
		
		// An attack ends when its clip reaches the last frame index (Count - 1), which returns the
		// player to the idle pose.
		if(attacking)
		{
			exSpriteAnimClip currentFrame = currentSprite_anim.defaultAnimation;
			if(currentSprite_anim.GetCurFrameIndex() >= currentFrame.frameInfos.Count - 1)
				idle();
		}
		
		if(hitLeft.enabled || hitRight.enabled)
		{
			exSpriteAnimClip currentFrame = currentSprite_anim.defaultAnimation;
			if(currentSprite_anim.GetCurFrameIndex() >= currentFrame.frameInfos.Count - 1)
				idle();
		}
		
		// Ending a combo clears both combo flags and undoes slowDownAllItems. It also rewinds the
		// combo clip to frame 1 and stops it, so the pose holds there.
		if(comboLeft.enabled || comboRight.enabled)
		{
			exSpriteAnimClip currentFrame = currentSprite_anim.defaultAnimation;
			if(currentSprite_anim.GetCurFrameIndex() >= currentFrame.frameInfos.Count - 1)
			{
				isCombo = false;
				isComboSuper = false;
				speedUpAllItems();
				currentSprite_anim.SetFrame("Betty_Combo", 1);
				currentSprite_anim.Stop();
				idle();
			}
		}
		
		if(is2x)
		{
			// When double score expires, the 2x icon goes back to the same dark grey used for
			// unlit combo icons.
			if(endTime2x <= Time.time)
			{
				if(icon_2x)
					((exSprite)icon_2x.GetComponent(typeof(exSprite))).color = new Color(0.2f,0.2f,0.2f);
				is2x = false;
			}
		}
	}
	
	/// <summary>
	/// Also used to end attacks and hits. If direction is neither 0 nor 1, only the attacking flag
	/// changes.
	/// </summary>
	public virtual void idle() {
		attacking = false;
		if(direction == 0)
		{
			this.currentSprite.enabled = false;
			this.idleLeft.enabled = true;
			this.currentSprite = this.idleLeft;
			this.currentSprite_anim = (exSpriteAnimation)this.currentSprite.GetComponent(typeof(exSpriteAnimation));
			idleLeft_anim.PlayDefault();
		}
		else if(direction == 1)
		{
			this.currentSprite.enabled = false;
			this.idleRight.enabled = true;
			this.currentSprite = this.idleRight;
			this.currentSprite_anim = (exSpriteAnimation)this.currentSprite.GetComponent(typeof(exSpriteAnimation));
			idleRight_anim.PlayDefault();
		}
	}
	
	/// <summary>
	/// Sets the facing before choosing sprites, so idle, hit and iceWall later use this side. The
	/// side trigger's hitAway is called on every attack.
	/// </summary>
	public virtual void attack(float dir) {
		direction = dir;
		attacking = true;
		if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
			this.audio.PlayOneShot(attackSound);
		if(direction == 0)
		{
			this.currentSprite.enabled = false;
			// The int overload of Random.Range excludes the upper bound, so this yields 0, 1 or 2
			// for the three attack variants.
			attackIndex = UnityEngine.Random.Range(0, 3);
			if(attackIndex == 0)
			{
				this.attackLeft0.enabled = true;
				this.currentSprite = this.attackLeft0;
				this.currentSprite_anim = (exSpriteAnimation)this.currentSprite.GetComponent(typeof(exSpriteAnimation));
				attackLeft0_anim.PlayDefault();
			}
			else if(attackIndex == 1)
			{
				this.attackLeft1.enabled = true;
				this.currentSprite = this.attackLeft1;
				this.currentSprite_anim = (exSpriteAnimation)this.currentSprite.GetComponent(typeof(exSpriteAnimation));
				attackLeft1_anim.PlayDefault();
			}
			else if(attackIndex == 2)
			{
				this.attackLeft2.enabled = true;
				this.currentSprite = this.attackLeft2;
				this.currentSprite_anim = (exSpriteAnimation)this.currentSprite.GetComponent(typeof(exSpriteAnimation));
				attackLeft2_anim.PlayDefault();
			}
			triggerL.hitAway();
		}
		else if(direction == 1)
		{
			this.currentSprite.enabled = false;
			attackIndex = UnityEngine.Random.Range(0, 3);
			if(attackIndex == 0)
			{
				this.attackRight0.enabled = true;
				this.currentSprite = this.attackRight0;
				this.currentSprite_anim = (exSpriteAnimation)this.currentSprite.GetComponent(typeof(exSpriteAnimation));
				attackRight0_anim.PlayDefault();
			}
			else if(attackIndex == 1)
			{
				this.attackRight1.enabled = true;
				this.currentSprite = this.attackRight1;
				this.currentSprite_anim = (exSpriteAnimation)this.currentSprite.GetComponent(typeof(exSpriteAnimation));
				attackRight1_anim.PlayDefault();
			}
			else if(attackIndex == 2)
			{
				this.attackRight2.enabled = true;
				this.currentSprite = this.attackRight2;
				this.currentSprite_anim = (exSpriteAnimation)this.currentSprite.GetComponent(typeof(exSpriteAnimation));
				attackRight2_anim.PlayDefault();
			}
			triggerR.hitAway();
		}
		// The giant takes a hit only if it has started, stands on the attacked side and is within
		// x -800 to 800.
		if(giant != null)
			if(giant.side == direction && giant.started)
				if(giant.transform.position.x >= -800 && giant.transform.position.x <= 800)
				{
					giant.hit(1);
					Vector3 fxSpawnPosition = giant.transform.position;
					fxSpawnPosition.z = fxBig.transform.position.z;
					Instantiate(fxBig, fxSpawnPosition, Quaternion.identity);
					if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
					this.audio.PlayOneShot(bigSound);
				}
	}
	
	/// <summary>
	/// In arcade mode HP never drops, but the hp &lt;= 0 check still runs on the current value.
	/// </summary>
	public virtual void hit(float damage) {
		if(gameMode != 1)
			hp -= damage;
		if(hp <= 0)
		{
			hp = 0;
			StartCoroutine(endGame());
		}
		else
		{
			if(direction == 0)
			{
				currentSprite.enabled = false;
				hitLeft.enabled = true;
				currentSprite = hitLeft;
				currentSprite_anim = (exSpriteAnimation)currentSprite.GetComponent(typeof(exSpriteAnimation));
				hitLeft_anim.PlayDefault();
			}
			else if(direction == 1)
			{
				currentSprite.enabled = false;
				hitRight.enabled = true;
				currentSprite = hitRight;
				currentSprite_anim = (exSpriteAnimation)currentSprite.GetComponent(typeof(exSpriteAnimation));
				hitRight_anim.PlayDefault();
			}
		}
		// Taking damage cancels a combo in progress. It removes the combo flare, clears the
		// looping combo clip and restores item speed.
		if(lensFlare)
		{
			Destroy(lensFlare);
			lensFlare = null;
			audio.clip = null;
		}
		if(damageEffect)
		{
			// Raises the damage overlay's alpha to 1 while keeping its colour.
			Color effectColor = ((exSprite)damageEffect.GetComponent(typeof(exSprite))).color;
			effectColor.a = 1;
			((exSprite)damageEffect.GetComponent(typeof(exSprite))).color = effectColor;
		}
		if(isCombo || isComboSuper)
		{
			isCombo = false;
			isComboSuper = false;
			speedUpAllItems();
		}
	}
	
	/// <summary>
	/// Healing is clamped to maxHP. For example, hp 90 healed by 25 ends at 100.
	/// </summary>
	public virtual void heal(float revive) {
		hp += revive;
		if(hp >= maxHP)
			hp = maxHP;
	}
	
	/// <summary>
	/// Clears started so no more input is handled, then shows the lose pose for the current facing.
	/// </summary>
	public virtual void lose() {
		started = false;
		if(direction == 0)
		{
			this.currentSprite.enabled = false;
			this.loseLeft.enabled = true;
			this.currentSprite = this.loseLeft;
			this.currentSprite_anim = (exSpriteAnimation)this.currentSprite.GetComponent(typeof(exSpriteAnimation));
			loseLeft_anim.PlayDefault();
		}
		else if(direction == 1)
		{
			this.currentSprite.enabled = false;
			this.loseRight.enabled = true;
			this.currentSprite = this.loseRight;
			this.currentSprite_anim = (exSpriteAnimation)this.currentSprite.GetComponent(typeof(exSpriteAnimation));
			loseRight_anim.PlayDefault();
		}
	}
	
	/// <summary>
	/// An already active wall on the facing side has its time extended through addTime. Otherwise
	/// the wall is activated and started with a sound. Either way the use is counted and the
	/// permission is consumed.
	/// </summary>
	public virtual void iceWall() {
		if(direction == 0)
			if(leftIceWall.active)
				iceWallL.addTime();
			else
			{
				leftIceWall.SetActiveRecursively(true);
				iceWallL.startIceWall();
				if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
					this.audio.PlayOneShot(iceFormationSound);
			}
		else if(direction == 1)
			if(rightIceWall.active)
				iceWallR.addTime();
			else
			{
				rightIceWall.SetActiveRecursively(true);
				iceWallR.startIceWall();
				if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
					this.audio.PlayOneShot(iceFormationSound);
			}
		iceWallCount++;
		canUseIceWall = false;
	}
	
	public virtual void get2x() {
		is2x = true;
		// A new pickup restarts the timer rather than adding to it. For example, at Time.time 30
		// it expires at 40, even if an earlier timer still had time left.
		endTime2x = Time.time + duration2x;
		if(icon_2x)
			((exSprite)icon_2x.GetComponent(typeof(exSprite))).color = new Color(1,1,1);
		Instantiate(doubleScore, Vector3.zero, Quaternion.identity);
	}
	
	/// <summary>
	/// The meter stays at three once full, so later calls repeat the level-three branch. Level one
	/// shows the side buttons, and level three swaps them for the middle button.
	/// </summary>
	public virtual void addCombo() {
		if(currentCombo < maxCombo)
			currentCombo++;
		if(currentCombo == 1)
		{
			if(icon_combo1)
				((exSprite)icon_combo1.GetComponent(typeof(exSprite))).color = new Color(1,1,1);
			if(comboButtonL)
				comboButtonL.SetActiveRecursively(true);
			if(comboButtonR)
				comboButtonR.SetActiveRecursively(true);
		}
		else if(currentCombo == 2)
		{
			if(icon_combo2)
				((exSprite)icon_combo2.GetComponent(typeof(exSprite))).color = new Color(1,1,1);
		}
		else if(currentCombo == 3)
		{
			if(icon_combo3)
				((exSprite)icon_combo3.GetComponent(typeof(exSprite))).color = new Color(1,1,1);
			if(comboButtonL)
				comboButtonL.SetActiveRecursively(false);
			if(comboButtonR)
				comboButtonR.SetActiveRecursively(false);
			if(comboButtonM)
				comboButtonM.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Resets the meter and greys all three icons. It switches to the combo sprite without playing
	/// it; comboAttack starts the animation.
	/// </summary>
	public virtual void combo(int dir) {
		attacking = false;
		direction = dir;
		currentCombo = 0;
		comboButtonL.SetActiveRecursively(false);
		comboButtonR.SetActiveRecursively(false);
		if(icon_combo1)
			((exSprite)icon_combo1.GetComponent(typeof(exSprite))).color = new Color(0.2f,0.2f,0.2f);
		if(icon_combo2)
			((exSprite)icon_combo2.GetComponent(typeof(exSprite))).color = new Color(0.2f,0.2f,0.2f);
		if(icon_combo3)
			((exSprite)icon_combo3.GetComponent(typeof(exSprite))).color = new Color(0.2f,0.2f,0.2f);
		isCombo = true;
		isComboSuper = false;
		Vector3 position;
		position.x = currentSprite.transform.position.x;
		// The flare sits 50 units above the sprite's top edge: its y position plus half its height
		// plus its offset.
		position.y = currentSprite.transform.position.y + ((exSprite)currentSprite.GetComponent(typeof(exSprite))).height / 2 + ((exSprite)currentSprite.GetComponent(typeof(exSprite))).offset.y + 50;
		position.z = -150;
		// The instance is kept in lensFlare so hit can destroy it if the player is struck
		// mid-combo.
		lensFlare = (GameObject)Instantiate(comboLensFlare, position, Quaternion.identity);
		// The sound is set as the source clip rather than played one-shot, so hit can clear it.
		audio.clip = comboSound;
		if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
			audio.Play();
		if(direction == 0)
		{
			currentSprite.enabled = false;
			comboLeft.enabled = true;
			currentSprite = comboLeft;
			currentSprite_anim = (exSpriteAnimation)currentSprite.GetComponent(typeof(exSpriteAnimation));
		}
		else if(direction == 1)
		{
			currentSprite.enabled = false;
			comboRight.enabled = true;
			currentSprite = comboRight;
			currentSprite_anim = (exSpriteAnimation)currentSprite.GetComponent(typeof(exSpriteAnimation));
		}
		// Items stay at one tenth speed until Update sees the combo clip end or hit cancels the
		// combo.
		slowDownAllItems();
	}
	
	/// <summary>
	/// Keeps the current facing. The flare made here is not stored in lensFlare, so hit does not
	/// destroy it.
	/// </summary>
	public virtual void superCombo() {
		attacking = false;
		comboButtonM.SetActiveRecursively(false);
		currentCombo = 0;
		isCombo = false;
		isComboSuper = true;
		if(icon_combo1)
			((exSprite)icon_combo1.GetComponent(typeof(exSprite))).color = new Color(0.2f,0.2f,0.2f);
		if(icon_combo2)
			((exSprite)icon_combo2.GetComponent(typeof(exSprite))).color = new Color(0.2f,0.2f,0.2f);
		if(icon_combo3)
			((exSprite)icon_combo3.GetComponent(typeof(exSprite))).color = new Color(0.2f,0.2f,0.2f);
		Vector3 position;
		position.x = currentSprite.transform.position.x;
		position.y = currentSprite.transform.position.y + ((exSprite)currentSprite.GetComponent(typeof(exSprite))).height / 2 + ((exSprite)currentSprite.GetComponent(typeof(exSprite))).offset.y + 50;
		position.z = -150;
		Instantiate(comboLensFlare, position, Quaternion.identity);
		audio.clip = comboSound;
		if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
			audio.Play();
		if(direction == 0)
		{
			currentSprite.enabled = false;
			comboLeft.enabled = true;
			currentSprite = comboLeft;
			currentSprite_anim = (exSpriteAnimation)currentSprite.GetComponent(typeof(exSpriteAnimation));
		}
		else if(direction == 1)
		{
			currentSprite.enabled = false;
			comboRight.enabled = true;
			currentSprite = comboRight;
			currentSprite_anim = (exSpriteAnimation)currentSprite.GetComponent(typeof(exSpriteAnimation));
		}
		slowDownAllItems();
		superComboCount++;
	}
	
	/// <summary>
	/// A normal combo fires on the facing side and kicks only items on that side. A super combo
	/// fires both sides and kicks every item through side 2.
	/// </summary>
	public virtual void comboAttack() {
		if(direction == 0)
		{
			comboLeft_anim.PlayDefault();
			if(isComboSuper)
			{
				Instantiate(comboFireL, new Vector3(0,0,0),Quaternion.identity);
				Instantiate(comboFireR, new Vector3(0,0,0),Quaternion.identity);
			}
			else
				Instantiate(comboFireL, new Vector3(0,0,0),Quaternion.identity);
		}
		else if(direction == 1)
		{
			comboRight_anim.PlayDefault();
			if(isComboSuper)
			{
				Instantiate(comboFireL, new Vector3(0,0,0),Quaternion.identity);
				Instantiate(comboFireR, new Vector3(0,0,0),Quaternion.identity);
			}
			else
				Instantiate(comboFireR, new Vector3(0,0,0),Quaternion.identity);
		}
		if(isCombo)
			kickAllItems((int)direction);
		if(isComboSuper)
			kickAllItems(2);
		if(giant != null)
			if(giant.side == direction && giant.started)
				if(giant.transform.position.x >= -800 && giant.transform.position.x <= 800)
				{
					giant.hit(1);
					Vector3 fxSpawnPosition = giant.transform.position;
					fxSpawnPosition.z = fxBig.transform.position.z;
					Instantiate(fxBig, fxSpawnPosition, Quaternion.identity);
					if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
						this.audio.PlayOneShot(bigSound);
				}
		// Counts every comboAttack call, super combos included. The total is saved as comboUsed in
		// endGame.
		comboCount++;
	}
	
	/// <summary>
	/// Divides the speed of every tagged item by 10. speedUpAllItems multiplies by the same factor
	/// to restore it.
	/// </summary>
	public virtual void slowDownAllItems() {
		GameObject[] newItems = GameObject.FindGameObjectsWithTag("New Item");
		foreach(GameObject item in newItems)
		{
			item.rigidbody.velocity = item.rigidbody.velocity / 10;
			((Item)item.GetComponent(typeof(Item))).rotationSpeed = ((Item)item.GetComponent(typeof(Item))).rotationSpeed / 10;
		}
		GameObject[] oldItems = GameObject.FindGameObjectsWithTag("Old Item");
		foreach(GameObject item in oldItems)
		{
			item.rigidbody.velocity = item.rigidbody.velocity / 10;
			((Item)item.GetComponent(typeof(Item))).rotationSpeed = ((Item)item.GetComponent(typeof(Item))).rotationSpeed / 10;
		}
	}
	
	/// <summary>
	/// Applies to whatever items carry these tags at the moment it runs, including any that
	/// appeared during the slowdown.
	/// </summary>
	public virtual void speedUpAllItems() {
		GameObject[] newItems = GameObject.FindGameObjectsWithTag("New Item");
		foreach(GameObject item in newItems)
		{
			item.rigidbody.velocity = item.rigidbody.velocity * 10;
			((Item)item.GetComponent(typeof(Item))).rotationSpeed = ((Item)item.GetComponent(typeof(Item))).rotationSpeed * 10;
		}
		GameObject[] oldItems = GameObject.FindGameObjectsWithTag("Old Item");
		foreach(GameObject item in oldItems)
		{
			item.rigidbody.velocity = item.rigidbody.velocity * 10;
			((Item)item.GetComponent(typeof(Item))).rotationSpeed = ((Item)item.GetComponent(typeof(Item))).rotationSpeed * 10;
		}
	}
	
	/// <summary>
	/// Sides 0 and 1 kick only items on that side; 2 kicks every item tagged New Item. Items tagged
	/// Old Item are not searched here.
	/// </summary>
	public virtual void kickAllItems(int side) {
		GameObject[] newItems = GameObject.FindGameObjectsWithTag("New Item");
		Item item;
		foreach(GameObject nItem in newItems)
		{
			item = (Item)nItem.GetComponent(typeof(Item));
			if(side == 0 || side == 1)
			{
				if(item.side == side)
				{
					item.hitAway(true);
					spawnFx(3,nItem.transform.position, item.metal);
					// Types 0 and 1 add three times the item's score, so an item worth 10 gives
					// +30. Types 2 to 5 subtract half, so 10 gives -5. Nothing here clamps the
					// total at zero.
					if(item.type == 0 || item.type == 1)
					{
						score = (int)(score + item.score * 3);
						addScoreFx((int)(item.score * 3), nItem.transform.position);
					}
					else if(item.type == 2 || item.type == 3 || item.type == 4 || item.type == 5)
					{
						score = (int)(score - item.score / 2);
						minusScoreFx((int)(item.score / 2), nItem.transform.position);
					}
				}
			}
			else if(side == 2)
			{
				item.hitAway(true);
				spawnFx(3,nItem.transform.position, item.metal);
				if(item.type == 0 || item.type == 1)
				{
					score = (int)(score + item.score * 3);
					addScoreFx((int)(item.score * 3), nItem.transform.position);
				}
				else if(item.type == 2 || item.type == 3 || item.type == 4 || item.type == 5)
				{
					score = (int)(score - item.score / 2);
					minusScoreFx((int)(item.score / 2), nItem.transform.position);
				}
			}
		}
	}
	
	/// <summary>
	/// Types 0 to 2 pick the small, medium or big effect, with the metal sound replacing the normal
	/// one for metal items. Type 3 is the explosion, and 4 and 5 are the blue and red effects. Any
	/// other value does nothing.
	/// </summary>
	public virtual void spawnFx(int type, Vector3 pos, bool metal) {
		if(type == 0)
		{
			Instantiate(fxSmall, pos, Quaternion.identity);
			if(metal)
			{
				if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
					this.audio.PlayOneShot(metalSound);
			}
			else
			{
				if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
					this.audio.PlayOneShot(smallSound);
			}
		}
		else if(type == 1)
		{
			Instantiate(fxMedium, pos, Quaternion.identity);
			if(metal)
			{
				if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
					this.audio.PlayOneShot(metalSound);
			}
			else
			{
				if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
					this.audio.PlayOneShot(mediumSound);
			}
		}
		else if(type == 2)
		{
			Instantiate(fxBig, pos, Quaternion.identity);
			if(metal)
			{
				if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
					this.audio.PlayOneShot(metalSound);
			}
			else
			{
				if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
					this.audio.PlayOneShot(bigSound);
			}
		}
		else if(type == 3)
		{
			Instantiate(fxExplosion, pos, Quaternion.identity);
			if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
				this.audio.PlayOneShot(explosionSound);
		}
		else if(type == 4)
		{
			Instantiate(fxBlue, pos, Quaternion.identity);
			if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
				this.audio.PlayOneShot(itemSound);
		}
		else if(type == 5)
		{
			Instantiate(fxRed, pos, Quaternion.identity);
			if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
				this.audio.PlayOneShot(itemSound);
		}
	}
	
	public virtual void addAttackCount() {
		attackCount++;
		// Milestones use equality, so each fires once as the streak passes 5, 10, 15, 25 and 35.
		// The count keeps rising silently after that.
		if(attackCount == 5)
		{
			Instantiate(good,new Vector3(0,0,0),Quaternion.identity);
			if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
				this.audio.PlayOneShot(goodSound);
		}
		else if(attackCount == 10)
		{
			Instantiate(great,new Vector3(0,0,0),Quaternion.identity);
			if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
				this.audio.PlayOneShot(greatSound);
		}
		else if(attackCount == 15)
		{
			Instantiate(excellent,new Vector3(0,0,0),Quaternion.identity);
			if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
				this.audio.PlayOneShot(excellentSound);
		}
		else if(attackCount == 25)
		{
			Instantiate(fantastic,new Vector3(0,0,0),Quaternion.identity);
			if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
			{
				this.audio.PlayOneShot(fantasticSound);
				this.audio.PlayOneShot(applauseSound);
			}
		}
		else if(attackCount == 35)
		{
			Instantiate(unbelievable,new Vector3(0,0,0),Quaternion.identity);
			if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)
			{
				this.audio.PlayOneShot(unbelievableSound);
				this.audio.PlayOneShot(applauseSound);
			}
		}
	}
	
	public virtual void resetAttackCount() {
		attackCount = 0;
	}
	
	public virtual void updateTimeDisplay() {
		// For example, gameTime 83.47 gives minute 1, second 23 and fraction 4 (834.7 mod 10),
		// which displays as "01:23:04".
		minute = (int)(gameTime / 60);
		second = (int)(gameTime % 60);
		fraction = (int)((gameTime*10) % 10);
		timeDisplay.text = string.Format("{0:00}:{1:00}:{2:00}", minute, second, fraction);
	}
	
	public virtual void updateScoreDisplay() {
		// Always eight digits with leading zeros. For example, 4520 shows as 00004520.
		scoreDisplay.text = score.ToString("00000000");
	}
	
	/// <summary>
	/// gameEndTime is captured before the one-second pause, so the duration passed to showResult
	/// excludes that wait. Arcade mode ends in the idle pose with the monk animation, and the other
	/// modes end in the lose pose.
	/// </summary>
	public virtual IEnumerator endGame() {
		gameEndTime = Time.time;
		if(gameMode == 1)
		{
			idle();
			monk.PlayDefault();
		}
		else
			lose();
		started = false;
		scoreBoard.showKO(gameMode);
		yield return new WaitForSeconds(1);
		PlayerPrefs.SetInt("iceWallUsed", iceWallCount);
		PlayerPrefs.SetInt("comboUsed", comboCount);
		PlayerPrefs.SetInt("superComboUsed", superComboCount);
		PlayerPrefs.SetInt("surviveExplosives", explosiveCount);
		scoreBoard.showResult(gameMode, score, gameEndTime - gameStartTime, newItems);
	}
	
	/// <summary>
	/// Clamps at zero, unlike the subtraction in kickAllItems.
	/// </summary>
	public virtual void reduceScore(int damage) {
		score -= damage;
		if(score < 0)
			score = 0;
	}
	
	public virtual void checkNewItem(Item item) {
		// A PlayerPrefs key named after the item records that it has been seen, so each item name
		// goes into newItems only once across sessions.
		if(PlayerPrefs.GetInt(item.itemName, 0) == 0)
		{
			newItems.Push(item.itemName);
			PlayerPrefs.SetInt(item.itemName,1);
		}
	}
	
	public virtual void addScoreFx(int score, Vector3 position) {
		Vector3 spawnPosition = position;
		// The popup spawns 50 units above the item at depth -80, and its text shows the amount
		// with a plus sign, such as "+30". The score parameter hides the field of the same name.
		spawnPosition.z = -80;
		spawnPosition.y = spawnPosition.y + 50;
		GameObject addScoreFx = (GameObject)Instantiate(addScore, spawnPosition, Quaternion.identity);
		((exSpriteFont)addScoreFx.GetComponent(typeof(exSpriteFont))).text = "+" + score;
	}
	
	/// <summary>
	/// Same placement as addScoreFx, but the text is prefixed with a minus sign, such as "-5".
	/// </summary>
	public virtual void minusScoreFx(int score, Vector3 position) {
		Vector3 spawnPosition = position;
		spawnPosition.z = -80;
		spawnPosition.y = spawnPosition.y + 50;
		GameObject minusScoreFx = (GameObject)Instantiate(minusScore, spawnPosition, Quaternion.identity);
		((exSpriteFont)minusScoreFx.GetComponent(typeof(exSpriteFont))).text = "-" + score;
	}
	
}
