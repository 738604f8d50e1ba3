/*
 * Drives the offline battle setup screen. It builds the score and gimmick pickers and two racket
 * pickers, updates all four every frame, and writes each choice into static fields of this class
 * and of OffLineGameController, where the choices outlive the scene. Start registers the back
 * action and then runs Initialize once. The Ready toggles start the battle scene once both players
 * are ready. ParameterChenge is the callback through which the racket pickers refresh each
 * player's name and stat meters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OffLineBattleSettingManager : MonoBehaviour
{
	[SerializeField]
	private InfiniteScroll scoreInfinitScroll;
	[SerializeField]
	private Text scoreNodeOriginal;
	[SerializeField]
	private InfiniteScroll gimmickInfinitScroll;
	[SerializeField]
	private Image gimmickNodeOriginal;
	[SerializeField]
	private Sprite[] gimmickSprites;
	[SerializeField]
	private Button player1ReadyButton;
	[SerializeField]
	private Button player2ReadyButton;
	[SerializeField]
	private Color nonReadyColor = Color.yellow;
	[SerializeField]
	private Color readyColor = Color.grey;
	[SerializeField]
	private Image player1NonTouchFilter;
	[SerializeField]
	private Image player2NonTouchFilter;
	[SerializeField]
	private GameObject serverRotationParent;
	[SerializeField]
	private InfiniteScrollRacketSet player1RacketScroll;
	[SerializeField]
	private InfiniteScrollRacketSet player2RacketScroll;
	[SerializeField]
	private RacketStatusCheck player1Status;
	[SerializeField]
	private RacketStatusCheck player2Status;
	[SerializeField]
	private Text RacketNameText1;
	[SerializeField]
	private Text RacketNameText2;
	
	/// <summary>
	/// Static, so the score choice persists when the scene is reloaded; it indexes scoreNumbers,
	/// whose pairs are (WinSetPoint, SetCount).
	/// </summary>
	private static int selectScoreNumber;
	private int[][] scoreNumbers
		= { new int[] { 3, 1 },
			new int[] { 5, 1 },
			new int[] { 8, 1 },
			new int[] { 11, 1 },
			new int[] { 3, 3 },
			new int[] { 5, 3 },
			new int[] { 8, 3 },
			new int[] { 11, 3 }
		};
	/// <summary>
	/// These statics keep their values across scene loads and seed the pickers when the screen is
	/// shown again.
	/// </summary>
	public static bool FirstServeIsPlayer1 = true;
	public static int Player1Racket;
	public static int Player2Racket;
	public static int GimmickNumber;
	private bool ready1;
	private bool ready2;
	[SerializeField]
	private GameObject debugParent;
	[SerializeField]
	private Text scoreCheckText;
	[SerializeField]
	private Image gimmickImage;

	private void Awake()
	{
		// The debug UI is visible only when the game runs in debug mode.
		debugParent.SetActive(GameControllerBase.IsDebug);
	}

	void Start()
	{
		OldMainManager.NewSceneBackAction(Title);
		Initialize();
	}

	private void Update()
	{
		player1RacketScroll.RacketScrollSetUpdate();
		player2RacketScroll.RacketScrollSetUpdate();
		gimmickInfinitScroll.InfiniteScrollUpdate();
		scoreInfinitScroll.InfiniteScrollUpdate();
	}

	private void Initialize()
	{
		FirstServerRotation();
		ScoreChangeAction();
		GimmickChengeAction();

		// Save slots are numbered from 1, so slot i+1 holding 1 adds racket index i; both racket
		// pickers receive this same list instance.
		List<int> openNumbers = new List<int>();
		for (int i = 0; i < 40; i++)
		{
			if (SaveData.RacketOpenLoad(i + 1) == 1)
			{
				openNumbers.Add(i);
			}
		}
		
		player1RacketScroll.Initialize(Player1Racket, openNumbers, true, this);
		player2RacketScroll.Initialize(Player2Racket, openNumbers, false, this);

		List<RectTransform> gimmickNodes = new List<RectTransform>();
		gimmickNodeOriginal.gameObject.SetActive(true);
		for (int i = 0; i < gimmickSprites.Length; i++)
		{
			// SetParent keeps the world transform, so scale and rotation are reset to identity
			// afterwards.
			Image node = Instantiate(gimmickNodeOriginal);
			node.transform.SetParent(gimmickNodeOriginal.transform.parent);
			node.transform.localScale = new Vector3(1, 1, 1);
			node.transform.localEulerAngles = Vector3.zero;
			node.gameObject.name = i.ToString();
			node.sprite = gimmickSprites[i];
			gimmickNodes.Add(node.rectTransform);
		}
		gimmickNodeOriginal.gameObject.SetActive(false);
		gimmickInfinitScroll.Initialize(gimmickNodes, gimmickNodeOriginal.rectTransform, GimmickNumber);

		List<RectTransform> scoreNodes = new List<RectTransform>();
		scoreNodeOriginal.gameObject.SetActive(true);
		for (int i = 0; i < scoreNumbers.Length; i++)
		{
			Text node = Instantiate(scoreNodeOriginal);
			node.transform.SetParent(scoreNodeOriginal.transform.parent);
			node.transform.localScale = new Vector3(1, 1, 1);
			node.transform.localEulerAngles = Vector3.zero;
			node.gameObject.name = i.ToString();
			// Each label joins the two numbers with two localized words, e.g. the pair {5, 3}
			// gives "5", text 156, "3", text 119.
			node.text = scoreNumbers[i][0] + " " + Localization.GetText("156") + " " + scoreNumbers[i][1] + " " + Localization.GetText("119");
			scoreNodes.Add(node.rectTransform);
		}
		scoreNodeOriginal.gameObject.SetActive(false);
		scoreInfinitScroll.Initialize(scoreNodes, scoreNodeOriginal.rectTransform, selectScoreNumber);
	}

	public void FirstServerChenge()
	{
		FirstServeIsPlayer1 = !FirstServeIsPlayer1;
		FirstServerRotation();
	}

	private void FirstServerRotation()
	{
		if (FirstServeIsPlayer1)
		{
			serverRotationParent.transform.localEulerAngles = Vector3.zero;
		}
		else
		{
			// Rotates the serve indicator half a turn when player 2 serves first.
			serverRotationParent.transform.localEulerAngles = new Vector3(0, 0, 180);
		}
	}


	public void ScoreChenge(bool up)
	{
		// Ignored while the picker is still animating a button move, so the index and the display
		// stay in step; the index wraps, e.g. up from 7 gives 0.
		if (scoreInfinitScroll.GetButtonMove) return;

		scoreInfinitScroll.ButtonMoveHeight(up);
		if (up)
		{
			selectScoreNumber++;
			if (selectScoreNumber > scoreNumbers.Length - 1)
			{
				selectScoreNumber = 0;
			}
		}
		else
		{
			selectScoreNumber--;
			if (selectScoreNumber < 0)
			{
				selectScoreNumber = scoreNumbers.Length - 1;
			} 
		}

		ScoreChangeAction();
	}

	private void ScoreChangeAction()
	{
		OffLineGameController.WinSetPoint = scoreNumbers[selectScoreNumber][0];
		OffLineGameController.SetCount = scoreNumbers[selectScoreNumber][1];
	}

	public void GimmickChange(bool up)
	{
		// Same guard and wrap as ScoreChenge, bounded by the number of gimmick sprites.
		if (gimmickInfinitScroll.GetButtonMove) return;

		gimmickInfinitScroll.ButtonMoveHeight(up);
		if (up)
		{
			GimmickNumber++;
			if (GimmickNumber >= gimmickSprites.Length)
			{
				GimmickNumber = 0;
			}
		}
		else
		{
			GimmickNumber--;
			if (GimmickNumber < 0)
			{
				GimmickNumber = gimmickSprites.Length - 1;
			}
		}

		GimmickChengeAction();
	}

	private void GimmickChengeAction()
	{
		OffLineGameController.GimmickNumber = GimmickNumber;
	}

	/// <summary>
	/// Each call toggles that player's ready state, and the filter is shown while that player is
	/// ready. Only the toggle that makes both players ready loads the battle scene and counts one
	/// more offline battle.
	/// </summary>
	public void Ready(bool isPlayer1)
	{
		Button button = null;
		bool isReady = false;
		if (isPlayer1)
		{
			ready1 = !ready1;
			button = player1ReadyButton;
			isReady = ready1;
			player1NonTouchFilter.gameObject.SetActive(ready1);
		}
		else
		{
			ready2 = !ready2;
			button = player2ReadyButton;
			isReady = ready2;
			player2NonTouchFilter.gameObject.SetActive(ready2);
		}

		if (isReady)
		{
			button.image.color = readyColor;
			if (ready1 && ready2)
			{
				SceneChange.FadeCanvasGroup(SceneName.OffLineBattle.ToString());
				SaveData.OffLineBattleCount++;
			}
		}
		else
		{
			button.image.color = nonReadyColor;
		}
	}

	public void Title()
	{
		SceneChange.FadeCanvasGroup(SceneName.Title.ToString());
	}

	public void ParameterChenge(bool isPlayer1, int racketNumber)
	{
		RacketModelData data = RacketData.racketModlData[racketNumber];
		Text nameText = RacketNameText1;
		if (isPlayer1)
		{
			player1Status.ParameterChenge(racketNumber);
		}
		else
		{
			nameText = RacketNameText2;
			player2Status.ParameterChenge(racketNumber);
		}

		string name = data.name;
		// The Japanese name is shown only when the language is Japanese; every other language uses
		// the English name.
		if (Language.NowLanguage != Language.LANGUAGE.Japanese)
		{
			name = data.nameEng;
		}
		nameText.text = name;
	}
}
