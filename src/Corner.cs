/*
 * Holds one side's ring state: three wrestlers, five cards, six usable moves, an attack order and
 * flags for holds and finishers. Init must run before use, since the arrays hold only nulls until
 * it fills them.
 */
using UnityEngine;

//リング上での状態(ダメージ、技選択、ドロー、カットなど)を宣言するために用意したクラス
public class Corner{
    //番号
    public int num;
    //アマレス技など受け状態にする用 
    public bool holdother;
    //サブミション技受け用
    public bool holdsp;
    //フィニッシュ受け状態用
    public bool holdtag;
    //フィニッシュ受け予約用
    public int tagcountdown;
    //ターン開始時の行動選択が済んでいるかどうか
    public bool selected;
    //レスラーを宣言
	public Wrestler[] member=new Wrestler[3];
    //カードを宣言
	public Card[] mycard=new Card[5];
    //使用可能な技を宣言
	public WrestlingMove[] availablemv=new WrestlingMove[6];
    //攻撃順列表
    public int[] seq=new int[3];

    //実行メソッド　基本的に用意されたインスタンスを初期化するだけ
    public void Init(){
        num=0;
		for(int i=0;i<3;i++){
			member[i]=new Wrestler();
		}
		for(int j=0;j<5;j++){
			mycard[j]=new Card();
		}
		for(int k=0;k<6;k++){
			availablemv[k]=new WrestlingMove();
		}
        for(int m=0;m<3;m++){
            // The attack order starts as 0, 1, 2, matching the member indices.
            seq[m]=m;
        }
        holdother=false;
        holdsp=false;
        holdtag=false;
        tagcountdown=0;
        selected=false;
	}
}
