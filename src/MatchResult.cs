/*
 * Shows the outcome of the bout in CurMatchStatus, then stores it and returns to the match list.
 * Start loads wrestler names from a text resource, one per line indexed by wrestler ID. It then
 * places each side's names, sets the win and loss marks, and fills the time and finish texts. When
 * the bout was not watched, a cover is shown and Start calls PushReturnButton itself, so this
 * screen is skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MatchResult : MonoBehaviour
{
    //チーム毎で使うテキストオブジェクトを3つず用意してワールド座標に配置
    public GameObject[] wr_text = new GameObject[6];
    public GameObject[] win_lose = new GameObject[2];
    ///ユーザーが登録した選手
	private int[,] wrestler_id = new int[2,3];
    //レスラー名
    private string[] Wrestler = new string[24];
    //タイムと決着技用のオブジェクト場所情報
    public GameObject MatchTimeText;
    public GameObject FinishHoldText;
    public GameObject AutoCover;

    // Start is called before the first frame update
    void Start()
    {
        if(MatchDayStatus.CurMatchStatus.WatchMode ==false){
            AutoCover.SetActive(true);
        }
        //直近の対戦結果を受け取って、レスラー名を用意して、対戦相手をプラチナム座標に配置
        TextAsset tex = Resources.Load("Text/Wrestlername", typeof(TextAsset)) as TextAsset;	
        this.Wrestler=tex.text.Split('\n');
        //Visual対策用ローカル変数
        
        
        for(int j=0;j<2;j++){
			for(int i=0;i<3;i++){
				wrestler_id[j,i] = MatchDayStatus.CurMatchStatus.setting_wrestler_id[j,i];
			}
		}
			
        //そうなんですよね...って事で配列を自由に参照するためのローカル変数を用意する君...
		for(int j=0;j<2;j++){
            int memnum=MatchDayStatus.CurMatchStatus.MatchType[j];
			//メイン選手である0のみです super,labの場合は最初からアクティブだった二人目三人目もアクティブに切り替える
			//ちなみに二人目三人目がメインだった場合はホーム側の一人目のみそのままでその代わり二三も当然アクティブへ
			for(int i=0;i<memnum;i++){
                wr_text[j*3+i].SetActive(true);
                wr_text[j*3+i].GetComponent<Text>().text = Wrestler[wrestler_id[j,i]];
            }
            //自分の個人勝敗
			if(MatchDayStatus.CurMatchStatus.winside !=2){
				if(MatchDayStatus.CurMatchStatus.winside ==j){
					win_lose[j].GetComponent<Text>().text ="○";
				}
				else{
					win_lose[j].GetComponent<Text>().text ="●";
				}
			}
            Vector3 pos;
			//座標変更
			if(MatchDayStatus.CurMatchStatus.MatchType[j] ==1){	//一人だけ
				Transform obj_pos = wr_text[j*3].GetComponent<Transform>();
				pos = obj_pos.localPosition;
				// A single wrestler sits at y 120 for red and at 120-240=-120 for blue.
				pos.y =120f-80f*j*3f;
				obj_pos.localPosition = pos;
			}
			else if(MatchDayStatus.CurMatchStatus.MatchType[j] ==2){	//二人
				for(int i=0;i<2;i++){
					Transform obj_pos = wr_text[j*3+i].GetComponent<Transform>();
					pos = obj_pos.localPosition;
					if(j ==0){
						// The formula uses the wr_text index j*3+i, so blue's offset starts at
						// 150. Two blue names land at 55-150=-95 and -145; red's land at 145 and
						// 95.
						pos.y =145f-50f*(j*3+i);
					}
					else{
						pos.y =55f-50f*(j*3+i);
					}
					obj_pos.localPosition = pos;
				}
				//勝敗マークを動かす
				Transform wl_pos = win_lose[j].GetComponent<Transform>();
				pos = wl_pos.localPosition;
				if(j ==0){
					// The mark follows the name at index current, so blue's current 1 gives
					// -95-50=-145, the second blue row.
					pos.y =145f-50f*MatchDayStatus.CurMatchStatus.current[j];
				}
				else{
					pos.y =-95f-50f*MatchDayStatus.CurMatchStatus.current[j];
				}
				wl_pos.localPosition = pos;
			}
			else if(MatchDayStatus.CurMatchStatus.MatchType[j] ==3){	//トリプルス
				for(int i=0;i<3;i++){
					Transform obj_pos = wr_text[j*3+i].GetComponent<Transform>();
					pos = obj_pos.localPosition;
					if(j ==0){
						// Three names per side: red at 170, 120 and 70; blue at 80-150=-70, -120
						// and -170.
						pos.y =170f-50f*(j*3+i);
					}
					else{
						pos.y =80f-50f*(j*3+i);
					}
					obj_pos.localPosition = pos;
				}
				//勝敗マークを動かす
				Transform wl_pos = win_lose[j].GetComponent<Transform>();
				pos = wl_pos.localPosition;
				if(j ==0){
					pos.y =170f-50f*MatchDayStatus.CurMatchStatus.current[j];
				}
				else{
					pos.y =-70f-50f*MatchDayStatus.CurMatchStatus.current[j];
				}
				wl_pos.localPosition = pos;
			}
		}
		//所要時間
        int MatchTime = MatchDayStatus.CurMatchStatus.MatchTime;
        string FinishHold1 = MatchDayStatus.CurMatchStatus.FinishHold1;
        string FinishHold2 = MatchDayStatus.CurMatchStatus.FinishHold2;
        string TimeTex = null;
        string FinishTex = null;
        // TimeCalc also stores minutes and seconds into CurMatchStatus, so it has to run before
        // PushReturnButton copies that status into TodayMatch for the list screen.
        TimeTex = TimeCalc(MatchTime);
        FinishTex = FinishMake(FinishHold1,FinishHold2);
        MatchTimeText.GetComponent<Text>().text = TimeTex;
		FinishHoldText.GetComponent<Text>().text = FinishTex;
        if(MatchDayStatus.CurMatchStatus.WatchMode ==false){
            //リザルトテキスト出力が終わったら予定通りマッチ終了画面に遷移する
            PushReturnButton();
        }
        return;
    }

    // Update is called once per frame
    void Update()
    {
        return;
    }

    //タイトル画面に戻る
    public void GotoTitleButton(){
        SceneManager.LoadScene("TitleScene");
    }

    //試合結果を保存して試合一覧画面に帰る
    public void PushReturnButton(){
        // Writes the finished bout back into its TodayMatch slot before CurMatch advances. The
        // list uses CurMatch both to show results and to pick the next bout.
        MatchDayStatus.TodayMatch[MatchDayStatus.CurMatch] = MatchDayStatus.CurMatchStatus;
        MatchDayStatus.CurMatch++;
        SceneManager.LoadScene("MatchDayList");
    }

    //試合時間を計算する。①3分制かと②時間切れかどうかで数字が変わる
	public string TimeCalc(int matchtime){
		int min;
		int sec;
		if(MatchDayStatus.CurMatchStatus.winside !=2){
			// Each turn counts as 45 seconds. With matchtime 5 and a random 20, this gives
			// 4*45+20=200 seconds, or 3 min 20 s. A draw uses the full LimitTurn instead: 20 turns
			// give 900 s, or 15 min 0 s.
			sec = (matchtime-1) * 45 + Random.Range(0,45);
		}
		else{
			sec = (MatchDayStatus.CurMatchStatus.LimitTurn) * 45;
		}
		min = sec /60;
		sec = sec %60;
        string mintxt;
        string sectxt;
        mintxt = min.ToString();
        sectxt = sec.ToString();

        MatchDayStatus.CurMatchStatus.min = min;
        MatchDayStatus.CurMatchStatus.sec =sec;

        return mintxt + "分 " + sectxt + "秒";
    }

    public string FinishMake(string F1,string F2){
        string FinishTex ="";
        FinishTex += F1;
        if(FinishTex =="") {
        }
        else{
            FinishTex += " → ";
        }
        FinishTex += F2;
        return FinishTex;
    }

}
