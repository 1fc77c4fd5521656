using UnityEngine;

//リングでの負け方の状態を宣言するために用意したクラス
//途中でやめるか、時間切れか
public class Ring{
    public bool Watch;
    //リング上のレスラーの位置(キャッチ状態か、エプロンとかに落ちてるか)
    public int position;
	//ringoutしたターンを記録
	public int ringoutturn;
    //試合終了状態を保存
    public bool matchfinish;
    //タイムアップかどうか(位置エラー対応前から存在する変数で、エラーがありそうだから要注意、以前使ってなさそうだったし、今後も使わない方向で)
    public bool timeup;
    //勝利側どっち？　0:赤　1:青　2:引分
    public Side winside;
    //勝利側Matchupレスラー　0:一人目 1:二人目　2:三人目
    public int winnerID;
    //敗者側ID
    public int loserID;
    //カット成功時のウエイト計算用
    public int cutwait;
    //攻撃順計算用　
    public int attseq;
    //このリングでのターンをカウントする(このリングが始まってから何ターン目かを計算する)
    public int turn;
    //観客数
    public int spectator;
    //実行メソッド　
    public void Init(){
        // Resets per-bout counters only; winside, winnerID, loserID, spectator and MatchMode keep
        // their previous values.
        position=0;
		ringoutturn=0;
        matchfinish=false;
        timeup=false;
        cutwait=0;
        attseq=0;
        turn=0;
	}
    /// <summary>
    /// Holds two entries, one per side, indexed like the other two-element arrays.
    /// </summary>
    public Mode[] MatchMode=new Mode[2];    //一時的に置いておく試合モード(オート、マニュアル)

}
