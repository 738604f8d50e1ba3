/*
 * Switches the serve indicators in a score display between player and opponent. ServeCountCheck
 * sets serveCount from the serve number and shows the serving side's icon group, ServeHit lowers
 * the count by one, and IconsCheck shows the icons whose index is at most serveCount and hides the
 * rest.
 */
using UnityEngine;

public class ScoreBoard : MonoBehaviour
{
	[SerializeField] GameObject serverLinePlayer;       //画面側のサーバー切り替え用オブジェクト
	[SerializeField] GameObject serverLineEnemy;
	[SerializeField] GameObject playerServeIconParent;  //プレイヤー、エネミーのサーブ回数表示アイコン用オブジェ
	[SerializeField] GameObject enemyServeIconParent;
	[SerializeField] GameObject[] playerServeIcons;     //プレイヤーのサーブ回数表示アイコン
	[SerializeField] GameObject[] enemyServeIcons;      //エネミーのサーブ回数表示アイコン
	int serveCount;

	public void ServerLineChenge( bool serverIsPlayer )	//サーバー切り替え信号
	{
		ServeActiveChenge( serverLinePlayer, serverLineEnemy, serverIsPlayer );
	}

	public void ServeCountCheck( int serveNumber, bool serverIsPlayer )	//サーブ回数表示アイコン切り替え信号。ゲーム停止してるとき呼ぶ
	{
		// serveCount is the highest icon index shown: serveNumber 0 gives 1, which shows icons 0
		// and 1, and serveNumber 1 gives 0, which shows only icon 0.
		serveCount = 1 - serveNumber;

		ServeActiveChenge( playerServeIconParent, enemyServeIconParent, serverIsPlayer );

		IconsCheck( serverIsPlayer );
	}

	public void ServeHit( bool serverIsPlayer )	//サーブ打ったときに使う。IconCheckの補完
	{
		serveCount--;

		IconsCheck( serverIsPlayer );
	}

	void IconsCheck( bool serverIsPlayer )	//サーブ回数表示アイコンを切り替える
	{
		GameObject[] icons = playerServeIcons;

		if( !serverIsPlayer )
		{
			icons = enemyServeIcons;
		}

		// Clamped at -1, which shows no icon, so extra ServeHit calls cannot push the count lower.
		if( serveCount < 0 )
		{
			serveCount = -1;
		}

		for( int i = 0; i < icons.Length; i++ )
		{
			if( i <= serveCount )
			{
				icons[i].SetActive( true );
			}
			else
			{
				icons[i].SetActive( false );
			}
		}
	}

	void ServeActiveChenge( GameObject playerObje, GameObject enemyObje, bool serverIsPlayer )
	{
		if( playerObje == null || enemyObje == null ) return;	//NULLチェック

		if( serverIsPlayer )	//切り替え信号が来たら片方を非表示片方表示
		{
			playerObje.SetActive( true );
			enemyObje.SetActive( false );
		}
		else
		{
			playerObje.SetActive( false );
			enemyObje.SetActive( true );
		}
	}
}
