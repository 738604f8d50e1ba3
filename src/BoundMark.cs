using System.Collections;
using UnityEngine;

/// <summary>
/// The mark where the ball landed. The ball puts it down at each bounce; a racket that returns the
/// ball takes it away.
/// </summary>
public class BoundMark : MonoBehaviour
{
    [SerializeField] private float lostTime = 0.3f;
    private int markCount;

    public void MarkSet(Vector3 position)
    {
        markCount++;
        transform.position = position;
        gameObject.SetActive(true);
    }

    public IEnumerator MarkLost()
    {
        int count = markCount;
        yield return new WaitForSeconds(lostTime);
        // 消す前に次のバウンドで置き直されていたら残す
        if (count == markCount)
        {
            gameObject.SetActive(false);
        }
    }
}
