/*
 * Drives the opponent racket in training mode. Start picks the aim target from the chosen training
 * menu (the player in rally practice, the first spin target in spin practice, a fixed object
 * otherwise) before the base setup runs. Each frame it freezes during pause or game end and snaps
 * to its start position between serves. Otherwise it calls ServeMove until a ball is served, and
 * RallyMove only in rally practice after the player's shot. A ball trigger calls Hit, which may
 * retarget and marks the serve as done.
 */
using UnityEngine;
using UnityEngine.UI;


public class EnemyRacketTraining : EnemyRacket
{

    [Header("----------EnemyRacketTraining----------")]
    [SerializeField] TrainingGameController trainingGameController;
    [SerializeField] RacketTraining trainingPlayer;
    [SerializeField] TrainingCheck trainingCheck;
    [SerializeField] GameObject aimPosition;

    public GameObject[] spinAimPositions;

    bool spinTraining;


    [SerializeField] int[] rallyAiNumber;

    override protected void Start()
    {
        trainingEnemy = true;

        if (trainingGameController.menu == TrainingGameController.TrainingMenu.Spin)
        {
            spinTraining = true;
        }
        else
        {
            spinTraining = false;
        }

        if (trainingGameController.menu == TrainingGameController.TrainingMenu.Rally)
        {
            rallyTraining = true;
        }
        else
        {
            rallyTraining = false;
        }

        if (rallyTraining)
        {
            aimObje = trainingPlayer.gameObject;
        }
        else
        {
            if (spinTraining)
            {
                aimObje = spinAimPositions[0];
            }
            else
            {
                aimObje = aimPosition;
            }
        }

        aiNumberSet = true;
        // The default of 2 is replaced in rally practice by the entry for the current training
        // level, so rallyAiNumber needs an entry for every level index.
        setNumber = 2;
        if (rallyTraining)
        {
            hitPower = new Vector3(hitPower.x, 2.0f, hitPower.z);
            setNumber = rallyAiNumber[TrainingGameController.trainingLevel];
        }

        base.Start();

        // This is set after base.Start, so it replaces any controller the base setup assigned.
        gameControllerBase = trainingGameController;
    }

    void Update()
    {
        if (gameControllerBase.Pause || GameControllerBase.gameEnd)
        {
            return;
        }

        if (gameControllerBase.serveInterval)
        {
            transform.position = startRacketPosition;
            return;
        }

        if (trainingEnemy && !trainingGameController.ballServe)
        {
            ServeMove();
        }

        if (rallyTraining && trainingEnemy && trainingGameController.ballServe && gameControllerBase.PlayerShot)
        {
            RallyMove();
        }


        RacketRotation(transform.localPosition, 0.0f, false);

        ModelRotation();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Ball")
        {
            Hit();
        }
    }

    void Hit()
    {
        // Outside rally practice, a contact after the serve has happened is ignored, and so is a
        // ball whose rally is over (it would otherwise mark the next serve as done).
        if (trainingEnemy && (!rallyTraining && trainingGameController.ballServe) || ball.noHit)
        {
            return;
        }

        if (spinTraining)
        {
            // This index comes from TrainingCheck and must be within spinAimPositions.
            int aimNumber= trainingCheck.aimNumber;
            aimObje = spinAimPositions[aimNumber];
        }

        EnemyRacketHit();

        // Setting this stops ServeMove in Update, and outside rally practice it makes later
        // contacts return early.
        trainingGameController.ballServe = true;
    }

}
