/*
 * Runs a skin shop. Start wires ten buttons, found by name, to BuySkin, and Update re-applies the
 * owned and equipped looks from PlayerPrefs every frame. Ownership is stored in hasBuySkinN string
 * keys. The SkinNActCall callbacks set these to "true", and BuySkin passes those callbacks to
 * AndroidTool's ad request. Skin 3 has no key and is always owned. BuySkin equips an owned skin by
 * writing sN to NowSkin, and Update then shows the matching uN marker. Nothing is cached, so
 * PlayerPrefs is the only state shared between clicks, callbacks and frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SkinsManager : MonoBehaviour{
    public int skin1Price = 150, skin2Price = 180, skin4Price = 300, skin5Price = 160, skin6Price = 170,skin7Price = 180,skin8Price = 190,skin9Price = 200,skin10Price = 200;
    public Sprite unusePic1,unusePic2,sp;
    /// <summary>
    /// AD1 to AD9 cover skins 1, 2 and 4 to 10 in that order. Skin 3 has no ad cover, so from skin
    /// 4 on the AD index is one lower; for example, skin 7 pairs with AD6.
    /// </summary>
    public GameObject skin1bt,skin2bt,skin3bt,skin4bt,skin5bt,skin6bt,skin7bt,skin8bt,skin9bt,skin10bt,AD1,AD2,AD3,AD4,AD5,AD6,AD7,AD8,AD9;
    public Text skinShopShowMoney;
    List<string> btNames;
    /// <summary>
    /// u1 to u10 are the equipped markers, one per skin. lackNoticePos is replaced in Start by a
    /// scene lookup, and s1 holds the last button passed to BuySkin.
    /// </summary>
    public GameObject nowUsePic,u1,u2,u3,u4,u5,u6,u7,u8,u9,u10,lackNotice,lackNoticePos,s1;
    bool canBuys1;
    void Start()
    {
        // Every ad cover starts shown. Update hides the covers of owned skins on its first frame,
        // so owned skins lose their cover again after each reload.
        AD1.SetActive(true);
        AD2.SetActive(true);
        AD3.SetActive(true);
        AD4.SetActive(true);
        AD5.SetActive(true);
        AD6.SetActive(true);
        AD7.SetActive(true);
        AD8.SetActive(true);
        AD9.SetActive(true);
        // Overwrites any Inspector value with the scene object named lackPos; GameObject.Find
        // returns null when no active object has that name.
        lackNoticePos = GameObject.Find("lackPos");
        // Skin 3 starts as the equipped marker; Update overrides this on its first frame if
        // NowSkin holds s1 to s10.
        u1.SetActive(false);
        u2.SetActive(false);
        u3.SetActive(true);
        u4.SetActive(false);
        u5.SetActive(false);
        u6.SetActive(false);
        u7.SetActive(false);
        u8.SetActive(false);
        u9.SetActive(false);
        u10.SetActive(false);
		// These names must match the switch cases in BuySkin exactly, because BuySkin dispatches
		// on sender.name.
		btNames = new List<string>{"buyskin1Button","buyskin2Button","buyskin3Button","buyskin4Button","buyskin5Button","buyskin6Button","buyskin7Button","buyskin8Button","buyskin9Button","buyskin10Button"};
		foreach(string btName in btNames){
			// GameObject.Find only sees active objects, so each button must be active when Start
			// runs or the GetComponent call below fails on null.
			GameObject btGo = GameObject.Find(btName);
			
			// btGo is declared inside the loop body, so each lambda captures its own button rather
			// than the last one found.
			btGo.GetComponent<Button>().onClick.AddListener(()=>{
				BuySkin(btGo);
			});
		}
    }

    // Update is called once per frame
    void Update()
    {
        // This runs every frame, not once. A key set later by an ad callback therefore shows up on
        // the next frame without further calls: the button turns grey and its ad cover is hidden.
        // A missing key never equals "true".
        if (PlayerPrefs.GetString("hasBuySkin1") == "true")
        {
            skin1bt.GetComponent<Image>().sprite = unusePic1;
            // ChangeUnusePic builds a fresh SpriteState on each call, and assigning it replaces
            // the button's whole sprite state.
            skin1bt.GetComponent<Button>().spriteState = ChangeUnusePic();
            AD1.SetActive(false);
        }
        if (PlayerPrefs.GetString("hasBuySkin2") == "true")
        {
            skin2bt.GetComponent<Image>().sprite = unusePic1;
            skin2bt.GetComponent<Button>().spriteState = ChangeUnusePic();
            AD2.SetActive(false);

        }
        // Skin 3 counts as owned from the start, so its button is always drawn as owned with no
        // key check.
        skin3bt.GetComponent<Image>().sprite = unusePic1;
        skin3bt.GetComponent<Button>().spriteState = ChangeUnusePic();
        if (PlayerPrefs.GetString("hasBuySkin4") == "true")
        {
            skin4bt.GetComponent<Image>().sprite = unusePic1;
            skin4bt.GetComponent<Button>().spriteState = ChangeUnusePic();
            // Skin 4 hides AD3 because the ad covers skip skin 3.
            AD3.SetActive(false);
        }
        if (PlayerPrefs.GetString("hasBuySkin5") == "true")
        {
            skin5bt.GetComponent<Image>().sprite = unusePic1;
            skin5bt.GetComponent<Button>().spriteState = ChangeUnusePic();
            AD4.SetActive(false);
        }
        if (PlayerPrefs.GetString("hasBuySkin6") == "true")
        {
            skin6bt.GetComponent<Image>().sprite = unusePic1;
            skin6bt.GetComponent<Button>().spriteState = ChangeUnusePic();
            AD5.SetActive(false);
        }
        if (PlayerPrefs.GetString("hasBuySkin7") == "true")
        {
            skin7bt.GetComponent<Image>().sprite = unusePic1;
            skin7bt.GetComponent<Button>().spriteState = ChangeUnusePic();
            AD6.SetActive(false);
        }
        if (PlayerPrefs.GetString("hasBuySkin8") == "true")
        {
            skin8bt.GetComponent<Image>().sprite = unusePic1;
            skin8bt.GetComponent<Button>().spriteState = ChangeUnusePic();
            AD7.SetActive(false);
        }
        if (PlayerPrefs.GetString("hasBuySkin9") == "true")
        {
            skin9bt.GetComponent<Image>().sprite = unusePic1;
            skin9bt.GetComponent<Button>().spriteState = ChangeUnusePic();
            AD8.SetActive(false);
        }
        if (PlayerPrefs.GetString("hasBuySkin10") == "true")
        {
            skin10bt.GetComponent<Image>().sprite = unusePic1;
            skin10bt.GetComponent<Button>().spriteState = ChangeUnusePic();
            AD9.SetActive(false);
        }


        
		//每次启动打开时都会加载当前皮肤
		if (PlayerPrefs.GetString ("NowSkin") == "s1") {
			// Each NowSkin branch shows exactly one marker and hides the other nine. A value
			// matching none of s1 to s10 leaves the markers as they are, which after Start means
			// only u3 shows.
			u1.SetActive (true);
			u2.SetActive (false);
			u3.SetActive (false);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(false);
		}
		if (PlayerPrefs.GetString ("NowSkin") == "s2") {
			u1.SetActive (false);
			u2.SetActive (true);
			u3.SetActive (false);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(false);
		}
		if (PlayerPrefs.GetString ("NowSkin") == "s3") {
			u1.SetActive (false);
			u2.SetActive (false);
			u3.SetActive (true);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(false);
		}
		if (PlayerPrefs.GetString ("NowSkin") == "s4") {
			u1.SetActive (false);
			u2.SetActive (false);
			u3.SetActive (false);
            u4.SetActive(true);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(false);
        }
        if (PlayerPrefs.GetString("NowSkin") == "s5")
        {
            u1.SetActive(false);
            u2.SetActive(false);
            u3.SetActive(false);
            u4.SetActive(false);
            u5.SetActive(true);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(false);
        }
        if (PlayerPrefs.GetString("NowSkin") == "s6")
        {
            u1.SetActive(false);
            u2.SetActive(false);
            u3.SetActive(false);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(true);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(false);
        }
        if (PlayerPrefs.GetString("NowSkin") == "s7")
        {
            u1.SetActive(false);
            u2.SetActive(false);
            u3.SetActive(false);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(true);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(false);
        }
        if (PlayerPrefs.GetString("NowSkin") == "s8")
        {
            u1.SetActive(false);
            u2.SetActive(false);
            u3.SetActive(false);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(true);
            u9.SetActive(false);
            u10.SetActive(false);
        }
        if (PlayerPrefs.GetString("NowSkin") == "s9")
        {
            u1.SetActive(false);
            u2.SetActive(false);
            u3.SetActive(false);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(true);
            u10.SetActive(false);
        }
        if (PlayerPrefs.GetString("NowSkin") == "s10")
        {
            u1.SetActive(false);
            u2.SetActive(false);
            u3.SetActive(false);
            u4.SetActive(false);
            u5.SetActive(false);
            u6.SetActive(false);
            u7.SetActive(false);
            u8.SetActive(false);
            u9.SetActive(false);
            u10.SetActive(true);
        }

    }
	/// <summary>
	/// Handles a click on any skin button, identified only by its GameObject name. For an unowned
	/// skin it requests the matching ad and passes that skin's callback. It then reads the key
	/// again and equips the skin only if it is owned by that point. Equipping happens on this click
	/// only if the callback has already run; otherwise it happens on a later click.
	/// </summary>
	public void BuySkin(GameObject sender){
		s1 = sender;
		switch(sender.name)//skin3 游戏开始默认解锁并且默认展示
		{
		    case "buyskin1Button":
				{
                    // Ownership is read twice, before and after CallAdEvent, so a callback that
                    // has already set the key is seen by the second check.
                    if (PlayerPrefs.GetString("hasBuySkin1") != "true")
                    {
                         AndroidTool.single.CallAdEvent(AndroidToolEnum.Skin1, Skin1ActCall);
                    }
				if (PlayerPrefs.GetString("hasBuySkin1") == "true") {
					print ("金币够3");
					// Greys the button the same way Update does. Writing s1 to NowSkin lets Update
					// move the equipped marker on the next frame.
					sender.GetComponent<Image> ().sprite = unusePic1;
					sender.GetComponent<Button> ().spriteState = ChangeUnusePic ();
					PlayerPrefs.SetString ("NowSkin", "s1");

				}
					break;
				}
            case "buyskin2Button":
                {
                     if (PlayerPrefs.GetString("hasBuySkin2") != "true")
                    {
                         AndroidTool.single.CallAdEvent(AndroidToolEnum.Skin2, Skin2ActCall);
                    }
                    if (PlayerPrefs.GetString("hasBuySkin2") == "true") {
                        sender.GetComponent<Image>().sprite = unusePic1;
                        sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                        PlayerPrefs.SetString("NowSkin", "s2");
                    }
                    break;
				}
            // Skin 3 needs no ad and no key, so a click always equips it.
            case "buyskin3Button":
                {
					sender.GetComponent<Image>().sprite = unusePic1;
					sender.GetComponent<Button>().spriteState = ChangeUnusePic();
					PlayerPrefs.SetString("NowSkin", "s3");
                    break;
				}
            case "buyskin4Button":
                {
                    if (PlayerPrefs.GetString("hasBuySkin4") != "true")
                    {
                         AndroidTool.single.CallAdEvent(AndroidToolEnum.Skin4, Skin4ActCall);
                    }
                    if (PlayerPrefs.GetString("hasBuySkin4") == "true") {
                        sender.GetComponent<Image>().sprite = unusePic1;
                        sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                        PlayerPrefs.SetString("NowSkin", "s4");

                    }
                    break;
				}
            case "buyskin5Button":
                {
                    if (PlayerPrefs.GetString("hasBuySkin5") != "true")
                    {
                         AndroidTool.single.CallAdEvent(AndroidToolEnum.Skin5, Skin5ActCall);
                    }
                    if (PlayerPrefs.GetString("hasBuySkin5") == "true") {
                        sender.GetComponent<Image>().sprite = unusePic1;
                        sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                        PlayerPrefs.SetString("NowSkin", "s5");

                    }
                    break;
				}
            case "buyskin6Button":
                {
                    if (PlayerPrefs.GetString("hasBuySkin6") != "true")
                    {
                         AndroidTool.single.CallAdEvent(AndroidToolEnum.Skin6, Skin6ActCall);
                    }
                    if (PlayerPrefs.GetString("hasBuySkin6") == "true") {
                        sender.GetComponent<Image>().sprite = unusePic1;
                        sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                        PlayerPrefs.SetString("NowSkin", "s6");
                    }
                    break;
				}
            case "buyskin7Button":
                {
                    if (PlayerPrefs.GetString("hasBuySkin7") != "true")
                    {
                        AndroidTool.single.CallAdEvent(AndroidToolEnum.Skin7, Skin7ActCall);
                    }
                    if (PlayerPrefs.GetString("hasBuySkin7") == "true") {
                        sender.GetComponent<Image>().sprite = unusePic1;
                        sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                        PlayerPrefs.SetString("NowSkin", "s7");

                    }
                    break;
				}
            case "buyskin8Button":
                {
                    if (PlayerPrefs.GetString("hasBuySkin8") != "true")
                    {
                        AndroidTool.single.CallAdEvent(AndroidToolEnum.Skin8, Skin8ActCall);
                    }
                    if (PlayerPrefs.GetString("hasBuySkin8") == "true") {
                        sender.GetComponent<Image>().sprite = unusePic1;
                        sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                        PlayerPrefs.SetString("NowSkin", "s8");

                    }
                    break;
				}
            case "buyskin9Button":
                {
                    if (PlayerPrefs.GetString("hasBuySkin9") != "true")
                    {
                        AndroidTool.single.CallAdEvent(AndroidToolEnum.Skin9, Skin9ActCall);
                    }
                    if (PlayerPrefs.GetString("hasBuySkin9") == "true")
                    {
                        sender.GetComponent<Image>().sprite = unusePic1;
                        sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                        PlayerPrefs.SetString("NowSkin", "s9");

                    }
                    break;
                }
            case "buyskin10Button":
                {
                    if (PlayerPrefs.GetString("hasBuySkin10") != "true")
                    {
                        AndroidTool.single.CallAdEvent(AndroidToolEnum.Skin10, Skin10ActCall);
                    }
                    if (PlayerPrefs.GetString("hasBuySkin10") == "true")
                    {
                        sender.GetComponent<Image>().sprite = unusePic1;
                        sender.GetComponent<Button>().spriteState = ChangeUnusePic();
                        PlayerPrefs.SetString("NowSkin", "s10");

                    }
                    break;
                }
            // Reached for any button name not listed above; it only logs and changes nothing.
            default:
                Debug.Log("none");
                break;
		}	
}
    void BuyCheck(int price){ //购买之后默认商店区会扣钱
		AD1.SetActive (false);
        int temp = PlayerPrefs.GetInt("GameCredits");
        temp -= price;
        PlayerPrefs.SetInt("GameCredits", temp);
        skinShopShowMoney.text = PlayerPrefs.GetInt("GameCredits").ToString();
    }
    /// <summary>
    /// Returns a new SpriteState with only pressedSprite set to unusePic2. Every other state sprite
    /// stays null, so assigning it clears any the button had.
    /// </summary>
    SpriteState ChangeUnusePic(){//皮肤变灰处理
        SpriteState ss = new SpriteState();
        ss.pressedSprite = unusePic2;
        return ss;
    }
    /// <summary>
    /// Ad callback for skin 1. It only records ownership and does not equip: Update restyles the
    /// button on the next frame, and NowSkin changes on a later BuySkin click.
    /// </summary>
    public void Skin1ActCall()
    {
        PlayerPrefs.SetString("hasBuySkin1", "true");

    }
    /// <summary>
    /// Same as Skin1ActCall, for skin 2; skin 3 has no callback because it needs no ad.
    /// </summary>
    public void Skin2ActCall()
    {
        PlayerPrefs.SetString("hasBuySkin2", "true");

    }
    /// <summary>
    /// Callback for skin 4, whose ad cover is AD3.
    /// </summary>
    public void Skin4ActCall()
    {
        PlayerPrefs.SetString("hasBuySkin4", "true");

    }
    /// <summary>
    /// Callback for skin 5, whose ad cover is AD4.
    /// </summary>
    public void Skin5ActCall()
    {
        PlayerPrefs.SetString("hasBuySkin5", "true");

    }
    /// <summary>
    /// Callback for skin 6, whose ad cover is AD5.
    /// </summary>
    public void Skin6ActCall()
    {
        PlayerPrefs.SetString("hasBuySkin6", "true");

    }
    /// <summary>
    /// Callback for skin 7, whose ad cover is AD6.
    /// </summary>
    public void Skin7ActCall()
    {
        PlayerPrefs.SetString("hasBuySkin7", "true");

    }
    /// <summary>
    /// Callback for skin 8, whose ad cover is AD7.
    /// </summary>
    public void Skin8ActCall()
    {
        PlayerPrefs.SetString("hasBuySkin8", "true");

    }
    /// <summary>
    /// Callback for skin 9, whose ad cover is AD8.
    /// </summary>
    public void Skin9ActCall()
    {
        PlayerPrefs.SetString("hasBuySkin9", "true");

    }
    /// <summary>
    /// Callback for skin 10, whose ad cover AD9 is the last one.
    /// </summary>
    public void Skin10ActCall()
    {
        PlayerPrefs.SetString("hasBuySkin10", "true");

    }
}
