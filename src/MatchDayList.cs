/*
 * Builds the match-day card screen from the static MatchDayStatus data and lets the player choose
 * which bouts to watch or start the next one. Start runs three steps in order: SetBasicData fills
 * the header and settles watch-selection mode, SetListData fills and activates the name, mark and
 * result texts, and DecideMatchPos shifts them down into rows. The start button hands
 * TodayMatch[CurMatch] to the next scene through CurMatchStatus, or leaves for a mode-specific
 * scene once every bout is played.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//試合日画面のスクリプト
public class MatchDayList : MonoBehaviour
{
    //テキスト系
    //試合日
    public GameObject Text_MatchDay;
    public GameObject Text_MatchVenue;
    //観客数
    public GameObject Text_Spectator;
    public GameObject Text_MaxSpectator;
    //文字列系
    //試合ごとのテキストオブジェクトを用意
    public GameObject[] Text_Redwr = new GameObject[12];
    public GameObject[] Text_Bluewr = new GameObject[12];
    public GameObject[] Text_Redwin = new GameObject[12];
    public GameObject[] Text_Bluewin = new GameObject[12];
    public GameObject[] Text_MatchNo = new GameObject[12];
    public GameObject[] Text_ResultTime = new GameObject[12];
    public GameObject[] Text_ResultFinish = new GameObject[12];
    public GameObject[] WatchSelectButton = new GameObject[12];
    public GameObject[] WatchSelectText = new GameObject[12];
    //一括セレクトボタン用
    public GameObject[] Button_AllSelect = new GameObject[2];
    //共有した選手名
    public string[] Wrestler = new string[24];
    //表示位置用のパラメータ
    public int[] MatchNoPos = new int[12];
    public int[] MatchRedWrPos = new int[12];
    public int[] MatchBlueWrPos = new int[12];
    public int[] MatchTimePos = new int[12];
    public int[] MatchFinishPos = new int[12];
    public int RedWrNumber;
    public int BlueWrNumber;
    
    //実装
    void Start()
    {
        //静的な情報をセット
        SetBasicData();
        SetListData();
        //オブジェクト位置調整
        DecideMatchPos();

        return;
    }

    // Update is called once per frame
    void Update()
    {
        return;
    }

    //静的な情報をテキストオブジェクトへ代入
    public void SetBasicData(){
        //試合開催日などの情報を書き込む
        //試合開催日
        Text_MatchDay.GetComponent<Text>().text = MatchDayStatus.MatchDay;
        //試合会場
		Text_MatchVenue.GetComponent<Text>().text = MatchDayStatus.MatchVenue;
        //観客数
		Text_Spectator.GetComponent<Text>().text = AddComma( MatchDayStatus.Spectator);
		Text_MaxSpectator.GetComponent<Text>().text = AddComma( MatchDayStatus.MaxSpectator);
		// Once any bout has been played, watch selection is switched off for the rest of the day,
		// so the select buttons and the all-select buttons stay hidden from then on.
		if(MatchDayStatus.CurMatch > 0){
			MatchDayStatus.SelectMode = false;
		}
        //一括指定ボタンの非表示
		if(MatchDayStatus.SelectMode ==false){
			Button_AllSelect[0].SetActive(false);
			Button_AllSelect[1].SetActive(false);
		}

        return;
    }

    //一試合ずつの情報をテキストオブジェクトへ代入
    public void SetListData(){
        //レスラー個別の情報をセットする
        int RedIndex =0;
        int BlueIndex =0;
        //TodayMatchは12を満たないとMatchNumbers-1で終わる
        for(int i=0;i< MatchDayStatus.MatchNumbers;i++){
            //試合形式情報をもとに試合に出場するレスラーに全員アクセスできる入れ子for文で一個一個参照する
            for(int j=0;j<MatchDayStatus.TodayMatch[i].MatchType[0];j++){//赤側
                //名前をセットし
                Text_Redwr[RedIndex].GetComponent<Text>().text = MatchDayStatus.TodayMatch[i].SetWrestlerStr[0,j].name;
                Text_Redwr[RedIndex].SetActive(true);
                //試合終了済みの場合は勝敗判定
                if(MatchDayStatus.CurMatch > i && MatchDayStatus.TodayMatch[i].current[0] == j){
					if(MatchDayStatus.TodayMatch[i].winside ==0){
						Text_Redwin[RedIndex].GetComponent<Text>().text = "○";
					}
					else if(MatchDayStatus.TodayMatch[i].winside ==1){
						Text_Redwin[RedIndex].GetComponent<Text>().text = "●";
					}
				}
                RedIndex++;
            }
            for(int j=0;j<MatchDayStatus.TodayMatch[i].MatchType[1];j++){//青側
                Text_Bluewr[BlueIndex].GetComponent<Text>().text = MatchDayStatus.TodayMatch[i].SetWrestlerStr[1,j].name;
                Text_Bluewr[BlueIndex].SetActive(true);
                // Blue marks mirror red: winside 0 is a loss here and 1 a win.
                if(MatchDayStatus.CurMatch > i && MatchDayStatus.TodayMatch[i].current[1] == j){
					if(MatchDayStatus.TodayMatch[i].winside==0){
						Text_Bluewin[BlueIndex].GetComponent<Text>().text = "●";
					}
					else if(MatchDayStatus.TodayMatch[i].winside==1){
						Text_Bluewin[BlueIndex].GetComponent<Text>().text = "○";
					}
				}
                BlueIndex++;
            }
            Text_MatchNo[i].SetActive(true);
            //一人観戦チェックモードの場合は選択欄を反映、それ以外の場合は結果欄を表示
            if(MatchDayStatus.SelectMode ==true){
                WatchSelectButton[i].SetActive(true);
                //モード切り替え
                if(MatchDayStatus.TodayMatch[i].WatchMode ==true){
                    WatchSelectText[i].GetComponent<Text>().text = "観戦";
                }
                else{
                    WatchSelectText[i].GetComponent<Text>().text = "非観戦";
                }
            }
            else{
                WatchSelectButton[i].SetActive(false);
                if(MatchDayStatus.CurMatch > i){
                    Text_ResultTime[i].SetActive(true);
                    Text_ResultFinish[i].SetActive(true);
                    Text_ResultTime[i].GetComponent<Text>().text = TimeCalc(i);
			        Text_ResultFinish[i].GetComponent<Text>().text = FinishMake(MatchDayStatus.TodayMatch[i].FinishHold1,MatchDayStatus.TodayMatch[i].FinishHold2);
                }
            }
		}//next i

        return;
    }

	//観客動員数に3ケタごとのコンマを入れるためのメソッド
	public string AddComma(int num){
		string Spec;
		// Adds a single thousands separator. For 12045, para10 is 12 and mod1000 is 45; both
		// padding checks add a zero, giving "12,045". Below 1000 the number is written without a
		// comma or padding.
		int para10 =num/1000;	//千の位
		int mod1000 = num % 1000;	//923
		Spec ="";
		if(para10>0){
			Spec = Spec + para10.ToString() + ",";
		}
		if(para10>0 && mod1000 <100){
			Spec += "0";
		}
		if(para10>0 && mod1000 <10){
			Spec += "0";
		}
		Spec += mod1000.ToString();
		return Spec;
	}

    //記録済みの試合時間を文字列にする
	public string TimeCalc(int e){
		string mintxt = MatchDayStatus.TodayMatch[e].min.ToString();
		string sectxt = MatchDayStatus.TodayMatch[e].sec.ToString();
        return mintxt + "分 " + sectxt + "秒";
    }

    //勝利技文字列と敗北勝利時文字列をバランスよく書き込む
    public string FinishMake(string F1,string F2){
		string FinishTex="";
		FinishTex+= F1;
		if(FinishTex != ""){
			FinishTex+=" → ";
		}
		FinishTex+= F2;
        return FinishTex;
    }

    //オブジェクト位置決定メソッド
    public void DecideMatchPos(){
        // REDplace and BLUEplace step through the packed name slots in the same order as
        // SetListData. ADDCount is the running drop for the name rows, and LINE is the drop for
        // each bout's number and result texts.
        int REDplace =0;    //色ごとと出場人数差が判断できる項目の用意
        int BLUEplace =0;
        int ADDCount =0;
        int LINE = 0;
        for(int i=0;i<MatchDayStatus.MatchNumbers;i++){ //各Matchのループ
            int MaxType = Mathf.Max(MatchDayStatus.TodayMatch[i].MatchType[0],MatchDayStatus.TodayMatch[i].MatchType[1]);
            for(int j=0;j<MaxType;j++){
                // Every row after the very first moves further down: 35 at the start of a new
                // bout, 30 within a bout. For bouts of sizes 1, 2 and 3 the rows drop by 0, then
                // 35 and 65, then 100, 130 and 160.
                if(REDplace != 0){
                    if(j == 0){ //初回
                        ADDCount += 35;
                    }
                    else{
                        ADDCount += 30;
                    }
                }
                if(j <MatchDayStatus.TodayMatch[i].MatchType[0]){
                    PosChange(Text_Redwr[REDplace],ADDCount);
                    PosChange(Text_Redwin[REDplace],ADDCount);
                    REDplace++;
                }
                if(j <MatchDayStatus.TodayMatch[i].MatchType[1]){
                    PosChange(Text_Bluewr[BLUEplace],ADDCount);
                    PosChange(Text_Bluewin[BLUEplace],ADDCount);
                    BLUEplace++;
                }
			}//next j
            // LINE centres the bout number on its rows. For the same sizes it gives 0, then
            // 20+30=50 (between 35 and 65), then 65+65=130 (the middle of 100 to 160). The second
            // half-height added after each bout keeps LINE in step with ADDCount.
            if(i == 0){    //0はスキップ
                LINE += (MaxType-1) *15;
            }
            else{
                LINE += 20 + (MaxType) *15;
            }
            PosChange(Text_MatchNo[i],LINE);
            if(MatchDayStatus.SelectMode == true){
                PosChange(WatchSelectButton[i],LINE);
            }
            else{
                if(MatchDayStatus.CurMatch > i){
                    PosChange(Text_ResultTime[i],LINE);
                    PosChange(Text_ResultFinish[i],LINE);
                }
            }
            LINE += (MaxType-1) *15;
            
		}//next i
    }

    //オブジェクトの位置を変えるための処理　指定オブジェクトのy軸を任意で下げる
    public void PosChange(GameObject mvobj,int mov){
        Transform GW_tform = mvobj.GetComponent<Transform>();
        Vector3 pos = GW_tform.localPosition;
        pos.y -=mov ;
        GW_tform.localPosition = pos;
    }

    //一人ずつの個人観戦ボタン
    public void PushWatchSelectButton(int nums){
        // Bouts whose WatchModeChangeable is false keep their WatchMode and their label. The
        // all-watch and all-skip buttons make the same check.
        if(MatchDayStatus.TodayMatch[nums].WatchModeChangeable){
            if(MatchDayStatus.TodayMatch[nums].WatchMode){
                MatchDayStatus.TodayMatch[nums].WatchMode =false;
                WatchSelectText[nums].GetComponent<Text>().text = "非観戦"; 
            }
            else{
                MatchDayStatus.TodayMatch[nums].WatchMode =true;
                WatchSelectText[nums].GetComponent<Text>().text = "観戦";
            }
        }
    }

    //一括観戦ボタン
    public void PushAllWatchButton(){
        for(int i=0;i<MatchDayStatus.MatchNumbers;i++){
            if(MatchDayStatus.TodayMatch[i].WatchModeChangeable){
                MatchDayStatus.TodayMatch[i].WatchMode =true;
                WatchSelectText[i].GetComponent<Text>().text = "観戦";
            }
        }//next i
    }

    public void PushAllNotWatchButton(){
        for(int i=0;i<MatchDayStatus.MatchNumbers;i++){
            if(MatchDayStatus.TodayMatch[i].WatchModeChangeable){
                MatchDayStatus.TodayMatch[i].WatchMode =false;
                WatchSelectText[i].GetComponent<Text>().text = "非観戦";
            }
        }
    }


    //試合開始ボタン
    public void PushMatchstartButton(){
        // CurMatch counts the bouts already played, so while it is below MatchNumbers it indexes
        // the next bout. That entry is placed in CurMatchStatus for the MatchStart scene.
        if(MatchDayStatus.CurMatch < MatchDayStatus.MatchNumbers){//残り試合がある場合はそれを回す
            MatchDayStatus.CurMatchStatus = MatchDayStatus.TodayMatch[MatchDayStatus.CurMatch];
            SceneManager.LoadScene("MatchStart");
        }
        //残り試合がない場合は次の場面へ
        else if(MatchDayStatus.GameModeCode == 0){
            SceneManager.LoadScene("ExhibisionSelect");
        }
        else if(MatchDayStatus.GameModeCode == 1){
            SceneManager.LoadScene("TournamentScene");
        }
        else if(MatchDayStatus.GameModeCode == 2){
            SceneManager.LoadScene("LeagueScene");
        }
        else if(MatchDayStatus.GameModeCode == 3){
            SceneManager.LoadScene("NovelPart");
        }

    }
}
