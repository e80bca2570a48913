/*
 * Runs a scripted tutorial as a game mode: a fixed array of steps is built once in Awake, and only
 * one step is active at a time. Each step is a trio of start, gui and end delegates. OnGUI polls
 * the current step's gui delegate, which checks the step's own condition (a deadline, a swipe
 * count, power-up use or a banked score) and calls ChangeStep. ChangeStep always runs the old
 * step's end before the new step's start. Enabling the mode restarts at step 0 and hides the bank
 * goal, while disabling ends the current step and shows the goal again.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TutorialMode : GameMode {
	public GameObject InGameGUI;
	public GameObject Goal;
	public GameObject BankSign;
	public GameObject BankedParticles;
	public GUIText DialogueText;
	public Texture2D ButtonBackground;
	public Texture2D LargeThreatBeaconIcon;
	public Texture2D MediumThreatBeaconIcon;
	public Texture2D SmallThreatBeaconIcon;
	public GameObject PlayerSiren;
	public Texture2D TutorialButtonTexture;
	public Font Font;
	public float FontSize;
	
	public AudioClip RobotDialogue;
	
	private GUIStyle tutorialStyle;
	private GUIStyle goButtonStyle;
	private float actualScreenWidth;
	private float actualScreenHeight;
	
	private MoonFace moonface;
	
	/// <summary>
	/// Durations in seconds. Each one sets how long a timed step stays up, and the LONG value is
	/// also passed to every moon face expression.
	/// </summary>
	private float LONG_DIALOGUE_STEP_DURATION = 6.0F;
	private float MEDIUM_DIALOGUE_STEP_DURATION = 4.0F;
	private float SHORT_DIALOGUE_STEP_DURATION = 2.0F;

	public GameObject Gestures;

	private MonoBehaviour swipe2;
	private MonoBehaviour swipeVelocityAdjustment;
	private SwipeGesture swipeGesture;
	private PlayerScore playerScore;
	private PlayerPowerUps playerPowerUps;
	private Orbit playerOrbit;
	private PlanetaryBeing playerPlanetaryBeing;
	
	/// <summary>
	/// currentStep is null before the first ChangeStep and after OnDisable; OnGUI and OnDisable
	/// both skip it then.
	/// </summary>
	private int currentStepIndex;
	private TutorialStep currentStep;
	private TutorialStep[] steps;
	private MeshRenderer goalMeshRenderer;
	private MonoBehaviour goalCollision;
	private MonoBehaviour sirenFocusOnTarget;
	private Rect tutorialButtonTextureRect;
	private LineRenderer sirenLineRenderer;
	
	/// <summary>
	/// One tutorial stage. The three delegates close over per-step locals built in InitialiseSteps,
	/// so the array holds all step state and no extra fields are needed.
	/// </summary>
	[System.Serializable]
	private class TutorialStep {
		
		public Action start;
		public Action gui;
		public Action end;
		
		public TutorialStep(Action start, Action gui, Action end) {
			this.start = start;
			this.gui = gui;
			this.end = end;
		}
		
	}
	
	/// <summary>
	/// Counts horizontal swipes for one step while subscribed to the gesture event. A swipe in the
	/// wanted direction lowers swipesLeft, and a wrong one replaces the text with a direction
	/// prompt.
	/// </summary>
	[System.Serializable]
	private class HorizontalSwipeState {
		public int swipesLeft;
		public string message;
		public bool left;
		
		public void OnSwipe(float magnitude, float speed, float duration) {
			// Left means a negative magnitude. For example, with left true and magnitude -3,
			// swipesLeft goes from 5 to 4; a magnitude of +3 instead sets the text to "Slide
			// left!".
			if((left && magnitude < 0) || (!left && magnitude > 0)) {
				swipesLeft--;
			} else {
				message = "Slide " + (left? "left" : "right") + "!";
			}
		}
	}
	
	[System.Serializable]
	private class VerticalSwipeState {
		public int swipesLeft;
		public string message;
		public bool down;
		
		/// <summary>
		/// Down means a negative magnitude. A correct swipe also rewrites the count text, so going
		/// from 5 to 4 shows "4 more...".
		/// </summary>
		public void OnSwipe(float magnitude, float speed, float duration) {
			if((down && magnitude < 0) || (!down && magnitude > 0)) {
				swipesLeft--;
				message = swipesLeft + " more...";
			} else {
				message = "Swipe " + (!down? "up" : "down") + "!";
			}
		}
	}
	
	/// <summary>
	/// Caches every component the steps touch, because OnEnable and all step delegates use these
	/// fields without null checks.
	/// </summary>
	protected override void Awake() {
		base.Awake();
		
		swipeGesture = Gestures.GetComponent<SwipeGesture>();
		playerPowerUps = Player.GetComponent<PlayerPowerUps>();
		playerOrbit = Player.GetComponent<Orbit>();
		playerScore = Player.GetComponent<PlayerScore>();
		playerPlanetaryBeing = Player.GetComponent<PlanetaryBeing>();
		swipe2 = Player.GetComponent<Swipe2>();
		swipeVelocityAdjustment = Player.GetComponent<SwipeVelocityAdjustment>();
		
		goalMeshRenderer = Goal.GetComponent<MeshRenderer>();
		goalCollision = Goal.GetComponent<GoalCollision>();
		sirenFocusOnTarget = PlayerSiren.GetComponent<FocusOnTarget>();
		sirenLineRenderer = PlayerSiren.GetComponent<LineRenderer>();
		
		moonface = InGameGUI.GetComponent<MoonFace>();

		// The screen size is read once here and must be set before InitialiseSteps and
		// InitTutorialButton, which compute icon and button rectangles from it. A later resolution
		// change does not move them.
		actualScreenWidth = Screen.width;
		actualScreenHeight = Screen.height;
		
		InitialiseSteps();
		
		tutorialStyle = new GUIStyle();
        tutorialStyle.font = Font;
        tutorialStyle.fontSize = DeviceBasedSizing.Font((int) FontSize);
        tutorialStyle.normal.textColor = Color.white; 
		
        goButtonStyle = new GUIStyle();
		goButtonStyle.font = Font;
        goButtonStyle.fontSize = DeviceBasedSizing.Font(25);
		goButtonStyle.alignment = TextAnchor.MiddleCenter;
		goButtonStyle.stretchWidth = true;
		goButtonStyle.imagePosition = ImagePosition.ImageLeft;
		goButtonStyle.normal.textColor = Color.white;
		goButtonStyle.normal.background = ButtonBackground;

		InitTutorialButton();
	}
	
	/// <summary>
	/// Starts step 0, hides the goal and turns off its collision, so no banking can happen before
	/// MoveToGoalStep. The banked score is zeroed so an old value cannot satisfy that step's check
	/// at once.
	/// </summary>
	protected override void OnEnable() {
		
		Cameras.Activate("InGameCamera");
		
		ChangeStep(0);
		
		goalMeshRenderer.enabled = false;
		BankSign.SetActive(false);
		BankedParticles.SetActive(false);
		
		goalCollision.enabled = false;
		
		sirenFocusOnTarget.enabled = false;
		sirenLineRenderer.enabled = false;
		
		playerScore.Score.Banked.Value = 0;
		// The orbit starts at the minimum swipe velocity, and the swipe controls and orbit are
		// switched on only after base.OnEnable.
		playerOrbit.Velocity = SwipeVelocityAdjustment.MIN_VELOCITY;
		
		base.OnEnable();

		swipe2.enabled = true;
		swipeVelocityAdjustment.enabled = true;
		playerOrbit.enabled = true;
	}
	
	/// <summary>
	/// Ending the current step first removes its swipe subscription and puts back saved power-up
	/// counts. Nulling it stops a later OnDisable or OnGUI from running that step again.
	/// </summary>
	protected override void OnDisable() {
		if(currentStep != null) {
			currentStep.end();
			currentStep = null;
		}

		TryDisable(swipe2);
		TryDisable(swipeVelocityAdjustment);
		
		// The goal's mesh, sign, particles and siren line are shown again, but goal collision
		// stays off.
		goalMeshRenderer.enabled = true;
		BankSign.SetActive(true);
		BankedParticles.SetActive(true);
		goalCollision.enabled = false;
		
		sirenFocusOnTarget.enabled = false;
		sirenLineRenderer.enabled = true;
		
		playerOrbit.Velocity = SwipeVelocityAdjustment.MIN_VELOCITY;
		
		base.OnDisable();
	}
	
	private void InitialiseSteps() {
		// The length 34 matches the number of step-building calls below. Adding a step means
		// growing this array, or the extra call writes past its end.
		steps = new TutorialStep[34];
		
		// The face delegates always use the long duration, whatever the step's own duration is.
		Action showStraight = () => {
			moonface.ShowStraight(LONG_DIALOGUE_STEP_DURATION);
		};
		
		Action showExcited = () => {
			moonface.ShowExcited(LONG_DIALOGUE_STEP_DURATION);
		};
		
		Action showHappy = () => {
			moonface.ShowHappy(LONG_DIALOGUE_STEP_DURATION);
		};
		
		Action showSad = () => {
			moonface.ShowSad(LONG_DIALOGUE_STEP_DURATION);
		};
		
		int stepIndex = 0;
		
		// C# evaluates arguments left to right, so each call gets (stepIndex, stepIndex+1) and
		// moves the counter on. The first call gets (0, 1), and FinalStep ends up with index 33.
		TimedStep("Hello human... or as we would say '0100010001001000'!", showStraight, LONG_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("I'm Moon Unit 5x34e910fae81a012e version 1.5.3...", showStraight, MEDIUM_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("...but you can call me Moon for short!", showExcited, MEDIUM_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("I used to mine this planet along with my brobots", showStraight, MEDIUM_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("but the corporation we work for moved out", showStraight, SHORT_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("when an STI ravaged the galaxy...", showSad, MEDIUM_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("...a Spherically Themed Invasion!", showExcited, MEDIUM_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("They told me to keep on mining this patch", showStraight, MEDIUM_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("and once I've banked 'enough' they'll come back for me!", showHappy, MEDIUM_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("...", showStraight, MEDIUM_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("I'm very easy to manipulate and control...", showStraight, MEDIUM_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("every time you swipe down I'll go faster", showStraight, SHORT_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		VerticalSwipeStep("Try it! 5 more...", true, 5, stepIndex, ++stepIndex);
		TimedStep("Good! The faster you swipe, the faster I'll go!", showHappy, SHORT_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("When you swipe up I'll slow up!", showStraight, SHORT_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		VerticalSwipeStep("Try it! 5 more...", false, 5, stepIndex, ++stepIndex);
		TimedStep("OK! When you slide towards the left I'll turn left!", showStraight, SHORT_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		HorizontalSwipeStep("Try it!", true, 5, stepIndex, ++stepIndex);
		TimedStep("Finally, when you slide right I'll turn right!", showStraight, SHORT_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		HorizontalSwipeStep("Try it!", false, 5, stepIndex, ++stepIndex);
		TimedStep("I'll mine the surface as I move...", showStraight, SHORT_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("but if I slow down too much I'll lose my haul", showSad, MEDIUM_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("Each points haul only counts once banked", showStraight, MEDIUM_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		MoveToGoalStep("Use the siren on my head to guide you to the Bank", stepIndex, ++stepIndex);
		TimedStep("Woop!", showHappy, SHORT_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("Alas, you must be on your guard from evil spheres!", showSad, LONG_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		WarningIconsStep("Keep an eye out for these warning icons too", showStraight, MEDIUM_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		WarningIconsStep("they'll pop up when I'm about to get banged from behind!", showExcited, MEDIUM_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		ActivatePowerUpStep("Activate my Shield power up to protect me", true, 1, stepIndex, ++stepIndex);
		ActivatePowerUpStep("or blast your way out with the Bomb power up", false, 1, stepIndex, ++stepIndex);
		TimedStep("Get power ups and upgrades by winning trophies", showExcited, LONG_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("or in return for your Earth tokens from the menu!", showExcited, LONG_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		TimedStep("OK! I think that's everything!", showHappy, SHORT_DIALOGUE_STEP_DURATION, stepIndex, ++stepIndex);
		// The final step takes no next index, so the tutorial ends only through its button.
		FinalStep("Ready when you are! ", "GO", stepIndex);
	}

	/// <summary>
	/// The button is 15% of the screen wide and 20% high, centred horizontally, with its top at 70%
	/// of the height. On a 1000x600 screen that gives width 150, height 120, x 425 and y 420.
	/// </summary>
	private void InitTutorialButton() {
		float width = actualScreenWidth * 0.15F;
		float height = actualScreenHeight * 0.2F;
		float tutorialButtonX = actualScreenWidth * 0.5F - width / 2;
		float tutorialButtonY = actualScreenHeight * 0.7F;
		tutorialButtonTextureRect = new Rect(tutorialButtonX, tutorialButtonY, width, height);
	}

	/// <summary>
	/// The new index must lie within 0..33. Since this is called from inside a gui delegate, the
	/// next step's start runs during that same OnGUI call.
	/// </summary>
	private void ChangeStep(int newStepIndex) {
		if(currentStep != null) currentStep.end();
		currentStepIndex = newStepIndex;
		currentStep = steps[currentStepIndex];
		currentStep.start();
	}
	
	/// <summary>
	/// Unity can call OnGUI several times per frame for layout and repaint, so every gui delegate
	/// works as a repeated poll.
	/// </summary>
	void OnGUI() {
		if(currentStep != null) currentStep.gui();
	}
	
	/// <summary>
	/// currentTime is a per-step captured deadline set in start. For example, a step started at 10s
	/// with duration 4 advances at the first GUI event at or after 14s. Swipe controls are turned
	/// back on each time.
	/// </summary>
	private void TimedStep(string dialogue, Action moonFaceDelegate, float duration, int stepIndex, int nextStepIndex) {
		float currentTime = 0;
		steps[stepIndex] = new TutorialStep(
			() => {
				currentTime = Time.time + duration;
				moonFaceDelegate();
				audio.PlayOneShot(RobotDialogue);
				swipe2.enabled = true;
				swipeVelocityAdjustment.enabled = true;
				DialogueText.text = dialogue;
			},
			() => {
				if(Time.time >= currentTime) {
					ChangeStep(nextStepIndex);
				}
			},
			() => {}
		);
	}
	
	/// <summary>
	/// The state object lives as long as the step, but start resets swipesLeft and the text, so
	/// replaying the tutorial starts from the full count. End unsubscribes, so later swipes no
	/// longer change this state.
	/// </summary>
	private void HorizontalSwipeStep(string dialogue, bool left, int swipesRequired, int stepIndex, int nextStepIndex) {
		HorizontalSwipeState state = new HorizontalSwipeState();
		state.left = left;
		
		steps[stepIndex] = new TutorialStep(
			() => {
				swipeGesture.OnHorizontalSwipeEnded += state.OnSwipe;
				state.swipesLeft = swipesRequired;
				state.message = dialogue;
				audio.PlayOneShot(RobotDialogue);
			},
			() => {
				DialogueText.text = state.message;
				if(state.swipesLeft <= 0) {
					ChangeStep(nextStepIndex);
				}
			},
			() => {
				swipeGesture.OnHorizontalSwipeEnded -= state.OnSwipe;
			}
		);
	}
	
	/// <summary>
	/// Works like the horizontal step but listens to vertical swipe events. The displayed text
	/// comes from the state, which OnSwipe updates.
	/// </summary>
	private void VerticalSwipeStep(string dialogue, bool down, int swipesRequired, int stepIndex, int nextStepIndex) {
		VerticalSwipeState state = new VerticalSwipeState();
		state.down = down;
		
		steps[stepIndex] = new TutorialStep(
			() => {
				swipeGesture.OnVerticalSwipeEnded += state.OnSwipe;
				state.swipesLeft = swipesRequired;
				state.message = dialogue;
				audio.PlayOneShot(RobotDialogue);
			},
			() => {
				DialogueText.text = state.message;
				if(state.swipesLeft <= 0) {
					ChangeStep(nextStepIndex);
				}
			},
			() => {
				swipeGesture.OnVerticalSwipeEnded -= state.OnSwipe;
			}
		);
	}
	
	/// <summary>
	/// Saves the player's real activation counts in start and gives only the taught power-up its
	/// required count, with the other set to 0. End puts the saved counts back, so the tutorial
	/// does not spend the player's own power-ups. An endTime of -1 means no deadline is set yet,
	/// and start resets it.
	/// </summary>
	private void ActivatePowerUpStep(string dialogue, bool shield, int activationsRequired, int stepIndex, int nextStepIndex) {
		int remainingActivationsOfShield = 0;
		int remainingActivationsOfBomb = 0;
		float endTime = -1.0F;
		
		steps[stepIndex] = new TutorialStep(
			() => {
				endTime = -1.0F;
				remainingActivationsOfShield = playerPowerUps.Shield.RemainingActivations;
				remainingActivationsOfBomb = playerPowerUps.Bomb.RemainingActivations;
				if(shield) {
					playerPowerUps.Shield.RemainingActivations = activationsRequired;
					playerPowerUps.Bomb.RemainingActivations = 0;
				} else {
					playerPowerUps.Shield.RemainingActivations = 0;
					playerPowerUps.Bomb.RemainingActivations = activationsRequired;
				}
				playerPowerUps.enabled = true;
				audio.PlayOneShot(RobotDialogue);
				DialogueText.text = dialogue;
			},
			() => {
				// The collision state is read once per GUI call and used by both the deadline
				// setup and the exit check below.
				bool shieldHasCollisions = playerPowerUps.Shield.Shield.HasCollisionsLeft();
				if(shield) {
					// The 5-second cut-off is only set when the shield level has no time limit.
					// Otherwise the step waits until the shield has no collisions left.
					if(endTime == -1 && shieldHasCollisions) {
						if(playerPowerUps.Shield.Level.Duration == ShieldLevel.NO_TIME_LIMIT) {
							endTime = Time.time + 5.0F;
						}
					}
					if(playerPowerUps.Shield.RemainingActivations == 0) {
						if((endTime > -1 && Time.time >= endTime) || !shieldHasCollisions) {
							// The shield is turned off before moving on. End turns it off again,
							// which also covers leaving the step early through OnDisable.
							playerPowerUps.Shield.Shield.Deactivate();
							ChangeStep(nextStepIndex);
						}
					}
				} else {
					// The bomb step advances as soon as the granted activations reach zero.
					if(playerPowerUps.Bomb.RemainingActivations == 0) {
						ChangeStep(nextStepIndex);
					}
				}
			},
			() => {
				// Power-ups are switched off so the controls cannot be used during later steps.
				playerPowerUps.enabled = false;
				if(shield) playerPowerUps.Shield.Shield.Deactivate();
				playerPowerUps.Shield.RemainingActivations = remainingActivationsOfShield;
				playerPowerUps.Bomb.RemainingActivations = remainingActivationsOfBomb;
			}
		);
	}
	
	/// <summary>
	/// Icon geometry is fixed when the step is built. Icons are squares one tenth of the screen
	/// wide; small sits at 25%, medium at 75% and large at 50%. On a 1000x600 screen the icons are
	/// 100 wide at y 530, with x of 200, 700 and 450.
	/// </summary>
	private void WarningIconsStep(string dialogue, Action moonFaceDelegate, float duration, int stepIndex, int nextStepIndex) {
		float iconWidth = actualScreenWidth / 10;
		float halfIconWidth = iconWidth / 2;
		float y = actualScreenHeight - iconWidth * .7F;
		float icon1X = actualScreenWidth * 0.25F - halfIconWidth;
		float icon2X = actualScreenWidth * 0.75F - halfIconWidth;
		float icon3X = actualScreenWidth * 0.5F - halfIconWidth;
		float endTime = 0.0F;
		
		steps[stepIndex] = new TutorialStep(
			() => {
				endTime = Time.time + duration;
				moonFaceDelegate();
				audio.PlayOneShot(RobotDialogue);
				DialogueText.text = dialogue;
			},
			() => {
				GUI.Label(new Rect(icon1X, y, iconWidth, iconWidth), SmallThreatBeaconIcon);
				GUI.Label(new Rect(icon2X, y, iconWidth, iconWidth), MediumThreatBeaconIcon);
				GUI.Label(new Rect(icon3X, y, iconWidth, iconWidth), LargeThreatBeaconIcon);
				if(Time.time >= endTime) {
					ChangeStep(nextStepIndex);
				}
			},
			() => {}
		);
	}
	
	/// <summary>
	/// Shows the bank goal and turns on its collision and the siren pointer. Banked is zeroed so
	/// only banking during this step moves on to the next. End hides all of these again.
	/// </summary>
	private void MoveToGoalStep(string dialogue, int stepIndex, int nextStepIndex) {
		steps[stepIndex] = new TutorialStep(
			() => {
				goalMeshRenderer.enabled = true;
				BankSign.SetActive(true);
				BankedParticles.SetActive(true);
				goalCollision.enabled = true;
				sirenLineRenderer.enabled = true;
				sirenFocusOnTarget.enabled = true;
				
				TryEnable(swipeVelocityAdjustment);
				TryEnable(playerScore);
				playerScore.Score.Banked.Value = 0;
				
				audio.PlayOneShot(RobotDialogue);
				DialogueText.text = dialogue; 
			},
			() => {
				if(playerScore.Score.Banked.Value > 0) {
					ChangeStep(nextStepIndex);
				}
			},
			() => {
				goalMeshRenderer.enabled = false;
				BankSign.SetActive(false);
				BankedParticles.SetActive(false);
				goalCollision.enabled = false;
				sirenFocusOnTarget.enabled = false;
				sirenLineRenderer.enabled = false;
			}
		);
	}
	
	/// <summary>
	/// Stays until the button is pressed. A press resets the score, stores TutorialComplete as 1
	/// and saves PlayerPrefs to disk before starting a new game.
	/// </summary>
	private void FinalStep(string dialogue, string buttonLabel, int stepIndex) {
		steps[stepIndex] = new TutorialStep(
			() => {
				audio.PlayOneShot(RobotDialogue);
				DialogueText.text = dialogue;
			},
			() => {
				if(GUI.Button(tutorialButtonTextureRect, buttonLabel, goButtonStyle)) {
					playerScore.Score.Reset();
					PlayerPrefs.SetInt("TutorialComplete", 1);
					PlayerPrefs.Save();
					GameModeManager.NewGame();
				} 
			},
			() => {}
		);
	}

}
