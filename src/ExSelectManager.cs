/*
 * Runs an exhibition match setup screen. Start loads wrestler names into 24 button labels, and the
 * player presses a corner slot and then a wrestler to fill that slot. Slots 0-2 are the red corner
 * and 3-5 the blue, and `state` holds the pending slot plus one. The match type (`Mtype`) decides
 * which slots are shown and which must be filled. On start, the picks are copied into the static
 * `MatchStatus`, which is handed to `MatchDayStatus` before the match list scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ExSelectManager : MonoBehaviour
{
    /// <summary>
    /// Static, so the configured match outlives this scene's objects; it is created in Start and
    /// stored in `MatchDayStatus.TodayMatch[0]`.
    /// </summary>
    public static MatchStatus ExMatchStatus;

    /// <summary>
    /// Start replaces this with the lines of the name asset, and entries 0-23 label the wrestler
    /// buttons, so the asset needs at least 24 lines.
    /// </summary>
    public string[] Wrestler = new string[24];
    /// <summary>
    /// Parameter lines indexed by wrestler number, the same index as `Wrestler`; `SetWrestlerText`
    /// reloads them before use.
    /// </summary>
    public string[] WrDefault = new string[24];
    /// <summary>
    /// Indexed by slot: slot i belongs to team i/3 at position i%3, so slot 4 maps to team 1,
    /// position 1.
    /// </summary>
    public int[] select_wrestler = new int[6];
    /// <summary>
    /// Set true when a slot receives a wrestler and not cleared here, so picks survive switching
    /// match type.
    /// </summary>
    public bool[] selected = new bool[6];
    public GameObject[] cornerbutton = new GameObject[6];
    public GameObject[] matchbutton = new GameObject[3];
    public GameObject[] MbTextWH = new GameObject[3];
    public GameObject[] MbTextBK = new GameObject[3];
    public GameObject[] WrTextWH = new GameObject[24];
    public GameObject[] WrTextBK = new GameObject[24];
    public GameObject[] CornerTextWH = new GameObject[6];
    public GameObject[] CornerTextBK = new GameObject[6];
    public Sprite[] RedbuttonSprites = new Sprite[2];
    public Sprite[] BluebuttonSprites = new Sprite[2];
    public int Page = 1;
    public int Mtype = 1; //Single:1,Tag:2,Six:3

    public int state = 0;//0 = none,1-3 = select red corner,4-6 = select blue corner

    // Start is called before the first frame update
    void Start()
    {
        TextAsset textAsset = Resources.Load("Text/Wrestlername") as TextAsset;

        // Splitting on '\n' alone leaves any trailing '\r' in each name.
        Wrestler = textAsset.text.Split('\n');
        for(int i=0;i<24;i++){
            WrTextWH[i].GetComponent<Text>().text = Wrestler[i];
            WrTextBK[i].GetComponent<Text>().text = Wrestler[i];
        }
        // Created here so the start button always has a status object to fill.
        ExMatchStatus = new MatchStatus();
        SetMoveTextData();
        ClickSingle();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetMoveTextData(){
        TextAsset textAsset = Resources.Load("Text/MoveSet") as TextAsset;
        // Stores move data on `MatchControl`'s static field for use after the scene change.
        MatchControl.MvDefault = textAsset.text.Split('\n');            
    }

    /// <summary>
    /// Does nothing unless every slot used by the current `Mtype` has a wrestler; otherwise it
    /// fills both teams and loads the match list.
    /// </summary>
    public void PushMatchstartButton(){
        ExMatchStatus.MatchType[0] = Mtype;
        ExMatchStatus.MatchType[1] = Mtype;

        // Side 0 is manual and side 1 automatic, and watch mode cannot be changed.
        ExMatchStatus.MatchMode[0] = (int)Mode.Manual;
        ExMatchStatus.MatchMode[1] = (int)Mode.Auto;
        ExMatchStatus.WatchModeChangeable = false;

        Wrestler[,] set_wrestler = new Wrestler[2,3];

       // Single: only slots 0 and 3 are used, mapping to [0,0] and [1,0].
       if(Mtype == 1){
            if(selected[0] && selected[3]){
                Debug.Log(select_wrestler[0].ToString() + "," + select_wrestler[3].ToString());
                for(int i=0;i<6;i++){
                    if(i%3 == 0){
                        // Reloads the parameter asset on every pass; the argument is not used by
                        // its body.
                        SetWrestlerText(0);
                        ExMatchStatus.setting_wrestler_id[i/3,i%3] = select_wrestler[i];
                        set_wrestler[i/3,i%3] = new Wrestler();
                        set_wrestler[i/3,i%3].setparam(WrDefault[select_wrestler[i]]);
                        ExMatchStatus.SetWrestlerStr[i/3,i%3] = set_wrestler[i/3,i%3];
                    }
                }
                SetExMatchListStatus();
                MatchDayStatus.TodayMatch[0] = ExMatchStatus;
                SceneManager.LoadScene ("MatchDayList");
            }
        }else if(Mtype == 2){
            if(selected[0] && selected[1] && selected[3] && selected[4]){
                for(int i=0;i<6;i++){
                    // Tag keeps slots whose position is not 2, that is 0, 1, 3 and 4, giving
                    // [0,0], [0,1], [1,0] and [1,1].
                    if(i%3 != 2){
                        SetWrestlerText(0);
                        ExMatchStatus.setting_wrestler_id[i/3,i%3] = select_wrestler[i];
                        set_wrestler[i/3,i%3] = new Wrestler();
                        set_wrestler[i/3,i%3].setparam(WrDefault[select_wrestler[i]]);
                        ExMatchStatus.SetWrestlerStr[i/3,i%3] = set_wrestler[i/3,i%3];
                    }
                }
                SetExMatchListStatus();
                MatchDayStatus.TodayMatch[0] = ExMatchStatus;
                SceneManager.LoadScene ("MatchDayList");
            }
        }else if(Mtype == 3){
            // Six-man fills all six slots, so every [team,position] pair is set.
            if(selected[0] && selected[1] && selected[2] && selected[3] && selected[4] && selected[5]){
                for(int i=0;i<6;i++){
                    SetWrestlerText(0);
                    ExMatchStatus.setting_wrestler_id[i/3,i%3] = select_wrestler[i];
                    set_wrestler[i/3,i%3] = new Wrestler();
                    set_wrestler[i/3,i%3].setparam(WrDefault[select_wrestler[i]]);
                    ExMatchStatus.SetWrestlerStr[i/3,i%3] = set_wrestler[i/3,i%3];
                }
                SetExMatchListStatus();
                MatchDayStatus.TodayMatch[0] = ExMatchStatus;
                SceneManager.LoadScene ("MatchDayList");
            }
        }
    }

    /// <summary>
    /// Describes a one-match card at index 0 with random attendance.
    /// </summary>
    public void SetExMatchListStatus()
    {
        MatchDayStatus.GameModeCode = 0;
        MatchDayStatus.MatchNumbers = 1;
        MatchDayStatus.CurMatch = 0;
        MatchDayStatus.MatchDay = "エキシビション";
        MatchDayStatus.MatchVenue = "道場";
        // Integer `Random.Range` excludes its maximum, so this gives 1-60. Spectators are drawn
        // from 1 up to that value before both are multiplied by 1000. For example, 37 gives a
        // capacity of 37000 and a crowd of 1000-37000, never above capacity.
        MatchDayStatus.MaxSpectator = Random.Range(1,61);
        MatchDayStatus.Spectator = Random.Range(1,MatchDayStatus.MaxSpectator+1) * 1000;
        MatchDayStatus.MaxSpectator = MatchDayStatus.MaxSpectator * 1000;
        MatchDayStatus.SelectMode = true;
    }

    public void PushGotoTitle(){
        SceneManager.LoadScene ("TitleScene");
    }

    /// <summary>
    /// Takes a red position 0-2. Any pending slot's button returns to its normal sprite before this
    /// one is highlighted, so one slot at most is highlighted.
    /// </summary>
    public void PushRedcornar(int no){
        if(state != 0){
            ButtonReset(state - 1);
        }

        state = no + 1;
        cornerbutton[no].GetComponent<Image>().sprite = RedbuttonSprites[1];
        Debug.Log(state);
    }

    public void PushBluecornar(int no){
        if(state != 0){
            ButtonReset(state - 1);
        }

        // A blue position 0-2 maps to slot no+3, so state-1 is always the slot index.
        state = no + 4;
        cornerbutton[no+3].GetComponent<Image>().sprite = BluebuttonSprites[1];
        Debug.Log(state);
    }

    public void PushWrestler(int no){
        Setwrestler(no);
        Debug.Log(state);
    }

    /// <summary>
    /// Ignored while no slot is pending. A wrestler can be placed in several slots, since nothing
    /// checks for duplicates.
    /// </summary>
    public void Setwrestler(int wrestler_no){
        if(state == 0){
            return;
        }

        int Cno = state - 1;
        CornerTextWH[Cno].GetComponent<Text>().text = Wrestler[wrestler_no];
        CornerTextBK[Cno].GetComponent<Text>().text = Wrestler[wrestler_no];
        select_wrestler[Cno] = wrestler_no;
        selected[Cno] = true;

        // Clearing `state` afterwards means the next wrestler press does nothing until a corner is
        // chosen again.
        ButtonReset(Cno);
        state = 0;
    }

    /// <summary>
    /// Takes a slot index 0-5; indices below 3 are red and the rest blue.
    /// </summary>
    public void ButtonReset(int setstate){
        if(setstate < 3){
            cornerbutton[setstate].GetComponent<Image>().sprite = RedbuttonSprites[0];
        }else{
            cornerbutton[setstate].GetComponent<Image>().sprite = BluebuttonSprites[0];
        }
    }

    /// <summary>
    /// Shows only the first slot of each corner.
    /// </summary>
    public void ClickSingle(){
        Mtype = 1;
        for(int i=0;i<6;i++){
            if(i%3 == 0){
                cornerbutton[i].SetActive(true);
            }else{
                cornerbutton[i].SetActive(false);
            }
        }
        
        for(int i=0;i<6;i++){
            if(i%3 == 0){
                Transform transformCache = cornerbutton[i].GetComponent<Transform>();
                Vector3 localPosition = transformCache.localPosition;
                // Single slots sit at y 200, the middle row of the six-man layout.
                localPosition.y = 200;
                transformCache.localPosition = localPosition;
            }
        }

        // The grey button marks the current type; its WH text is shown while the other buttons
        // show BK text.
        matchbutton[0].GetComponent<Image>().color = new Color32(128,128,128,255);
        matchbutton[1].GetComponent<Image>().color = new Color32(255,255,255,255);
        matchbutton[2].GetComponent<Image>().color = new Color32(255,255,255,255); 
        MbTextWH[0].SetActive(true);
        MbTextWH[1].SetActive(false);
        MbTextWH[2].SetActive(false);
        MbTextBK[0].SetActive(false);
        MbTextBK[1].SetActive(true);
        MbTextBK[2].SetActive(true);
    }

    public void ClickTag(){
        Mtype = 2;
        for(int i=0;i<6;i++){
            if(i%3 != 2){
                cornerbutton[i].SetActive(true);
            }else{
                cornerbutton[i].SetActive(false);
            }
        }

        for(int i=0;i<6;i++){
            if(i%3 != 2){
                Transform transformCache = cornerbutton[i].GetComponent<Transform>();
                Vector3 localPosition = transformCache.localPosition;
                // Position 0 goes to y 225 and position 1 to y 175, centring two rows.
                localPosition.y = 225 - (50 * (i%3));
                transformCache.localPosition = localPosition;
            }
        }

        matchbutton[0].GetComponent<Image>().color = new Color32(255,255,255,255);
        matchbutton[1].GetComponent<Image>().color = new Color32(128,128,128,255);
        matchbutton[2].GetComponent<Image>().color = new Color32(255,255,255,255);  
        MbTextWH[0].SetActive(false);
        MbTextWH[1].SetActive(true);
        MbTextWH[2].SetActive(false);
        MbTextBK[0].SetActive(true);
        MbTextBK[1].SetActive(false);
        MbTextBK[2].SetActive(true);
    }

    public void ClickSixtag(){
        Mtype = 3;
        for(int i=0;i<6;i++){
            cornerbutton[i].SetActive(true);
        }

        for(int i=0;i<6;i++){
            Transform transformCache = cornerbutton[i].GetComponent<Transform>();
            Vector3 localPosition = transformCache.localPosition;
            // Positions 0, 1 and 2 sit at y 250, 200 and 150 in both corners.
            localPosition.y = 250 - (50 * (i%3));
            transformCache.localPosition = localPosition;
        }
        
        matchbutton[0].GetComponent<Image>().color = new Color32(255,255,255,255);
        matchbutton[1].GetComponent<Image>().color = new Color32(255,255,255,255);
        matchbutton[2].GetComponent<Image>().color = new Color32(128,128,128,255);
        MbTextWH[0].SetActive(false);
        MbTextWH[1].SetActive(false);
        MbTextWH[2].SetActive(true);
        MbTextBK[0].SetActive(true);
        MbTextBK[1].SetActive(true);
        MbTextBK[2].SetActive(false);
    }

    /// <summary>
    /// Replaces `WrDefault` with the lines of the parameter asset each call.
    /// </summary>
    public void SetWrestlerText(int lv){
        TextAsset textAsset = Resources.Load("Text/Wrestler") as TextAsset;
        WrDefault = textAsset.text.Split('\n');
    }    
}
