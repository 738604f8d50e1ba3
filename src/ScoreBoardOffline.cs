/*
 * Animates an offline score board in three phases. BoardSlide starts a slide in from x 270 to 180,
 * and when it finishes, PointFlash starts blinking the scoring player's frame. BoardSlideHide, run
 * as a coroutine, waits and then slides the board back. ScoreBoardUpdate has to be called every
 * frame and runs one phase at a time, in the order slide-in, flash, slide-out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScoreBoardOffline : MonoBehaviour
{
	[SerializeField] GameObject player1Frame;
	[SerializeField] GameObject player2Frame;
	[SerializeField] GameObject pointGetFrame1;
	[SerializeField] GameObject pointGetFrame2;

	bool boardSlideActiveFlg;	//盤面スライド
	bool boardSlideHideFlg;
	bool pointFlashFlg;			//ポイントのフレーム点滅

	float slideMoveTime;
	float flashTime;
	float slideSpeed = 3f;

	bool pointIsPlayer1;
	GameObject flashObje;
	GameObject flashFrame;

	public void OffLineBattleInitialize()
	{
		transform.localPosition = new Vector3( 270, 0, 0 );
		pointGetFrame1.SetActive( false );
		pointGetFrame2.SetActive( false );
	}
	
	public void ScoreBoardUpdate()
	{
		if( boardSlideActiveFlg )		//盤面スライド
		{
			slideMoveTime += Time.deltaTime * slideSpeed;

			// slideSpeed 3 makes each slide last a third of a second; Lerp clamps, so x stops at
			// 180.
			transform.localPosition = new Vector3( Mathf.Lerp( 270f, 180f, slideMoveTime ), 0f, 0f );
			if( slideMoveTime >= 1f )
			{
				boardSlideActiveFlg = false;
				slideMoveTime = 0f;

				PointFlash( pointIsPlayer1 );
			}
		}
		else if( pointFlashFlg )		//ポイントのフレーム点滅
		{
			flashTime += Time.deltaTime * slideSpeed;

			// flashTime grows by 3 per second, so the frame and the point object swap every 0.5
			// units (about 0.17 s). Once 2.5 units have passed, the point object stays shown.
			if( flashTime > 2.5f || flashTime % 1f > 0.5f )
			{
				flashObje.SetActive( true );
				flashFrame.SetActive( false );
			}
			else
			{
				flashObje.SetActive( false );
				flashFrame.SetActive( true );
			}
		}
		else if( boardSlideHideFlg )	//盤面スライド
		{
			slideMoveTime += Time.deltaTime * slideSpeed;

			transform.localPosition = new Vector3( Mathf.Lerp( 180f, 270f, slideMoveTime ), 0f, 0f );
			if( slideMoveTime >= 1f )
			{
				boardSlideHideFlg = false;
				slideMoveTime = 0f;
			}
		}
	}

	public void BoardSlide(bool pointIsPlayer1)
	{
		// Resets the previous flash pair, showing the frame and hiding the point object, before a
		// new point starts.
		if( flashFrame != null ) flashFrame.SetActive( true );
		if( flashObje != null ) flashObje.SetActive( false );

		this.pointIsPlayer1 = pointIsPlayer1;
		slideMoveTime = 0f;
		boardSlideActiveFlg = true;
	}

	public void PointFlash ( bool pointIsPlayer1 )
	{
		if( pointIsPlayer1 )
		{
			flashObje = pointGetFrame1;
			flashFrame = player1Frame;
		}
		else
		{
			flashObje = pointGetFrame2;
			flashFrame = player2Frame;
		}
		flashTime = 0f;
		pointFlashFlg = true;
	}

	/// <summary>
	/// Clears pointFlashFlg because ScoreBoardUpdate checks the flash branch before the hide
	/// branch; while the flag is set, the slide back out cannot run.
	/// </summary>
	public IEnumerator BoardSlideHide( float waitTime )
	{
		yield return new WaitForSeconds( waitTime );

		pointFlashFlg = false;
		boardSlideHideFlg = true;
		slideMoveTime = 0f;
	}
}
