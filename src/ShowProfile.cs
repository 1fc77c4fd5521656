/*
 * Shows one wrestler's profile at a time from the lines of Text/WrestlerAtt. SetProfile parses
 * line i into DisplayAtt, and DisplayProfile copies its fields into the UI texts with units
 * attached. The sequence and random buttons each pick an index and then run both steps in that
 * order. Start sets WrNum to 23 so its first sequential step wraps to 0 and shows the first entry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ShowProfile : MonoBehaviour
{
    //ダイアログ表示用
    public GameObject NameText;
    public GameObject BirthplaceText;
    public GameObject BirthdayText;
    public GameObject BloodtypeText;
    public GameObject HeightText;
    public GameObject WeightText;
    public GameObject ThreesizeText;
    public GameObject HobbyText;
    public GameObject FavoriteText;
    public GameObject AboutText;
    public GameObject CharaImage;

    /// <summary>
    /// Profile lines; line i belongs to wrestler i.
    /// </summary>
    public string[] CharaAtt = new string[40];

    public int WrNum;

    public Wrestler_Attribute DisplayAtt;
    // Start is called before the first frame update
    void Start()
    {
        TextAsset textAsset;
        textAsset = Resources.Load("Text/WrestlerAtt", typeof(TextAsset)) as TextAsset;
        CharaAtt = textAsset.text.Split('\n');

        DisplayAtt = new Wrestler_Attribute();


        WrNum = 23;
        SeqDisplay();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void RandomDisplay()
    {
        RandomSetProfile();
        DisplayProfile();
    }

    public void RandomSetProfile()
    {
        // Range with int bounds excludes the maximum, so this picks 0 to 23.
        WrNum = UnityEngine.Random.Range(0, 24);
        SetProfile(WrNum);
    }

    public void SeqDisplay()
    {
        SeqSetProfile();
        DisplayProfile();
    }

    public void SeqSetProfile()
    {
        //Idが総当たりになった場合のみ１番目のレスラーを表示する

        if(WrNum == 23)
        {
            // Wrapping after 23 makes repeated presses cycle 0, 1, ..., 23, 0.
            WrNum = 0;
        }
        else
        {
            WrNum++;
        }

        SetProfile(WrNum);
    }

    public void SetProfile(int i)
    {
        // The index is both the line parsed and the ID used for the image path.
        DisplayAtt.init(i, CharaAtt[i]);        
    }

    public void DisplayProfile()
    {
        NameText.GetComponent<Text>().text = DisplayAtt.name;
        // Each value is shown with a suffix for place, date, blood type, centimetres or kilograms.
        BirthplaceText.GetComponent<Text>().text = DisplayAtt.birthplace + "出身";
        BirthdayText.GetComponent<Text>().text = DisplayAtt.birthday + "生";
        BloodtypeText.GetComponent<Text>().text = DisplayAtt.bloodtype + "型";
        HeightText.GetComponent<Text>().text = DisplayAtt.height + "cm";
        WeightText.GetComponent<Text>().text = DisplayAtt.weight + "kg";
        // Shown as "bust / waste / hip".
        ThreesizeText.GetComponent<Text>().text = DisplayAtt.bust + " / " + DisplayAtt.waste + " / " + DisplayAtt.hip;
        HobbyText.GetComponent<Text>().text = DisplayAtt.hobby;
        FavoriteText.GetComponent<Text>().text = DisplayAtt.favoilte;
        AboutText.GetComponent<Text>().text = DisplayAtt.about;

        CharaImage.GetComponent<Image>().sprite = DisplayAtt.wrimage;
    }
    public void PushGotoTitle()
    {
        SceneManager.LoadScene("TitleScene");
    }

}
