/*
 * Recycles a fixed set of equally sized UI nodes so a list along one axis seems to scroll without
 * end; the height flag picks the axis. Initialize lays the nodes out in a row from one node's size
 * and moves the viewport to the start index. It also derives two thresholds, one node size either
 * side of the viewport, and two slots just past each end of the row. InfiniteScrollUpdate has to
 * be called from outside every frame: it advances any button-driven lerp and then runs WarpCheck.
 * WarpCheck moves the node at one end of the row to the slot past the other end whenever the
 * viewport crosses a threshold, then shifts thresholds and slots by one node. nodeList is kept in
 * position order, lowest first, so its first and last entries are the two ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class InfiniteScroll : MonoBehaviour
{
	//【高さ】
	[SerializeField] bool height = true;
	/// <summary>
	/// Crossing either threshold triggers a warp in WarpCheck, after which both thresholds move one
	/// node size in the same direction.
	/// </summary>
	float topChengePos, downChengePos;	//上下何pxで配列を移動させるか
	/// <summary>
	/// The gap between the two slots stays (Count+1) node sizes in every start case, because each
	/// warp shifts both slots by the same amount.
	/// </summary>
	float topSetPos, downSetPos;		//配列をどこにセットするか、上追い下追いでで常に一つ前を参照
	//【幅】
	float leftChengePos, rightChengePos;	//左右何pxで配列を移動させるか
	float leftSetPos, rightSetPos;			//配列をどこにセットするか、左追い右追いで常に一つ先を参照

	//【参照】
	[SerializeField] ScrollRect scrollRect = null;	//ScrollRect取得

	//【要素】
	[SerializeField] int insNodeCount = 10;			//要素数
	/// <summary>
	/// Ordered by position along the axis, lowest first, so index 0 and the last index are the
	/// nodes that WarpCheck moves.
	/// </summary>
	List<RectTransform> nodeList = new List<RectTransform>();
	[SerializeField] RectTransform viewPort = null;	//自分で移動させる親
	Vector2 nodeSize = Vector2.zero;				//一つ目の要素の大きさ、これを元に各種数値を算出
	Vector2 viewOldPos = Vector2.zero;				//一つ前のビューポートの位置
	[SerializeField] GameObject autoMoveFilter;		//オートしたオブジェクトを触れないようにするオブジェ

	[SerializeField] bool nodeStop;					//【稼働管理】要素一つたりスクロールさせたい用
	bool nodeStopMove;
	float nodeStopStartPos, nodeStopEndPos, nodeStopTime;

	bool buttonMove;								//ボタンで動いてるフラグ
	float buttonMoveTime;							//ボタンで動いてる時間で管理、一秒たったら切る
	/// <summary>
	/// The lerp parameter grows by this much per second, so a move lasts 1/speed seconds: 20 gives
	/// 0.05 s.
	/// </summary>
	[SerializeField] float buttonMoveSpeed = 20f;	//ボタンで移動する時の速度
	Vector2 buttonStartPos = Vector2.zero;			//ボタンで移動する際、移動開始端点を記録する
	Vector2 buttonEndPos = Vector2.zero;			//ボタンで移動する際、移動終点を記録する

	public bool GetButtonMove
	{
		get
		{
			return buttonMove;
		}
	}

	/// <summary>
	/// Example for the height case with 5 nodes of size 100 and startNumber 2: nodes sit at 0 to
	/// 400, the viewport goes to -200, the thresholds become -300 and -100, and the slots become
	/// 500 (one past the last node) and -100 (one before the first).
	/// </summary>
	public void Initialize( List<RectTransform> nodes, RectTransform nodeOriginal, int startNumber )	//インフィニティスクロールの初期化
	{
		// Every node is assumed to be the same size as this original.
		nodeSize = nodeOriginal.sizeDelta;	//テキストの大きさを参照、パネルの大きさでも良いかもしれない

		if( autoMoveFilter != null ) autoMoveFilter.SetActive( false );

		nodeList = nodes;

		for( int i = 0; i < nodeList.Count; i++ )	//初期化での要素の配置
		{
			Vector2 nodePos = Vector2.zero;

			if( height )
			{
				nodePos.y = nodeSize.y * i;
			}
			else
			{
				nodePos.x = nodeSize.x * i;
			}

			nodeList[i].transform.localPosition = nodePos;
		}

		float addSetPos = 1;	//配置開始部分用の演算
		float clipPos = 0;

		// At index 0 the last node is wrapped to the slot before the first one, so a node already
		// sits on that side. With 5 nodes of size 100 the row becomes -100 to 300, and clipPos and
		// addSetPos move the slots to 400 and -200 to match.
		if( startNumber == 0 )	
		{
			RectTransform warpNode = nodeList[nodeList.Count - 1];

			warpNode.transform.SetSiblingIndex( 1 );	//大きさが0の要素との行列入れ替え。0番目で行列入れ替えした際に余計な表示が入るため

			if( height )
			{
				warpNode.transform.localPosition = new Vector2( warpNode.transform.localPosition.x, -nodeSize.y );		//大きさが0の要素の配置。下から
			}
			else
			{
				warpNode.transform.localPosition = new Vector2( -nodeSize.x,warpNode.transform.localPosition.y );		//大きさが0の要素の配置。右から
			}

			for( int i = nodeList.Count - 1; i >= 0; i-- )
			{
				if( i != 0 )
				{
					nodeList[i] = nodeList[i - 1];	//実際に切りとった配列を参照してるので要素が入り替われば書き換わる
				}
				else
				{
					nodeList[i] = warpNode;				//大きさが0の要素の参照を調整して入れ替え
				}
			}

			// clipPos and addSetPos shift both set positions one node down (left), to match the node that
			// was already moved.
			clipPos = 1;	//演算用下からなので-1をかけたい
			addSetPos = 0;
		}
		else if( startNumber == nodeList.Count - 1 )
		{
			// Mirror case for the last index: the first node is wrapped to Count node sizes, just
			// past the last one. With 5 nodes of size 100 it goes to 500, and the slots become 600
			// and 0.
			RectTransform warpNode = nodeList[0];

			warpNode.transform.SetSiblingIndex( nodeList.Count );	//大きさが0。configの数無いから補正

			if( height )
			{
				warpNode.transform.localPosition =
					new Vector2(warpNode.transform.localPosition.x, nodeSize.y * nodeList.Count);	//大きさが0。上から
			}
			else
			{
				warpNode.transform.localPosition =
					new Vector2( nodeSize.x * nodeList.Count, warpNode.transform.localPosition.y );	//大きさが0。左から
			}

			for( int i = 0; i < nodeList.Count; i++ )
			{
				if( i != nodeList.Count - 1 )
				{
					nodeList[i] = nodeList[i + 1];
				}
				else
				{
					nodeList[i] = warpNode;
				}
			}

			addSetPos = 2;
			clipPos = -1;
		}

		if( height )
		{
			viewPort.localPosition = new Vector2( viewPort.localPosition.x, -nodeSize.y * startNumber );	//ビューポートを与えられた数値に設置

			Vector2 ViewPortPos = viewPort.localPosition;	//ビューポートの位置を参照

			topChengePos = ViewPortPos.y - nodeSize.y;
			downChengePos = ViewPortPos.y + nodeSize.y;
			topSetPos = ( nodeList.Count - 1 ) * nodeSize.y + nodeSize.y * addSetPos;
			downSetPos = -nodeSize.y + -nodeSize.y * clipPos;
		}
		else
		{
			viewPort.localPosition = new Vector2( -nodeSize.x * startNumber, viewPort.localPosition.y );	//ビューポートを与数値に設置

			Vector2 ViewPortPos = viewPort.localPosition;	//ビューポートの位置を参照

			// The horizontal thresholds are mirrored, with left above the start x and right below
			// it, which matches the comparisons in WarpCheck.
			leftChengePos = ViewPortPos.x + nodeSize.x;
			rightChengePos = ViewPortPos.x - nodeSize.x;
			leftSetPos = -nodeSize.x + -nodeSize.x * clipPos;
			rightSetPos = ( nodeList.Count - 1 ) * nodeSize.x + nodeSize.x * addSetPos;
		}
	}

	/// <summary>
	/// A running button move is advanced before WarpCheck, so a move that ends on a threshold warps
	/// during that same call.
	/// </summary>
	public void InfiniteScrollUpdate()
	{
		//【ボタン移動用】
		if( buttonMove )
		{
			buttonMoveTime += Time.deltaTime * buttonMoveSpeed;
			viewPort.localPosition = Vector2.Lerp( buttonStartPos, buttonEndPos, buttonMoveTime );
			// Vector2.Lerp clamps its parameter, so the position never passes buttonEndPos; the
			// explicit set below snaps it exactly when the move finishes.
			if( buttonMoveTime > 1f )
			{
				buttonMove = false;
				viewPort.localPosition = buttonEndPos;
				if( autoMoveFilter != null ) autoMoveFilter.SetActive( false );
			}
		}
	
		WarpCheck();	//【継続処理、Update？】
	}

	/// <summary>
	/// Moves at most one node per call, so if the viewport passes several node sizes in one frame,
	/// the remaining warps happen on the following calls. Trace with the Initialize example: when
	/// the viewport reaches -300, the node at 0 moves to 500, the slots become 600 and 0, and the
	/// thresholds become -400 and -200.
	/// </summary>
	void WarpCheck()
	{
		if( height )
		{
			if( viewPort.localPosition.y <= topChengePos )
			{
				// The lowest node becomes the last sibling and moves to the top slot; the list is
				// then rotated left so it stays ordered lowest first.
				RectTransform warpNode = nodeList[0];

				warpNode.transform.SetSiblingIndex( nodeList.Count );
				warpNode.transform.localPosition = new Vector2( warpNode.transform.localPosition.x, topSetPos );

				topSetPos += nodeSize.y;
				downSetPos += nodeSize.y;

				for( int i = 0; i < nodeList.Count; i++ )
				{
					if( i != nodeList.Count - 1 )
					{
						nodeList[i] = nodeList[i + 1];
					}
					else
					{
						nodeList[i] = warpNode;
					}
				}

				topChengePos -= nodeSize.y;
				downChengePos -= nodeSize.y;
			}
			else if( viewPort.localPosition.y >= downChengePos )
			{
				// Opposite case: the highest node goes to sibling index 1 and the bottom slot, and
				// the list is rotated right.
				RectTransform warpNode = nodeList[nodeList.Count - 1];

				warpNode.transform.SetSiblingIndex( 1 );
				warpNode.transform.localPosition = new Vector2( warpNode.transform.localPosition.x,downSetPos );

				topSetPos -= nodeSize.y;
				downSetPos -= nodeSize.y;

				for( int i = nodeList.Count - 1; i >= 0; i-- )
				{
					if( i != 0 )
					{
						nodeList[i] = nodeList[i - 1]; 
					}
					else
					{
						nodeList[i] = warpNode;
					}
				}
				topChengePos += nodeSize.y;
				downChengePos += nodeSize.y;
			}
		}
		else
		{
			if( viewPort.localPosition.x <= rightChengePos )
			{
				RectTransform warpNode = nodeList[0];

				warpNode.transform.SetSiblingIndex( nodeList.Count );
				// Horizontal warps set y to 0 instead of keeping the node's current y.
				warpNode.transform.localPosition = new Vector2( rightSetPos, 0 );

				leftSetPos += nodeSize.x;
				rightSetPos += nodeSize.x;

				for( int i = 0; i < nodeList.Count; i++ )
				{
					if( i != nodeList.Count - 1 )
					{
						nodeList[i] = nodeList[i + 1];
					}
					else
					{
						nodeList[i] = warpNode;
					}
				}
				leftChengePos -= nodeSize.x;
				rightChengePos -= nodeSize.x;
			}
			else if( viewPort.localPosition.x >= leftChengePos )
			{
				RectTransform warpNode = nodeList[nodeList.Count - 1];

				warpNode.transform.SetSiblingIndex( 1 );
				warpNode.transform.localPosition = new Vector2( leftSetPos,0 );

				leftSetPos -= nodeSize.x;
				rightSetPos -= nodeSize.x;

				for( int i = nodeList.Count - 1; i >= 0; i-- )
				{
					if( i != 0 )
					{
						nodeList[i] = nodeList[i - 1];
					}
					else
					{
						nodeList[i] = warpNode;
					}
				}
				leftChengePos += nodeSize.x;
				rightChengePos += nodeSize.x;
			}
		}
	}

	/// <summary>
	/// Aims the move exactly at a threshold, so the last frame of the move triggers one warp and
	/// the list advances by one node. The call is ignored while a move is running. ScrollRect
	/// inertia is stopped so it cannot fight the lerp, and autoMoveFilter stays shown until the
	/// move ends.
	/// </summary>
	public void ButtonMoveHeight( bool up )	//上下ボタン呼んだ際に上下スクロールさせる之が一番呼びたいメソッド
	{
		if( buttonMove ) return;	//動作中じゃないことが前提で動く

		if( autoMoveFilter != null ) autoMoveFilter.SetActive( true );
		if( scrollRect != null ) scrollRect.StopMovement();	//スクロール停止

		buttonStartPos = viewPort.localPosition;	//開始位置を保存

		if( up )	//終了位置をどっちに揃えるか。下が上方向行移動の挙動となる。チョロッと手動式なのはめんどいから
		{
			buttonEndPos = new Vector2( buttonStartPos.x, topChengePos );
		}
		else
		{
			buttonEndPos = new Vector2( buttonStartPos.x, downChengePos );
		}

		buttonMoveTime = 0f;	//ラープ作業を最初から始めれるように
		buttonMove = true;
	}

	/// <summary>
	/// Same as ButtonMoveHeight for the horizontal axis, except that buttonMove is not checked, so
	/// a call during a move restarts the lerp from the current position.
	/// </summary>
	public void ButtonMoveWide( bool left )
	{
		if( autoMoveFilter != null ) autoMoveFilter.SetActive( true );
		if( scrollRect != null ) scrollRect.StopMovement();

		buttonStartPos = viewPort.localPosition;

		if( left )
		{
			buttonEndPos = new Vector2( leftChengePos, buttonStartPos.y );
		}
		else
		{
			buttonEndPos = new Vector2( rightChengePos, buttonStartPos.y );
		}

		buttonMoveTime = 0f;
		buttonMove = true;
	}
}
