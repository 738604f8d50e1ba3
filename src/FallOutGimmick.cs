/*
 * Drops a piece of the play area after the ball leaves contact with it during live play, and puts
 * it back once the rally ends. When the ball leaves, the piece passes itself to the FallOutManager
 * on its parent. Fall disables the collider and, after 0.1 s, turns on gravity through a
 * Rigidbody, which is removed 2 s later. Update waits for the rally to end and then starts Reset.
 * Reset removes the Rigidbody and, after 0.5 s, brings back the collider and the starting local
 * position.
 */
using UnityEngine;

public class FallOutGimmick : MonoBehaviour
{
    [SerializeField]
    GameControllerBase gameControllerBase;
    [SerializeField]
    BallBase ball;

    FallOutManager manager = null;//自分のいるエリアのマネージャー

    Collider col;

    bool fall;

    Vector3 defaultPos = Vector3.zero;


    private void Start()
    {
        manager = transform.parent.GetComponent<FallOutManager>();
        col = GetComponent<Collider>();

        defaultPos = transform.localPosition;
    }
    private void Update()
    {
        // Reset clears fall before its first wait. Each fall therefore starts Reset only once,
        // even though Update runs every frame while rallyEnd stays true.
        if (fall && ball.rallyEnd)
        {
            StartCoroutine(Reset());
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "Ball")
        {
            // No fall is triggered by a ball marked noHit, after the rally has ended, or during
            // the wait before a serve.
            if (ball.noHit || ball.rallyEnd || gameControllerBase.serveInterval)
            {
                return;
            }
            manager.FallCheck(this);
        }
    }

    public void Fall()
    {
        col.enabled = false;
        StartCoroutine(FallAction());
    }

    /// <summary>
    /// 落下させるコルーチン
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator FallAction()
    {
        yield return new WaitForSeconds(0.1f);

        if (GetComponent<Rigidbody>() == null)
        {
            gameObject.AddComponent<Rigidbody>();
        }
        GetComponent<Rigidbody>().useGravity = true;

        fall = true;
        StartCoroutine(FallStop());
    }

    /// <summary>
    /// 落下の終了
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator FallStop()
    {
        yield return new WaitForSeconds(2f);

        // If Reset has run within the 2 s, the piece is already being restored, so nothing more is
        // removed here.
        if (!fall)
        {
            yield break;
        }

        if (GetComponent<Rigidbody>() != null)
        {
            Destroy(gameObject.GetComponent<Rigidbody>());
        }
    }

    private System.Collections.IEnumerator Reset()
    {
        fall = false;

        if (GetComponent<Rigidbody>() != null)
        {
            Destroy(gameObject.GetComponent<Rigidbody>());
        }

        yield return new WaitForSeconds(0.5f);

        col.enabled = true;

        // The collider and position come back together after the 0.5 s wait, by which time the
        // Rigidbody is gone.
        transform.localPosition = defaultPos;
    }
}
