/*
 * Shows four racket stats as fill bars, taken from the player's racket data or from one AI
 * parameter entry, and shows question marks with empty bars instead when the stats are locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParameterCheck : MonoBehaviour
{

    [ SerializeField ] private Image powerPara;
    [ SerializeField ] private Image spinPara;
    [ SerializeField ] private Image controlPara;
    [ SerializeField ] private Image staminaPara;
    [ SerializeField ] private GameObject[] paraQuestionMarks;
    /// <summary>
    /// Last lock state applied to the question marks. It starts false, which matches the hidden
    /// marks that Start sets.
    /// </summary>
    private bool lockCheck;

    private void Start()
    {
        for ( int i = 0; i < this.paraQuestionMarks.Length; ++i )
        {
            this.paraQuestionMarks[ i ].SetActive( false );
        }
    }

    private void Update()
    {
    }

    public void ParameterCheckButton( int aiNumber, bool isPlayer = false, bool isLock = false )
    {
        // The marks are toggled only when the lock state changes, so repeated calls with the same
        // flag leave them alone.
        if ( isLock != this.lockCheck )
        {
            for ( int i = 0; i < this.paraQuestionMarks.Length; ++i )
            {
                this.paraQuestionMarks[ i ].SetActive( isLock );
            }
            this.lockCheck = isLock;
        }
        if ( isLock )
        {
            this.powerPara.fillAmount = 0.0f;
            this.spinPara.fillAmount = 0.0f;
            this.controlPara.fillAmount = 0.0f;
            this.staminaPara.fillAmount = 0.0f;
        }
        else
        {
            // Each fill is a rank divided by a max rank. For example, a rank of 3 over a max of 5
            // gives 0.6.
            float powerMaxRank = RacketData.PowerMaxRank;
            float staminaMaxRank = RacketData.StaminaMaxRank;
            if ( isPlayer )
            {
                this.powerPara.fillAmount = RacketData.powerRank / powerMaxRank;
                this.spinPara.fillAmount = RacketData.spinRank / powerMaxRank;
                this.controlPara.fillAmount = RacketData.controlRank / staminaMaxRank;
                this.staminaPara.fillAmount = RacketData.staminaRank / staminaMaxRank;
            }
            else
            {
                // aiNumber is read only on this branch, and it must be a valid index into
                // EnemyAI.aiPara.
                this.powerPara.fillAmount = EnemyAI.aiPara[ aiNumber ].power / powerMaxRank;
                this.spinPara.fillAmount = EnemyAI.aiPara[ aiNumber ].spin / powerMaxRank;
                this.controlPara.fillAmount = EnemyAI.aiPara[ aiNumber ].control / staminaMaxRank;
                this.staminaPara.fillAmount = EnemyAI.aiPara[ aiNumber ].stamina / staminaMaxRank;
            }
        }
    }
}
