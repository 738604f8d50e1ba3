/// <summary>
/// Holds one stage's master data, plus the current stage number and training flag, which are static
/// and shared across screens. The constructor casts its int stage type to the enum (0 normal, 1
/// gimmick, 2 training). StageMaxClearCheck raises SaveData.MaxClearStage to the current stage
/// number only when higher. For example, with a max of 4, stage 6 sets 6, while stage 3 leaves 4.
/// </summary>
public class StageMst
{
	public enum StageType
	{
		NormalStage = 0,
		GimmickStage = 1,
		TrainingStage = 2
	}

	public int stageID;

	public StageType stageType;

	public int stageNumber;

	public int enemyNumber;

	public int score;

	public int set;

	public int trainingLevel;

	public int trainingTime;

	private static int StageNum = 0;

	private static bool TrainingStage;

	public static int StageNumCheck
	{
		get
		{
			return StageNum;
		}
		set
		{
			StageNum = value;
		}
	}

	public static bool TrainingStageCheck
	{
		get
		{
			return TrainingStage;
		}
		set
		{
			TrainingStage = value;
		}
	}

	public StageMst(int stageID, int stageType, int stageNumber, int enemyNumber, int score, int set, int trainingLevel, int trainingTime)
	{
		this.stageID = stageID;
		this.stageType = (StageType)stageType;
		this.stageNumber = stageNumber;
		this.enemyNumber = enemyNumber;
		this.score = score;
		this.set = set;
		this.trainingLevel = trainingLevel;
		this.trainingTime = trainingTime;
	}

	public static void StageMaxClearCheck()
	{
		if (SaveData.MaxClearStage < StageNumCheck)
		{
			SaveData.MaxClearStage = StageNumCheck;
		}
	}
}
