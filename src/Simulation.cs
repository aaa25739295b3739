/*
 * Reads keyboard, joystick and on-screen touch input each frame and turns it into forward and turn
 * drive values plus a boost flag, sending only changes to the network layer. Update takes the
 * first source that gives non-zero drive, in the order keys, joystick, mobile axes. Awake
 * registers this component and the Player on LevelSingleton and initializes GlobalData.
 */
using UnityEngine;
public class Simulation : MonoBehaviour {
	private Player m_LocalPlayer;

	private Vector2 m_MousePosition;
	private bool m_Dirty;

	private float m_ForwardInput;
	private float m_TurnInput;
	private bool m_Boosting;

	/// <summary>
	/// Acts as a dead zone for touch axes: a 0.3 axis becomes 1.2, then 0.2 after subtracting 1,
	/// then snaps to 0.5; anything at or below 0.25 becomes 0.
	/// </summary>
	private float m_MobileSensitivity = 0.25f;
	private Vector2 m_MobileInput = Vector2.zero;

	void Awake() {
		LevelSingleton.instance.LocalPlayer = GetComponent<Player>();
		GlobalData.Initalize();
		LevelSingleton.instance.m_Simulation = this;
	}

	public bool Dirty { get { return m_Dirty; } set { m_Dirty = value; } }
	public Vector2 PackedInputData { get { return new Vector2(m_ForwardInput, m_TurnInput); } }
	public bool Boosting { get { return m_Boosting; } set { m_Boosting = value; } }

	void Update() {
		bool chatReady = !LevelSingleton.instance.GameCanvas.m_ChatHandler.textInputActive;

		bool sentBoost = false;
		if (LevelSingleton.instance.PlayerCharacter != null && LevelSingleton.instance.PlayerCharacter.enabled) {
			bool boosting = chatReady && (Input.GetKey(KeyCode.Space) || Input.GetButton("Submit"));
			// Boost goes out only when it changes, and a change also forces a drive command below.
			if (m_Boosting != boosting) {
				LevelSingleton.instance.m_Network.SendBoost(boosting);
				Boosting = boosting;
				sentBoost = true;
			}
		} else {
			// The flag is cleared locally without a network send when no enabled character exists.
			m_Boosting = false;
		}

		if (LevelSingleton.instance.m_Network.m_Connected) {
			bool showScoreScreen = chatReady && (Input.GetKey(KeyCode.Tab) || Input.GetButton("Score"));
			LevelSingleton.instance.GameCanvas.m_ScoreScreen.ShowScoreScreenInput(showScoreScreen);
		}

		//Udate mobile inputs;
		m_MobileInput.y = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
		m_MobileInput.x = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");

		// If both keys of a pair are held, forward beats reverse and left beats right.
		float forward = ForwardInput() ? 1.0f : ReverseInput() ? -1.0f : 0.0f;
		float turn = TurnLeft() ? 1.0f : TurnRight() ? -1.0f : 0.0f;

		if (Mathf.Abs(forward) <= float.Epsilon && Mathf.Abs(turn) <= float.Epsilon) {
			//Compounding a joystick and mobile inputs.
			Vector2 joystickDir = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
			// Outside the 0.25 dead zone, joystick values snap to ±0.5 or ±1. X is negated so
			// right becomes negative like TurnRight, so 0.3 becomes -0.5.
			if (Mathf.Abs(joystickDir.x) > 0.25f) {
				joystickDir.x = -joystickDir.x;
				joystickDir.x = Mathf.Abs(joystickDir.x) < 0.5f ? Mathf.Sign(joystickDir.x) * 0.5f : Mathf.Sign(joystickDir.x);
			} else {
				joystickDir.x = 0;
			}
			if (Mathf.Abs(joystickDir.y) > 0.25f) {
				joystickDir.y = Mathf.Abs(joystickDir.y) < 0.5f ? Mathf.Sign(joystickDir.y) * 0.5f : Mathf.Sign(joystickDir.y);
			} else {
				joystickDir.y = 0;
			}
			forward = joystickDir.y;
			turn = joystickDir.x;
		}

		if (Mathf.Abs(forward) <= float.Epsilon && Mathf.Abs(turn) <= float.Epsilon) {
			m_MobileInput = m_MobileInput / m_MobileSensitivity;
			// X is negated here too, so touch turns match the key and joystick sign.
			m_MobileInput.x = -Mathf.Sign(m_MobileInput.x) * Mathf.Clamp01(Mathf.Abs(m_MobileInput.x) - 1.0f);
			m_MobileInput.y = Mathf.Sign(m_MobileInput.y) * Mathf.Clamp01(Mathf.Abs(m_MobileInput.y) - 1.0f);

			m_MobileInput.x = Mathf.Abs(m_MobileInput.x) > 0 && Mathf.Abs(m_MobileInput.x) < 1.0f ? Mathf.Sign(m_MobileInput.x) * 0.5f : m_MobileInput.x;
			m_MobileInput.y = Mathf.Abs(m_MobileInput.y) > 0 && Mathf.Abs(m_MobileInput.y) < 1.0f ? Mathf.Sign(m_MobileInput.y) * 0.5f : m_MobileInput.y;
			forward = m_MobileInput.y;
			turn = m_MobileInput.x;
		}

		// A boost change resends the drive values even while chat is active. Otherwise values are
		// sent only when they differ from the last ones sent and chat is inactive.
		if (LevelSingleton.instance.PlayerCharacter != null) {
			// Send drive commands if necessary.
			if (sentBoost || chatReady && (m_ForwardInput != forward || m_TurnInput != turn)) {
				m_TurnInput = turn;
				m_ForwardInput = forward;
				LevelSingleton.instance.m_Network.SendDriveCommand(m_ForwardInput, m_TurnInput);
			}
		}
	}

	bool ForwardInput() {
		return Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow);
	}
	bool ReverseInput() {
		return Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow);
	}
	bool TurnLeft() {
		return Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow);
	}
	bool TurnRight() {
		return Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow);
	}
}
