/// <summary>
/// Holds one computer opponent's settings: identity, level, preferred shot style, movement and stat
/// values, racket and material numbers, names, rank, reward points and country. It also holds a
/// seven-slot aim weight array and a set of 7x7 integer tables named after rally length, player
/// positions and ball height. The constructor copies its arguments. It stores 100 minus addPoint
/// both in the addPoint field and in the aimPoint slot that matches the chosen style. Two static
/// helpers turn a level number or a style value into a fixed display label, and fall back to an
/// empty string for any value they do not list.
/// </summary>
public class AIParameter
{
    /// <summary>
    /// The first twelve members have explicit values 0 to 11, and the rest continue implicitly from
    /// there, so Belarus is 12 and America is 22. Inserting a member in the middle of the implicit
    /// run shifts every value after it.
    /// </summary>
    public enum Country
    {
        Germany = 0,
        China = 1,
        HongKong = 2,
        Japan = 3,
        France = 4,
        SouthKorea = 5,
        Portugal = 6,
        Brazil = 7,
        Egypt = 8,
        Sweden = 9,
        Taipei = 10,
        Nigeria = 11,
        /// <summary>
        /// Implicit numbering starts here at 12, one past Nigeria's explicit 11.
        /// </summary>
        Belarus,
        Denmark,
        Singapore,
        Kazakhstan,
        Ukraine,
        Belgium,
        Austria,
        England,
        India,
        Spain,
        America

    }

    public int EnemyId = 0;
    public int level = 0;
    /// <summary>
    /// The integer value of this style indexes aimPoint in the constructor, so it must fall in 0 to
    /// 6 or the write there throws an IndexOutOfRangeException.
    /// </summary>
    public EnemyAI.EnemyStyle aim = 0;
    /// <summary>
    /// Holds the inverse of the constructor argument: passing 30 stores 70 here.
    /// </summary>
    public int addPoint = 0;
    public float moveSpeed = 0;
    public float distanceGiveUp = 0;
    public int curvePercent = 0;
    public float stamina = 0;
    public float power = 0;
    public float spin = 0;
    public float control = 0;
    public int racketNumber = 0;
    public int materialNumber = 0;
    public string nameJPN = null;
    public string nameENG = null;
    /// <summary>
    /// rank and rankEng start as empty strings, not null, unlike the two name fields.
    /// </summary>
    public string rank = string.Empty;
    public int getPoint = 0;
    public Country country = 0;
    public string rankEng = string.Empty;

    /// <summary>
    /// Seven weights, one per style index. The constructor fills only the slot for aim, so the
    /// other six stay 0.
    /// </summary>
    public int[] aimPoint = new int[7];

    /// <summary>
    /// Every 7x7 table below is an instance field initializer, so each AIParameter gets its own
    /// fresh arrays, and editing one opponent's table does not change another's. Each row has seven
    /// entries, the same length as aimPoint.
    /// </summary>
    public int[][] RallyLessCount = new int[][]
    {
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,   20,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
        new int[7]  {   10,   10,   10,     0,    0,    0,    0},
    };

    public int[][] RallyManyCount = new int[][]
    {
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,   30,   0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
    };

    public int[][] Player1Center = new int[][]
    {
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,   40,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
        new int[7]  {    0,    5,    0,     5,   50,    0,    0},
    };

    public int[][] Player1Side = new int[][]
    {
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,   50,    50,    0,    0,    0},
        new int[7]  {    0,   40,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
        new int[7]  {    0,    0,   10,     5,    0,   10,    5},
    };

    /// <summary>
    /// Unlike the tables above, this one mixes positive and negative entries, so its values can
    /// subtract as well as add.
    /// </summary>
    public int[][] Player1Back = new int[][]
    {
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,   50,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,  -50,  -50},
        new int[7]  {    0,    0,    0,     0,  -50,  -50,  -50},
        new int[7]  {    0,    0,    0,     0,   50,  -50,  -50},
        new int[7]  {    0,    0,   10,     0,   40,   -5,    0},
    };

    public int[][] Player1Middle = new int[][]
    {
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
        new int[7]  {    0,    0,   30,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
        new int[7]  {    0,    0,    5,    10,   70,    5,    0},
    };

    /// <summary>
    /// Holds the most negative entries among the player-one tables, -200 in the fifth column of the
    /// last two rows.
    /// </summary>
    public int[][] Player1Front = new int[][]
    {
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,   50,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
        new int[7]  {    0,   70,   50,     0,  -50,  -50,  -50},
        new int[7]  {    0,    0,    0,    40, -200,    0,    0},
        new int[7]  {    0,    0,    0,    40, -200,   40,   40},
    };

    public int[][] Player2Center = new int[][]
    {
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,    40,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
        new int[7]  {   10,    0,    0,    40,    0,    0,    0},
    };

    public int[][] Player2Side = new int[][]
    {
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,   50,    0,    50,    0,    0,    0},
        new int[7]  {    0,   40,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
        new int[7]  {    0,    5,    5,    10,   50,    0,    0},
    };

    /// <summary>
    /// The first column holds large negative values, -100 and -500, far beyond the other tables'
    /// -50 to 90 range.
    /// </summary>
    public int[][] Player2SideOut = new int[][]
    {
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  { -100,    0,    0,     0,    0,    0,    0},
        new int[7]  { -100,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  { -500,    0,    0,     0,    0,    0,    0},
        new int[7]  { -500,    0,    0,     0,   90,    0,    0},
        new int[7]  { -500,    0,    0,     0,   90,    0,    0},
    };

    public int[][] Player2Back = new int[][]
    {
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,   50},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
        new int[7]  {    5,    0,    0,     5,   20,    0,   10},
    };

    public int[][] Player2Middle = new int[][]
    {
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
        new int[7]  {   10,    0,    0,    10,   50,    0,   10},
    };

    public int[][] Player2Front = new int[][]
    {
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,  -50,  -50},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
        new int[7]  {    0,    5,    0,     5,   70,   10,    0},
    };

    public int[][] BallPositionHigh = new int[][]
    {
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,  -50,  -50},
        new int[7]  {    0,    0,    0,     0,   50,    0,    0},
        new int[7]  {    0,    5,    0,     5,   70,    0,    0},
    };

    public int[][] BallPositionLow = new int[][]
    {
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    0,    0,     0,    0,    0,    0},
        new int[7]  {    0,    5,    0,     5,    0,    0,    0},
    };

    /// <summary>
    /// Takes every setting in the same order as the fields. addPoint is inverted before it is
    /// stored: the field and the aimPoint slot both receive 100 minus the argument.
    /// </summary>
    public AIParameter(int EnemyId, int level, EnemyAI.EnemyStyle aim, int addPoint, 
        float moveSpeed, float distanceGiveUp, int curvePercent, float stamina, float power, float spin, float control, 
        int racketNumber, int materialNumber, string nameJPN, string nameENG, string rank, int getPoint, AIParameter.Country country, string rankEng)
    {
        this.EnemyId = EnemyId;
        this.level = level;
        this.aim = aim;
        // Example: an argument of 25 stores 75.
        this.addPoint = 100 - addPoint;
        this.moveSpeed = moveSpeed;
        this.distanceGiveUp = distanceGiveUp;
        this.curvePercent = curvePercent;
        this.stamina = stamina;
        this.power = power;
        this.spin = spin;
        this.control = control;
        this.racketNumber = racketNumber;
        this.materialNumber = materialNumber;
        this.nameJPN = nameJPN;
        this.nameENG = nameENG;
        this.rank = rank;
        this.getPoint = getPoint;
        this.country = country;
        this.rankEng = rankEng;

        if (GameControllerBase.IsDebug)
        {
            for (int count = 0; count < aimPoint.Length; count++)
            {
                aimPoint[count] = 0;
            }
        }

        // The constructor parameter aim shadows the field, but both hold the same value here.
        // Example: a style whose value is 4, with addPoint 30, sets aimPoint[4] to 70 and leaves
        // the other six slots at 0.
        aimPoint[(int)aim] = 100 - addPoint;
    }

    /// <summary>
    /// Maps levels 1 through 7 to a fixed label. Any other value, including 0 and negatives, falls
    /// to default and returns string.Empty rather than null.
    /// </summary>
    public static string LevelPlayStyle(int level)
    {
        string kind = string.Empty;

        switch (level)
        {
            case 1:
                kind = "得意な打球のみ";
                break;

            case 2:
                kind = "ミスだけはしない";
                break;

            case 3:
                kind = "相手の状況で判断";
                break;

            case 4:
                kind = "自分の状況で判断";
                break;

            case 5:
                kind = "防御優先";
                break;

            case 6:
                kind = "攻撃優先";
                break;

            case 7:
                kind = "バランス";
                break;


            default:
                break;
        }

        return kind;
    }

    /// <summary>
    /// Maps each of the seven listed EnemyStyle values to a label. Any value outside those cases
    /// returns string.Empty.
    /// </summary>
    public static string AimBall(EnemyAI.EnemyStyle aim)
    {
        string kind = string.Empty;

        switch (aim)
        {
            case EnemyAI.EnemyStyle.AimPlayer:
                kind = "プレイヤー狙い";
                break;

            case EnemyAI.EnemyStyle.OppositeSide:
                kind = "プレイヤーがいないところを狙う";
                break;

            case EnemyAI.EnemyStyle.CenterAim:
                kind = "真ん中を狙う";
                break;

            case EnemyAI.EnemyStyle.EdgeAim:
                kind = "端を狙う";
                break;

            case EnemyAI.EnemyStyle.Speed:
                kind = "速い打球";
                break;

            case EnemyAI.EnemyStyle.Lob:
                kind = "ロブ";
                break;

            case EnemyAI.EnemyStyle.DropShot:
                kind = "ドロップショット";
                break;

            default:
                break;
        }

        return kind;
    }
}
