/*
 * Places a collectible coin on the table at a randomized grid cell, spins it every frame, and
 * awards it when a Ball-tagged collider enters its trigger. CoinSet must be called first: it
 * stores the BallBase and CoinEmergenceSet that Update, PosSet and BallHitAction read, then
 * positions and activates the object. With nonOverlap, taken cells are recorded in the shared
 * MassList so later coins skip them. On pickup the model shrinks each frame until destroyed, the
 * counters rise, and the whole object is destroyed 1.5 seconds later.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinHit : MonoBehaviour
{
    /// <summary>
    /// Degrees added to the model's Y rotation each frame, so spin speed depends on frame rate.
    /// </summary>
    [SerializeField] private float rotationSpeed = 1;

    /// <summary>
    /// Shared spawner state: it supplies MassList, VideoCoin and player1SpaceEmergence, and
    /// receives CoinGetCount.
    /// </summary>
    private CoinEmergenceSet coinEmergenceSet;
    [SerializeField] private GameObject coinModel;
    [SerializeField] private GameObject getParticle;
    private BallBase ball;
    private Collider collider;
    /// <summary>
    /// A value of 3 makes horizontal slots start at 0 instead of -vc in PosSet.
    /// </summary>
    private int gimmickNumber;
    /// <summary>
    /// Set on pickup; it drives the shrink in Update and keeps Update from re-enabling the
    /// collider.
    /// </summary>
    private bool smallMove;

    void Update()
    {
        // 回転
        if (coinModel != null)
        {
            // Only Y is advanced; X and Z are read back from eulerAngles each frame and kept.
            coinModel.transform.rotation = Quaternion.Euler
            (
                coinModel.transform.eulerAngles.x,
                coinModel.transform.eulerAngles.y + rotationSpeed,
                coinModel.transform.eulerAngles.z
            );

            if (smallMove)
            {
                // The X component is used as a uniform scale that drops by 0.05 per frame, so a
                // model at scale 1 is gone after 20 frames.
                float x = coinModel.transform.localScale.x - 2f * 0.025f;
                coinModel.transform.localScale = new Vector3(x, x, x);

                if(x <= 0)
                {
                    Destroy(coinModel);
                }
            }
        }

        // 、ファントム時は触れられなくする
        if (collider != null)
        {
            // The trigger is live only while ball.hitIsPlayer1 is true, and it is re-enabled then
            // only if the coin has not been collected.
            if (!collider.enabled && ball.hitIsPlayer1 && !smallMove)
            {
                collider.enabled = true;
            }
            else if(collider.enabled && !ball.hitIsPlayer1)
            {
                collider.enabled = false;
            }
        }
    }

    public void CoinSet(BallBase ball, CoinEmergenceSet coinEmergenceSet, int gimmickNumber, bool nonOverlap = false)
    {
        this.coinEmergenceSet = coinEmergenceSet;
        this.ball = ball;
        this.gimmickNumber = gimmickNumber;

        // The position is chosen before activation, so the coin never shows at its previous spot.
        PosSet(nonOverlap);
        this.gameObject.SetActive(true);
    }

    void PosSet(bool nonOverlap)
    {
        List<int>[] massList = coinEmergenceSet.MassList;
        collider = GetComponent < Collider >();
        collider.enabled = true; 

        Vector3 pos = Vector3.zero;
        float col = 0;  // 横
        float row = 0;  // 縦

        // 動画報酬値をクランプし、行数で分ける
        int vc = Mathf.Clamp(coinEmergenceSet.VideoCoin, 10, 50);
        vc = vc / massList.Length;

        // 横番号の下限（ギミック3の時は0から）
        int judge = -vc;
        if(gimmickNumber == 3)
        {
            judge = 0;
        }
        // Integer Random.Range excludes its upper bound, hence vc+1 and Length+1; r is 1-based and
        // later indexes MassList[r - 1].
        int c = UnityEngine.Random.Range(judge, vc+1);
        int r = UnityEngine.Random.Range(1, massList.Length + 1);

        // 被りをなくすために、横と縦に番号を振り過去に生成したコインがなければ生成する
        if (nonOverlap)
        {
            // 被り検索
            bool taken = false;
            for (int i = 0; i < massList[r - 1].Count; i++)
            {
                if (massList[r - 1][i] == c)
                {
                    taken = true;
                    break;
                }
            }

            if (taken)
            {
                // Retries with a fresh random cell; the return stops this call from placing the
                // coin again after the retry has already placed it.
                PosSet(nonOverlap);
                return;
            }
            // Claims the cell so later coins placed with nonOverlap skip it.
            coinEmergenceSet.MassList[r - 1].Add(c);
        }

        // 横
        float offset = 0;   // 少しずらした時ようの変数
        int rand = UnityEngine.Random.Range(0, 5);
        // Maps column c to an X shift within ±0.5; e.g. vc 10 and c 4 give 0.2.
        float coinShiftNum = 0.5f / vc * c;
        // Draws 0..3 out of 0..4, so 4 times in 5 a jitter of up to 0.2 pushes the coin further
        // from the centre line.
        if (rand < 4)
        {
            // ５分の4の確率でずらす
            offset = UnityEngine.Random.Range(0, 0.2f);
            if (c < 0)
            {
                coinShiftNum += -offset;
            }
            else if(c > 0)
            {
                coinShiftNum += offset;
            }
            else if ((c) % 2 == 1)
            {
                coinShiftNum += -offset;
            }
            else
            {
                coinShiftNum += offset;
            }
        }

        // The jitter can take X past ±0.5, so it is capped at ±0.6.
        coinShiftNum = Mathf.Clamp(coinShiftNum, -0.6f, 0.6f);

        // 縦
        offset = Random.Range(-0.1f, 0.1f);

        // Rows are spaced 0.25 apart with ±0.1 jitter; e.g. r 2 with offset 0.05 gives 0.55, then
        // it is kept within 0.25..1.25.
        row = 0.25f * r + offset;
        row = Mathf.Clamp(row, 0.25f, 1.25f);

        // When enabled, about half the coins are mirrored through the origin onto the opposite
        // side by negating both X and Z.
        if(coinEmergenceSet.player1SpaceEmergence)
        {
            int side = Random.Range(0, 2);
            if(side == 1)
            {
                coinShiftNum = -coinShiftNum;
                row = -row;
            }
        }

        // Height is fixed at 0.95 in world space.
        pos = new Vector3(coinShiftNum, 0.95f, row);
        transform.position = pos;
    }

    /// <summary>
    /// ボールと当たった時の判定
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {
        // Only objects tagged Ball collect the coin.
        if (other.tag == "Ball")
        {
            BallHitAction();
        }
    }

    void BallHitAction()
    {
        smallMove = true;

        SoundManager.PlaySe(SoundName.Se.SE_CoinGet.ToString());
        // Disabled at once so a further trigger contact cannot count the same coin twice.
        collider.enabled = false;
        coinEmergenceSet.CoinGetCount++;
        SaveData.CoinCount += 1;

        if (getParticle != null)
        {
            // The particle is parented to the coin, so it goes when the coin is destroyed.
            GameObject get_paticle = Instantiate(getParticle);
            get_paticle.transform.SetParent(transform);
            get_paticle.transform.localPosition = Vector3.zero;
        }

        // The delay lets the shrink and the particle play before the object is removed.
        Destroy(gameObject, 1.5f);
    }
}
