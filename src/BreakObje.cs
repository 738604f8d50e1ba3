/*
 * A breakable target for training drills. Start scales it from a per-level size table, and Update
 * keeps its collider enabled only while the game controller reports a player shot. The collider is
 * a trigger only while the player's hit count is zero. When a ball with an active trail enters the
 * trigger, it plays a break sound and swaps its "Panel" child for falling fragment children. It
 * then schedules its own destruction after the controller's interval, clears the shot flag and
 * starts the checker's coroutine that sets up the next target.
 */
using UnityEngine;

public class BreakObje : MonoBehaviour {


    public TrainingCheck check;
    public TrailRenderer ballTrail;
    /// <summary>
    /// Holds the last seen shot flag, so the collider is toggled only when PlayerShot changes, not
    /// every frame.
    /// </summary>
    private bool collision = false;

    public PlayerRacket player;

    public TrainingGameController gameController;

    [SerializeField]
    float[] levelSize;

    [SerializeField]
    Vector3[] positions;
    public Vector3[] SetPositions
    {
        get { return positions; }
    }

    // Use this for initialization
    void Start () {

        // levelSize needs an entry for each training level index that can be selected.
        float size = levelSize[TrainingGameController.trainingLevel];
        transform.localScale = new Vector3(size, size, size);
    }
	
	void Update () {
        bool shot = gameController.PlayerShot;

        if (!collision && shot)
        {
            collision = true;
            GetComponent<Collider>().enabled = true;
            
        }
        else if (collision && !shot)
        {
            collision = false;
            GetComponent<Collider>().enabled = false;
        }


        // The collider is a trigger only while the player's hit count is zero; otherwise it acts
        // as a solid collider.
        if (player.GetHitNumber == 0)
        {
            GetComponent<Collider>().isTrigger = true;
        }
        else
        {
            GetComponent<Collider>().isTrigger = false;
        }

    }

    void OnTriggerEnter(Collider other)
    {
        // A ball whose trail is off does not break the target.
        if (!ballTrail.enabled)
        { return; }

        if (other.tag == "Ball")
        {
            Breake();

            Destroy(this.gameObject, gameController.IntervalTime);
            // Clearing PlayerShot makes the next Update disable the collider, so the same shot
            // cannot trigger another break before the delayed Destroy.
            gameController.PlayerShot = false;

            StartCoroutine(check.NextBreakObjeSet());
        }
    }

    void Breake()
    {
        SoundManager.PlaySe(SoundName.Se.SE_Break.ToString());

        // GetComponentInChildren returns this object's own Transform first, so the loop below
        // walks its direct children.
        Transform trans = GetComponentInChildren<Transform>();

        foreach(Transform child in trans)
        {
            if (child.name == "Panel") { child.gameObject.SetActive(false); }
            else
            {
                child.gameObject.SetActive(true);
                child.GetComponent<Collider>().enabled = true;
                // A Rigidbody is added only once per fragment, with a mass of 0.0001; later breaks
                // reuse it and just turn gravity on.
                if(child.GetComponent<Rigidbody>() == null)
                {
                    child.gameObject.AddComponent<Rigidbody>();
                    child.gameObject.GetComponent<Rigidbody>().mass = 0.0001f;
                }
                child.gameObject.GetComponent<Rigidbody>().useGravity = true;
            }

        }
    }
}
