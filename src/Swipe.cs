/*
 * Detects a swipe on this object's collider and fires one of four events. A press records the
 * world-space start point and arms the check, and a release or leaving the collider computes the
 * drag vector and runs Check. Check picks the larger axis, requires it to exceed threshold,
 * invokes the matching event, then disarms and zeros the stored vectors.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// クリックされた箇所から
/// 上下左右どちらに
/// スワイプされたかどうか判定し、
/// 各方向のイベントを呼び出す
/// </summary>
public class Swipe : MonoBehaviour 
{
	/// <summary>
	/// スワイプ状態用バリュー
	/// </summary>
	private Vector3 start_pos;
	private Vector3 end_pos;
	private Vector3 direction;
	/// <summary>
	/// Starts true so a release or exit without a preceding press does nothing. Check sets it back,
	/// so only the first of exit and release after each press is judged.
	/// </summary>
	private bool limiter = true;

	/// <summary>
	/// それぞれの方向に対するイベント
	/// </summary>
	[SerializeField] private UnityEvent swipe_up;
	[SerializeField] private UnityEvent swipe_down;
	[SerializeField] private UnityEvent swipe_left;
	[SerializeField] private UnityEvent swipe_right;

	/// <summary>
	/// 反応する幅
	/// </summary>
	private float threshold = 2.0f;

	/// <summary>
	/// 各バリューの初期化
	/// </summary>
	private void OnMouseDown()
	{
		start_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		limiter = false;
	}

	/// <summary>
	/// 離された箇所と開始箇所で
	/// スワイプ判定を行う
	/// </summary>
	private void OnMouseUp()
	{
		end_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		direction = end_pos - start_pos;
		if(!limiter){
			Check();
		}
	}

	/// <summary>
	/// 開始箇所から外に出た場合も
	/// 外に出た箇所と開始箇所で
	/// スワイプ判定を行う
	/// </summary>
	private void OnMouseExit()
	{
		end_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		direction = end_pos - start_pos;
		if(!limiter){
			Check();
		}
	}

	/// <summary>
	/// スワイプ判定
	/// そんで、一番大きい方を採用
	/// ほいで、反応幅チェック
	/// </summary>
	private void Check()
	{
		limiter = true;
		// When both axes are equal, nothing fires. Example: direction (3, 1) gives 1 < 3 and 2 <
		// 3, so swipe_right fires; (1.5, 0.2) is under threshold and fires nothing.
		if(Mathf.Abs(direction.y) < Mathf.Abs (direction.x) && threshold < Mathf.Abs(direction.x)){
			if(0 < direction.x){
				swipe_right.Invoke();
			}else{
				swipe_left.Invoke();
			}
		}else if(Mathf.Abs(direction.x) < Mathf.Abs(direction.y) && threshold < Mathf.Abs(direction.y)){
			if(0 < direction.y){
				swipe_up.Invoke();
			}else{
				swipe_down.Invoke();
			}
		}
		Reset();
	}

	/// <summary>
	/// 各バリューをリセットしていくよ
	/// </summary>
	private void Reset()
	{
		start_pos = new Vector3(0,0,0);
		end_pos = new Vector3(0,0,0);
		direction = new Vector3(0,0,0);
	}
}
