/*
 * A dial-style code puzzle: each input object keeps a counter in input_num that cycles from 0 to
 * input_max - 1 on each press, and its look is updated by mode (sprite number, color, position or
 * rotation). The counters are joined into a string and compared with answer_text; on a match the
 * clear event fires. The codes 100 and 101 check or reset instead of stepping a dial.
 */
using UnityEngine;

public class St06_Input_01 : MonoBehaviour {
	//モード
	public enum Mode {
		Sprite,
		Color,
		Position,
		Rotation
	}
	[SerializeField]
	private Mode mode ;

	//入力されているか判定を取るオブジェクト達
	[SerializeField]
	private GameObject[] input_objs ;
	//スプライトの配列
	[SerializeField]
	private SpriteController[] change_sprt ;
	//変化に必要なもの配列
	[SerializeField]
	private Vector3[] change_transform ;
	//色の配列
	[SerializeField]
	private Color[] change_color ;
	//答え
	public string answer_text ;
	//最大数値
	public int input_max ;
	//オートチェック
	public bool autocheck ;
	//どの要素が入力されたか
	public int[] input_num { get; set; }
	//クリアイベント
	[SerializeField]
	private UnityEngine.Events.UnityEvent clear ;

	// Use this for initialization
	void Start () {
		// input_num gets one counter per input object, so ToggleInput must not be called before
		// Start.
		input_num = new int[input_objs.Length] ;
	}

	//押されていたら
	public void ToggleInput(int num){
		//入力決定
		if(num == 100){
			ToggleCheck() ;
		//リセット
		}else if(num == 101){
			TenkeyReset() ;
		//押されたら
		}else{
			// Wraps around: with input_max 4, a value of 3 becomes 0, otherwise it goes up by 1.
			if(input_num[num] == input_max - 1){
				input_num[num] = 0 ;
			}else{
				input_num[num] += 1 ;
			}

			ToggleElement(num) ;

			if(autocheck){
				ToggleCheck() ;
			}
		}
	}
	//押されたオブジェクトをモードでエフェクト
	private void ToggleElement(int num){
		//スプライト変更
		if(mode == Mode.Sprite){
			SpriteController sprt = input_objs[num].GetComponent<SpriteController>() ;
			sprt.ChangeNum(input_num[num]) ;
		//色をトグル式
		}else if(mode == Mode.Color){
			SpriteRenderer sprite_renderer = input_objs[num].GetComponent<SpriteRenderer>() ;
			// change_color (and change_transform below) need at least input_max entries.
			sprite_renderer.color = change_color[input_num[num]] ;
		//移動トグル式
		}else if(mode == Mode.Position){
			Transform transf = input_objs[num].transform ;
			transf.localPosition = change_transform[input_num[num]] ;
		//回転トグル式
		}else if(mode == Mode.Rotation){
			Transform transf = input_objs[num].transform ;
			transf.localEulerAngles = change_transform[input_num[num]] ;
		}
	}
	//リセット
	public void TenkeyReset(){
		for(int i = 0 ; i < input_num.Length ; i++){
			input_num[i] = 0 ;
		}
		for(int i = 0 ; i < input_objs.Length ; i++){
			//スプライト変更
			if(mode == Mode.Sprite){
				// Every object is reset to entry 0 to match the cleared counters.
				input_objs[i].GetComponent<SpriteController>().ChangeNum(0) ;
			//色をトグル式
			}else if(mode == Mode.Color){
				input_objs[i].GetComponent<SpriteRenderer>().color = change_color[0] ;
			//移動トグル式
			}else if(mode == Mode.Position){
				input_objs[i].transform.localPosition = change_transform[0] ;
			//回転トグル式
			}else if(mode == Mode.Rotation){
				input_objs[i].transform.localEulerAngles = change_transform[0] ;
			}
		}
	}
	//入力がされたか ※他のオブジェクトのトグルを参照
	public void ToggleCheck(){
		string check_str = string.Empty ;
		for(int i = 0 ; i < input_num.Length ; i++){
			// Values {1,0,3} give "103"; a value of 10 or more adds two characters.
			check_str += input_num[i] ;
		}
		if(check_str == answer_text){
			clear.Invoke() ;
		}
	}
}
