using UnityEngine;
using System.Collections;

/// <summary>
/// 円周上をドラッグして
/// 回転するオブジェクトを回転させる
/// </summary>
public class DragRotationObject : MonoBehaviour 
{
	/// <summary>
	/// ドラッグ範囲を決めるための
	/// 目印のオブジェクトと
	/// 各バリュー
	/// </summary>
	private GameObject dummy;
	private Vector3 dummy_point;
	private Vector3 dummy_offset;

	/// <summary>
	/// 軸オブジェクト用
	/// </summary>
	[SerializeField] private GameObject axis;
	private Vector3 axis_offset;
	
	/// <summary>
	/// 確認用バリュー
	/// </summary>
	private bool on_screen;
	private bool on_area;
	
	/// <summary>
	/// 円周半径。
	/// 表裏でほんの少しズレるので調整用
	/// </summary>
	[SerializeField] private float axis_radius = 0.5f;
	
	/// <summary>
	/// クリック時に初期設定
	/// </summary>
	private void OnMouseDown()
	{
		on_screen = true;
		// Each call makes a new dummy. OnMouseExit destroys it, and OnMouseEnter during a drag
		// makes another.
		ResetPosition();
	}
	
	/// <summary>
	/// 離した時に軸オブジェクトを隠す
	/// そんで目印のオブジェクトも消す
	/// </summary>
	private void OnMouseUp()
	{
		on_screen = false;
		Destroy(dummy);
		axis.SetActive(false);
	}
	
	/// <summary>
	/// Onscreenの時だけ初期設定
	/// </summary>
	private void OnMouseEnter()
	{
		if(on_screen){
			ResetPosition();
		}
	}
	
	/// <summary>
	/// Onscreenの時だけ
	/// 目印のオブジェクトを消す
	/// </summary>
	private void OnMouseExit()
	{
		if(on_screen){
			Destroy(dummy);
		}
	}
	
	/// <summary>
	/// ドラッグで回転
	/// </summary>
	private void OnMouseDrag()
	{
		StartCoroutine(DragRotation());
	}
	
	/// <summary>
	/// それぞれのバリューを更新する
	/// </summary>
	private void ResetPosition()
	{
		dummy = new GameObject("dummy");
		Vector3 mouse_pos = Input.mousePosition;
		float temp_x = mouse_pos.x;
		float temp_y = mouse_pos.y;
		// A new GameObject sits at the origin, so this z is 0.
		float temp_z = dummy.transform.localPosition.z;
		dummy.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(temp_x,temp_y,temp_z));
		dummy_point = Camera.main.WorldToScreenPoint(dummy.transform.position);
		Vector3 temp_pos = Camera.main.ScreenToWorldPoint(new Vector3(mouse_pos.x, mouse_pos.y, dummy_point.z));
		// Offset between the dummy and the pointer at the dummy's depth. It is added back during
		// the drag to keep the grab point.
		dummy_offset = dummy.transform.position - temp_pos;
		axis.SetActive(true);
		axis.transform.LookAt2D(dummy.transform, Vector2.up);
		// Axis angle at grab time; rotation is measured from it.
		axis_offset = axis.transform.localEulerAngles;
	}
	
	/// <summary>
	/// 画面座標を3D空間内に再配置して
	/// 軸が回転した分だけ
	/// 握ってるオブジェクトを回転させる
	/// </summary>
	private IEnumerator DragRotation()
	{
		Vector3 touch_pos = Input.mousePosition;
		Vector3 current_pos = new Vector3(touch_pos.x,touch_pos.y,dummy_point.z);
		Vector3 current_offset = Camera.main.ScreenToWorldPoint(current_pos) + dummy_offset;
		// Rotation is skipped when the pointer has left the object or the button is up.
		if(dummy == null || !axis.activeSelf){
			on_area = false;
		}else{
			on_area = true;
		}
		// The position is sampled now but applied one frame later, if the dummy is still there.
		yield return null;
		if(on_area && dummy != null){
			dummy.transform.position = current_offset;
			axis.transform.LookAt2D(dummy.transform, Vector2.up);
			float angle = axis.transform.localEulerAngles.z;
			// axis_offset is not updated here, so each call rotates by the whole angle change
			// since the grab.
			transform.Rotate(new Vector3(0,0,1), angle - axis_offset.z);
		}
	}
}
