/*
 * Holds one wrestler's stats, HP, move table and look, built from a comma-separated record by
 * setparam. setparam fills the stats and move IDs, overwrites row 7 with fixed entries, and
 * derives HP with ReCulcHP. It then builds a WrestlingMove for each of the 48 slots from
 * MatchControl.MvDefault. SetString writes the fields back in a matching layout, CalcValue scores
 * the wrestler, and RecoverHP, RecovSta and CopyData handle state after a bout.
 */
using UnityEngine;

//選手のクラスを定義
public class Wrestler{
	//各パラメータ
    public int ID;
    public Sprite wrimage;
	public string name;
	public string name_short;
    //全身体力
	public int Max_HP;
    //全身体力最大値(現在値、初期値)
    public int HP;
    //腕Max値
    public int MAX_HPArm;
    //腕現在値
	public int HPArm;
    //脚Max値
    public int MAX_HPLeg;
    //脚現在値
    public int HPLeg;
    //レスラーの技格闘力 0がMAX 70~50Easy,95~75Normal,121~100Excellent,141~121Mad
	public int[] attack=new int[5];
    //レスラーの技格闘力初期値
    public int[] attack_default=new int[5];
    //レスラーの技防御力
    public int[] defense=new int[5];
    //レスラーの技防御力初期値
	public int[] defense_default=new int[5];
    //レスラーのフィジカル能力
    public int[] physical=new int[6];
    //記録に関するパラメータ無し
    //各技を持ってるか
	public int[,]MoveID=new int[8,6];
    public int[,]MoveRank=new int[8,6];
    public WrestlingMove[,] Moves=new WrestlingMove[8,6];
    //必殺技を端に起きたときに使えるパラメータ(今後必殺リーダー的なシステムのときに使うかも)
    public int SPCat;
    public int SPMv;
    //属性
    public int attribute;
    //服の色
    public string SuitColor;
    //髪の色
    public string HairColor;
	//消耗具合状態をしるす
	public bool ParamChange;
	public bool blood;
	public bool down;
	public int SPCount;

    //実装メソッド
    //読み込んだ文字列を解析する部分
    public void setparam(string param){
        // The input must contain at least 108 fields because index 107 is read.
        string[] StrtoInt = param.Split(',');  //数値に変換するために配列に格納する　解析
        //一旦数値に変換しないといけないもの以外はセットする
        name=StrtoInt[0];
        for(int i=0;i<5;i++){
            // Attack and defense alternate in the record: slot i reads attack from field i*2+1 and
            // defense from field i*2+2, so fields 1 to 10 hold the five pairs. Current and default
            // values start out equal.
            attack[i]=int.Parse(StrtoInt[i*2+1]);   //格闘力
            attack_default[i]=int.Parse(StrtoInt[i*2+1]);
            defense[i]=int.Parse(StrtoInt[i*2+2]);  //防御力　攻撃部位は格闘と防御の並びだから注意　
            defense_default[i]=int.Parse(StrtoInt[i*2+2]);
        }   
        for(int j=0;j<6;j++){   //体力テクニック
            // Physical values come from fields 11 to 16.
            physical[j]=int.Parse(StrtoInt[11+j]);
        }
        for(int k=0;k<7;k++){   //技について　この時点ではスープレックス系は分かれてる
            for(int m=0;m<6;m++){
                // Rows 0 to 6 each take 12 fields as six ID/rank pairs, starting at field 17 and
                // ending at field 100; for example, row 1, slot 2 reads fields 33 and 34. An empty
                // ID field marks an empty slot, stored as ID 0 and rank 0.
                if(StrtoInt[17+12*k+m*2]!=""){     //記述があるかどうか(特に必殺技部分、オリジナル・裏情報共に2～3個しか持ってない選手もいる)
                    int mvid= int.Parse(StrtoInt[17+12*k+m*2]);    //技の番号
                    int mvra= int.Parse(StrtoInt[18+12*k+m*2]);    //入手ランク
                    MoveID[k,m]=mvid;
                    MoveRank[k,m]=mvra;
                }
                else{
                    MoveID[k,m]=0;
                    MoveRank[k,m]=0;
                }
            }
        }
        SPCat=int.Parse(StrtoInt[101]);
        SPMv=int.Parse(StrtoInt[102]);
        attribute=int.Parse(StrtoInt[103]);
        SuitColor=StrtoInt[104];
        HairColor=StrtoInt[105];
        name_short = StrtoInt[106];
        ID = int.Parse(StrtoInt[107]);

        //読み込んだ部分の後処理　スープレックス技を姿勢別から種類別に戻す
        for (int i = 0; i < 5; i++){
            // Row 7 is replaced by fixed IDs 701 to 705 with ranks 3, 4, 6, 7 and 8, and slot 5 is
            // left empty.
            MoveID[7, i] = 701 + i;
            if (i < 2)
            {
                MoveRank[7, i] = 3 + i;
            }
            else
            {
                MoveRank[7, i] = 4 + i;
            }
        }
        MoveID[7, 5] = 0;
        MoveRank[7, 5] = 0;

        // HP is derived only after the physical values are parsed, because ReCulcHP reads
        // physical[2] and physical[3].
        ReCulcHP();

        //便利移動用のMoveインスタンスを用意して、技をデフォルトステータスから輸入＆代入する
        for(int k=0;k<8;k++){
            for(int m=0;m<6;m++){
                Moves[k,m]=new WrestlingMove();
                // Every slot is built, empty ones too, from the MvDefault entry at its ID, so
                // MvDefault needs an entry at index 0. The rank comes from the wrestler's record
                // rather than from the default.
                string movestr=MatchControl.MvDefault[MoveID[k,m]]; //技のデフォルトステータス読み込み
                Moves[k,m].setparam(movestr);  //技にパラメータ適用
                Moves[k,m].rank=MoveRank[k,m];  //入手ランクを転記
            }
        }
        //必殺技にフラグ立て
        Moves[SPCat,SPMv].SP=true;
        
        //画像をセットする
        string path ="Image/Wrestler/wrestler"+ID.ToString();
        wrimage=Resources.Load(path, typeof(Sprite)) as Sprite;
    }

    //デバッグメソッド
    public string SetString(){
        // Writes the record back in setparam's order for rows 0 to 6, leaving ID and rank fields
        // empty where they are 0. Row 7 is not written, because setparam rebuilds it.
        string returnstr="";
        //一旦画像以外全部
        returnstr+=name+",";
        for(int i=0;i<5;i++){
            returnstr+=attack[i].ToString()+",";   //格闘力
            returnstr+=defense[i].ToString()+",";  //防御力
        }   
        for(int j=0;j<6;j++){   //体力テクニック
            returnstr+=physical[j].ToString()+",";
        }
        for(int k=0;k<7;k++){   //技　スープレックス技は姿勢分け
            for(int m=0;m<6;m++){
                if(MoveID[k,m]==0){     //ID格納　0の場合は空欄扱いして、","だけ格納
                    returnstr+=",";
                }
                else{
                    returnstr+=MoveID[k,m].ToString()+",";    //技の番号
                }
                if(MoveRank[k,m]==0){     //Rank格納　0の場合は空欄扱いして、","だけ格納
                    returnstr+=",";
                }
                else{
                    returnstr+=MoveRank[k,m].ToString()+",";    //入手ランク
                }
            }
        }
        returnstr+=SPCat.ToString()+",";
        returnstr+=SPMv.ToString()+",";
        returnstr+=attribute.ToString()+",";
        returnstr+=SuitColor+",";
        returnstr+=HairColor+",";
        returnstr+=name_short+",";
        returnstr+=ID.ToString();
        return returnstr;
    }

    //実行メソッド　敵か固定のPlayerメンバーの場合は事前計算できるためVisualで適用する
    public void ReCulcHP(){
		// physical[2] weighs 20 and physical[3] weighs 10. With values 5 and 4, Max_HP is
		// 100+100+40=240, arm and leg each get half (120), and every current value is reset to
		// full.
		Max_HP= 100 + this.physical[2]*20 + this.physical[3]*10;
		HP=Max_HP;
		MAX_HPArm= Max_HP/2;
		HPArm = Max_HP/2;
		MAX_HPLeg= Max_HP/2;
		HPLeg = Max_HP/2;
    }

    //実行メソッド
    //レスラーの強さ計算用
    public int CalcValue(){
        int resultint=0;
        for(int i=0;i<5;i++){      //基礎値
            // Counts attack, defense and physical[0] to physical[4] at 10 per point; physical[5]
            // is not counted.
            resultint+=attack[i]*10;   //格闘力        
            resultint+=defense[i]*10;   //防御力
            resultint+=physical[i]*10;
        }
        // Adds 10 for each nonzero move ID in rows 0 to 6, up to 42 slots; row 7 is left out.
        for(int j=0;j<7;j++){   //技Max60の27点満点
            for(int k=0;k<6;k++){
                if(MoveID[j,k]!=0){
                    resultint+=10;
                }
            }
        }
        return resultint;
    }

    //実行メソッド　試合終了後のみ使用
	public void RecoverHP(bool oneday){   //oneday trueだと1日おいて回復
		//回復スタミナ
		int ReHP = Max_HP;
		int ReHPArm = MAX_HPArm;
		int ReHPLeg = MAX_HPLeg;
        
        if(oneday){
		    // A one-day rest restores 60% of Max_HP and 30% of each limb maximum, capped at the
		    // maximum: Max_HP 240 and HP 50 give 50+144=194. Without the rest, every value is set
		    // back to full.
		    HP = Mathf.Min(ReHP, HP + Max_HP*6/10);
            HPArm = Mathf.Min(ReHPArm, HPArm + MAX_HPArm*3/10);
            HPLeg = Mathf.Min(ReHPLeg, HPLeg + MAX_HPLeg*3/10);
        }
        else{
		    HP = ReHP;
            HPArm = ReHPArm;
            HPLeg = ReHPLeg;
        }
	}

    //実行メソッド　試合終了後のみ使用　ダウン・スタンド・カウントのリセット用
    public void RecovSta(){
        blood=false;    //ワンピース・トゥ・スリー用
        down=false;
        SPCount=0;     //スープレックスカウント用
    }

    //実行メソッド 試合終了後のみ使用
    public void CopyData(Wrestler orig){
        // Copies identity, stats, HP and the move table from orig; the blood, down, SPCount and
        // ParamChange fields are not copied.
        ID =orig.ID;
        wrimage=orig.wrimage;
        name=orig.name;
        name_short=orig.name_short;
        for(int i=0;i<5;i++){
            attack[i]=orig.attack[i];
            attack_default[i]=orig.attack_default[i];
            defense[i]=orig.defense[i];
            defense_default[i]=orig.defense_default[i];
        }
        for(int j=0;j<6;j++){
            physical[j]=orig.physical[j];
        }
        Max_HP=orig.Max_HP;
        HP=orig.HP;
        MAX_HPArm=orig.MAX_HPArm;
        HPArm=orig.HPArm;
        MAX_HPLeg=orig.MAX_HPLeg;
        HPLeg=orig.HPLeg;
        for(int k=0;k<8;k++){
            for(int m=0;m<6;m++){
                MoveID[k,m]=orig.MoveID[k,m];
                MoveRank[k,m]=orig.MoveRank[k,m];
                // Each wrestler gets its own copy of each move, as setparam builds them.
                Moves[k,m]=new WrestlingMove();
                Moves[k,m].setparam(MatchControl.MvDefault[MoveID[k,m]]);
                Moves[k,m].rank=orig.Moves[k,m].rank;
                Moves[k,m].SP=orig.Moves[k,m].SP;
            }
        }
        SPCat=orig.SPCat;
        SPMv=orig.SPMv;
        attribute=orig.attribute;
        SuitColor=orig.SuitColor;
        HairColor=orig.HairColor;
    }
}
