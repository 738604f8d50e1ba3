/*
 * A breakable target for the spin challenge, sized by the current training level. Its collider is
 * on only while the controller reports a player shot, so the ball can break it only during the
 * player's stroke. When the ball enters it, it plays a sound, hides the child named Panel and
 * drops every other child under gravity. It then schedules its parent for destruction and asks
 * TrainingCheck to score the hit and place the next target.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpinBreakObje : MonoBehaviour
{
    //チェッククラス
    public TrainingCheck check;
    //トレニンググームコントローラ
    public TrainingGameController gameControllerBase;
    //難易度ごとの大きさ
    [SerializeField] private float[] levelSize;
    /// <summary>
    /// Holds the collider state last applied, so the collider is switched only when PlayerShot
    /// changes and not on every frame.
    /// </summary>
    private bool collision;
    // Start is called before the first frame update
    void Start()
    {
        // trainingLevel indexes levelSize directly, so the array needs one entry for each level.
        // The select screen sets levels 0 to 2.
        float size = levelSize[TrainingGameController.trainingLevel];
        transform.localScale = new Vector3(size, size, size);
    }

    // Update is called once per frame
    void Update()
    {
        //プレイヤーのとき
        bool shot = gameControllerBase.PlayerShot;
        //接触判定ONOFFチェック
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
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Ball")
        {
            Breake();
            // The whole spot object, the parent, is removed only after IntervalTime, so the
            // released pieces fall first.
            Destroy(transform.parent.gameObject, gameControllerBase.IntervalTime);
            StartCoroutine(check.NextSpinCheckSet());
        }
    }
    private void Breake()
    {
        SoundManager.PlaySe(SoundName.Se.SE_Break.ToString());
        // GetComponentInChildren<Transform> finds this object's own transform first, so the loop
        // walks its direct children.
        Transform trans = GetComponentInChildren<Transform>();
        foreach (Transform childTransform in trans)
        {
            if (childTransform.name == "Panel")
            {
                childTransform.gameObject.SetActive(false);
            }
            else
            {
                childTransform.gameObject.SetActive(true);
                childTransform.GetComponent<Collider>().enabled = true;
                // A Rigidbody is added only once, with a very small mass, so the pieces barely
                // push the ball or each other.
                if (childTransform.GetComponent<Rigidbody>() == null)
                {
                    childTransform.gameObject.AddComponent<Rigidbody>();
                    childTransform.gameObject.GetComponent<Rigidbody>().mass = 0.0001f;
                }
                childTransform.gameObject.GetComponent<Rigidbody>().useGravity = true;
            }
        }
    }
}
