using UnityEngine;

//技を定義するためのクラス
public class WrestlingMove{
    public int ID;
    //名前
    public string name;
    //打撃・投げ・掴み技の場合は関節技含む・スープレックス
    public int categoly;
    //1カウントのダメージ量
    public int[] damagebase=new int[3];
    //2カウント以降のダメージ量加算
    public int[] damageadd=new int[3];
    //返し技の候補　相手の攻撃技に応じて返し技が変わっているからです
    public int counter;
    //カウンター失敗時の反撃技　同じスープレックスにカウンター仕掛けて失敗すると、別のスープレックスになるといったもの
    public int counter_sub;
    //カウンター失敗時の反撃技の候補　とりあえず0になったら選手のペナルティ行動として実装していく方向で。
    public int counter_sub_cat;
    //立ってる時のダメージ計算用
    public int stand;
    //倒れている時のダメージ計算用
    public int down;
    //場外の打撃・投げ転落ダメージ減少用
    public int fall;
    //フラフラ選手に仕掛けた時のダメージ減少用
    public int blood;
    //試合中の攻撃対象になってるのは手足それぞれどこか？
    public int position;
    //リングアウト
    public int ringout;
    //打撃・投げ技は二回目もある
    public int times;
    //技のレアリティ 0:幼少 1:下積み 2:勇猛果敢 3:闇の力 4:レジェンド
    public int rank;
    public int rank_Min;
    public int rank_Max;
    public int other_judge;
    //ポイント　0:なし　1:落とすと撃墜 2:勝敗問わずPaltry獲得 3:勝利でRelief獲得 4:勝利でGreat獲得 5:勝利でLegend獲得 
    public int able_obtain;
    //かける側の完了モーション
    public string finishmv1;
    //かけられた側の完了モーション
    public string finishmv2;
    //その技の解説テキスト
    public string comment;
    //必殺技フラグ
    public bool SP;

    //読み込み部分
    public void setparam(string param){
        // A non-empty name needs at least 27 fields since index 26 is read.
        string[] StrtoInt = param.Split(',');
        //名前に""が入っている＝技がない　少なくとも名前文字列の格納場所が空白＝記載忘れ（＆技の番号をして0回避
        if(StrtoInt[0]!=""){
            name=StrtoInt[0];
            categoly=int.Parse(StrtoInt[1]);
            // Three damage pairs sit at fields 2 to 7, base then add.
            for(int i=0;i<3;i++){   //2カウント以上ならダメージ判定は2つ以上ある
                damagebase[i]=int.Parse(StrtoInt[2+i*2]);    //1カウントのダメージ量
                damageadd[i]=int.Parse(StrtoInt[3+i*2]);    //2カウント以降のダメージ量加算
            }
            counter=int.Parse(StrtoInt[8]);    //返し技ID
            counter_sub=int.Parse(StrtoInt[9]);    //カウンター失敗時に返される技ID
            counter_sub_cat=int.Parse(StrtoInt[10]);    //カウンター失敗時の技候補種類(0～2)
            stand=int.Parse(StrtoInt[11]);   //立ち状態への技ボーナス
            down=int.Parse(StrtoInt[12]);    //倒れてる状態への技ボーナス
            fall=int.Parse(StrtoInt[13]);    //場外へ叩きつけ時の技ボーナス
            blood=int.Parse(StrtoInt[14]);   //ふらふら状態への技ボーナス
            position=int.Parse(StrtoInt[15]);    //どこにダメージする？0:手 1:足 2:すべて(現在無し、実装予定)
            ringout=int.Parse(StrtoInt[16]);     //リングアウト
            times=int.Parse(StrtoInt[17]);   //二回目の攻撃があるかないか
            rank=int.Parse(StrtoInt[18]);       //技のレア　0～　正規品　1～ 下積みの意味
            rank_Min=int.Parse(StrtoInt[19]);      //使用に必要な最低ランク
            rank_Max=int.Parse(StrtoInt[20]);      //使用に必要な最高ランク
            other_judge = int.Parse(StrtoInt[21]);      //optionalの数値だが使用例なし(22以降は基本そう)
            able_obtain = int.Parse(StrtoInt[22]);      //撃墜可能かどうか
            finishmv1=StrtoInt[23];
            finishmv2=StrtoInt[24];
            comment=StrtoInt[25];
            ID = int.Parse(StrtoInt[26]);
            SP=false;   //必殺技フラグはロードの時点では必ずfalse
        }
    }
}
