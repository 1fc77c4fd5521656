/*
 * Runs one wrestling match scene. It builds both corners from MatchDayStatus.CurMatchStatus and
 * deals each side five move cards. Each turn it compares the two chosen cards and moves, then
 * applies damage, ring position, bleeding, falls, submission holds, tag touches and recovery. In
 * watch mode, button handlers collect manual choices and AI choices are filled in by TransSetDuel
 * or the AutoTurnStart state. ClickMainControl then steps DispCtrl through display states, and
 * coroutines animate each step. Without watch mode, CalcOnlyMode plays the whole match at once
 * with AI on both sides. CullentTurn holds the turn being resolved and is filed into TurnData when
 * a new turn starts; the result is written back to CurMatchStatus before the MatchResult scene
 * loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// Holds every UI reference for the match screen together with the match state. Red UI arrays drive
/// the left side (negative x) and Blue arrays the right. Game-state arrays such as Corners and
/// CullentTurn.action use index 0 for Red and 1 for Blue.
/// </summary>
public class MatchControl : MonoBehaviour
{
   /// <summary>
   /// Cancel buttons appear together with a side's move list in MoveButtonSet and are hidden again
   /// by MoveButtonKill.
   /// </summary>
   public GameObject RedMoveCancel,BlueMoveCancel;

   /// <summary>
   /// MainControl is the advance button whose clicks drive ClickMainControl. MainControlKill is
   /// switched on while a coroutine animates, to block clicks, and switched off when it ends.
   /// </summary>
   public GameObject MainControl,MainControlKill;
   public GameObject ResultJudgeButton;
   public GameObject ResultText,ResultImage;
   public GameObject RedWrestlerImage,RedBloodImage;
   public GameObject BlueWrestlerImage,BlueBloodImage;
   /// <summary>
   /// One button per card slot in Corner.mycard. PushCard receives 0-4 for Red slots and 5-9 for
   /// Blue slots.
   /// </summary>
   public Button[] RedCardButton = new Button[5];
    public Button[] BlueCardButton = new Button[5];
   /// <summary>
   /// Slot 0 is the fall call, slot 2 the tag touch and slot 3 the return to ring. Slot 1 is only
   /// ever switched off here, by ActionButtonKill and for non-manual sides.
   /// </summary>
   public GameObject[] RedActionButton = new GameObject[4];
    /// <summary>
    /// Up to six move buttons, each with a name label and a rank label. MoveButtonSet fills them
    /// from Corner.availablemv.
    /// </summary>
    public GameObject[] RedMoveButton = new GameObject[6];
    public GameObject[] RedMoveName = new GameObject[6];
    public GameObject[] RedMoveDifficulty = new GameObject[6];
    /// <summary>
    /// Partner buttons that PushTouch shows for a three-member corner, labelled with member[1] and
    /// member[2] and their HP.
    /// </summary>
    public GameObject[] RedPartnerButton = new GameObject[2];
    public GameObject[] RedPartnerName = new GameObject[2];
    public GameObject[] RedPartnerHP = new GameObject[2];
    public GameObject[] RedPartnerMAXHP = new GameObject[2];
   public GameObject[] BlueActionButton = new GameObject[4];
    public GameObject[] BlueMoveButton = new GameObject[6];
    public GameObject[] BlueMoveName = new GameObject[6];
    public GameObject[] BlueMoveDifficulty = new GameObject[6];
    public GameObject[] BluePartnerButton = new GameObject[2];
    public GameObject[] BluePartnerName = new GameObject[2];
    public GameObject[] BluePartnerHP = new GameObject[2];
    public GameObject[] BluePartnerMAXHP = new GameObject[2];

    /// <summary>
    /// Shown by SetSubmissionResponse for a manual defender and hidden again by SubmissionPhase.
    /// Response 0 breaks free; response 1 endures.
    /// </summary>
    public GameObject[] SubResButton = new GameObject[2];
    /// <summary>
    /// Shown only in calc-only mode, where no turn is animated.
    /// </summary>
    public GameObject CoverCanvas;

    /// <summary>
    /// Fetched in Start only in watch mode, so the gong coroutines depend on watch mode having run.
    /// </summary>
    AudioSource audioSource;
    public AudioClip start_gong,finish_gong;

    /// <summary>
    /// Lines of Resources/Text/MoveSet, with each line's position used as a move ID. JudgeCounter
    /// builds counter moves from MvDefault[id] through WrestlingMove.setparam. The array is static,
    /// so every MatchControl shares it.
    /// </summary>
    static public string[] MvDefault = new string[801];
    public string[] WrDefault = new string[24];



    public GameObject[] RedName = new GameObject[2];
    public GameObject[] BlueName = new GameObject[2];
    public Sprite[] RedWrSprite = new Sprite[3];
    public Sprite[] BlueWrSprite = new Sprite[3];
    /// <summary>
    /// Card faces are indexed by categoly*10 + rank. Index 0 is the face-down back used for
    /// unrevealed cards; DecideRank never returns 0, so no face lands on the back.
    /// </summary>
    public Sprite[] CardSprite = new Sprite[81];  
    /// <summary>
    /// ParamSprite is indexed directly by an attack or defense value. DifPlusSprite and
    /// DifMinusSprite are indexed by the size of an attack-minus-defense gap, so these values must
    /// stay within the arrays' lengths.
    /// </summary>
    public Sprite[] ParamSprite = new Sprite[16];  
    public Sprite[] DifPlusSprite = new Sprite[16];  
    public Sprite[] DifMinusSprite = new Sprite[16];  
    /// <summary>
    /// The off and on images come in pairs: 0/4 for fall, 2/6 for touch and 3/7 for return.
    /// </summary>
    public Sprite[] ActionSprite = new Sprite[8]; 
    public GameObject[] RedAttImage = new GameObject[5];
    public GameObject[] RedDefImage = new GameObject[5];   
    public GameObject[] RedDifImage = new GameObject[5];          
    public GameObject[] BlueAttImage = new GameObject[5];
    public GameObject[] BlueDefImage = new GameObject[5];   
    public GameObject[] BlueDifImage = new GameObject[5]; 
       
    /// <summary>
    /// Index 0 is the head HP bar, 1 the arm bar and 2 the leg bar; ChangeHP scales and shifts
    /// them.
    /// </summary>
    public GameObject[] RedHPBar = new GameObject[3];    
    public GameObject[] BlueHPBar = new GameObject[3];   
    /// <summary>
    /// Index 0 is the standing figure and 1 the downed figure. ChangePosition shows one of them and
    /// places it by ring position.
    /// </summary>
    public GameObject[] RedPositionImage = new GameObject[2];    
    public GameObject[] BluePositionImage = new GameObject[2]; 
    /// <summary>
    /// Count images for one, two and three.
    /// </summary>
    public GameObject[] FallCountImage = new GameObject[3]; 
    /// <summary>
    /// Six layered images of a move scene, loaded from Resources/Image/Move/{id}/{layer}. Layers
    /// 1-2 are tinted with suit colours and layers 3-4 with hair colours.
    /// </summary>
    public GameObject[] MoveResultImage = new GameObject[6];   

    /// <summary>
    /// Corners[0] is Red and Corners[1] is Blue. The code indexes them with (int)Side, so Side.Red
    /// must equal 0. member[0] is the wrestler in the ring, and SwapWrestler moves partners into
    /// that slot.
    /// </summary>
    public Corner[] Corners = new Corner[2];
    /// <summary>
    /// InitClass adds an initial entry at index 0 and SetCullentTurn appends a turn each time a new
    /// one starts. CardButtonRerocate indexes it by MainRing.turn.
    /// </summary>
    public List<Turn> TurnData = new List<Turn>();
    /// <summary>
    /// The turn being resolved. action[side,k] flags are: 0 fall call, 1 return to ring, 2 touch
    /// member[1], 3 touch member[2].
    /// </summary>
    public Turn CullentTurn = new Turn();

    /// <summary>
    /// The state of the ClickMainControl state machine. CalcOnlyMode also loops on it.
    /// </summary>
    public DisplayMode DispCtrl;
    /// <summary>
    /// Replaced by InitClass. position runs from -3 to 3, where ±3 is outside the ring and ±2 is at
    /// the ropes. attseq counts consecutive wins: positive for Red, negative for Blue.
    /// </summary>
    public Ring MainRing;

    // Start is called before the first frame update
    void Start()
    {
        // All match data must exist before any display or simulation runs.
        SetInitialData();
        // If either side is Manual, Start leaves DispCtrl untouched and waits for the player's
        // card and move picks, which end in TransSetDuel.
        if(MainRing.Watch == true){//Watchモードならシーンを変える
            //AudioSourceを取得してクラスに入れておく
            audioSource = gameObject.GetComponent<AudioSource>();
            // Started by name, so it runs next to the rest of Start. It deals the cards visibly
            // and plays the start gong.
            StartCoroutine("SetInitialScreen");

            // With two AI sides the first turn waits in the AutoTurnStart state, so the first
            // MainControl click plays it.
            if(MainRing.MatchMode[0] == Mode.Auto && MainRing.MatchMode[1] == Mode.Auto){
                DispCtrl = DisplayMode.AutoTurnStart;
                MainControl.SetActive(true);
                return;
            }
        }else{
            // Calc-only mode covers the screen and turns both sides into Calc players, so
            // SetSubmissionResponse answers through AISubResponse. It then plays the whole match
            // synchronously and loads the result scene.
            CoverCanvas.SetActive(true);
            //オートで最後まで試合して結果を出す
            MainRing.MatchMode[0] = MainRing.MatchMode[1] = Mode.Calc;
            DispCtrl = DisplayMode.AutoTurnStart;
            CalcOnlyMode();
        }

    }

    /// <summary>
    /// The order matters. InitClass creates MainRing and Corners. SetRingData sets the modes that
    /// DecideReveal reads. SetWerstlerData fills member[0], whose HP DecideSpecial reads while
    /// SetCards deals. SetInitSelected needs the modes too.
    /// </summary>
    public void SetInitialData(){
        InitClass(); //データクラス初期化
        SetRingData();
        SetMoveTextData();
        SetWerstlerData();
        SetCards();
        SetInitSelected();   
    }

    /// <summary>
    /// Corners[i].num takes its member count from MatchType and bounds every member loop later on.
    /// TurnData receives one initial Turn at index 0.
    /// </summary>
    public void InitClass(){
        MainRing = new Ring();
        MainRing.Init();
        MainRing.Watch = MatchDayStatus.CurMatchStatus.WatchMode;
        
        for(int i=0;i<=1;i++){
            Corners[i] = new Corner();
            Corners[i].Init();
            Corners[i].num = MatchDayStatus.CurMatchStatus.MatchType[i];
        }

        Turn turndata = new Turn();
        turndata.Init();
        TurnData.Add(turndata);
    }

    /// <summary>
    /// Casts the two stored integer modes to Mode: index 0 for Red, 1 for Blue.
    /// </summary>
    public void SetRingData(){//リングの初期情報設定

        Mode RedMd = (Mode)MatchDayStatus.CurMatchStatus.MatchMode[0];
        MainRing.MatchMode[0] = RedMd;
        Mode BlueMd = (Mode)MatchDayStatus.CurMatchStatus.MatchMode[1];
        MainRing.MatchMode[1] = BlueMd;
    }

    public void SetMoveTextData(){
        // Splits on '\n' only. A line's index in the array is the move ID later used to look it
        // up.
        var textAsset = Resources.Load("Text/MoveSet", typeof(TextAsset)) as TextAsset;
        MvDefault = textAsset.text.Split('\n');
    }

    /// <summary>
    /// Copies exactly num wrestlers per corner from SetWrestlerStr[corner, slot]. Slot 0 becomes
    /// the wrestler who starts in the ring.
    /// </summary>
    public void SetWerstlerData(){//レスラー情報設定
 
        int memnum = Corners[0].num;
        for(int i=0;i<memnum;i++){
            Corners[0].member[i] = MatchDayStatus.CurMatchStatus.SetWrestlerStr[0,i];
        }
        memnum = Corners[1].num;
        for(int i=0;i<memnum;i++){
            Corners[1].member[i] = MatchDayStatus.CurMatchStatus.SetWrestlerStr[1,i];
        }
    }

    /// <summary>
    /// Deals five cards per side, alternating Red and Blue. Each draw updates that side's special
    /// and tag hold flags before the next draw.
    /// </summary>
    public void SetCards(){//カード設定　
        for(int i=0;i<5;i++){
            Corners[0].mycard[i] = NewCard(Side.Red);
            Corners[1].mycard[i] = NewCard(Side.Blue);
        }
    }

    /// <summary>
    /// Decides the category first, then a rank for that category, then visibility from the side's
    /// mode. Sides in any mode other than Auto or Calc get face-up cards.
    /// </summary>
    public Card NewCard(Side si){
        Card decidecard = new Card();
        decidecard.categoly = DecideCategoly(si);
        MvCategoly MyCat = (MvCategoly)decidecard.categoly;
        decidecard.rank = DecideRank(MyCat);
        decidecard.reveal = DecideReveal(MainRing.MatchMode[(int)si]);
        return decidecard;
    }

    /// <summary>
    /// Tries Special first, then Tag, but only for corners of two or more. Each sets a hold flag,
    /// so a hand draws at most one of each until SetNextTurnCard clears the flag. A special also
    /// raises member[0].SPCount, which DecideSpecial caps at two per wrestler.
    /// </summary>
    public int DecideCategoly(Side si){//カテゴリを決定

        if(DecideSpecial(si) == true){
            Corners[(int)si].holdsp = true;
            Corners[(int)si].member[0].SPCount += 1;
            return (int)MvCategoly.Special;
        }else if(Corners[(int)si].num >= 2){
            if(DecideTag(si)==true){
                Corners[(int)si].holdtag = true;
                return (int)MvCategoly.Tag;
            }
        }
        return ShuffleCategoly(si);
    }

    public bool DecideSpecial(Side si){//ランダムに必殺技が出るかどうかを決定
        
        Side oppcorner = OpponentSide(si);
        Corner MyCorner = Corners[(int)si];
        Corner OppCorner = Corners[(int)oppcorner];

        Wrestler SideWr = Corners[(int)si].member[0];
        Wrestler OppWr = Corners[(int)oppcorner].member[0];
        // The gap in tenths of remaining HP, opponent minus self. For example, opponent at 90% and
        // self at 30% gives 9 - 3 = 6.
        int bldiff = (OppWr.HP*10/OppWr.Max_HP) - (SideWr.HP*10/SideWr.Max_HP);
        int rnd = Random.Range(0, 100);

        if(Corners[(int)si].holdsp == true){
            return false;
        }
        if(SideWr.HP == SideWr.Max_HP){//HPが満タンなら出さない
            return false;
        }
        if(SideWr.SPCount >= 2){//2回出したら出さない
            return false;
        }
        if(SideWr.SPCount == 1){
            // A second special needs bldiff of 5 or more, meaning the opponent is at least five
            // tenths healthier.
            if(bldiff < 5){//2回目は出血差がないと出さない
                return false;
            }
        }
        // The chance in percent is physical[5] + 2 minus the wrestler's HP in tenths. For example,
        // physical[5] of 10 at 50% HP gives 10 + 2 - 5 = 7, so rolls 0-6 draw a special: a 7%
        // chance.
        if(rnd >= SideWr.physical[5] + 2 - SideWr.HP*10/SideWr.Max_HP){//｛フィジックス＋２－（現在HP＊１００／最大HP）｝を確率で決定
            return false;
        }
        return true;
    }

    public Side OpponentSide(Side si){
        if (si == Side.Red) return Side.Blue;
        return Side.Red;
    }

    /// <summary>
    /// A 10% chance, and none while a tag card is already held.
    /// </summary>
    public bool DecideTag(Side si){//ランダムにタッグ、サブミッションが出るかどうかを決定
        
        int rnd = Random.Range(0, 100);

        if(Corners[(int)si].holdtag == true){
            return false;
        }
        if(rnd >= 10){
            return false;
        }
        return true;
    }

    /// <summary>
    /// Picks an attack category weighted by member[0].attack, or sometimes the Other category.
    /// </summary>
    public int ShuffleCategoly(Side si){//カテゴリを振り分け
        
        int rnd = 0;
        int Mval = 0;
        int mvcategoly = 0;
        int[] border = new int[(int)MvCategoly.Other+1];
        Wrestler SideWr = Corners[(int)si].member[0];

        // While an Other card is held, rnd stays 0, so the Other branch below cannot be taken.
        if(Corners[(int)si].holdother == false){
            rnd = Random.Range(0,20);
        }

        // Only 19 out of 0-19 draws Other, giving a 5% chance.
        if(rnd == 19){//その他を出す
            mvcategoly = (int)MvCategoly.Other;
            Corners[(int)si].holdother = true;
        }else{
            border[0] = 0;//基準該当部の計算
            for(int i=0;i<(int)MvCategoly.Other;i++){
                // Each category gets a slice 15 plus its attack value wide. For example,
                // attack[0]=3 and attack[1]=7 give borders 0, 18, 40, so Mval 0-17 picks category
                // 0 and 18-39 picks category 1.
                border[i+1] = border[i] + 15 + SideWr.attack[i];
            }
            // Range's upper bound is exclusive, so Mval always falls inside exactly one slice.
            Mval = Random.Range(0, border[(int)MvCategoly.Other]);//0からその他-1の中から乱数

            for(int i=0;i<(int)MvCategoly.Other;i++){//境界内な場合該当の数字を返す
                if(Mval >= border[i] && Mval < border[i+1]){
                    mvcategoly = i;
                }
            }
        }
        
        return mvcategoly;
    }

    /// <summary>
    /// Specials get rank 10. Other cards get rank 1-10 from a 0-99 roll, with slice widths of 7, 7,
    /// 8, 8, 10, 10, 15, 15, 10 and 10 percent.
    /// </summary>
    public int DecideRank(MvCategoly cat){//ランクを振り分け
        int retrank = 0;
        int Mval = 0;
        int[] rankborder = new int[] {0,7,14,22,30,40,50,65,80,90,100};

        if(cat == MvCategoly.Special){//必殺なら難度最高
            retrank = 10;
        }else{
            Mval = Random.Range(0, 100);
            for(int i=1;i<11;i++){//境界内な場合該当の数字を返す
                // For example, Mval 45 falls in 40-49 and gives rank 6. Every roll matches one
                // slice, so rank 0 is never returned here.
                if(Mval >= rankborder[i-1] && Mval < rankborder[i]){
                    retrank = i;
                }
            }
        }
        return retrank;
    }

    /// <summary>
    /// Auto and Calc sides are dealt face-down cards.
    /// </summary>
    public bool DecideReveal(Mode md){//mode別にカードを表示
        if(md == Mode.Auto || md == Mode.Calc){
            return false;
        }else{
            return true;
        }
    }


    /// <summary>
    /// Auto sides count as already chosen, so TransSetDuel can proceed as soon as the manual side
    /// picks its move.
    /// </summary>
    public void SetInitSelected(){
        for(int i=0;i<2;i++){
            if(MainRing.MatchMode[i] == Mode.Auto){//Autoの場合は選択済み
                Corners[i].selected = true;
            }else{
                Corners[i].selected = false;
            }
        }
    }

    /// <summary>
    /// Input stays blocked while the five card pairs appear 0.2 s apart. The start gong plays at
    /// the end and input is released.
    /// </summary>
    public IEnumerator SetInitialScreen(){
        MainControlKill.SetActive(true);
        DisplaySetting();
        //0.2秒ごとにカードを置く
        for(int i=0;i<5;i++){
            yield return new WaitForSeconds(0.2f);
            DisplayCard(Side.Red,i);    
            DisplayCard(Side.Blue,i);      
        }
        audioSource.clip = start_gong;
        audioSource.Play();
        MainControlKill.SetActive(false);
    }
    
    /// <summary>
    /// Refreshes names, portraits, HP bars, blood, parameter sprites and both sides' action buttons
    /// from the current state.
    /// </summary>
    public void DisplaySetting(){//常時表示のテキストをセットする
        DisplayName();
        DisplayWrestlerImage();
        ChangeHP();
        ChangeBlood();
        DisplayParameter();
        for(int i=0;i<2;i++){
            // Visibility is set first, then ActionButtonRecover matches the sprites to the current
            // action flags.
            DisplayActionButton(i);
            ActionButtonRecover(i);
        }
    }

    public void DisplayName(){
        // Both name slots of a side show the wrestler currently in the ring.
        RedName[0].GetComponent<Text>().text = Corners[0].member[0].name; 
        RedName[1].GetComponent<Text>().text = Corners[0].member[0].name; 
        BlueName[0].GetComponent<Text>().text = Corners[1].member[0].name; 
        BlueName[1].GetComponent<Text>().text = Corners[1].member[0].name; 

    } 
    public void DisplayWrestlerImage(){
        RedWrestlerImage.GetComponent<Image>().sprite = Corners[0].member[0].wrimage;
        BlueWrestlerImage.GetComponent<Image>().sprite = Corners[1].member[0].wrimage; 

    }

    /// <summary>
    /// For each of five categories, shows the wrestler's attack and defense and the gap to the
    /// opponent's defense. For example, attack 8 against defense 11 gives -3, shown with
    /// DifMinusSprite[3].
    /// </summary>
    public void DisplayParameter(){
        for(int i=0;i<5;i++){//赤レスラー
            RedAttImage[i].GetComponent<Image>().sprite = ParamSprite[Corners[0].member[0].attack[i]];
            RedDefImage[i].GetComponent<Image>().sprite = ParamSprite[Corners[0].member[0].defense[i]];
            int diffval = Corners[0].member[0].attack[i] - Corners[1].member[0].defense[i];
            if(diffval >= 0){
                RedDifImage[i].GetComponent<Image>().sprite = DifPlusSprite[diffval];                
            }else{
                diffval *= -1;
                RedDifImage[i].GetComponent<Image>().sprite = DifMinusSprite[diffval];                                
            }
        }
        for(int i=0;i<5;i++){//青レスラー
            BlueAttImage[i].GetComponent<Image>().sprite = ParamSprite[Corners[1].member[0].attack[i]];
            BlueDefImage[i].GetComponent<Image>().sprite = ParamSprite[Corners[1].member[0].defense[i]];
            int diffval = Corners[1].member[0].attack[i] - Corners[0].member[0].defense[i];
            if(diffval >= 0){
                BlueDifImage[i].GetComponent<Image>().sprite = DifPlusSprite[diffval];                
            }else{
                diffval *= -1;
                BlueDifImage[i].GetComponent<Image>().sprite = DifMinusSprite[diffval];                                
            }          
        }
    }

    /// <summary>
    /// Only Manual sides get action buttons. The fall call shows only inside the ring (-2..2), the
    /// touch only with two or more members, and the return only outside (±3). Every other mode
    /// hides all four buttons.
    /// </summary>
    public void DisplayActionButton(int si){
        if(si == 0){//飛ばないと場外
            if(MainRing.MatchMode[0] == Mode.Manual){
                if(MainRing.position <= 2 && MainRing.position >= -2){
                    RedActionButton[0].SetActive(true);
                }else{
                    RedActionButton[0].SetActive(false);
                }
                if(Corners[0].num >= 2){//２人以上いるとき
                    RedActionButton[2].SetActive(true);
                }else{
                    RedActionButton[2].SetActive(false);
                }
                if(MainRing.position == 3 || MainRing.position == -3){
                    RedActionButton[3].SetActive(true);
                }else{
                    RedActionButton[3].SetActive(false);
                }
            }else{
                for(int i=0;i<4;i++){
                    RedActionButton[i].SetActive(false);
                }
            }

        }else{

            if(MainRing.MatchMode[1] == Mode.Manual){
                if(MainRing.position <= 2 && MainRing.position >= -2){
                    BlueActionButton[0].SetActive(true);
                }else{
                    BlueActionButton[0].SetActive(false);
                }
                if(Corners[1].num >= 2){//２人以上いるとき
                    BlueActionButton[2].SetActive(true);
                }else{
                    BlueActionButton[2].SetActive(false);
                }
                if(MainRing.position == 3 || MainRing.position == -3){
                    BlueActionButton[3].SetActive(true);
                }else{
                    BlueActionButton[3].SetActive(false);
                }
            }else{
                for(int i=0;i<4;i++){
                    BlueActionButton[i].SetActive(false);
                }
            }           
        }

    }

    /// <summary>
    /// Shows the face at categoly*10 + rank when revealed; for example, category 2 rank 7 shows
    /// CardSprite[27]. Hidden cards show CardSprite[0].
    /// </summary>
    public void DisplayCard(Side si,int id){
        Card thiscard = Corners[(int)si].mycard[id];
        int cardno = thiscard.categoly*10 + thiscard.rank;
        if(si == Side.Red){
            if(thiscard.reveal == true){
                RedCardButton[id].GetComponent<Image>().sprite = CardSprite[cardno];    
            }else{
                RedCardButton[id].GetComponent<Image>().sprite = CardSprite[0];
            }
        }else{
            if(thiscard.reveal==true){
            BlueCardButton[id].GetComponent<Image>().sprite = CardSprite[cardno];}
            else{
                BlueCardButton[id].GetComponent<Image>().sprite = CardSprite[0];
            }
        }

    }


    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Toggles the fall-call flag action[si,0] and swaps the button between ActionSprite 4 (on) and
    /// 0 (off).
    /// </summary>
    public void PushFall(int si){//si=0:赤　1;青
        if(CullentTurn.action[si,0] == false){//なくなったらON
            CullentTurn.action[si,0] = true;
            if(si == 0){
                RedActionButton[0].GetComponent<Image>().sprite = ActionSprite[4]; 
            }else{
                BlueActionButton[0].GetComponent<Image>().sprite = ActionSprite[4]; 
            }

        }else{//あったらOFF
            CullentTurn.action[si,0] = false;
            if(si == 0){
                RedActionButton[0].GetComponent<Image>().sprite = ActionSprite[0]; 
            }else{
                BlueActionButton[0].GetComponent<Image>().sprite = ActionSprite[0]; 
            }
        }
    }

    /// <summary>
    /// Toggles the return flag action[si,1] on button slot 3, using sprite 7 for on and 3 for off.
    /// </summary>
    public void PushReturn(int si){//si=0:赤　1;青
        if(CullentTurn.action[si,1] == false){//なくなったらON
            CullentTurn.action[si,1] = true;
            if(si == 0){
                RedActionButton[3].GetComponent<Image>().sprite = ActionSprite[7]; 
            }else{
                BlueActionButton[3].GetComponent<Image>().sprite = ActionSprite[7]; 
            }

        }else{//あったらOFF
            CullentTurn.action[si,1] = false;
            if(si == 0){
                RedActionButton[3].GetComponent<Image>().sprite = ActionSprite[3]; 
            }else{
                BlueActionButton[3].GetComponent<Image>().sprite = ActionSprite[3]; 
            }
        }
    }


    /// <summary>
    /// Two-member corners toggle action[si,2] directly. For other corners, if either partner flag
    /// is set, both are cleared. If neither is set, cards and action buttons lock and partner
    /// buttons appear until PushPartnerRed or PushPartnerBlue picks one.
    /// </summary>
    public void PushTouch(int si){//si=0:赤　1;青
        if(Corners[si].num == 2){//2人の場合
            if(CullentTurn.action[si,2] == false){//なくなったらON
                CullentTurn.action[si,2] = true;
                if(si == 0){
                    RedActionButton[2].GetComponent<Image>().sprite = ActionSprite[6]; 
                }else{
                    BlueActionButton[2].GetComponent<Image>().sprite = ActionSprite[6]; 
                }
            }else{//あったらOFF
                CullentTurn.action[si,2] = false;
                if(si == 0){
                    RedActionButton[2].GetComponent<Image>().sprite = ActionSprite[2]; 
                }else{
                    BlueActionButton[2].GetComponent<Image>().sprite = ActionSprite[2]; 
                }
            }
        } else {
            if(CullentTurn.action[si,2] == true || CullentTurn.action[si,3] == true){//いずれかあったらOFF
                CullentTurn.action[si,2] = false;
                CullentTurn.action[si,3] = false;                
                if(si == 0){
                    RedActionButton[2].GetComponent<Image>().sprite = ActionSprite[2]; 
                }else{
                    BlueActionButton[2].GetComponent<Image>().sprite = ActionSprite[2]; 
                }

            }else{
                CardButtonKill(si);//カードのボタンを使用不能に
                ActionButtonKill(si);//他のボタンを使用不能に

                for(int i=0;i<2;i++){//ボタンを出す
                    // The touch button only shows with two or more members, so this branch serves
                    // three-member corners, which fill member[1] and member[2].
                    Wrestler thiswr = Corners[si].member[i+1];
                    if(si == 0){
                        RedPartnerButton[i].SetActive(true);
                        RedPartnerName[i].SetActive(true);
                        RedPartnerHP[i].SetActive(true);
                        RedPartnerMAXHP[i].SetActive(true);
                        RedPartnerName[i].GetComponent<Text>().text = thiswr.name; 
                        RedPartnerHP[i].GetComponent<Text>().text = thiswr.HP.ToString(); 
                        RedPartnerMAXHP[i].GetComponent<Text>().text = thiswr.Max_HP.ToString(); 
                    }else{
                        BluePartnerButton[i].SetActive(true);
                        BluePartnerName[i].SetActive(true);
                        BluePartnerHP[i].SetActive(true);
                        BluePartnerMAXHP[i].SetActive(true);
                        BluePartnerName[i].GetComponent<Text>().text = thiswr.name; 
                        BluePartnerHP[i].GetComponent<Text>().text = thiswr.HP.ToString(); 
                        BluePartnerMAXHP[i].GetComponent<Text>().text = thiswr.Max_HP.ToString();

                    }
                }


            }

        }

    }

    /// <summary>
    /// Locks all five of the side's card buttons while another choice is open.
    /// </summary>
    public void CardButtonKill(int si){
        for(int i=0;i<5;i++){
            if(si == 0){
                RedCardButton[i].interactable = false;
            }else{
                BlueCardButton[i].interactable = false;
            }
        }
    }

    /// <summary>
    /// Hides all four action buttons; DisplayActionButton later decides which ones return.
    /// </summary>
    public void ActionButtonKill(int si){
        for(int i=0;i<4;i++){
            if(si == 0){
                RedActionButton[i].SetActive(false);
            }else{
                BlueActionButton[i].SetActive(false);
            }
        }        
    }
    
    /// <summary>
    /// Pno 0 picks member[1] through action[0,2] and Pno 1 picks member[2] through action[0,3]. The
    /// method then restores the cards and action buttons and clears and hides the partner panel.
    /// </summary>
    public void PushPartnerRed(int Pno){
        if(Pno == 0){
            CullentTurn.action[0,2] = true;
        }else{
            CullentTurn.action[0,3] = true;
        }
        CardButtonRecover(0);
        // Visibility must be restored before ActionButtonRecover sets the on/off sprites.
        DisplayActionButton(0);
        ActionButtonRecover(0);
        for(int i=0;i<2;i++){//タッチボタン選択時の他Wr愛デ情報演出を元に戻す
            RedPartnerName[i].GetComponent<Text>().text = ""; 
            RedPartnerHP[i].GetComponent<Text>().text = ""; 
            RedPartnerMAXHP[i].GetComponent<Text>().text = ""; 
            RedPartnerButton[i].SetActive(false);
            RedPartnerName[i].SetActive(false);
            RedPartnerHP[i].SetActive(false);
            RedPartnerMAXHP[i].SetActive(false);
        }
    }

    /// <summary>
    /// The Blue counterpart of PushPartnerRed, using action[1,2] and action[1,3].
    /// </summary>
    public void PushPartnerBlue(int Pno){
        if(Pno == 0){
            CullentTurn.action[1,2] = true;
        }else{
            CullentTurn.action[1,3] = true;
        } 
        CardButtonRecover(1);
        DisplayActionButton(1);
        ActionButtonRecover(1);

        for(int i=0;i<2;i++){//タッチボタン選択時の他Wr愛デ情報演出を元に戻す
            BluePartnerName[i].GetComponent<Text>().text = ""; 
            BluePartnerHP[i].GetComponent<Text>().text = ""; 
            BluePartnerMAXHP[i].GetComponent<Text>().text = ""; 
            BluePartnerButton[i].SetActive(false);
            BluePartnerName[i].SetActive(false);
            BluePartnerHP[i].SetActive(false);
            BluePartnerMAXHP[i].SetActive(false);
        }
    }

    public void CardButtonRecover(int si){
        for(int i=0;i<5;i++){
            if(si == 0){
                RedCardButton[i].interactable = true;
            }else{
                BlueCardButton[i].interactable = true;
            }
        }        
    }

    /// <summary>
    /// Reapplies the fall, touch and return sprites from CullentTurn.action.
    /// </summary>
    public void ActionButtonRecover(int si){
        FallButtonRecover(si);
        TouchButtonRecover(si);
        ReturnButtonRecover(si);    
    }

    public void FallButtonRecover(int si){//フォールボタンのリカバー表示
        if(si == 0){
            if(CullentTurn.action[si,0] == true){
                RedActionButton[0].GetComponent<Image>().sprite = ActionSprite[4]; 
            }else{
                RedActionButton[0].GetComponent<Image>().sprite = ActionSprite[0]; 
            }
        }else{
            if(CullentTurn.action[si,0] == true){
                BlueActionButton[0].GetComponent<Image>().sprite = ActionSprite[4]; 
            }else{
                BlueActionButton[0].GetComponent<Image>().sprite = ActionSprite[0]; 
            }
        }
    }

    public void TouchButtonRecover(int si){//タッチボタンのリカバー表示
        if(si == 0){
            // Either partner flag shows the touch button as on.
            if(CullentTurn.action[si,2] == true || CullentTurn.action[si,3] == true){
                RedActionButton[2].GetComponent<Image>().sprite = ActionSprite[6]; 
            }else{
                RedActionButton[2].GetComponent<Image>().sprite = ActionSprite[2]; 
            }
        }else{
            if(CullentTurn.action[si,2] == true || CullentTurn.action[si,3] == true){
                BlueActionButton[2].GetComponent<Image>().sprite = ActionSprite[6]; 
            }else{
                BlueActionButton[2].GetComponent<Image>().sprite = ActionSprite[2]; 
            }
        }
    }

    public void ReturnButtonRecover(int si){//リターンボタンのリカバー表示
        if(si == 0){
            if(CullentTurn.action[si,1] == true){
                RedActionButton[3].GetComponent<Image>().sprite = ActionSprite[7]; 
            }else{
                RedActionButton[3].GetComponent<Image>().sprite = ActionSprite[3]; 
            }
        }else{
            if(CullentTurn.action[si,1] == true){
                BlueActionButton[3].GetComponent<Image>().sprite = ActionSprite[7]; 
            }else{
                BlueActionButton[3].GetComponent<Image>().sprite = ActionSprite[3]; 
            }
        }
    }

    /// <summary>
    /// ids 0-4 are Red slots and 5-9 Blue slots. The card is stored in CullentTurn, that side's
    /// cards and actions lock, and the move list for the card's category appears.
    /// </summary>
    public void PushCard(int id){
        if(id < 5){
            CullentTurn.selectcardID[0] = id;
            CullentTurn.selectcard[0] = Corners[0].mycard[id];
            CardButtonKill(0);
            ActionButtonKill(0);

            int mvnum = AbleMoveSet(CullentTurn.selectcard[0].categoly,Side.Red);
            MoveButtonSet(0,mvnum);

        }else{

            CullentTurn.selectcardID[1] = id-5;
            CullentTurn.selectcard[1] = Corners[1].mycard[id-5];
            CardButtonKill(1);
            ActionButtonKill(1);
            int mvnum = AbleMoveSet(CullentTurn.selectcard[1].categoly,Side.Blue);
            MoveButtonSet(1,mvnum);
         }

    
    }

    /// <summary>
    /// Fills availablemv from index 0 with the wrestler's moves in category cat that are usable at
    /// the current position, and returns how many there are. Entries past that count keep whatever
    /// they held before.
    /// </summary>
    public int AbleMoveSet(int cat,Side si){
        int pos = MainRing.position;
        bool Ringout = true;
        // Ringout is true inside the ring (-2..2) and false outside (±3).
        if(pos == -3 || pos == 3){
            Ringout = false;
        }

        Wrestler AblityWr = Corners[(int)si].member[0];
        //そのカテゴリで使用可能な技を選んでいく
        int sum = 0;
        for(int i=0;i<6;i++){
            // A MoveID of 0 ends the wrestler's list for this category, so at most six moves are
            // checked.
            if(AblityWr.MoveID[cat,i] == 0){
                break;
            }else{
                WrestlingMove wm = AblityWr.Moves[cat,i];
                bool ableptn = false;
                

                // A ringout value of 0 is usable only inside the ring, 2 or more only outside, and
                // 1 in both. For example, at position 3 only moves with ringout of 1 or more are
                // listed.
                if(Ringout == true && wm.ringout <= 1){
                    ableptn = true;
                }
                if(Ringout == false && wm.ringout >= 1){
                    ableptn = true;
                }
                if(ableptn == true){
                    Corners[(int)si].availablemv[sum] = wm;
                    sum++;
                }
            }
        }
        return sum;
    }

    /// <summary>
    /// Shows the first ablemv move buttons. The remaining buttons stay as MoveButtonKill last left
    /// them.
    /// </summary>
    public void MoveButtonSet(int si,int ablemv){
        if(si == 0){
            RedMoveCancel.SetActive(true);
            for(int i=0;i<ablemv;i++){
                
                WrestlingMove wm = Corners[0].availablemv[i];
                RedMoveButton[i].SetActive(true);
                RedMoveName[i].GetComponent<Text>().text = wm.name;
                RedMoveDifficulty[i].GetComponent<Text>().text = wm.rank.ToString();
            }
        }else{
            BlueMoveCancel.SetActive(true);
            for(int i=0;i<ablemv;i++){
                WrestlingMove wm = Corners[1].availablemv[i];
                BlueMoveButton[i].SetActive(true);
                BlueMoveName[i].GetComponent<Text>().text = wm.name;
                BlueMoveDifficulty[i].GetComponent<Text>().text = wm.rank.ToString();
            }
        }
    }

    /// <summary>
    /// Backs out of the move list to the card choice, with the side's cards and action buttons
    /// restored.
    /// </summary>
    public void MoveButtonCancel(int si){
        MoveButtonKill(si);
        CardButtonRecover(si);
        DisplayActionButton(si);
        ActionButtonRecover(si);
    }

    /// <summary>
    /// mvid indexes availablemv as the latest AbleMoveSet for Red filled it. Red is marked ready
    /// and the duel starts if Blue is ready too.
    /// </summary>
    public void PushMoveRed(int mvid){
        MoveButtonKill(0);
        CullentTurn.selectmove[0] = Corners[0].availablemv[mvid];
        Corners[0].selected = true;
        TransSetDuel();
    }

    public void PushMoveBlue(int mvid){
        MoveButtonKill(1);
        CullentTurn.selectmove[1] = Corners[1].availablemv[mvid];
        Corners[1].selected = true;
        TransSetDuel();
    }

    /// <summary>
    /// Runs the duel only when both sides are selected. AI sides get their card, move and actions
    /// at this moment, then the exchange is resolved and animated.
    /// </summary>
    public void TransSetDuel(){
        //選択が完了したらShow
        if(Corners[0].selected == true && Corners[1].selected == true){
            if(MainRing.MatchMode[0] == Mode.Auto){
                SetInputData(Side.Red);
            }
            if(MainRing.MatchMode[1] == Mode.Auto){
                SetInputData(Side.Blue); 
            }
            SetDuelResult();
            StartCoroutine("DisplayDuel");
        }
    }

    /// <summary>
    /// The order matters. Return and touch flags come first. AICard then picks the card, AIFall
    /// reads that card, and the move list is rebuilt from the chosen card's category for AIMove.
    /// </summary>
    public void SetInputData(Side si){
        AIReturn(si);
        if(Corners[(int)si].num >= 2){
            AITouch(si);
        }
        AICard(si);
        AIFall(si);

        int mvnum = AbleMoveSet(CullentTurn.selectcard[(int)si].categoly,si);
        AIMove(si,mvnum);
    }

    /// <summary>
    /// Calls a fall when playing a special or when the opponent is below half HP (under 5 tenths).
    /// This method only ever sets the flag.
    /// </summary>
    public void AIFall(Side si){
        Side OppSide = OpponentSide(si);
        Wrestler OppWr = Corners[(int)OppSide].member[0];

        if(CullentTurn.selectcard[(int)si].categoly == (int)MvCategoly.Special){
            CullentTurn.action[(int)si,0] = true;
        }
        if(OppWr.HP*10/OppWr.Max_HP < 5){
            CullentTurn.action[(int)si,0] = true;
        }
    }

    /// <summary>
    /// Calls a return to the ring after three or more turns outside, or when the opponent is below
    /// 10% HP (0 tenths).
    /// </summary>
    public void AIReturn(Side si){
        Side OppSide = OpponentSide(si);
        if(MainRing.ringoutturn >= 3){
            CullentTurn.action[(int)si,1] = true;
        }
        if(Corners[(int)OppSide].member[0].HP*10/Corners[(int)OppSide].member[0].Max_HP < 1){
            CullentTurn.action[(int)si,1] = true;
        }
    }

    /// <summary>
    /// Tags out when own HP is below 80% and a partner's HP percent beats own percent. Own percent
    /// is scaled by 5/4 from 30% upward. For example, own 40% counts as 50, so a partner at 55% is
    /// chosen; own 20% is compared unscaled.
    /// </summary>
    public void AITouch(Side si){
        Wrestler MyWr,PrWr1,PrWr2;
        int MyRate,PrRate1,PrRate2;
        MyWr = Corners[(int)si].member[0];
        PrWr1 = Corners[(int)si].member[1];
        MyRate = MyWr.HP*100/MyWr.Max_HP;
        PrRate1 = PrWr1.HP*100/PrWr1.Max_HP;
        PrRate2 = 0;
        // When there is no third member, PrRate2 stays 0 and never wins the comparison.
        if(Corners[(int)si].num==3){
            PrWr2 = Corners[(int)si].member[2];
            PrRate2 = PrWr2.HP*100/PrWr2.Max_HP;
        }

        if(MyRate >= 80){//80%以上なら返さない
            return;
        }

        int numer = 1;//分子分母の初期値
        int denom= 1;
        if(MyRate >= 30){
            numer = 5;
            denom = 4;
        }

        if(Corners[(int)si].num == 2){//二人のコーナー
            if((MyRate*numer/denom) < PrRate1){
                CullentTurn.action[(int)si,2] = true;//いずれかが上回っている場合返す
            }  
        }else{
            if((MyRate*numer/denom) < PrRate1 || (MyRate*numer/denom) < PrRate2){
                // When either partner qualifies, the one with the higher HP percent is chosen; a
                // tie goes to member[1].
                if(PrRate1 >= PrRate2){
                    CullentTurn.action[(int)si,2] = true;
                }else{
                    CullentTurn.action[(int)si,3] = true;
                }
            }
        }
    }

    /// <summary>
    /// Plays a special at once if one is held. Otherwise it scores each card and keeps the highest,
    /// taking the earliest card on ties.
    /// </summary>
    public void AICard(Side si){
        Side OppSide = OpponentSide(si);
        Wrestler MyWr = Corners[(int)si].member[0];
        Wrestler OppWr = Corners[(int)OppSide].member[0];
        int selcard = 0;//とりあえず０番目のをセット
        int topmatch = 0;

        //まず必殺技あったら必殺！
        for(int i=0;i<5;i++){
            if(Corners[(int)si].mycard[i].categoly == (int)MvCategoly.Special){
                CullentTurn.selectcardID[(int)si] = i;
                CullentTurn.selectcard[(int)si] = Corners[(int)si].mycard[i];
                return;
            }
        }

        //違ったら総合がいいものから順に。
        for(int i=0;i<5;i++){
            Card cd = Corners[(int)si].mycard[i];
            int matchup = cd.rank;
            //攻撃系は攻防比較
            if(cd.categoly < (int)MvCategoly.Other){
                // Attack cards score their rank plus the attack-defense gap in their category; for
                // example, rank 5 with attack 9 against defense 6 scores 8. Other cards compare
                // physical[4]. Categories above Other score their rank alone.
                matchup += MyWr.attack[cd.categoly]-OppWr.defense[cd.categoly];
            }else if(cd.categoly == (int)MvCategoly.Other){
                matchup += MyWr.physical[4]-OppWr.physical[4];
            }
            // Submission cards are marked down near the ropes: -1 at ±1 and -3 at ±2.
            if(cd.categoly == (int)MvCategoly.Submission){
                if(MainRing.position == -1 || MainRing.position == 1){
                    matchup -= 1;
                }else if(MainRing.position == -2 || MainRing.position == 2){
                    matchup -= 3;
                }
            }
            // i == 0 seeds topmatch with the first card's score, so negative scores still compare
            // correctly.
            if(i == 0 || topmatch < matchup){
                topmatch = matchup;
                selcard = i;
            }
        }
        CullentTurn.selectcardID[(int)si] = selcard;
        CullentTurn.selectcard[(int)si] = Corners[(int)si].mycard[selcard];

    }

    /// <summary>
    /// For a special, the first listed move is taken. Otherwise the list is searched from the end
    /// for the first move whose rank is at most 10 minus the opponent's HP tenths; for example, an
    /// opponent at 70% allows rank 3 or lower. If no move qualifies, seq stays 0.
    /// </summary>
    public void AIMove(Side si,int movenum){
        Side opp = OpponentSide(si);
        Wrestler MyWr = Corners[(int)si].member[0];
        Wrestler OppWr = Corners[(int)opp].member[0];
        int OppHpRt = OppWr.HP*10/OppWr.Max_HP;//残りHP割合
        int CardCt = CullentTurn.selectcard[(int)si].categoly;
        int seq = 0;
        if(CardCt == (int)MvCategoly.Special){//必殺技なら最初に配列に入ってる必殺技を選択
            seq = 0;
        }else{
            //配列の後るから探していく。その技のランクがランクの差以下なら
            for(int i=movenum-1; i>=0; i--){
                int rankdif = 10 - OppHpRt;
                if(Corners[(int)si].availablemv[i].rank <= rankdif){
                    seq = i;
                    break;
                }
            }
        }
        CullentTurn.selectmove[(int)si] = Corners[(int)si].availablemv[seq];
    }

    /// <summary>
    /// Resolves the whole exchange. It leaves DispCtrl at FinishDuel for one-shot moves and at
    /// SubmissionScene for multi-step holds, unless a cut-in ends the hold at once.
    /// </summary>
    public void SetDuelResult(){

        // matchup records the two wrestlers in the ring for this turn.
        SetMatchUp();
        //比較するパラメータ
        CompareParam();
        //カウンターチェック
        if(CullentTurn.attackmove.counter != 0){//カウンター持ちのみ
            JudgeCounter();
        }
        // OppSide is this turn's defender, once CompareParam and JudgeCounter have fixed winside.
        Side OppSide = OpponentSide(CullentTurn.winside);
        //ダメージを決定
        CalcAttack();
        // Damage comes from attackmove after any counter has replaced it, and is applied straight
        // away.
        CalcReduceHP();
        //大出血か判定
        if(Corners[(int)OppSide].member[0].blood == false){
            JudgeBlood();
        }
        //もし場外でなければ場外判定
        if(MainRing.position >= -2 && MainRing.position <= 2){
            CalcPosition(CullentTurn.attackmove.position);
        }
        //カットインできるか判定
        if(CullentTurn.attackmove.ID == 511){
            CalcSPRecover();
        }

        // The fall check also runs for holds. A fallcount of 0 means no fall was attempted.
        if(JudgeAttFall() == true){
            CullentTurn.fallcount = JudgeFall();
        }

        //１回技ならフォールor次に進む
        if(CullentTurn.attackmove.times == 1){
            JudgeDown();
            DispCtrl = DisplayMode.FinishDuel;
            return;
        }else{//サブミッション受けてる側、入り口

            DispCtrl = DisplayMode.SubmissionScene;
            //もしサブミッション最中にカットに入るとしたら、場外ならない
            if(Corners[(int)OppSide].num >= 2){
                // cutwait 0 means no cut is pending. CalcCutwait counts it down after turns
                // without a cut.
                if(MainRing.cutwait == 0){
                    if(DecideSubCutIn() == true){
                        CullentTurn.cutin = true;
                        MainRing.cutwait = 1;
                        // A cut attempt skips the submission exchange and goes straight to
                        // FinishDuel, so the cut is shown instead.
                        CullentTurn.cutsuccess = JudgeCut();
                        DispCtrl = DisplayMode.FinishDuel;
                    }
                }
            }
            return;
        }
    
    }

    public void SetMatchUp(){
        for(int i=0;i<2;i++){
            CullentTurn.matchup[i] = Corners[i].member[0]; 
        }
    }

    /// <summary>
    /// Each side's total is card rank, parameter gap, partner HP bonus, move difficulty penalty,
    /// streak bonus and posture bonus. The higher total wins, and the winner's chosen move becomes
    /// attackmove.
    /// </summary>
    public void CompareParam(){
        Turn thisturn = CullentTurn;
        Card CardRed = thisturn.selectcard[0];
        Card CardBlue = thisturn.selectcard[1];
        int RedSumVal = 0;
        int BlueSumVal = 0;

        //両者の必殺技と、以下それ以外で場合分け
        if(CompareSpecial() == true){
            CullentTurn.attackmove = CullentTurn.selectmove[(int)CullentTurn.winside];
            return;
        }

        //カードのランクを足す
        RedSumVal += CardRed.rank;
        BlueSumVal += CardBlue.rank;
        
        //パラメータの差分
        RedSumVal += CalcDifferentParam(Side.Red);
        BlueSumVal += CalcDifferentParam(Side.Blue);

        //出血差判定
        if(thisturn.action[0,2] == true){
            RedSumVal += CalcHpDifference(Side.Red,1);
        }
        if(thisturn.action[0,3] == true){
            RedSumVal += CalcHpDifference(Side.Red,2);
        }    
        if(thisturn.action[1,2] == true){
            BlueSumVal += CalcHpDifference(Side.Blue,1);
        }
        if(thisturn.action[1,3] == true){
            BlueSumVal += CalcHpDifference(Side.Blue,2);
        }

        //技の難易度判定
        RedSumVal -= CalcMvDifficulty(Side.Red);
        BlueSumVal -= CalcMvDifficulty(Side.Blue);

        //攻撃権差分
        RedSumVal += CalcAttseqAdv(Side.Red);
        BlueSumVal += CalcAttseqAdv(Side.Blue);
        //立ち関係
        RedSumVal += CalcPosture(Side.Red);
        BlueSumVal += CalcPosture(Side.Blue);

        //勝者決定
        if(RedSumVal < BlueSumVal){
            CullentTurn.winside = Side.Blue;//青の勝ち
        }else if(RedSumVal == BlueSumVal){
            if(Random.Range(0,2) == 1){
                CullentTurn.winside = Side.Blue;
            }
        }else{
            CullentTurn.winside = Side.Red;
        }

        CullentTurn.attackmove = CullentTurn.selectmove[(int)CullentTurn.winside];

    }
    /// <summary>
    /// Returns true when at least one special was played, with winside set. Two specials go to the
    /// side without the current streak: attseq below 0 gives Red and above 0 gives Blue. At 0 it is
    /// a roll, with ties going to Red.
    /// </summary>
    public bool CompareSpecial(){//スペシャル同士の比較をすることでtrue
        Card CardRed = CullentTurn.selectcard[0];
        Card CardBlue = CullentTurn.selectcard[1];
        if(CardRed.categoly == (int)MvCategoly.Special && CardBlue.categoly != (int)MvCategoly.Special){
            CullentTurn.winside = Side.Red;
            return true;
        }else if(CardRed.categoly != (int)MvCategoly.Special && CardBlue.categoly == (int)MvCategoly.Special){
            CullentTurn.winside = Side.Blue;
            return true;
        }else if(CardRed.categoly == (int)MvCategoly.Special && CardBlue.categoly == (int)MvCategoly.Special){
            if(MainRing.attseq < 0){
                CullentTurn.winside = Side.Red;
            }else if(MainRing.attseq > 0){
                CullentTurn.winside = Side.Blue;
            }else{//引き分けたら運次第
                int rndRed,rndBlue;
                rndRed = Random.Range(0,100);
                rndBlue = Random.Range(0,100);
                if(rndRed >= rndBlue){
                    CullentTurn.winside = Side.Red;
                }else{
                    CullentTurn.winside = Side.Blue;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Attack cards use attack minus defense in their category. Other uses physical[4] on both
    /// sides. Tag uses the streak alone with no defense subtracted. Any other category gives 0.
    /// </summary>
    public int CalcDifferentParam(Side si){//攻撃引くディフェンス
        Side OppSide = OpponentSide(si);
        Turn thisturn = CullentTurn;
        Card MyCard = thisturn.selectcard[(int)si];
        Card OppCard = thisturn.selectcard[(int)OppSide];
        Wrestler MyWr = Corners[(int)si].member[0];
        Wrestler OppWr = Corners[(int)OppSide].member[0];

        int AttackVal = 0;
        int DifVal = 0;

        int sum = MainRing.attseq;

        if(MyCard.categoly < (int)MvCategoly.Other){
            AttackVal = MyWr.attack[MyCard.categoly];
            DifVal = OppWr.defense[MyCard.categoly];
        }else if(MyCard.categoly == (int)MvCategoly.Other){
            AttackVal = MyWr.physical[4];
            DifVal = OppWr.physical[4];
        }else if(MyCard.categoly == (int)MvCategoly.Tag){
            // The Tag value is attseq*2 for attseq -2..3, 8 for 4 or more, and -6 for -3 or less;
            // for example, attseq 2 gives 4.
            if(sum < 4 && sum > -3){
                AttackVal = sum * 2;
            }else if(sum >= 4){
                AttackVal = 8;
            }else{
                AttackVal = -6;
            }
        }

        return (AttackVal - DifVal);
    }

    /// <summary>
    /// For example, own 30% and partner 90% give (9 - 3)/2 = 3. A weaker partner gives a negative
    /// value, with integer division truncating toward zero.
    /// </summary>
    public int CalcHpDifference(Side si,int mem){//タッグや流血判定　お互いの百分率
        Debug.Log("side = " + ((int)si).ToString() + "Action = " + CullentTurn.action[(int)si,2].ToString() + "," + CullentTurn.action[(int)si,3].ToString());
        Wrestler MyWr = Corners[(int)si].member[0];
        Wrestler PrWr = Corners[(int)si].member[mem];

        int myratio = MyWr.HP*10/MyWr.Max_HP;
        int prratio = PrWr.HP*10/PrWr.Max_HP;
        return ((prratio - myratio)/2);
    }

    /// <summary>
    /// The move's rank counts against the side only when it exceeds the HP already lost, in tenths.
    /// For example, at 60% HP (4 tenths lost) a rank 5 move costs 5 and a rank 4 move costs
    /// nothing.
    /// </summary>
    public int CalcMvDifficulty(Side si){//技の難易度による補正
        Wrestler MyWr = Corners[(int)si].member[0];
        int remhprt = 10-(MyWr.HP*10/MyWr.Max_HP);
        int mvrt = CullentTurn.selectmove[(int)si].rank;
        int retval = 0;

        if(remhprt < mvrt){
            retval = mvrt;
        }
        return retval;
    }

    /// <summary>
    /// Gives a bonus to the side facing a streak. Blue gains attseq*2 - 5 when attseq is 3-6
    /// (attseq 4 gives 3) and 7 from 7 up. Red mirrors this for negative attseq.
    /// </summary>
    public int CalcAttseqAdv(Side si){//攻撃権補正
        int attseq = MainRing.attseq;
        if(si == Side.Blue){//青なら正＝有利になる
            if(attseq > 2 && attseq < 7){
                return (attseq*2-5);
            }else if(attseq >= 7){
                return 7;
            }else{
                return 0;
            }
        }else{
            if(attseq < -2 && attseq > -7){
                return (attseq*(-2)-5);
            }else if(attseq <= -7){
                return 7;
            }else{
                return 0;
            }
        }
    }

    /// <summary>
    /// Adds the move's down bonus when the opponent is down, and its stand bonus otherwise.
    /// </summary>
    public int CalcPosture(Side si){//状態補正
        Side OppSide = OpponentSide(si);
        int thisval = 0;
        if(Corners[(int)OppSide].member[0].down == true){//相手の状態
            thisval = CullentTurn.selectmove[(int)si].down;
        }else{
            thisval = CullentTurn.selectmove[(int)si].stand;
        }
        return thisval;
    }
    
    /// <summary>
    /// A non-special winner has a 5% chance of being reversed. winside flips, and the new winner
    /// performs the counter move listed on the move that was about to land.
    /// </summary>
    public void JudgeCounter(){
        Turn thisturn = CullentTurn;
        if(thisturn.selectcard[(int)thisturn.winside].categoly == (int)MvCategoly.Special){
            return;         //スペシャル技はカウンターしない
        }
        int rnd = Random.Range(0,100);
        int rate = 5; //カウンター確立は現状５％
        if(rnd < rate){//カウンター発動
            if(thisturn.winside == Side.Red){
                CullentTurn.winside = Side.Blue;
            }else{
                CullentTurn.winside = Side.Red;
            }
            // mvorg is a move ID that is looked up in MvDefault.
            int mvorg = CullentTurn.attackmove.counter;
            if(thisturn.attackmove.counter_sub != 0){
                //サブカウンター持ちなら
                bool flag = true;
                Side winside = CullentTurn.winside;
                int CounterRank = Corners[(int)winside].member[0].attack[CullentTurn.attackmove.counter_sub_cat];
                // flag survives only if no other category's attack equals or exceeds the attack in
                // counter_sub_cat. If it survives, counter_sub replaces counter.
                for(int i=0;i<5;i++){
                    if(i != CullentTurn.attackmove.counter_sub_cat){
                        if(Corners[(int)winside].member[0].attack[i] >= CounterRank)
                        {
                            flag = false;
                        }
                    }
                }
                if(flag == true){
                    mvorg = CullentTurn.attackmove.counter_sub;
                }
            }
            WrestlingMove Move = new WrestlingMove();
            Move.setparam(MvDefault[mvorg]);
            CullentTurn.attackmove = Move;
        }
    }

    /// <summary>
    /// Stores head, arm and leg damage at index attacktimes and adds all three to totaldamage,
    /// which JudgeDown reads.
    /// </summary>
    public void CalcAttack(){

        //頭部に与えるダメージ
        int rate = CalcDamRate();
        int Dmg = CalcDamage(rate);
        int DmgArm = CalcDamageArm(rate);
        int DmgLeg = CalcDamageLeg(rate);

        CullentTurn.damage[CullentTurn.attacktimes] = Dmg;
        CullentTurn.damagearm[CullentTurn.attacktimes] = DmgArm;
        CullentTurn.damageleg[CullentTurn.attacktimes] = DmgLeg;

        CullentTurn.totaldamage += Dmg+DmgArm+DmgLeg;
    }

    /// <summary>
    /// Returns a multiplier in tenths: 10 for one-shot moves, 12 for the first hold step and 6 for
    /// later steps. For example, 50 raw damage becomes 60 on the first step and 30 after it.
    /// </summary>
    public int CalcDamRate(){
             if(CullentTurn.attackmove.times == 1){   //通常技
                return 10;
            }else if(CullentTurn.attacktimes == 1){   //サブ攻撃最初
                return 12;
            }else{                                    //サブ攻撃途中
                return 6;
            }       
    }

    /// <summary>
    /// Head damage is damagebase + rank*damageadd. A positive result gains 40 for a special card
    /// plus the attacker's physical[0], then the rate applies. For example, base 10, rank 5, add 4,
    /// physical[0] 8 and rate 10 give 38.
    /// </summary>
    public int CalcDamage(int rate){
        Turn thisturn = CullentTurn;
        Side anside = thisturn.winside;
        WrestlingMove wm = thisturn.attackmove;
        int ret = 0;
        int dmg = wm.damagebase[(int)Body.Head];
        int rank = wm.rank;
        int add = wm.damageadd[(int)Body.Head];
        dmg += rank * add;
        
         //ダメージが入るなら各補正をかける
         if(dmg > 0){
            if(thisturn.selectcard[(int)anside].categoly == (int)MvCategoly.Special){//特殊攻撃
                    dmg += 40;
                }
                dmg += Corners[(int)anside].member[0].physical[0];
         }
         ret = dmg * rate/10;
        return ret;
    }

    
    /// <summary>
    /// Same calculation as CalcDamage, for the arm, with +15 for a special card.
    /// </summary>
    public int CalcDamageArm(int rate){
        Turn thisturn = CullentTurn;
        Side anside = thisturn.winside;
        WrestlingMove wm = thisturn.attackmove;
        int ret = 0;
        int dmg = wm.damagebase[(int)Body.Arm];
        int rank = wm.rank;
        int add = wm.damageadd[(int)Body.Arm];
        dmg += rank * add;
         //ダメージが入るなら各補正をかける
         if(dmg > 0){
            if(thisturn.selectcard[(int)anside].categoly == (int)MvCategoly.Special){//特殊攻撃
                    dmg += 15;
                }
                dmg += Corners[(int)anside].member[0].physical[0];
         }
         ret = dmg * rate/10;
        return ret;

    }

    /// <summary>
    /// Same calculation as CalcDamage, for the leg, with +15 for a special card.
    /// </summary>
    public int CalcDamageLeg(int rate){
        Turn thisturn = CullentTurn;
        Side anside = thisturn.winside;
        WrestlingMove wm = thisturn.attackmove;
        int ret = 0;
        int dmg = wm.damagebase[(int)Body.Leg];
        int rank = wm.rank;
        int add = wm.damageadd[(int)Body.Leg];
        dmg += rank * add;
         //ダメージが入るなら各補正をかける
         if(dmg > 0){
            if(thisturn.selectcard[(int)anside].categoly == (int)MvCategoly.Special){//特殊攻撃
                    dmg += 15;
                }
                dmg += Corners[(int)anside].member[0].physical[0];
         }
         ret = dmg * rate/10;
        return ret;
    }

    /// <summary>
    /// Subtracts the current step's stored damage from the defender's head, arm and leg HP, each
    /// kept at 0 or above.
    /// </summary>
    public void CalcReduceHP(){//実際にＨＰを減らす
        Turn thisturn = CullentTurn;
        Side OppSide = OpponentSide(thisturn.winside);
        Wrestler OppWr = Corners[(int)OppSide].member[0];
        int seq = thisturn.attacktimes;
        int dmghead = thisturn.damage[seq];
        int dmgarm = thisturn.damagearm[seq];
        int dmgleg = thisturn.damageleg[seq];

        Corners[(int)OppSide].member[0].HP = System.Math.Max(0,OppWr.HP - dmghead);
        Corners[(int)OppSide].member[0].HPArm = System.Math.Max(0,OppWr.HPArm - dmgarm);
        Corners[(int)OppSide].member[0].HPLeg = System.Math.Max(0,OppWr.HPLeg - dmgleg);

    }


    /// <summary>
    /// attackmove.blood is a percent chance: 0 never bleeds and 100 always does.
    /// </summary>
    public void JudgeBlood(){//出血するかどうか
        Turn thisturn = CullentTurn;
        Side OppSide = OpponentSide(thisturn.winside);
        int percent = thisturn.attackmove.blood;
        int rnd = Random.Range(0,100);
        if(percent > rnd){
            Corners[(int)OppSide].member[0].blood = true;
        }
    }

    /// <summary>
    /// Moves MainRing.position by the move's position code, with direction taken from winside.
    /// Codes not listed leave the position unchanged.
    /// </summary>
    public void CalcPosition(int mvcode){

        int pos = MainRing.position;
        bool WinRed;
        if(CullentTurn.winside == Side.Red){
            WinRed = true;
        }else{
            WinRed = false;
        }

        switch(mvcode){
            // A Red win steps one place toward -2, and at -2 a 20% roll throws the pair out to -3.
            // Blue mirrors this toward +3.
            case 1://引き込み次点技
                if(WinRed == true){
                    if(pos == -2){
                        if(Random.Range(0,100) < 20){
                            MainRing.position = -3;
                        }
                    }else if(pos >= -1 && pos <= 2){
                        MainRing.position --;
                    }
                }else{
                    if(pos == 2){
                        if(Random.Range(0,100) < 20){
                            MainRing.position = 3;
                        }                        
                    }else if(pos >= -2 && pos <= 1){
                        MainRing.position ++;
                        }
                    }
                break;
            // Mirrors the position across the centre; for example, 2 becomes -2.
            case 2://回避技
                if(pos >= -2 && pos <= 2){
                    MainRing.position *= -1;
                }
                break;
            // A Red win moves two steps toward -2, stopping at -2, and from -2 goes outside to -3;
            // for example, 1 becomes -1. Blue mirrors this.
            case 3://引き込み
                if(WinRed == true){
                    if(pos == -2){
                        MainRing.position = -3;
                    }else if(pos == -1){
                        MainRing.position = -2;
                    }else if(pos >= 0 && pos <= 2){
                        MainRing.position += -2;
                    }
                }else{
                    if(pos == 2){
                        MainRing.position = 3;
                    }else if(pos == 1){
                        MainRing.position = 2;
                    }else if(pos >= -2 && pos <= 0){
                        MainRing.position += 2;
                    }
                }
                break;
            // Returns to the centre, even from outside the ring.
            case 4://渾身
                MainRing.position = 0;
                break;
            // Steps one place away from the centre toward the ropes; at 0, a Red win goes to 1 and
            // a Blue win to -1. The endure step of a hold uses this.
            case 5://自動回避
                if(pos == 1){
                    MainRing.position = 2;
                }else if(pos == -1){
                    MainRing.position = -2;
                }else if(pos == 0){
                    if(WinRed == true){
                        MainRing.position = 1;
                    }else{
                        MainRing.position = -1;
                    }
                }
                break;
            // A return moves ±3 to ±2 and resets the out-of-ring turn counter.
            case 10://ロープに行く
                if(pos == 3){
                    MainRing.position = 2;
                }else if(pos == -3){
                    MainRing.position = -2;
                }
                MainRing.ringoutturn = 0;
                break;
        }
        
    }

    /// <summary>
    /// Heals the winner by 40 plus five times physical[3], capped at Max_HP. For example, HP 30
    /// with physical[3] of 4 becomes 90.
    /// </summary>
    public void CalcSPRecover(){
        Side si = CullentTurn.winside;
        Wrestler thiswr = Corners[(int)si].member[0];
        int phys = thiswr.physical[3];
        
        int sp = thiswr.HP + 40 + phys*5;
        int hp = thiswr.Max_HP;

        int hploop = System.Math.Min(sp,hp);
        Corners[(int)si].member[0].HP = hploop;
    }

   /// <summary>
   /// There is no fall outside the ring or for fall 0. fall 1 needs the winner's fall call; any
   /// other fall value counts without it.
   /// </summary>
   public bool JudgeAttFall(){
       if(MainRing.position == 3 || MainRing.position == -3){
           return false;
       }

        if(CullentTurn.attackmove.fall == 0){//フォール判定無
            return false;
        }

        if(CullentTurn.action[(int)CullentTurn.winside,0] == false){//こちらのフォールコールがなかったら
            if(CullentTurn.attackmove.fall == 1){
                return false;    
            }
        }
        return true;

    }

    /// <summary>
    /// Returns a fall code. Codes 2-5 are near-falls, 6 is the three count that ends the match, 7 a
    /// rope break and 8 a partner's cut. Checks run in order and the first hit returns.
    /// </summary>
    public int JudgeFall(){//フォール判定
        Turn thisturn = CullentTurn;
        Side MySide=thisturn.winside,OppSide = OpponentSide(MySide);
        Wrestler MyWr=Corners[(int)MySide].member[0],OppWr = Corners[(int)OppSide].member[0];
        //カウントスリーを狙う技か
        int attrank = CalcAttRank();
        int hprt_num = OppWr.HP;
        int hprate = OppWr.HP*10/OppWr.Max_HP;
        int phys_p = OppWr.physical[0];
        int phys_f = OppWr.physical[5];
        int score = thisturn.attackmove.rank;
        //最低カウント２はHP９分の１の確立
        if(Random.Range(0,10) <= hprate){
            return 2;
        }
        //カットの可能性
        if(MainRing.position == 2 || MainRing.position == -2){//ロープ最下段の場合
            int cutrate = phys_p + phys_f + hprate;
            if(Random.Range(0,100) < cutrate){
                return 7;
            }
        }
        // A multi-member defender gets a cut attempt when none is pending. cutin is set even when
        // the attempt fails.
        if (Corners[(int)OppSide].num >= 2){
            if(MainRing.cutwait == 0){//カット途中じゃない場合
                CullentTurn.cutin = true;
                MainRing.cutwait = 1;
                CullentTurn.cutsuccess = JudgeCut();
                if(CullentTurn.cutsuccess == true){
                    return 8;
                }
            }
        }
        //攻撃力が高いなら
        if(hprt_num > 0){//ＨＰが０じゃない場合
            int rnd = Random.Range(0,100);
            // Only when the move rank is below half of CalcAttRank can the fall stop at code 3,
            // with a chance that falls from 98% to 30% as the rank rises.
            if(score < attrank/2){//攻撃力がが高い場合
                if(score <= 2 && rnd < 98){//攻め力が２以下で確立９８勝
                    return 3;
                }
                if(score == 3 && rnd < 90){//攻め力が３以下で確立９０勝
                    return 3;
                }
                if(score == 4 && rnd < 70){//攻め力が４以下で確立７０勝
                    return 3;
                }
                if(score == 5 && rnd < 55){//攻め力が５以下で確立５５勝
                    return 3;
                }
                if(score >= 6 && rnd < 30){//攻め力が６以上で確立３０勝
                    return 3;
                }
            }
            // For example, 60 HP gives rate 10, so rolls 0-10 (11%) give the three count and the
            // rest give code 4.
            int rate = 4+hprt_num/10;
            rnd = Random.Range(0,100);
            if(rate < rnd){//HP段階に応じて確率アップ
                return 4;
            }else{
                return 6;
            }
        }else{//ＨＰ０の場合
            // At 0 HP the defender kicks out at code 5 with physical[5] percent; otherwise it is
            // the three count.
            int rate = phys_f;
            int rnd = Random.Range(0,100);
            if(rate > rnd){
                return 5;
            }else{
                return 6;
            }
        }
    }

    /// <summary>
    /// Uses the attack value in the move's category, physical[4] for Other, and the move rank for
    /// any higher category.
    /// </summary>
    public int CalcAttRank(){
        Turn thisturn = CullentTurn;
        Side AtSide = thisturn.winside;
        Wrestler AtWr = Corners[(int)AtSide].member[0];

        int cat = thisturn.attackmove.categoly;
        int val;
        if(cat < (int)MvCategoly.Other){
            val = AtWr.attack[cat];
        }else if(cat == (int)MvCategoly.Other){
            val = AtWr.physical[4];
        }else{
            val = thisturn.attackmove.rank;
        }
        return val;
    }

    /// <summary>
    /// The cut succeeds with 50 + 10 per ring step (counted positive for a Blue defender, negative
    /// for Red) + twice the defender's physical[4], in percent. For example, a Blue defender at 1
    /// with physical[4] of 5 gets 50 + 10 + 10 = 70%.
    /// </summary>
    public bool JudgeCut(){
        Side OppSide = OpponentSide(CullentTurn.winside);
        Wrestler OppWr = Corners[(int)OppSide].member[0];
        int val = 10;
        if(OppSide == Side.Red){
            val *= -1;
        }
        int fl = 50+MainRing.position*val+OppWr.physical[4]*2;
        if(Random.Range(0,100) < fl){
            return true;
        }
        return false;
    }

    //転倒決定
    public void JudgeDown(){
        // Clears both down flags, then downs the defender when totaldamage minus 40 beats a 0-79
        // roll. For example, 80 total damage downs them on half of the rolls; 40 or less never
        // does.
        Side OppSide = OpponentSide(CullentTurn.winside);
        int totaldmg = CullentTurn.totaldamage;
        Corners[0].member[0].down = false;
        Corners[1].member[0].down = false;

        int border = totaldmg - 40;
        int rnd = Random.Range(0,80);
        if(border > rnd){
            Corners[(int)OppSide].member[0].down = true;
        }
    }

    /// <summary>
    /// A hold can be cut only away from the ropes (-1..1), and only when a part of the defender
    /// that took damage this step is under 40%.
    /// </summary>
    public bool DecideSubCutIn(){
        //ロープ際ならカットしない
        if(MainRing.position >= 2 || MainRing.position <= -2){
            return false;
        }
        Wrestler OppWr;
        int seq = CullentTurn.attacktimes;
        if(CullentTurn.winside == Side.Red){
            OppWr = Corners[1].member[0];
        }else{
            OppWr = Corners[0].member[0];
        }
        if(OppWr.HP*10/OppWr.Max_HP < 4 && CullentTurn.damage[seq] > 0){
            return true;
        }
        if(OppWr.HPArm*10/OppWr.MAX_HPArm < 4 && CullentTurn.damagearm[seq] > 0){
            return true;
        }
        if(OppWr.HPLeg*10/OppWr.MAX_HPLeg < 4 && CullentTurn.damageleg[seq] > 0){
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reveals both cards, flashes the winner's, shows the move scene and its comment, then updates
    /// position, HP and blood and re-enables MainControl for the next click.
    /// </summary>
    public IEnumerator DisplayDuel(){//相手のカードと技対決終了仲結果を表示

        MainControlKill.SetActive(true);//画面全体へのクリックを殺す
        RevealCard(true, CullentTurn.selectcardID[0]);
        RevealCard(false, CullentTurn.selectcardID[1]);
        yield return new WaitForSeconds(0.4f);
        for(int i=0;i<4;i++){
            FlashCard(i);//勝った側のカードを点滅させる
            yield return new WaitForSeconds(0.1f);
        }

        // false selects the move's own scene rather than the fall scene.
        yield return new WaitForSeconds(0.2f);DisplayMoveImage(false);//技の終了シーン表示
        yield return new WaitForSeconds(0.2f);
        DisplayJudge();//自動進行ボタンと判定文言出す
        yield return new WaitForSeconds(0.1f);
        ChangePosition();
        ChangeHP();
        ChangeBlood();
        MainControlKill.SetActive(false);
        MainControl.SetActive(true);//自動進行ボタンをオンにする
    }

    public void MoveButtonKill(int si){
        if(si == 0){

            RedMoveCancel.SetActive(false);
            for(int i=0;i<6;i++){
                RedMoveButton[i].SetActive(false);
            }

        }else{
            BlueMoveCancel.SetActive(false);
            for(int i=0;i<6;i++){
                BlueMoveButton[i].SetActive(false);
            }
        }
    }

    //カードを場所から指定位置に移動させる
    public void RevealCard(bool red,int id){
        // The played card moves to the centre area (x -120 or 120, y 125) and shows its face;
        // CardButtonRerocate later puts it back.
        if(red == true){
            RectTransform myRectTransform = RedCardButton[id].GetComponent<RectTransform>();
            Vector3 pos = myRectTransform.localPosition;
            pos.x = -120;
            pos.y = 125;
            myRectTransform.localPosition = pos;
            int cardno = Corners[0].mycard[id].categoly*10 + Corners[0].mycard[id].rank;
            RedCardButton[id].GetComponent<Image>().sprite = CardSprite[cardno]; 
        }else{
            RectTransform myRectTransform = BlueCardButton[id].GetComponent<RectTransform>();
            Vector3 pos = myRectTransform.localPosition;
            pos.x = 120;
            pos.y = 125;
            myRectTransform.localPosition = pos;  
            int cardno = Corners[1].mycard[id].categoly*10 + Corners[1].mycard[id].rank;
            BlueCardButton[id].GetComponent<Image>().sprite = CardSprite[cardno];             
      }
    }

    /// <summary>
    /// Even steps tint the winner's card pink and odd steps white, so the four steps in DisplayDuel
    /// end on white.
    /// </summary>
    public void FlashCard(int i){
        string colorCode;
        if(i%2 == 0){
            colorCode = "#FFAAAA";
        }else{
            colorCode = "#FFFFFF";
        }
        // カラーオブジェクトを作成
        Color myColor;
        // ColorUtility.TryParseHtmlStringメソッドで
        // カラーコードの文字列からRGBAを取り出す
        ColorUtility.TryParseHtmlString(colorCode, out myColor);
        if(CullentTurn.winside == Side.Red){
            RedCardButton[CullentTurn.selectcardID[0]].GetComponent<Image>().color = myColor;
        }else{
            BlueCardButton[CullentTurn.selectcardID[1]].GetComponent<Image>().color = myColor;
        }
    }

    /// <summary>
    /// Bar scale is the integer HP percent. Position shifts from ±560 by 2.5 units per percent for
    /// the head and 1.5 for arm and leg. For example, Red head at 50% gets scale 50 and x = -560 +
    /// 125 = -435.
    /// </summary>
    public void ChangeHP(){
        Wrestler red,blue;
        red = Corners[0].member[0];
        blue = Corners[1].member[0];
        RectTransform myRredHPT = RedHPBar[0].GetComponent<RectTransform>();
        RectTransform myBlueHPT = BlueHPBar[0].GetComponent<RectTransform>();
        Vector3 redsc = myRredHPT.localScale;
        Vector3 redpos = myRredHPT.localPosition;
        redsc.x = red.HP*100/red.Max_HP;
        redpos.x = -560 + 2.5f*(red.HP*100/red.Max_HP);
        Vector3 bluesc = myBlueHPT.localScale;
        Vector3 bluepos = myBlueHPT.localPosition;
        bluesc.x = blue.HP*100/blue.Max_HP;
        bluepos.x = 560 - 2.5f*(blue.HP*100/blue.Max_HP);
        myRredHPT.localScale = redsc;
        myRredHPT.localPosition = redpos;
        myBlueHPT.localScale = bluesc;
        myBlueHPT.localPosition = bluepos;
        //腕
        myRredHPT = RedHPBar[1].GetComponent<RectTransform>();
        myBlueHPT = BlueHPBar[1].GetComponent<RectTransform>();
        redsc = myRredHPT.localScale;
        redpos = myRredHPT.localPosition;
        redsc.x = red.HPArm*100/red.MAX_HPArm;
        redpos.x = -560 + 1.5f*(red.HPArm*100/red.MAX_HPArm);
        bluesc = myBlueHPT.localScale;
        bluepos = myBlueHPT.localPosition;
        bluesc.x = blue.HPArm*100/blue.MAX_HPArm;
        bluepos.x = 560 - 1.5f*(blue.HPArm*100/blue.MAX_HPArm);
        myRredHPT.localScale = redsc;
        myRredHPT.localPosition = redpos;
        myBlueHPT.localScale = bluesc;
        myBlueHPT.localPosition = bluepos;
                //足
        myRredHPT = RedHPBar[2].GetComponent<RectTransform>();
        myBlueHPT = BlueHPBar[2].GetComponent<RectTransform>();
        redsc = myRredHPT.localScale;
        redpos = myRredHPT.localPosition;
        redsc.x = red.HPLeg*100/red.MAX_HPLeg;
        redpos.x = -560 + 1.5f*(red.HPLeg*100/red.MAX_HPLeg);
        bluesc = myBlueHPT.localScale;
        bluepos = myBlueHPT.localPosition;
        bluesc.x = blue.HPLeg*100/blue.MAX_HPLeg;
        bluepos.x = 560 - 1.5f*(blue.HPLeg*100/blue.MAX_HPLeg);
        myRredHPT.localScale = redsc;
        myRredHPT.localPosition = redpos;
        myBlueHPT.localScale = bluesc;
        myBlueHPT.localPosition = bluepos;
    }

    public void ChangeBlood(){
        if(Corners[0].member[0].blood == true){
            RedBloodImage.SetActive(true);
        }else{
            RedBloodImage.SetActive(false);
        }
        if(Corners[1].member[0].blood == true){
            BlueBloodImage.SetActive(true);            
        }else{
            BlueBloodImage.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the standing or downed figure and places it 45 units per step inside the ring, or 70
    /// (210/3) per step outside, with Red offset left of Blue.
    /// </summary>
    public void ChangePosition(){
        Wrestler redwr = Corners[0].member[0];
        Wrestler bluewr = Corners[1].member[0];
        int pos = MainRing.position;
        RectTransform redrpos,bluerpos;
        if(redwr.down == true){
            RedPositionImage[0].SetActive(false);
            RedPositionImage[1].SetActive(true);
            redrpos = RedPositionImage[1].GetComponent<RectTransform>();                        

        }else{
            RedPositionImage[1].SetActive(false);
            RedPositionImage[0].SetActive(true);
            redrpos = RedPositionImage[0].GetComponent<RectTransform>();    
        }
        if(bluewr.down == true){//青を表示
            BluePositionImage[0].SetActive(false);
            BluePositionImage[1].SetActive(true);
            bluerpos = BluePositionImage[1].GetComponent<RectTransform>();                        

        }else{
            BluePositionImage[1].SetActive(false);
            BluePositionImage[0].SetActive(true);
            bluerpos = BluePositionImage[0].GetComponent<RectTransform>();    
        }
        Vector3 redpos = redrpos.localPosition;
        Vector3 bluepos = bluerpos.localPosition;

        if(redwr.down == true){
            if(pos <= 2 && pos >= -2){
                redpos.x = -20 + 45*pos;
                redpos.y = -150;

            }else{
                redpos.x = -20 + 210f*pos/3f;
                redpos.y = -170;
            }
        }else{
            if(pos <= 2 && pos >= -2){
                redpos.x = -10 + 45*pos;
                redpos.y = -140;
            }else{
                redpos.x = -10 + 210f*pos/3f;
                redpos.y = -160;                
            }
        }
        if(bluewr.down == true){
            if(pos <= 2 && pos >= -2){
                bluepos.x = 20 + 45*pos;
                bluepos.y = -150;
            }else{
                bluepos.x = 20 + 210f*pos/3f;  
                bluepos.y = -170;              
            }
        }else{
            if(pos <= 2 && pos >= -2){
                bluepos.x = 10 + 45*pos;
                bluepos.y = -140;                 
            }else{
                bluepos.x = 10 + 210f*pos/3f; 
                bluepos.y = -160;                              
            }
        }

        redrpos.localPosition = redpos;
        bluerpos.localPosition = bluepos;
    }

    /// <summary>
    /// A fall uses scene ID 1000 instead of the move ID. Layers 1 and 3 take the winner's suit and
    /// hair colours, layers 2 and 4 the loser's.
    /// </summary>
    public void DisplayMoveImage(bool fall){

        Side WinSide = CullentTurn.winside;
        Side OppSide = OpponentSide(WinSide);
        int id = CullentTurn.attackmove.ID;
        if(fall == true){//フォールなら
            id = 1000;
        }

        for(int i=0;i<6;i++){
            MoveResultImage[i].SetActive(true);
            var sprite = Resources.Load("Image/Move/" + id.ToString() + "/" + i.ToString(), typeof(Sprite)) as Sprite;
            MoveResultImage[i].GetComponent<Image>().sprite = sprite;
            if(i == 1 || i == 2){//コスチューム
                string hexstuit;
                if(i == 1){
                    hexstuit = Corners[(int)WinSide].member[0].SuitColor;
                }else{
                    hexstuit = Corners[(int)OppSide].member[0].SuitColor;
                }
                Color color;
                ColorUtility.TryParseHtmlString(hexstuit, out color);
                MoveResultImage[i].GetComponent<Image>().color = color;
            }
            if(i == 3 || i == 4){//髪の毛
                string hexhair;
    
                if(i == 3){
                    hexhair = Corners[(int)WinSide].member[0].HairColor;
                }else{
                    hexhair = Corners[(int)OppSide].member[0].HairColor;
                }
                Color color;
                ColorUtility.TryParseHtmlString(hexhair, out color);
                MoveResultImage[i].GetComponent<Image>().color = color;
            }

        }
    }

    /// <summary>
    /// Shows the winning move's comment text and the advance controls.
    /// </summary>
    public void DisplayJudge(){
        ResultJudgeButton.SetActive(true);
        ResultText.SetActive(true);
        MainControl.SetActive(true);
        ResultText.GetComponent<Text>().text = CullentTurn.attackmove.comment;
    }

    /// <summary>
    /// Each click advances one state. FinishDuel picks the next state by priority (fall with cut,
    /// fall, giveup, pending submission cut, result) and recurses to act on it at once.
    /// </summary>
    public void ClickMainControl(){
        if(DispCtrl == DisplayMode.SubmissionScene){
            SetSubmissionResponse();
        }else if(DispCtrl == DisplayMode.FinishDuel){
            // Codes 2 and 7 return from JudgeFall before a cut is tried, so a fall cut only
            // follows higher codes.
            if(CullentTurn.fallcount > 2 && CullentTurn.cutin == true){//フォールカット
                DispCtrl = DisplayMode.FallCut;
            }else if(CullentTurn.fallcount != 0){//フォール
                DispCtrl = DisplayMode.FallScene;
            }else if(CullentTurn.callgiveup == true){//ギブアップコール
                DispCtrl = DisplayMode.CallGiveup;
            }else if(CullentTurn.cutin == true && CullentTurn.cutinfinish == false){
                DispCtrl = DisplayMode.SubCutin;
            }else{
                DispCtrl = DisplayMode.SetResult;
            }
            ClickMainControl();
        }else if(DispCtrl == DisplayMode.FallCut){
            StartCoroutine("DisplayFallCut");
        }else if(DispCtrl == DisplayMode.FallScene){
            StartCoroutine("DisplayFall");
        }else if(DispCtrl == DisplayMode.CallGiveup){
            StartCoroutine("DisplayGiveup");
        }else if(DispCtrl == DisplayMode.SubCutin){
            CullentTurn.cutinfinish = true;
            StartCoroutine("DisplaySubCut");
        }else if(DispCtrl == DisplayMode.SetResult){
            SetResult();
            //カード回数がオーバーしたら試合終わり
            if(MatchDayStatus.CurMatchStatus.LimitTurn != 0 && MainRing.turn >= MatchDayStatus.CurMatchStatus.LimitTurn){
                MainRing.timeup = true;
                DispCtrl = DisplayMode.MatchFinish;
            }else{
                DispCtrl = DisplayMode.MakeNewTurn;
            }
            // After a touch the next click continues; without one, the recursion moves straight on
            // to MatchFinish or MakeNewTurn.
            if(CullentTurn.touchsuccess == true){
                StartCoroutine("DisplayTouch");
            }else{
                ClickMainControl();
            }
        }else if(DispCtrl == DisplayMode.MakeNewTurn){
            SetNewTurn();
            StartCoroutine("DisplayNewTurn");
            //新しいループの最初でAutoが２つならまた自動進行
            if(MainRing.MatchMode[0] == Mode.Auto && MainRing.MatchMode[1] == Mode.Auto){
                DispCtrl = DisplayMode.AutoTurnStart;
            }
        }else if(DispCtrl == DisplayMode.AutoTurnStart){//自動進行の場合
            // Fills in both AI inputs, resolves the exchange and animates it, all in one click.
            SetInputData(Side.Red);
            SetInputData(Side.Blue); 
            SetDuelResult();
            StartCoroutine("DisplayDuel");
        }else if(DispCtrl == DisplayMode.MatchFinish){
            SendMatchResult();
            DispCtrl = DisplayMode.MoveResultScene;
            StartCoroutine("DisplayResult");
        }else if(DispCtrl == DisplayMode.MoveResultScene){
            SceneManager.LoadScene("MatchResult");
        }
    }

    /// <summary>
    /// Outside the ring, or for attackmove.position 6, the defender is forced to break free
    /// (response 0). A Manual defender gets the two buttons; any other mode answers through
    /// AISubResponse.
    /// </summary>
    public void SetSubmissionResponse(){
        MainControl.SetActive(false);
        Side OppSide = OpponentSide(CullentTurn.winside);
        if(MainRing.position == -3 || MainRing.position == 3 || CullentTurn.attackmove.position == 6){//場外の処理
            SubmissionPhase(0);
        }else if(MainRing.MatchMode[(int)OppSide] == Mode.Manual){//受ける側がManualの時
            SubResButton[0].SetActive(true);//抜ける
            SubResButton[1].SetActive(true);//忍耐
        }else{//NoneかAutoなら
            int rnd = AISubResponse();
            SubmissionPhase(rnd);
        }
    }

    /// <summary>
    /// Always returns 1, so AI defenders always endure.
    /// </summary>
    public int AISubResponse(){//AIのサブリプライ選択方法
        //とりあえずずっと待つ
        return 1;
    }

    /// <summary>
    /// Hides the response buttons and resolves one step. The outcome is displayed only in watch
    /// mode.
    /// </summary>
    public void SubmissionPhase(int response){

        SubResButton[0].SetActive(false);
        SubResButton[1].SetActive(false);
        //入力されたデータによって結果決定
        SubmissionTurn RetST = SetSubmissionResult(response);
        if(MainRing.Watch == true){
            DisplaySubResult(RetST);
        }

    }

    /// <summary>
    /// MaxTimes drops to a third outside the ring; for example, 7 steps become 2. Each step the
    /// hold survives advances attacktimes and deals more damage, and passing MaxTimes ends the
    /// hold.
    /// </summary>
    public SubmissionTurn SetSubmissionResult(int response){
        bool Giveup = false;
        int MaxTimes =  CullentTurn.attackmove.times;
        if(MainRing.position == -3 || MainRing.position == 3){
            MaxTimes /= 3;
        }
        // Only this response tries to break free, and a giveup is only possible inside the ring.
        if(response == 0){//振りほどき選択
            
            if(JudgeRelease() == true){//外れる
                DispCtrl = DisplayMode.FinishDuel;
                JudgeDown();
                return SubmissionTurn.Release;
            }
            if(MainRing.position <= 2 && MainRing.position >= -2){
                Giveup = JudgeGiveup();
            }
            if(Giveup == true){
                CullentTurn.callgiveup = true;
                DispCtrl = DisplayMode.FinishDuel;
                return SubmissionTurn.Giveup;
            }else{
                CullentTurn.attacktimes++;
                if(CullentTurn.attacktimes > MaxTimes){//終わり            
                DispCtrl = DisplayMode.FinishDuel;
                return SubmissionTurn.Maxtimes;
                }else{//ダメージ計算
                    CalcAttack();
                    CalcReduceHP();
                    return SubmissionTurn.NotRelease;
                }
            }

        }else{//忍耐する

            // Enduring at the ropes reaches them and ends the hold. Away from them, each endured
            // step moves the pair one place outward through CalcPosition(5), so the ropes are
            // reached within two endured steps.
            if(MainRing.position == -2 || MainRing.position == 2){//ロープの時だけここに来る
                DispCtrl = DisplayMode.FinishDuel;
                JudgeDown();
                return SubmissionTurn.Escaped;//ロープに逃れる
            }
            Giveup = JudgeGiveup();
            if(Giveup == true){
                CullentTurn.callgiveup = true;
                DispCtrl = DisplayMode.FinishDuel;
                return SubmissionTurn.Giveup;
            }else{
            CullentTurn.attacktimes++;
            if(CullentTurn.attacktimes > MaxTimes){//終わり
                DispCtrl = DisplayMode.FinishDuel;
                return SubmissionTurn.Maxtimes;
                }else{//ダメージ計算
                    CalcAttack();
                    CalcReduceHP();
                    CalcPosition(5);
                    return SubmissionTurn.Escapeing;
                }
            }

        }
    }

    /// <summary>
    /// The defender breaks free when HP tenths + physical[1]/3 + 2d6 exceeds the attacker's attack
    /// in the move's category + 2d6. Ties keep the hold.
    /// </summary>
    public bool JudgeRelease(){
        //脱出判定
        Side winside = CullentTurn.winside;
        Side OppSide = OpponentSide(winside);
        Wrestler MyWr = Corners[(int)winside].member[0];
        Wrestler OppWr = Corners[(int)OppSide].member[0];
        int cat = CullentTurn.attackmove.categoly;

        //自分の攻撃力＋２Ｄ６　と　（相手のＨＰ割合 + 相手のパラメータ / ３）＋２Ｄ６を比較
        int scoreAtt = MyWr.attack[cat];
        int scoreDef = OppWr.HP*10/OppWr.Max_HP + OppWr.physical[1]/3;

        scoreAtt += (Random.Range(1,7) + Random.Range(1,7));
        if(scoreDef + (Random.Range(1,7) + Random.Range(1,7)) > scoreAtt){
            return true;
        }
        return false;
    }
    
    //ギブアップ決定
    public bool JudgeGiveup(){

        // Each part that took damage this step is checked in turn (head, arm, then leg), and the
        // last one checked gives the result.
        bool ret = false;
        int attacktimes = CullentTurn.attacktimes;
        Debug.Log("attacktimes = " + attacktimes.ToString());
        if(CullentTurn.damage[attacktimes] > 0){
            ret = JudgePartsGiveUp((int)Body.Head);
        }
        if(CullentTurn.damagearm[attacktimes] > 0){
            ret = JudgePartsGiveUp((int)Body.Arm);
        }
        if(CullentTurn.damageleg[attacktimes] > 0){
            ret = JudgePartsGiveUp((int)Body.Leg);
        }    
        return ret;
    }

    /// <summary>
    /// The percent is (3 - tenths)*2 for the head and (4 - tenths)*4 for arm or leg, plus (attack
    /// gap + move rank)/2. A part at 0 HP gives 100 minus physical[5]. For example, an arm at 20%
    /// with gap 3 and rank 5 gives 8 + 4 = 12, so rolls 1-11 give up.
    /// </summary>
    public bool JudgePartsGiveUp(int parts){
        Wrestler AtWr = Corners[(int)CullentTurn.winside].member[0];
        Side OppSide = OpponentSide(CullentTurn.winside);
        Wrestler OppWr = Corners[(int)OppSide].member[0];
        int percent = 0;
        int parthp = 0,parthprt = 0;
        int thiscat = CullentTurn.attackmove.categoly;
        int diffAtt = AtWr.attack[thiscat] - OppWr.defense[thiscat];
        int Rank = CullentTurn.attackmove.rank;
        int Fl = OppWr.physical[5];

        if(parts == (int)Body.Head){
            parthp = OppWr.HP;
            parthprt = OppWr.HP*10/OppWr.Max_HP;
        }else if(parts == (int)Body.Arm){
            parthp = OppWr.HPArm;
            parthprt = OppWr.HPArm*10/OppWr.MAX_HPArm;
        }else{
            parthp = OppWr.HPLeg;
            parthprt = OppWr.HPLeg*10/OppWr.MAX_HPLeg;
        }

        int rnd = Random.Range(1,101);//1から100の数字
        int para =0;
        int tyu = 0;
        if(parts == (int)Body.Head){
            para = 3;
            tyu = 2;
        }else{
            para = 4;
            tyu = 4;
        }
        if(parthp > 0){
            percent = (para - parthprt)*tyu + (diffAtt + Rank)/2;
        }else{
            percent = 100-Fl;
        }
        if(rnd < percent){
            return true;
        }else{
            return false;
        }  
    }

    /// <summary>
    /// Shows the step's text and refreshes the bars, and for Escapeing the position too. DispCtrl
    /// stays as SetSubmissionResult left it for the next click.
    /// </summary>
    public void DisplaySubResult(SubmissionTurn ST){

        if(ST == SubmissionTurn.Release){
            ResultText.GetComponent<Text>().text = "振りほどいた！";
        }else if(ST == SubmissionTurn.NotRelease){
            ResultText.GetComponent<Text>().text = "駄目だー！技が外れない！";
            ChangeHP();
        }else if(ST == SubmissionTurn.Escaped){
            ResultText.GetComponent<Text>().text = "ロープに逃れた！";
        }else if(ST == SubmissionTurn.Escapeing){
            ChangeHP();
            ChangePosition();
        }else if(ST == SubmissionTurn.Maxtimes){
            ResultText.GetComponent<Text>().text = "なんとか技を外した！";
        }
        MainControl.SetActive(true);
    }

    //フォール表示
    public IEnumerator DisplayFall(){

        // DispCtrl is set to SetResult up front and changed to MatchFinish only for code 6, so the
        // next click ends either the turn or the match.
        int CountNum = CullentTurn.fallcount;
        DispCtrl = DisplayMode.SetResult;
        MainControlKill.SetActive(true);
        
        // Moves with fall 2 skip the scene image and wait.
        if(CullentTurn.attackmove.fall != 2){//すぐにカウントする技は姿を確認できず
            DisplayMoveImage(true);
            yield return new WaitForSeconds(0.5f);
        }
        // A failed cut has already shown counts one and two in DisplayFallCut, so they are skipped
        // here.
        if(CullentTurn.cutin == false){
            yield return new WaitForSeconds(0.1f);
            ResultText.GetComponent<Text>().text = "フォール！" + System.Environment.NewLine + "カウント１！";
            FallCountImage[0].SetActive(true);
            if(CountNum >= 2){
                yield return new WaitForSeconds(1f);
                ResultText.GetComponent<Text>().text = "フォール！" + System.Environment.NewLine + "カウント１　２！";
                FallCountImage[0].SetActive(false);
                FallCountImage[1].SetActive(true);
            }
        
        }
        yield return new WaitForSeconds(1f);//１秒待つ
        FallCountImage[1].SetActive(false);
        if(CountNum == 2){
            ResultText.GetComponent<Text>().text = "フォール！" + System.Environment.NewLine + "カウント１　２！" + System.Environment.NewLine + "カウント２！";
        }else if(CountNum == 3){
            ResultText.GetComponent<Text>().text = "フォール！" + System.Environment.NewLine + "カウント１　２！" + System.Environment.NewLine + "カウント２．５！";
        }else if(CountNum == 4){
            ResultText.GetComponent<Text>().text = "フォール！" + System.Environment.NewLine + "カウント１　２！" + System.Environment.NewLine + "カウント２．８！！";
        }else if(CountNum == 5){
            ResultText.GetComponent<Text>().text = "フォール！" + System.Environment.NewLine + "カウント１　２！" + System.Environment.NewLine + "カウント２．９！！！";
        }else if(CountNum == 6){
            yield return new WaitForSeconds(0.4f);
            ResultText.GetComponent<Text>().text = "フォール！" + System.Environment.NewLine + "カウント１　２　３！！！";
            FallCountImage[2].SetActive(true);
            DispCtrl = DisplayMode.MatchFinish;
        }else if(CountNum == 7){
            ResultText.GetComponent<Text>().text = "フォール！" + System.Environment.NewLine + "ロープに足がかかっている。";
        }
        MainControlKill.SetActive(false);
        MainControl.SetActive(true);
    }

    /// <summary>
    /// Shows counts one and two, then the cut. A successful cut goes to SetResult; a failed one
    /// goes to FallScene, so DisplayFall finishes the count.
    /// </summary>
    public IEnumerator DisplayFallCut(){

        MainControlKill.SetActive(true);
        if(CullentTurn.attackmove.fall != 2){//すぐにカウントする技は姿を確認できず
            DisplayMoveImage(true);
            yield return new WaitForSeconds(0.5f);
        }
        yield return new WaitForSeconds(0.1f);
        ResultText.GetComponent<Text>().text = "フォール！" + System.Environment.NewLine + "カウント１！";
        FallCountImage[0].SetActive(true);
        yield return new WaitForSeconds(1f);
        ResultText.GetComponent<Text>().text = "フォール！" + System.Environment.NewLine + "カウント１　２！";
        FallCountImage[0].SetActive(false);
        FallCountImage[1].SetActive(true);
        yield return new WaitForSeconds(1f);
        if(CullentTurn.cutsuccess == true){
            ResultText.GetComponent<Text>().text = "フォール！" + System.Environment.NewLine + "カウント１、２！" + System.Environment.NewLine + "カットに入った！！";
            FallCountImage[1].SetActive(false);
            DispCtrl = DisplayMode.SetResult;
        }else{
            ResultText.GetComponent<Text>().text = "パートナーがカットに入った！" + System.Environment.NewLine + "しかし止められた！！";
            DispCtrl = DisplayMode.FallScene;
        }
        yield return new WaitForSeconds(0.1f);
        MainControlKill.SetActive(false);
    }

    public IEnumerator DisplayGiveup(){//ギブアップ
            ResultText.GetComponent<Text>().text = "ギブアップ！！";
            DispCtrl = DisplayMode.MatchFinish;
            yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// A successful cut ends the turn, while a failed one returns to the submission exchange.
    /// </summary>
    public IEnumerator DisplaySubCut(){
        
        if(CullentTurn.cutsuccess == true){
            ResultText.GetComponent<Text>().text = "カットに入った！！";
            DispCtrl = DisplayMode.SetResult;
        }else{
            ResultText.GetComponent<Text>().text = "パートナーがカットに入った！" + System.Environment.NewLine + "しかし止められた！！";
            DispCtrl = DisplayMode.SubmissionScene;
        }
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Defaults are restored before CalcParamChg, so a 503 or 510 effect lasts until the next
    /// turn's SetResult.
    /// </summary>
    public void SetResult(){
        //小回復,一回戻す
        CalcRecover();
        CalcParamRecover();
        CalcParamChg();
        SetRingOutPosition();
        SetTouch();
    }

    public void CalcRecover(){//小回復
        CalcRecoverCorner(Side.Red);
        CalcRecoverCorner(Side.Blue);
    }

    /// <summary>
    /// Each member heals physical[3] divided by slot index plus one. There is no healing at 80% HP
    /// or more, it is halved while bleeding, and it is capped at Max_HP. For example, physical[3]
    /// of 6 in slot 1 heals 3, or 1 when bleeding.
    /// </summary>
    public void CalcRecoverCorner(Side si){//コーナー単位で小回復する関数
        int[] recovhp = new int[3];//誰が出るか分からないので最大３
        int memnum = Corners[(int)si].num;
        for(int i=0;i<memnum;i++){
            recovhp[i] = Corners[(int)si].member[i].physical[3];
            recovhp[i] = recovhp[i]/(i+1);
            if(Corners[(int)si].member[i].HP*10/Corners[(int)si].member[i].Max_HP >= 8){
                recovhp[i] = 0;
            }
            if(Corners[(int)si].member[i].blood == true){
                recovhp[i] /= 2;
            }
            Corners[(int)si].member[i].HP = System.Math.Min(Corners[(int)si].member[i].HP + recovhp[i],Corners[(int)si].member[i].Max_HP);
        }
    }

    //パラメータを元に戻す
    public void CalcParamRecover(){
        CalcParamRecoverCorner(Side.Red);
        CalcParamRecoverCorner(Side.Blue);

    }
    
    /// <summary>
    /// Resets attack and defense of every member in the corner to their defaults.
    /// </summary>
    public void CalcParamRecoverCorner(Side si){
        int memnum = Corners[(int)si].num;
        for(int i=0;i<memnum;i++){
            for(int par=0;par<5;par++){
                Corners[(int)si].member[i].attack[par] = Corners[(int)si].member[i].attack_default[par];
                Corners[(int)si].member[i].defense[par] = Corners[(int)si].member[i].defense_default[par];
            }
        }
    }

    /// <summary>
    /// Only moves 503 and 510 change parameters after the turn.
    /// </summary>
    public void CalcParamChg(){//ターン終了時のパラメータ増減修正
        int id = CullentTurn.attackmove.ID;
        if(id == 503){
            CalcParamChgCorner(id,CullentTurn.winside);
        }else if(id == 510){
            CalcParamChgCorner(id,CullentTurn.winside);
        }
    }

    /// <summary>
    /// 503 lowers the opponent's attack and defense by 1 in all five categories. 510 raises the
    /// winner's by 1, never beyond 15.
    /// </summary>
    public void CalcParamChgCorner(int wid,Side si){//コーナー１単位で補正する
        Side OppSide = OpponentSide(si);

        for(int i=0;i<5;i++){
            if(wid == 503){
                Corners[(int)OppSide].member[0].attack[i]--;
                Corners[(int)OppSide].member[0].defense[i]--;
            }else if(wid == 510){
                if(Corners[(int)si].member[0].attack[i] < 15){//15以上にならない
                    Corners[(int)si].member[0].attack[i]++;
                }
                if(Corners[(int)si].member[0].defense[i] < 15){//15以上にならない
                    Corners[(int)si].member[0].defense[i]++;
                }
            }
        }
    }

    //タッチ交代
    public void SetTouch(){
        // Only the winner's touch happens, and only inside the ring. If both flags are set, both
        // swaps run in order.
        Side winside = CullentTurn.winside;
        if(MainRing.position <= 2 && MainRing.position >= -2){
            if(CullentTurn.action[(int)winside,2] == true){
                SwapWrestler(winside,1);
            }
            if(CullentTurn.action[(int)winside,3] == true){
                SwapWrestler(winside,2);
            }
        }
   }

   /// <summary>
   /// Swaps the ring wrestler with slot t and swaps seq the same way, so seq[0] keeps naming the
   /// wrestler in the ring for SendMatchResult. touchsuccess makes ClickMainControl play
   /// DisplayTouch.
   /// </summary>
   public void SwapWrestler(Side si,int t){//メンバーの交代
       Wrestler workwr = Corners[(int)si].member[0];
       Corners[(int)si].member[0] = Corners[(int)si].member[t];
       Corners[(int)si].member[t] = workwr;
       int workint = Corners[(int)si].seq[0];
       Corners[(int)si].seq[0] = Corners[(int)si].seq[t];
       Corners[(int)si].seq[t] = workint;
       CullentTurn.touchsuccess = true;
   }
    //場外の場合の処理
   public void SetRingOutPosition(){
       // Outside the ring, the winner's return call brings the pair back; otherwise ringoutturn
       // grows, which AIReturn reads.
       if(MainRing.position == 3 || MainRing.position == -3){//場外の処理
            if(CullentTurn.action[(int)CullentTurn.winside,1] == true){
                CalcPosition(10);
            }else{
                MainRing.ringoutturn += 1;
            }
        }
    }

    //タッチ交代の演出
    public IEnumerator DisplayTouch(){
        // member[0] is already the incoming wrestler after SwapWrestler.
        ResultJudgeButton.SetActive(true);
        ResultText.SetActive(true);
        string memname = Corners[(int)CullentTurn.winside].member[0].name;
        string comment = memname + "にタッチ！";
        ResultText.GetComponent<Text>().text = comment;
        MainControl.SetActive(true);
        yield return new WaitForSeconds(0.1f);
    }

    public void SetNewTurn(){
            // The streak and cut timer read CullentTurn, so they must run before SetCullentTurn
            // files it and re-initialises it last.
            CalcAttseqUpdate();
            CalcCutwait();
            SetNextTurnCard();
            SetInitSelected();
            SetCullentTurn();
    }

    /// <summary>
    /// A Red win extends a positive streak or resets it to 1. A Blue win does the same in the
    /// negatives; for example, attseq 3 followed by a Blue win gives -1.
    /// </summary>
    public void CalcAttseqUpdate(){
        if(CullentTurn.winside == Side.Red){//アタックシーケンスの更新
            if(MainRing.attseq > 0){
                MainRing.attseq += 1;
            }else{
                MainRing.attseq = 1;
            }
        }else{
            if(MainRing.attseq < 0){
                MainRing.attseq -= 1;
            }else{
                MainRing.attseq = -1;
            }
        }
    }

    /// <summary>
    /// cutwait counts down only in turns without a cut-in.
    /// </summary>
    public void CalcCutwait(){
        if(CullentTurn.cutin == false){
            if(MainRing.cutwait > 0){
                MainRing.cutwait -= 1;
            }
        }
    }

     /// <summary>
     /// Releases the hold flag of the category each side just played, then deals a new card into
     /// the slot that card came from.
     /// </summary>
     public void SetNextTurnCard(){
            for(int i=0;i<2;i++){
                if(CullentTurn.selectcard[i].categoly == (int)MvCategoly.Other){
                    Corners[i].holdother = false;
                }
                if(CullentTurn.selectcard[i].categoly == (int)MvCategoly.Special){
                    Corners[i].holdsp = false;
                }
                if(CullentTurn.selectcard[i].categoly == (int)MvCategoly.Tag){
                    Corners[i].holdtag = false;
                }
                Side CardSet = (Side)i;
                Corners[i].mycard[CullentTurn.selectcardID[i]] = NewCard(CardSet);
            }
    }
    
    /// <summary>
    /// Files the turn in TurnData and then re-initialises it with Init.
    /// </summary>
    public void SetCullentTurn(){
        MainRing.turn += 1;
        TurnData.Add(CullentTurn);
        CullentTurn.Init();
    }

    public IEnumerator DisplayNewTurn(){//次のターンの表示　
        ResultJudgeButton.SetActive(false);
        ResultText.SetActive(false);
        for(int i=0;i<6;i++){
            MoveResultImage[i].SetActive(false);
        }

        CardButtonRerocate();
        CardButtonRecover(0);//Cardボタンのリカバー
        CardButtonRecover(1);//Cardボタンのリカバー
        ChangePosition();
        DisplaySetting();

        yield return new WaitForSeconds(0.1f);

        // With a manual side, the advance button stays hidden until both sides have chosen.
        if(MainRing.MatchMode[0] == Mode.Manual || MainRing.MatchMode[1] == Mode.Manual){
            MainControl.SetActive(false);
        }
    }

    /// <summary>
    /// Restores the played slots' sprites and moves them back to the hand row at y -260: Red at x
    /// -560 + 110 per slot, Blue at 120 + 110 per slot. For example, Blue slot 2 goes to x 340.
    /// </summary>
    public void CardButtonRerocate(){
        int redseq = TurnData[MainRing.turn].selectcardID[0];
        int blueseq = TurnData[MainRing.turn].selectcardID[1];
        Card RedCard = Corners[0].mycard[redseq];
        Card BlueCard = Corners[1].mycard[blueseq];

        int cardno = RedCard.categoly*10 + RedCard.rank;      
        //カードボタンを取り直す
        if(RedCard.reveal == true){
            RedCardButton[redseq].GetComponent<Image>().sprite = CardSprite[cardno];
        }else{
            RedCardButton[redseq].GetComponent<Image>().sprite = CardSprite[0];
        }
        RectTransform redpos = RedCardButton[redseq].GetComponent<RectTransform>();
        Vector3 pos = redpos.localPosition;
        pos.x = -560 + 110*redseq;//位置を元の指定位置に持ってくる
        pos.y = -260;
        redpos.localPosition = pos;
        cardno = BlueCard.categoly*10 + BlueCard.rank;  
        if(BlueCard.reveal == true){
            BlueCardButton[blueseq].GetComponent<Image>().sprite = CardSprite[cardno];
        }else{
            BlueCardButton[blueseq].GetComponent<Image>().sprite = CardSprite[0];
        }
        RectTransform bluepos = BlueCardButton[blueseq].GetComponent<RectTransform>();
        pos = bluepos.localPosition;
        pos.x = 120 + 110*blueseq;//位置を元の指定位置に持ってくる
        pos.y = -260;
        bluepos.localPosition = pos;    
    }

    /// <summary>
    /// winside 2 marks a time-up draw; otherwise the last turn's winner and its finish texts are
    /// stored. current reports each corner's seq[0], and MatchTime is the turn counter plus one.
    /// </summary>
    public void SendMatchResult(){

        //勝者をセット
        if(MainRing.timeup == true){
            MatchDayStatus.CurMatchStatus.winside = 2;
            MatchDayStatus.CurMatchStatus.FinishHold1 = "時間切れ引き分け";
            MatchDayStatus.CurMatchStatus.FinishHold2 = "";
        }else{
            MatchDayStatus.CurMatchStatus.winside = (int)CullentTurn.winside;
            MatchDayStatus.CurMatchStatus.FinishHold1 = CullentTurn.attackmove.finishmv1;
            MatchDayStatus.CurMatchStatus.FinishHold2 = CullentTurn.attackmove.finishmv2;
        }
        MatchDayStatus.CurMatchStatus.current[0] = Corners[0].seq[0];
        MatchDayStatus.CurMatchStatus.current[1] = Corners[1].seq[0];
        MatchDayStatus.CurMatchStatus.MatchTime = MainRing.turn + 1;
    }

    /// <summary>
    /// Plays the finish gong and shows either the draw text or the winner's name.
    /// </summary>
    public IEnumerator DisplayResult(){
        MainControlKill.SetActive(true);//画面全体へのクリックを殺す
        FallCountImage[2].SetActive(false);
        yield return new WaitForSeconds(0.1f);

        audioSource.clip = finish_gong;
        audioSource.Play();
        yield return new WaitForSeconds(1f);
        if(MainRing.timeup == true){
            ResultText.GetComponent<Text>().text = "ここで時間切れ！引き分けに終わりました！";
        }else{
            ResultText.GetComponent<Text>().text = Corners[(int)CullentTurn.winside].member[0].name + "の勝利！";
        }
            MainControlKill.SetActive(false);
        yield return new WaitForSeconds(0.1f);
    }

    //自動進行モードの処理
    public void CalcOnlyMode(){
        // Runs the same steps as the watch-mode states, without any display. Submission steps
        // repeat until SetSubmissionResult moves DispCtrl off SubmissionScene.
        while(DispCtrl != DisplayMode.MatchFinish){
            SetInputData(Side.Red);
            SetInputData(Side.Blue); 
            SetDuelResult();
            if(DispCtrl == DisplayMode.SubmissionScene){
                while(DispCtrl == DisplayMode.SubmissionScene){
                    SetSubmissionResponse();
                }
            }
            SetResult();
            //終了判定
            if(CullentTurn.fallcount == 6 ||  CullentTurn.callgiveup == true){
                DispCtrl = DisplayMode.MatchFinish;
                break;
            }
            //カード回数がオーバーしたら試合終わり
            if(MatchDayStatus.CurMatchStatus.LimitTurn != 0 && MainRing.turn >= MatchDayStatus.CurMatchStatus.LimitTurn){
                MainRing.timeup = true;
                DispCtrl = DisplayMode.MatchFinish;
                break;
            }
            SetNewTurn();
        }
        SendMatchResult();
        SceneManager.LoadScene("MatchResult");
    }



}
