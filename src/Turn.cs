/*
 * Records one turn of a bout for the two sides, indexed 0 and 1. It holds the wrestlers facing
 * off, the chosen cards and moves, the damage per hit, and flags for counters, cut-ins, falls and
 * give-ups.
 */
using UnityEngine;

//ターン状態(行動選択、一時待機、一時的ダメージ、ダメージ判定状態、リングアウト、再攻撃、ギブアップ、カウンター受け、カット受け、簡易選択、選手交代、)を記録するためのクラス
public class Turn{
//攻守の位置
	public Wrestler[] matchup=new Wrestler[2];
//どのカードを選択したか
	public Card[] selectcard=new Card[2];
//その展開をどのカードとして選んだか
	public int[] selectcardID=new int[2];
//どの技を選択したか
	public WrestlingMove[] selectmove=new WrestlingMove[2];
//最終的な技の繰り返し回数
	public int attacktimes=1;
//選手交代とギブアップの判定
	public bool[,] action=new bool[2,5];
//実際に受けるダメージ
	public int[] damage=new int[10];
	public int[] damagearm=new int[10];
	public int[] damageleg=new int[10];
//カウントが入ったかどうか
	public int fallcount;
	public bool callgiveup;
	public Side winside;
//攻守の位置交代用(カウンター用)
	public bool counter;
//カットインの有無とカットインオート
	public bool cutin;
	public bool cutinfinish;
//カット成功したか
	public bool cutsuccess;
//カットを仕掛けた技の胸スベリ判定
	public bool touchsuccess;
//今回もっとも大きかった技のポインタ
	public WrestlingMove attackmove;
//ターンで与えた合計ダメージ
	public int totaldamage;

	/// <summary>
	/// Builds new Wrestler, Card and WrestlingMove objects for both sides instead of clearing the
	/// old ones, and sets attacktimes back to its starting value of 1.
	/// </summary>
	public void Init(){
		for(int i=0;i<2;i++){
			matchup[i]=new Wrestler();
			selectcard[i]=new Card();
			selectmove[i]=new WrestlingMove();
			for(int k=0;k<4;k++){
				action[i,k]=false;
			}
		}
        fallcount=0;
        callgiveup=false;
        attacktimes=1;
        counter=false;
        cutin=false;
        cutinfinish=false;
        cutsuccess=false;
        touchsuccess=false;
        totaldamage=0;
	}
}
