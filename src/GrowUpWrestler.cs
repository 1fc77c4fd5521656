/*
 * Runs a growth screen where a cast member's points buy stat steps, new moves, move rank changes
 * and a new signature move. Start loads the text resources and copies the current cast member
 * twice: DefWr stays as the baseline, and GrowWr takes every edit. Each button handler changes
 * GrowWr and WrAP, recomputes value and HP, re-evaluates which plus/minus steps are allowed, then
 * redraws through DisplayData. Move editing uses three mode flags plus cover buttons that decide
 * what a press on a move slot does. PushNextSceneButton writes the grown wrestler and the points
 * left back to NovelControl and loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GrowUpWrestler : MonoBehaviour {

    public string DefaultWrestlerString;//初期選手のテキストファイル格納用
    public string GrowUpWrestlerString;//育てる選手のテキストファイル格納用
    public Wrestler DefWr;//初期選手の各種データ
    public Wrestler GrowWr;//育てる選手の各種データ

    public int WrValue = 0;//育てる選手の総合値
    public int WrHP = 0;//育てる選手の耐久値
    public int WrAP = 0;//育てる選手の育成ポイント
    /// <summary>
    /// Points held when the screen opened; PushReset restores WrAP to this value.
    /// </summary>
    public int WrAPDefault = 0;
    public int CullentCat = 0;//選択中の技分類

    public WrestlingMove[] NewMove = new WrestlingMove[14];//習得可能技リスト格納用
    public int[] NewMoveListNo = new int[14];//習得可能技選択ボタンごとのリスト番号

    public bool[] AttPlus = new bool[5];//育てる選手の攻撃能力値が増加できるか
    public bool[] AttMinus = new bool[5];//育てる選手の攻撃能力値が増加しているか
    public bool[] DefPlus = new bool[5];//育てる選手の防御能力値が増加できるか
    public bool[] DefMinus = new bool[5];//育てる選手の防御能力値が増加しているか
    public bool[] PhyPlus = new bool[5];//育てる選手の体力能力値が増加できるか
    public bool[] PhyMinus = new bool[5];//育てる選手の体力能力値が増加しているか

    //表示関連オブジェクト
    public GameObject NameText = null;//育てる選手の名前
    public GameObject ValueText = null;//育てる選手の総合値
    public GameObject HPText = null;//育てる選手の耐久値
    public GameObject APText = null;//育てる選手の育成ポイント
    public GameObject WrestlerImage = null;//育てる選手の画像指定
    public GameObject MainCoverButton = null;//全体操作阻害ボタン
    public GameObject CategolyLabel = null;//習得可能技一覧のカテゴリー未入力時の表示
    public GameObject CategolyLabelText = null;//習得可能技一覧のカテゴリー赤字ボタン
    public GameObject NewMoveCancelButton = null;//習得可能技一覧のキャンセルボタン
    public GameObject MoveCoverButton = null;//技操作阻害ボタン
    public GameObject MoveAttentionLabel = null;//技操作を阻害した時の操作者への警告
    public GameObject MoveCancelButton = null;//技操作状態から戻る用のボタン
    public WrestlingMove SelectMove = null;//選択された技
    public GameObject MoveRankLabel = null;//ランク選択未実施時の表示
    public GameObject MoveRankLabelText = null;//ランク選択肢赤字のボタンリスト
    public GameObject MoveRankCancelButton = null;//ランク選択キャンセル用ボタン

    public string[] NewMoveCat = { "投げ技", "極め技", "パワー技", "打撃技", "飛び技", "その他技" };//習得可能技一覧のカテゴリー

    public GameObject[] AttImage = new GameObject[5];//育てる選手の攻撃能力値表示画像
    public GameObject[] DefImage = new GameObject[5];//育てる選手の防御能力値表示画像
    public GameObject[] PhyImage = new GameObject[5];//育てる選手の体力能力値表示画像
    public GameObject[] AttPlusButton = new GameObject[5];//育てる選手の攻撃能力値増加ボタン
    public GameObject[] AttMinusButton = new GameObject[5];//育てる選手の攻撃能力値減少ボタン
    public GameObject[] DefPlusButton = new GameObject[5];//育てる選手の防御能力値増加ボタン
    public GameObject[] DefMinusButton = new GameObject[5];//育てる選手の防御能力値減少ボタン
    public GameObject[] PhyPlusButton = new GameObject[5];//育てる選手の体力能力値増加ボタン
    public GameObject[] PhyMinusButton = new GameObject[5];//育てる選手の体力能力値減少ボタン
    public GameObject[] MoveCatButton = new GameObject[6];//技設定表示変更ボタン
    public GameObject[] SelectCatText = new GameObject[6];//技設定表示変更ボタン赤字
    public GameObject[] MoveNameText = new GameObject[6];//技名表示テキスト
    public GameObject[] MoveRankText = new GameObject[6];//技ランク表示テキスト
    public GameObject[] SPMoveText = new GameObject[6];//ツープロテキスト
    public GameObject[] NewMoveButton = new GameObject[14];//習得可能技選択ボタン
    public GameObject[] NewMoveNameText = new GameObject[14];//習得可能技選択赤字
    public GameObject[] NewMoveRangeText = new GameObject[14];//習得可能技選択習得ランク表示
    public GameObject[] NewMoveRankButton = new GameObject[9];//習得ランク選択ボタン
    public GameObject[] NewMoveRankText = new GameObject[9];//習得ランク選択表示
    public GameObject[] NewMoveRankAPText = new GameObject[9];//習得ランク選択ポイント表示

    public Sprite[] ParamSprite = new Sprite[16];//パラメータ画像表示
    public Sprite[] ParamSpriteRed = new Sprite[16];//パラメータ画像表示赤
    public Sprite[] PlusSprite = new Sprite[2];//プラスボタン表示
    public Sprite[] MinusSprite = new Sprite[2];//マイナスボタン表示

    public int[] NewRankAP = { 10, 12, 14, 16, 18, 20, 22, 24, 26 };//習得ランク選択時に消費する育成ポイントリスト
    public int[] RankChangeAP = { 0, 5, 10, 15, 20, 25, 30, 35, 40, 45 };//ランク変更操作時に消費する育成ポイントリスト

    public bool NewMoveMode = false;//習得技選択モード
    public bool RankChangeMode = false;//ランク変更選択モード
    public bool SPMoveMode = false;//ツープロ変更モード
    public int RankChangeID;//ランク変更対象ID
    public int RankChangedValue;//ランク変更することによって消費する育成ポイント
    public bool[] RankButtonValid = new bool[9];//選択中技のランク変更可能リスト

    /// <summary>
    /// The order matters: the wrestler text must load before SettingWrestler reads
    /// DefaultWrestlerString, and button states must be computed from WrAP before DisplayData draws
    /// them.
    /// </summary>
    private void Start() {
        // 各種テキスト
        SetWrestlerText();
        SetMoveTextData();
        SettingWrestler();
        SettingPlusMinusButton();
        DisplayWrImage();
        DisplayData();
    }
    private void Update() {

    }

    /// <summary>
    /// The file is split on '\n' into WrDefault, replacing the array declared below, and its first
    /// line becomes the default wrestler.
    /// </summary>
    public void SetWrestlerText() {
        TextAsset textAsset_wrestler = Resources.Load("Text/Wrestler", typeof(TextAsset)) as TextAsset;
        WrDefault = textAsset_wrestler.text.Split('\n');
        DefaultWrestlerString = WrDefault[0];
    }
    /// <summary>
    /// The lines go into the shared MatchControl.MvDefault, which GetMoveList later indexes by
    /// category.
    /// </summary>
    public void SetMoveTextData() {
        TextAsset textAsset_move = Resources.Load("Text/MoveSet", typeof(TextAsset)) as TextAsset;
        MatchControl.MvDefault = textAsset_move.text.Split('\n');
    }
    /// <summary>
    /// Both copies come from the same cast entry, so any stat or move in GrowWr that differs from
    /// DefWr counts as a change made on this screen.
    /// </summary>
    public void SettingWrestler() {
        DefWr = new Wrestler();
        GrowWr = new Wrestler();
        // 育成デモ：キャストがいなければ最初の選手を育てる
        if (NovelControl.MainCast[NovelControl.CullentCast] == null) {
            GrowUpWrestlerString = DefaultWrestlerString;
            NovelControl.MainCast[NovelControl.CullentCast] = new Wrestler();
            NovelControl.MainCast[NovelControl.CullentCast].setparam(GrowUpWrestlerString);
        }
        DefWr.CopyData(NovelControl.MainCast[NovelControl.CullentCast]);
        GrowWr.CopyData(NovelControl.MainCast[NovelControl.CullentCast]);
        CalcValue();
        CalcHP();
        GetAP();
    }
    public void CalcValue() {
        WrValue = GrowWr.CalcValue();
    }
    public void CalcHP() {
        // Only physical[2] and physical[3] feed HP; for example physical[2]=3 and physical[3]=2
        // give 100 + 60 + 20 = 180.
        WrHP = 100 + (GrowWr.physical[2] * 20 + GrowWr.physical[3] * 10);
    }
    public void GetAP() {
        WrAP = NovelControl.GrowthPt[NovelControl.CullentCast];
        WrAPDefault = WrAP;
    }
    public void SettingPlusMinusButton() {
        SettingPlusButton();
        SettingMinusButton();
    }
    /// <summary>
    /// A plus step costs 10 points, so each stat needs WrAP of at least 10; attack caps at 15 and
    /// defense and physical at 10, which keeps indexes within the 16 parameter sprites.
    /// </summary>
    public void SettingPlusButton() {
        for (int m = 0; m < 5; m++)
        {
            if (WrAP < 10 || GrowWr.attack[m] >= 15)
            {
                AttPlus[m] = false;
            }
            else
            {
                AttPlus[m] = true;
            }

            if (WrAP < 10 || GrowWr.defense[m] >= 10)
            {
                DefPlus[m] = false;
            }
            else
            {
                DefPlus[m] = true;
            }

            if (WrAP < 10 || GrowWr.physical[m] >= 10)
            {
                PhyPlus[m] = false;
            }
            else
            {
                PhyPlus[m] = true;
            }
        }
    }
    /// <summary>
    /// A minus step is offered only where the value differs from the baseline, and plus only raises
    /// values, so a stat can never drop below its starting value.
    /// </summary>
    public void SettingMinusButton() {
        for (int m = 0; m < 5; m++)
        {
            if (DefWr.attack[m] == GrowWr.attack[m])
            {
                AttMinus[m] = false;
            }
            else
            {
                AttMinus[m] = true;
            }

            if (DefWr.defense[m] == GrowWr.defense[m])
            {
                DefMinus[m] = false;
            }
            else
            {
                DefMinus[m] = true;
            }

            if (DefWr.physical[m] == GrowWr.physical[m])
            {
                PhyMinus[m] = false;
            }
            else
            {
                PhyMinus[m] = true;
            }
        }
    }
    public void DisplayWrImage() {
        // 画像表示
        WrestlerImage.GetComponent<Image>().sprite = GrowWr.wrimage;
    }
    public void DisplayData() {
        DisplayName();
        DisplayValue();
        DisplayHP();
        DisplayAP();
        DisplayParam();
        DisplayPlusMinusButton();
        DisplayMoves(CullentCat);
    }
    public void DisplayName() {
        NameText.GetComponent<Text>().text = DefWr.name;
    }
    public void DisplayValue() {
        ValueText.GetComponent<Text>().text = WrValue.ToString();
    }
    public void DisplayHP() {
        HPText.GetComponent<Text>().text = WrHP.ToString();
    }
    public void DisplayAP() {
        APText.GetComponent<Text>().text = WrAP.ToString();
    }
    /// <summary>
    /// A stat that differs from the baseline is drawn with the red sprite; the stat value itself is
    /// the sprite index.
    /// </summary>
    public void DisplayParam() {
        for (int i = 0; i < 5; i++) {
            if (GrowWr.attack[i] == DefWr.attack[i])
                AttImage[i].GetComponent<Image>().sprite = ParamSprite[GrowWr.attack[i]];
            else
                AttImage[i].GetComponent<Image>().sprite = ParamSpriteRed[GrowWr.attack[i]];

            if (GrowWr.defense[i] == DefWr.defense[i])
                DefImage[i].GetComponent<Image>().sprite = ParamSprite[GrowWr.defense[i]];
            else
                DefImage[i].GetComponent<Image>().sprite = ParamSpriteRed[GrowWr.defense[i]];

            if (GrowWr.physical[i] == DefWr.physical[i])
                PhyImage[i].GetComponent<Image>().sprite = ParamSprite[GrowWr.physical[i]];
            else
                PhyImage[i].GetComponent<Image>().sprite = ParamSpriteRed[GrowWr.physical[i]];
        }
    }
    /// <summary>
    /// Sprite 0 marks an enabled button and sprite 1 a disabled one.
    /// </summary>
    public void DisplayPlusMinusButton() {
        for (int m = 0; m < 5; m++) {
            if (AttPlus[m] == true)
                AttPlusButton[m].GetComponent<Image>().sprite = PlusSprite[0];
            else
                AttPlusButton[m].GetComponent<Image>().sprite = PlusSprite[1];

            if (DefPlus[m] == true)
                DefPlusButton[m].GetComponent<Image>().sprite = PlusSprite[0];
            else
                DefPlusButton[m].GetComponent<Image>().sprite = PlusSprite[1];

            if (PhyPlus[m] == true)
                PhyPlusButton[m].GetComponent<Image>().sprite = PlusSprite[0];
            else
                PhyPlusButton[m].GetComponent<Image>().sprite = PlusSprite[1];

            if (AttMinus[m] == true)
                AttMinusButton[m].GetComponent<Image>().sprite = MinusSprite[0];
            else
                AttMinusButton[m].GetComponent<Image>().sprite = MinusSprite[1];

            if (DefMinus[m] == true)
                DefMinusButton[m].GetComponent<Image>().sprite = MinusSprite[0];
            else
                DefMinusButton[m].GetComponent<Image>().sprite = MinusSprite[1];

            if (PhyMinus[m] == true)
                PhyMinusButton[m].GetComponent<Image>().sprite = MinusSprite[0];
            else
                PhyMinusButton[m].GetComponent<Image>().sprite = MinusSprite[1];
        }
    }
    /// <summary>
    /// All six rows are cleared first so that slots emptied by an earlier category or edit do not
    /// keep old text.
    /// </summary>
    public void DisplayMoves(int cat) {

        // 初期化
        for (int m = 0; m < 6; m++)
        {
            MoveNameText[m].GetComponent<Text>().text = "";
            MoveRankText[m].GetComponent<Text>().text = "";
            SPMoveText[m].GetComponent<Text>().text = "";
        }

        // 技表示
        for (int m = 0; m < 6; m++) {
            // A MoveID of 0 marks an empty slot.
            if (GrowWr.MoveID[cat, m] != 0)
            {
                MoveNameText[m].GetComponent<Text>().text = GrowWr.Moves[cat, m].name;
                MoveRankText[m].GetComponent<Text>().text = GrowWr.Moves[cat, m].rank.ToString();
            }
        }

        // The star appears only when the signature move lies in the category being shown; SPMv is
        // used as the row index.
        if (GrowWr.SPCat == cat)
            SPMoveText[GrowWr.SPMv].GetComponent<Text>().text = "★";
    }

    /// <summary>
    /// The marker is removed from the old category before CullentCat changes, otherwise two
    /// categories would show it.
    /// </summary>
    public void PushCatChangeButton(int cat) {
        SelectCatText[CullentCat].GetComponent<Text>().text = "";
        CullentCat = cat;
        SelectCatText[CullentCat].GetComponent<Text>().text = "◎";

        DisplayMoves(cat);
    }
    /// <summary>
    /// The steps run in order: change the stat and points, recompute derived values, re-evaluate
    /// buttons, then redraw.
    /// </summary>
    public void PushPlusButton(int no) {
        if (ValidPlusButton(no)) {
            StatusUp(no);
            CalcValue();
            CalcHP();
            SettingPlusMinusButton();
            DisplayData();
        }
    }
    /// <summary>
    /// Button numbers 0-4 are attack, 5-9 defense and 10 upward physical, and no % 5 picks the
    /// stat; for example no=7 selects defense[2].
    /// </summary>
    public bool ValidPlusButton(int no) {
        int trimno = (no % 5);
        if (no < 5){
            return AttPlus[trimno];
        }
        else if(no < 10){
            return DefPlus[trimno];
        }
        else{
            return PhyPlus[trimno];
        }
    }
    /// <summary>
    /// This refunds nothing itself; StatusDown adds the same 10 back, so a plus followed by a minus
    /// leaves WrAP unchanged.
    /// </summary>
    public void StatusUp(int no) {
        WrAP -= 10;
        int trimno = (no % 5);
        if (no < 5){
            GrowWr.attack[trimno]++;
        }
        else if (no < 10){
            GrowWr.defense[trimno]++;
        }
        else{
            GrowWr.physical[trimno]++;
        }
    }
    public void PushMinusButton(int no) {
        if (ValidMinusButton(no)) {
            StatusDown(no);
            CalcValue();
            CalcHP();
            SettingPlusMinusButton();
            DisplayData();
        }
    }
    public bool ValidMinusButton(int no) {
        int trimno = (no % 5);
        if (no < 5){
            return AttMinus[trimno];
        }
        else if (no < 10){
            return DefMinus[trimno];
        }
        else{
            return PhyMinus[trimno];
        }
    }
    public void StatusDown(int no) {
        WrAP += 10;
        int trimno = (no % 5);
        if (no < 5){
            GrowWr.attack[trimno]--;
        }
        else if (no < 10){
            GrowWr.defense[trimno]--;
        }
        else{
            GrowWr.physical[trimno]--;
        }
    }
    public void PushNewMoveButton() {
        GetMoveList();
        DisplayNewMoveList();
    }
    public void GetMoveList() {
        for (int i = 0; i < 14; i++) {
            NewMove[i] = new WrestlingMove();
        }

        int no = CullentCat * 100 + 1;

        for (int m = 0; m < 14; m++) {
            NewMove[m].setparam(MatchControl.MvDefault[no + m]);
        }
    }
    /// <summary>
    /// The cover button blocks the rest of the screen while the list is open.
    /// </summary>
    public void DisplayNewMoveList() {

        MainCoverButton.SetActive(true);
        CategolyLabel.SetActive(true);
        CategolyLabelText.GetComponent<Text>().text = NewMoveCat[CullentCat];
        NewMoveCancelButton.SetActive(true);

        int listno = 0;

        // Eligible moves are packed into the first buttons, and NewMoveListNo records which
        // NewMove entry each button shows; for example, if only entries 3 and 7 qualify, buttons 0
        // and 1 map to 3 and 7.
        for (int i = 0; i < 14; i++) {
            if (NewMove[i].name != "" && NewMove[i].able_obtain == 1) {
                NewMoveButton[listno].SetActive(true);
                NewMoveListNo[listno] = i;
                NewMoveNameText[listno].GetComponent<Text>().text = NewMove[i].name;
                string rangestr = "";

                if (NewMove[i].rank_Min == NewMove[i].rank_Max)
                    rangestr = NewMove[i].rank_Min.ToString();
                else
                    rangestr = (NewMove[i].rank_Min.ToString() + "～" + NewMove[i].rank_Max.ToString());

                NewMoveRangeText[listno].GetComponent<Text>().text = rangestr;

                listno++;
            }
        }
    }
    /// <summary>
    /// The list is closed before the rank list opens; NewMoveMode tells later handlers that a
    /// chosen rank means learning a move rather than changing a rank.
    /// </summary>
    public void PushNMoveSelectButton(int id) {
        SelectMove = NewMove[NewMoveListNo[id]];
        NewMoveMode = true;
        KillNewMoveList();
        DisplayMvRankList();
    }
    public void PushNMoveSelCancelButton() {
        KillNewMoveList();
        MainCoverButton.SetActive(false);
        ModeClear();
    }
    public void ModeClear() {
        NewMoveMode = false;
        RankChangeMode = false;
        SPMoveMode = false;
    }
    public void KillNewMoveList() {
        CategolyLabel.SetActive(false);
        CategolyLabelText.GetComponent<Text>().text = "";
        NewMoveCancelButton.SetActive(false);

        for (int i = 0; i < 14; i++) {
            NewMoveRangeText[i].GetComponent<Text>().text = "";
            NewMoveNameText[i].GetComponent<Text>().text = "";
            NewMoveButton[i].SetActive(false);
        }
    }

    /// <summary>
    /// A rank is offered only when it lies within the move's rank_Min..rank_Max and, for categories
    /// below Other, when it does not exceed that category's attack stat; for example attack 3
    /// leaves ranks 1 to 3.
    /// </summary>
    public void DisplayMvRankList() {
        MoveRankLabel.SetActive(true);
        MoveRankCancelButton.SetActive(true);
        MoveRankLabelText.GetComponent<Text>().text = SelectMove.name;

        for (int i = 0; i < 9; i++) {
            if ((i + 1) >= SelectMove.rank_Min && (i + 1) <= SelectMove.rank_Max)
                RankButtonValid[i] = true;
            else
                RankButtonValid[i] = false;

            if (CullentCat < (int)MvCategoly.Other) {
                if (i >= GrowWr.attack[CullentCat]) {
                    RankButtonValid[i] = false;
                }
            }
        }

        for (int i = 0; i < 9; i++) {
            NewMoveRankButton[i].SetActive(true);
            int m = i + 1;

            // Learning costs a fixed amount per rank: rank 1 costs 10 and rank 9 costs 26.
            if (NewMoveMode) {
                if (WrAP < NewRankAP[i]) {
                    RankButtonValid[i] = false;
                }

                if (RankButtonValid[i]) {
                    NewMoveRankText[i].GetComponent<Text>().text = m.ToString();
                    NewMoveRankAPText[i].GetComponent<Text>().text = NewRankAP[i].ToString();
                }
            }
            else if (RankChangeMode) {
                // A rank change costs 5 per step of distance; for example rank 3 to rank 6 costs
                // RankChangeAP[3] = 15, and the current rank itself is never offered.
                int value = (m) - SelectMove.rank;

                if (value < 0)
                    value *= -1;

                if (WrAP < RankChangeAP[value] || value == 0) {
                    RankButtonValid[i] = false;
                }

                if (RankButtonValid[i]) {
                    NewMoveRankText[i].GetComponent<Text>().text = m.ToString();
                    NewMoveRankAPText[i].GetComponent<Text>().text = RankChangeAP[value].ToString();
                }
            }
        }
    }
    /// <summary>
    /// The distance is taken before SelectMove.rank is overwritten, because the cost depends on the
    /// old rank.
    /// </summary>
    public void PushMvRankButton(int id) {
        if (RankButtonValid[id]) {
            RankChangedValue = (id + 1) - SelectMove.rank;
            if (RankChangedValue < 0)
                RankChangedValue *= -1;
            SelectMove.rank = id + 1;
            KillMvRankList();
            // When learning, the chosen rank is kept on SelectMove and the move slots are unlocked
            // so that PushMoveButton can place the move.
            if (NewMoveMode) {
                MoveCoverButton.SetActive(false);
                MoveAttentionLabel.SetActive(true);
                MoveCancelButton.SetActive(true);
            }
            else if (RankChangeMode) {
                SetNewMove(RankChangeID);
                SetSPID();
                WrAP -= RankChangeAP[RankChangedValue];
                CalcValue();
                ModeClear();
                SettingPlusMinusButton();
                DisplayData();
                MoveCoverButton.SetActive(true);
                MainCoverButton.SetActive(false);
            }
        }
    }
    public void PushMvRankCancelButton() {
        KillMvRankList();
        MainCoverButton.SetActive(false);
        ModeClear();
    }
    /// <summary>
    /// Clearing RankButtonValid means a stray press on a hidden rank button does nothing.
    /// </summary>
    public void KillMvRankList() {
        MoveRankLabelText.GetComponent<Text>().text = "";
        MoveRankLabel.SetActive(false);
        MoveRankCancelButton.SetActive(false);

        for (int i = 0; i < 9; i++) {
            RankButtonValid[i] = false;
            NewMoveRankText[i].GetComponent<Text>().text = "";
            NewMoveRankAPText[i].GetComponent<Text>().text = "";
            NewMoveRankButton[i].SetActive(false);
        }
    }
    /// <summary>
    /// One handler serves all three modes, and only one mode flag is set at a time, since each path
    /// ends in ModeClear or stays in its own mode.
    /// </summary>
    public void PushMoveButton(int id) {
        if (NewMoveMode) {
            // The slot holding the signature move cannot be overwritten by a newly learned move.
            if (CullentCat != GrowWr.SPCat || id != GrowWr.SPMv) {
                SetNewMove(id);
                // Inserting can shift the signature move within its category.
                SetSPID();
                WrAP -= NewRankAP[SelectMove.rank - 1];
                CalcValue();
                ModeClear();
                SettingPlusMinusButton();
                DisplayData();
                MoveCoverButton.SetActive(true);
                MoveAttentionLabel.SetActive(false);
                MoveCancelButton.SetActive(false);
                MainCoverButton.SetActive(false);
            }
        }
        else if (RankChangeMode) {
            // Only occupied slots can start a rank change; the move slots are covered again while
            // the rank list is open.
            if (GrowWr.MoveID[CullentCat, id] != 0) {
                RankChangeID = id;
                SelectMove = GrowWr.Moves[CullentCat, id];
                MoveCoverButton.SetActive(true);
                MoveAttentionLabel.SetActive(false);
                MoveCancelButton.SetActive(false);
                DisplayMvRankList();
            }
        }
        else if (SPMoveMode) {
            // Changing the signature move costs 10 points. The chosen move is also copied into the
            // first Special slot.
            if ((CullentCat != GrowWr.SPCat || id != GrowWr.SPMv) && CullentCat < (int)MvCategoly.Other && GrowWr.MoveID[CullentCat, id] != 0) {
                GrowWr.Moves[(int)MvCategoly.Special, 0] = GrowWr.Moves[CullentCat, id];
                GrowWr.MoveID[(int)MvCategoly.Special, 0] = GrowWr.MoveID[CullentCat, id];
                GrowWr.MoveRank[(int)MvCategoly.Special, 0] = GrowWr.MoveRank[CullentCat, id];
                RenewSP(CullentCat, id);
                WrAP -= 10;
                ModeClear();
                SettingPlusMinusButton();
                DisplayData();
                MoveCoverButton.SetActive(true);
                MoveAttentionLabel.SetActive(false);
                MoveCancelButton.SetActive(false);
                MainCoverButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// An occupied slot is replaced: its move is removed, the later moves shift up, then the new
    /// move is inserted in rank order, so it may not end up in the slot that was pressed.
    /// </summary>
    public void SetNewMove(int id) {
        if (GrowWr.MoveID[CullentCat, id] != 0) {
            DeleteMove(id);
            InsertMove();
        }
        else {
            InsertMove();
        }
    }

    /// <summary>
    /// Each move from the given slot onward takes the next slot's move, and the last slot is reset
    /// to an empty move with ID 0 and rank 0.
    /// </summary>
    public void DeleteMove(int id) {
        for (int i = id; i < 6; i++) {
            if (i != 5) {
                GrowWr.Moves[CullentCat, i] = GrowWr.Moves[CullentCat, i + 1];
                GrowWr.MoveID[CullentCat, i] = GrowWr.MoveID[CullentCat, i + 1];
                GrowWr.MoveRank[CullentCat, i] = GrowWr.MoveRank[CullentCat, i + 1];
            }
            else {
                GrowWr.Moves[CullentCat, i] = new WrestlingMove();
                GrowWr.MoveID[CullentCat, i] = 0;
                GrowWr.MoveRank[CullentCat, i] = 0;
            }
        }
    }

    /// <summary>
    /// The insert point is the first slot whose rank is higher than the new rank or is empty (rank
    /// 0), which keeps each category sorted by rank; for example ranks 2,4,6,0,0,0 with a new rank
    /// 5 give 2,4,5,6,0,0.
    /// </summary>
    public void InsertMove() {
        int insert = 0;
        for (int i = 0; i < 6; i++) {
            if (GrowWr.MoveRank[CullentCat, i] > SelectMove.rank || GrowWr.MoveRank[CullentCat, i] == 0) {
                insert = i;
                break;
            }
        }

        // Slots are shifted down from the end toward the insert point, moving each slot's contents
        // one place later, and the loop stops once the new move is written at that point.
        for (int i = 5; i >= 0; i--) {
            if (insert != i) {
                GrowWr.Moves[CullentCat, i] = GrowWr.Moves[CullentCat, i - 1];
                GrowWr.MoveID[CullentCat, i] = GrowWr.MoveID[CullentCat, i - 1];
                GrowWr.MoveRank[CullentCat, i] = GrowWr.MoveRank[CullentCat, i - 1];
            }
            else {
                GrowWr.Moves[CullentCat, i] = SelectMove;
                GrowWr.MoveID[CullentCat, i] = SelectMove.ID;
                GrowWr.MoveRank[CullentCat, i] = SelectMove.rank;
                break;
            }
        }
    }

    /// <summary>
    /// This leaves whichever mode is active and restores the normal locked state of the move slots.
    /// </summary>
    public void PushMoveCancelButton() {
        MoveCoverButton.SetActive(true);
        MoveAttentionLabel.SetActive(false);
        MoveCancelButton.SetActive(false);
        MainCoverButton.SetActive(false);
        ModeClear();
    }
    /// <summary>
    /// Entering this mode costs nothing; points are checked per rank when the rank list is built.
    /// </summary>
    public void PushRankChangeButton() {
        MainCoverButton.SetActive(true);
        MoveCoverButton.SetActive(false);
        MoveAttentionLabel.SetActive(true);
        MoveCancelButton.SetActive(true);

        RankChangeMode = true;
    }
    /// <summary>
    /// Deleting and inserting moves shift slots, so the signature position is found again from the
    /// SP flag on the moves themselves.
    /// </summary>
    public void SetSPID() {
        // A signature outside categories 0-4 stays where it is.
        int saveCat = GrowWr.SPCat;
        int saveNum = GrowWr.SPMv;

        for (int i = 0; i < 5; i++) {
            for (int m = 0; m < 6; m++) {
                if (GrowWr.Moves[i, m].SP) {
                    saveCat = i;
                    saveNum = m;
                    break;
                }
            }
        }

        GrowWr.SPCat = saveCat;
        GrowWr.SPMv = saveNum;
    }
    /// <summary>
    /// A change costs 10 points, so the mode is entered only when that much is available.
    /// </summary>
    public void PushSPChangeButton() {
        if (WrAP >= 10) {
            MainCoverButton.SetActive(true);
            MoveCoverButton.SetActive(false);
            MoveAttentionLabel.SetActive(true);
            MoveCancelButton.SetActive(true);
            SPMoveMode = true;
        }
    }
    /// <summary>
    /// The SP flag is set on exactly one slot across categories 0-4 and cleared on all others, and
    /// the stored position is updated to match.
    /// </summary>
    public void RenewSP(int cat, int id) {
        for (int i = 0; i < 5; i++) {
            for (int m = 0; m < 6; m++) {
                if (i == cat && m == id)
                    GrowWr.Moves[i, m].SP = true;
                else
                    GrowWr.Moves[i, m].SP = false;
            }
        }

        GrowWr.SPCat = cat;
        GrowWr.SPMv = id;
    }
    /// <summary>
    /// PushCatChangeButton(0) resets the shown category and its marker before the full redraw.
    /// </summary>
    public void PushReset() {
        GrowWr.CopyData(DefWr);
        WrAP = WrAPDefault;
        CalcValue();
        CalcHP();
        SettingPlusMinusButton();
        PushCatChangeButton(0);
        DisplayData();
    }

    /// <summary>
    /// The current attack and defense become the new defaults before the copy back, so the values
    /// written to the cast include them.
    /// </summary>
    public void PushNextSceneButton() {
        // 初期能力値の代入
        for (int i = 0; i < 5; i++) {
            GrowWr.attack_default[i] = GrowWr.attack[i];
            GrowWr.defense_default[i] = GrowWr.defense[i];
        }

        GrowWr.ReCulcHP();
        // GrowWr is copied into the cast entry, so later edits on this screen would not reach it.
        NovelControl.MainCast[NovelControl.CullentCast].CopyData(GrowWr);
        NovelControl.GrowthPt[NovelControl.CullentCast] = WrAP;
        SceneManager.LoadScene("NovelPart");
    }

    /// <summary>
    /// Lines of the wrestler text file; SetWrestlerText replaces this array with the split result.
    /// </summary>
    public string[] WrDefault = new string[24];
}
