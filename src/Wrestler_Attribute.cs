/*
 * Holds one wrestler's profile, parsed from a comma-separated line, together with the matching
 * portrait sprite.
 */
using UnityEngine;

public class Wrestler_Attribute
{
    public string name;
    public string birthplace;
    public string birthday;
    public string bloodtype;
    public string height;
    public string weight;
    public string bust;
    public string waste;
    public string hip;
    public string hobby;
    public string favoilte;
    public string about;
    public Sprite wrimage;

    /// <summary>
    /// Fields 0 to 11 map in order to name, birthplace, birthday, blood type, height, weight, bust,
    /// waste, hip, hobby, favoilte and about; extra fields are ignored and every value stays a
    /// string.
    /// </summary>
    public void init(int ID, string wra)
    {
        //wraをカンマ送りで分解し、各要素に格納する。
        //背番号からファイル名を参照して、画像を挿入する

        // The line needs at least 12 fields, and "about" cannot contain commas.
        string[] wdata = wra.Split(',');
        name = wdata[0];
        birthplace = wdata[1];
        birthday = wdata[2];
        bloodtype = wdata[3];
        height = wdata[4];
        weight = wdata[5];
        bust = wdata[6];
        waste = wdata[7];
        hip = wdata[8];
        hobby = wdata[9];
        favoilte = wdata[10];
        about = wdata[11];

        string path;
        // The image is Image/Wrestler/Profile/wrestler<ID>, e.g. ID 5 loads wrestler5.
        path = "Image/Wrestler/Profile/wrestler" + ID;
        wrimage = Resources.Load(path, typeof(Sprite)) as Sprite;
    }
}
