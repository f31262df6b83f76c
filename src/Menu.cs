/*
 * Drives the main menu: it finds UI objects by name, wires their buttons, and gates free mode and
 * levels 2 to 6 behind a one-time ad whose completion is stored as a PlayerPrefs flag. Coins exist
 * only in the PlayerPrefs key "GameCredits". Purchase callbacks from LorbetraPay add to it, and
 * each of the four attribute upgrades either spends coins or, when the player is short, falls back
 * to an ad whose callback raises the level for free. Awake wires the level and mode buttons. Start
 * loads the saved levels and finds the shop and upgrade panels, and Update redraws costs and coin
 * counts every frame, which depends on Start's text lookups. Panels are shown and hidden by
 * setting their scale to one or zero rather than by activating them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{

	GameObject shop;//商店窗口
	GameObject LvUp;//升级窗口
	/// <summary>
	/// Each level mirrors a PlayerPrefs key, is loaded in Start and is written back on every raise.
	/// The upgrade cost is derived from it as 10 + lv * (5 + lv / 3).
	/// </summary>
	int hpPropertyLv;//生命升级等级
	int thirstyPropertyLv;//解渴升级等级
	int hugPropertyLv;//饱腹升级等级
	int epPropertyLv;//体力升级等级
	Text hpLvtext;//生命升级等级文本
	Text thirstyLvtext;//解渴升级等级文本
	Text hugLvtext;//饱腹升级等级文本
	Text epLvtext;//体力升级等级文本
	public Text lviupMoney;//升级消耗的钱
	public Text hpt;//升级消耗
	public Text tht;//升级消耗
	public Text hugt;//升级消耗
	public Text ept;//升级消耗
	public Button OpenMoneyShop;//打开金币商店
	public Button CloseMoneyShop;//关闭打开金币商店
	public Button LvupGotoShop;//从升级界面跳转去购买
	public Text moneyShopGolds;//金币商店 拥有金币文本
	public Text skinShopGolds;//皮肤商店 拥有金币文本
	public GameObject moneyShopUI;//金币商店UI界面
	public Image skinViewBg;//皮肤窗口背景图层
	public GameObject startPos;//获得金币位置
	public GameObject lackNotice;//缺少金币提示
	/// <summary>
	/// Start overwrites this with the scene object named "lackPos", so any value set in the
	/// inspector is replaced.
	/// </summary>
	public GameObject lackNoticePos;//缺少金币位置
	public GameObject buyOk;//购买成功
	Button startFreeKillBt;//自由模式按钮
	Button StartLevelBt;//关卡模式按钮
	Button CloseLvBgBt;//关闭关卡界面按钮
	Button closeModeSelectBt;//关闭选择地图的界面

	Image levelsSelectIma;//关卡的那个窗口
	Image scrollRect;//关卡图片滚动的图片
	Image selectLvBg;//关卡选择的界面

	Button l1Bt;//关卡入口
	Button l2Bt;
	Button l3Bt;
	Button l4Bt;
	Button l5Bt;
	Button l6Bt;
	/// <summary>
	/// Ad badges for levels 2 to 6 only; StartGame(int) never gates level 1, so it has none.
	/// </summary>
	GameObject l2BtAd;
	GameObject l3BtAd;
	GameObject l4BtAd;
	GameObject l5BtAd;
	GameObject l6BtAd;
	public GameObject HPUPAdObj;
	public GameObject HungryUPAdObj;
	public GameObject ThirstinessUPAdObj;
	public GameObject EnergyUPAdObj;
	/// <summary>
	/// PlayerPrefs key of the level most recently picked in StartGame(int), which LevelAdSuccess
	/// marks as unlocked.
	/// </summary>
	string curLevelAdStr;
	public GameObject moregameobj;
	public GameObject kefuobj;
	//获取需要的图片和按钮
	void GetNeedImas()
	{
		startFreeKillBt = GameObject.Find("freeModeBt").GetComponent<Button>();
		StartLevelBt = GameObject.Find("lvModeBt").GetComponent<Button>();
		CloseLvBgBt = GameObject.Find("CloseLvBgBt").GetComponent<Button>();
		closeModeSelectBt = GameObject.Find("closeModeSelectBt").GetComponent<Button>();

		scrollRect = GameObject.Find("Groups").GetComponent<Image>();
		levelsSelectIma = GameObject.Find("LevelsBg").GetComponent<Image>();
		selectLvBg = GameObject.Find("selectLvBg").GetComponent<Image>();

		// The badge shows while PlayerFreeAd is 0, which is also what a missing key reads as,
		// until FreeAdSuccess stores 1.
		startFreeKillBt.transform.Find("AdObj").gameObject.SetActive(PlayerPrefs.GetInt("PlayerFreeAd")==0);

		startFreeKillBt.onClick.AddListener(StartGameFreeKill);
		StartLevelBt.onClick.AddListener(StartGameLevelMode);
		CloseLvBgBt.onClick.AddListener(delegate
		{
			levelsSelectIma.gameObject.SetActive(false);
		});
		closeModeSelectBt.onClick.AddListener(delegate
		{
			selectLvBg.transform.localScale = Vector3.zero;
		});

		// Both panels start hidden, each in the same way its listener hides it: the level list by
		// deactivation, the mode selector by zero scale.
		levelsSelectIma.gameObject.SetActive(false);
		selectLvBg.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// 获取关卡按钮
	/// </summary>
	void GetLvBts()
	{
		l1Bt = GameObject.Find("lv1").GetComponent<Button>();//关卡入口
		l2Bt = GameObject.Find("lv2").GetComponent<Button>();
		l3Bt = GameObject.Find("lv3").GetComponent<Button>();
		l4Bt = GameObject.Find("lv4").GetComponent<Button>();
		l5Bt = GameObject.Find("lv5").GetComponent<Button>();
		l6Bt = GameObject.Find("lv6").GetComponent<Button>();

		l2BtAd = l2Bt.transform.Find("AdObj").gameObject;
		l3BtAd = l3Bt.transform.Find("AdObj").gameObject;
		l4BtAd = l4Bt.transform.Find("AdObj").gameObject;
		l5BtAd = l5Bt.transform.Find("AdObj").gameObject;
		l6BtAd = l6Bt.transform.Find("AdObj").gameObject;
		// Must follow the AdObj lookups above, since it sets the visibility of those objects.
		UpdateLevelAdData();

		// Each lambda passes a literal, so every button is bound to a fixed level number.
		l1Bt.onClick.AddListener(() => { StartGame(1); });
		l2Bt.onClick.AddListener(() => { StartGame(2); });
		l3Bt.onClick.AddListener(() => { StartGame(3); });
		l4Bt.onClick.AddListener(() => { StartGame(4); });
		l5Bt.onClick.AddListener(() => { StartGame(5); });
		l6Bt.onClick.AddListener(() => { StartGame(6); });
	}

	/// <summary>
	/// 开始游戏
	/// </summary>
	/// <param name="i"></param>
	void StartGame(int i)
	{
		string str = "";
		AndroidToolEnum enumValue = AndroidToolEnum.None;
		switch (i)
		{
			case 1:
				str = "kpig";
				break;
			case 2:
				str = "kbear";
				curLevelAdStr = "LevelAd2";
				enumValue = AndroidToolEnum.LevelAd2;
				break;
			case 3:
				str = "kdear";
				curLevelAdStr = "LevelAd3";
				enumValue = AndroidToolEnum.LevelAd3;
				break;
			case 4:
				str = "kbull";
				curLevelAdStr = "LevelAd4";
				enumValue = AndroidToolEnum.LevelAd4;
				break;
			case 5:
				str = "kgoat";
				curLevelAdStr = "LevelAd5";
				enumValue = AndroidToolEnum.LevelAd5;
				break;
			case 6:
				str = "kwolf";
				curLevelAdStr = "LevelAd6";
				enumValue = AndroidToolEnum.LevelAd6;
				break;
			default:
				break;
		}
		// Example: i = 3 with LevelAd3 unset reads 0, so an ad is requested and the method returns
		// without loading. Once LevelAdSuccess stores 1, the next click skips this branch and
		// loads the level; the ad callback itself never starts the level.
		if (i >= 2)
		{
			if (PlayerPrefs.GetInt(string.Format("LevelAd{0}",i)) == 0)
			{
				Debug.Log("WatchLevelVideo");
				AndroidTool.single.CallAdEvent(enumValue, LevelAdSuccess);
				return;
			}
		}
		// The chosen level name is handed to the next scene through PlayerPrefs.
		PlayerPrefs.SetString("LevelName", str);
		SceneManager.LoadScene("LoadLvMode");//加载倒计时场景
	}

	/// <summary>
	/// 更新广告状态数据
	/// </summary>
	void UpdateLevelAdData()
	{
		// GetInt yields 0 for keys never set, so all five badges show on a fresh install.
		l2BtAd.SetActive(PlayerPrefs.GetInt("LevelAd2") == 0);
		l3BtAd.SetActive(PlayerPrefs.GetInt("LevelAd3") == 0);
		l4BtAd.SetActive(PlayerPrefs.GetInt("LevelAd4") == 0);
		l5BtAd.SetActive(PlayerPrefs.GetInt("LevelAd5") == 0);
		l6BtAd.SetActive(PlayerPrefs.GetInt("LevelAd6") == 0);
	}

	void LevelAdSuccess()
	{
		Debug.Log("LevelSuccess");
		PlayerPrefs.SetInt(curLevelAdStr, 1);
		UpdateLevelAdData();
	}

	void Awake()
	{
		AndroidTool.single.UpdateVersion(kefuobj, moregameobj);
		GetLvBts();
		GetNeedImas();
		//满足条件就显示打开金币商店按钮
		if (LorbetraPay.Instance.isShowShop != "0")
		{
			OpenMoneyShop.transform.localScale = Vector3.one;
			LvupGotoShop.transform.localScale = Vector3.one;
		}
		else
		{
			OpenMoneyShop.transform.localScale = Vector3.zero;
			LvupGotoShop.transform.localScale = Vector3.zero;
		}

		OpenMoneyShop.onClick.AddListener(delegate ()
		{
			moneyShopUI.SetActive(true);
		});

		CloseMoneyShop.onClick.AddListener(delegate ()
		{
			moneyShopUI.SetActive(false);
		});

		// Closes the upgrade panel and opens both shop layers. LvUp and shop are assigned only in
		// Start, which runs before any click can arrive.
		LvupGotoShop.onClick.AddListener(delegate ()
		{
			LvUp.GetComponent<RectTransform>().localScale = Vector3.zero;
			shop.GetComponent<RectTransform>().localScale = Vector3.one;
			moneyShopUI.SetActive(true);
		});
	}

	void Start()
	{
		lackNoticePos = GameObject.Find("lackPos");
		hpPropertyLv = PlayerPrefs.GetInt("PlayerHpLv");
		thirstyPropertyLv = PlayerPrefs.GetInt("PlayerThirstyLv");
		hugPropertyLv = PlayerPrefs.GetInt("PlayerHugLv");
		epPropertyLv = PlayerPrefs.GetInt("PlayerEpLv");
		shop = GameObject.Find("shop");
		LvUp = GameObject.Find("LvUpBG");
		// Hidden by zero scale; OnShop and PropertyRise reopen them by setting scale back to one.
		LvUp.GetComponent<RectTransform>().localScale = Vector3.zero;
		shop.GetComponent<RectTransform>().localScale = Vector3.zero;
		hpLvtext = GameObject.Find("lvhp").GetComponent<Text>();
		thirstyLvtext = GameObject.Find("lvthir").GetComponent<Text>();
		hugLvtext = GameObject.Find("lvhug").GetComponent<Text>();
		epLvtext = GameObject.Find("lvep").GetComponent<Text>();
		// RefeshText writes to the four Text fields found just above, so it has to stay after
		// those lookups.
		RefeshText();
		ShowGiftAndAD();
	}

	/// <summary>
	/// 显示积分广告
	/// </summary>
	public void ShowGiftAndAD()
	{
		CN_Manager.ShowNotice(-1);
		LorbetraPay.Instance.u3dToJava_msg("100", null, null);
	}

	void Update()
	{
		// Redrawn every frame, so coins added by a pay callback or spent on an upgrade appear
		// without an explicit refresh.
		RefeshText();
		lviupMoney.text = MyCredits().ToString();
		moneyShopGolds.text = MyCredits().ToString();
		skinShopGolds.text = MyCredits().ToString();

		// Eases the skin strip back when it is dragged past either edge. At 60 fps the factor 2 *
		// deltaTime is about 0.033, so each frame closes roughly 3% of the gap. The easing stops
		// once x drops under 10, so it comes to rest just below that value; positions between
		// -2542 and 10 are left alone.
		if (skinViewBg.rectTransform.localPosition.x >= 10)
		{
			skinViewBg.rectTransform.localPosition = Vector3.Lerp(skinViewBg.rectTransform.localPosition, Vector3.zero, 2*Time.deltaTime);
		}

		if (skinViewBg.rectTransform.localPosition.x <= -2542)
		{
			skinViewBg.rectTransform.localPosition = Vector3.Lerp(skinViewBg.rectTransform.localPosition, new Vector3(-2542, 0, 0), 2 * Time.deltaTime);
		}
	}

	/// <summary>
	///我所拥有的钱
	/// </summary>
	public int MyCredits()
	{
		// A missing key reads as 0 coins.
		return PlayerPrefs.GetInt("GameCredits");
	}

	/// <summary>
	///开始游戏
	/// </summary>
	public void StartGame()
	{
		// The no-argument overload opens the mode selector; it is separate from StartGame(int),
		// which enters a level.
		AndroidTool.single.Ad3Func();
		selectLvBg.transform.localScale = Vector3.one;
	}

	void StartGameLevelMode()
	{
		levelsSelectIma.gameObject.SetActive(true);
	}

	/// <summary>
	/// 开始自由模式游戏
	/// </summary>
	void StartGameFreeKill()
	{
		// The first click only plays the ad and clears the flag; a second click is needed to load
		// the scene.
		if (PlayerPrefs.GetInt("PlayerFreeAd") == 0)
		{
			AndroidTool.single.CallAdEvent(AndroidToolEnum.FreeModel, FreeAdSuccess);
		}
		else
		{
			SceneManager.LoadScene("Loading");
		}
	}

	void FreeAdSuccess()
	{
		Debug.Log("FreeAdSuccess");
		PlayerPrefs.SetInt("PlayerFreeAd", 1);
		startFreeKillBt.transform.Find("AdObj").gameObject.SetActive(false);
	}

	/// <summary>
	///游戏退出
	/// </summary>
	public void ExitGame()
	{
		AndroidTool.single.ExitVideo();
	}

	/// <summary>
	///打开商店
	/// </summary>
	public void OnShop()
	{
		shop.GetComponent<RectTransform>().localScale = Vector3.one;
	}

	/// <summary>
	///关闭商店
	/// </summary>
	public void CloseShop()
	{
		shop.GetComponent<RectTransform>().localScale = Vector3.zero;
	}

	/// <summary>
	///买6元礼包
	/// </summary>
	public void SixYuan()
	{
		// The message code depends on isHeiBao: any value other than "0" sends "2", the same code
		// TwentyYuan always sends. The success callback still credits this pack's 100 coins.
		if (LorbetraPay.Instance.isHeiBao == "0")
		{
			LorbetraPay.Instance.u3dToJava_msg("0", SixPaySuccess, null);
		}
		else
		{
			LorbetraPay.Instance.u3dToJava_msg("2", SixPaySuccess, null);
		}
	}

	/// <summary>
	///买10元礼包
	/// </summary>
	public void TenYuan()
	{
		if (LorbetraPay.Instance.isHeiBao == "0")
		{
			LorbetraPay.Instance.u3dToJava_msg("1", TenPaySuccess, null);
		}
		else
		{
			LorbetraPay.Instance.u3dToJava_msg("2", TenPaySuccess, null);
		}
	}

	/// <summary>
	///买20元礼包
	/// </summary>
	public void TwentyYuan()
	{
		LorbetraPay.Instance.u3dToJava_msg("2", TwentyPaySuccess, null);
	}

	/// <summary>
	///买复活币
	/// </summary>
	public void FuHuoBi()
	{
		if (LorbetraPay.Instance.isHeiBao == "0")
		{
			LorbetraPay.Instance.u3dToJava_msg("94", FuHuoBiSuccess, null);
		}
		else
		{
			LorbetraPay.Instance.u3dToJava_msg("2", FuHuoBiSuccess, null);
		}
	}

	/// <summary>
	///打开属性提升界面
	/// </summary>
	public void PropertyRise()
	{
		LvUp.GetComponent<RectTransform>().localScale = Vector3.one;
	}

	/// <summary>
	///关闭属性提升界面
	/// </summary>
	public void CloseLvUop()
	{
		LvUp.GetComponent<RectTransform>().localScale = Vector3.zero;
	}


	/// <summary>
	/// Pay callbacks spawn the success popup and then add to a stored counter: 100, 200 or 500
	/// coins, or 2 on the separate "FuHuoBi" key.
	/// </summary>
	void SixPaySuccess()
	{
		Instantiate(buyOk);
		int i = PlayerPrefs.GetInt("GameCredits");
		i += 100;
		PlayerPrefs.SetInt("GameCredits", i);
	}

	void TenPaySuccess()
	{
		Instantiate(buyOk);
		int i = PlayerPrefs.GetInt("GameCredits");
		i += 200;
		PlayerPrefs.SetInt("GameCredits", i);
	}

	void TwentyPaySuccess()
	{
		Instantiate(buyOk);
		int i = PlayerPrefs.GetInt("GameCredits");
		i += 500;
		PlayerPrefs.SetInt("GameCredits", i);
	}

	void FuHuoBiSuccess()
	{
		Instantiate(buyOk);
		int i = PlayerPrefs.GetInt("FuHuoBi");
		i += 2;
		PlayerPrefs.SetInt("FuHuoBi", i);
	}


	/// <summary>
	///生命提升
	/// </summary>
	public void UpHp()
	{
		// Cost uses integer division: level 0 costs 10, level 2 costs 10 + 2 * 5 = 20, level 3
		// costs 10 + 3 * 6 = 28, and level 6 costs 10 + 6 * 7 = 52. The same formula is repeated
		// in the other three upgrades and in RefeshText, so changes must be made in all of them
		// together.
		int currentCredits = PlayerPrefs.GetInt("GameCredits");
		if (currentCredits >= 10 + hpPropertyLv * (5 + hpPropertyLv / 3))
		{
			currentCredits -= 10 + hpPropertyLv * (5 + hpPropertyLv / 3);
			PlayerPrefs.SetInt("GameCredits", currentCredits);
			hpPropertyLv += 1;
			PlayerPrefs.SetInt("PlayerHpLv", hpPropertyLv);
			RefeshText();
			// Ad3Func is called only after a paid upgrade, not after an ad-granted one.
			AndroidTool.single.Ad3Func();
		}
		else
		{
			// When the player is short of coins, the ad route is taken instead; its callback
			// raises the level without touching the coin count.
			AndroidTool.single.CallAdEvent(AndroidToolEnum.HPUP, AdHPUPSuccess);
		}
	}

	void AdHPUPSuccess()
	{
		Debug.Log("生命广告升级");
		hpPropertyLv += 1;
		PlayerPrefs.SetInt("PlayerHpLv", hpPropertyLv);
		RefeshText();
	}

	/// <summary>
	///解渴提升
	/// </summary>
	public void UpThirsty()
	{
		// Same cost rule and ad fallback as UpHp, using the thirst level and its key.
		int currentCredits = PlayerPrefs.GetInt("GameCredits");
		if (currentCredits >= 10 + thirstyPropertyLv * (5 + thirstyPropertyLv / 3))
		{
			currentCredits -= 10 + thirstyPropertyLv * (5 + thirstyPropertyLv / 3);
			PlayerPrefs.SetInt("GameCredits", currentCredits);
			thirstyPropertyLv += 1;
			PlayerPrefs.SetInt("PlayerThirstyLv", thirstyPropertyLv);
			RefeshText();
			AndroidTool.single.Ad3Func();
		}
		else
		{
			AndroidTool.single.CallAdEvent(AndroidToolEnum.ThirstinessUP, AdUpThirstySuccess);
		}
	}

	void AdUpThirstySuccess()
	{
		Debug.Log("耐口渴广告升级");
		thirstyPropertyLv += 1;
		PlayerPrefs.SetInt("PlayerThirstyLv", thirstyPropertyLv);
		RefeshText();
	}

	/// <summary>
	///饱腹提升
	/// </summary>
	public void UpHug()
	{
		// Same cost rule and ad fallback as UpHp, using the hunger level and its key.
		int currentCredits = PlayerPrefs.GetInt("GameCredits");
		if (currentCredits >= 10 + hugPropertyLv * (5 + hugPropertyLv / 3))
		{
			currentCredits -= 10 + hugPropertyLv * (5 + hugPropertyLv / 3);
			PlayerPrefs.SetInt("GameCredits", currentCredits);
			hugPropertyLv += 1;
			PlayerPrefs.SetInt("PlayerHugLv", hugPropertyLv);
			RefeshText();
			AndroidTool.single.Ad3Func();
		}
		else
		{
			AndroidTool.single.CallAdEvent(AndroidToolEnum.HungryUP, AdUpHugSuccess);
		}
	}

	void AdUpHugSuccess()
	{
		Debug.Log("耐饥饿广告升级");
		hugPropertyLv += 1;
		PlayerPrefs.SetInt("PlayerHugLv", hugPropertyLv);
		RefeshText();
	}

	/// <summary>
	///体力提升
	/// </summary>
	public void UpEp()
	{
		// Same cost rule and ad fallback as UpHp, using the stamina level and its key.
		int currentCredits = PlayerPrefs.GetInt("GameCredits");
		if (currentCredits >= 10 + epPropertyLv * (5 + epPropertyLv / 3))
		{
			currentCredits -= 10 + epPropertyLv * (5 + epPropertyLv / 3);
			PlayerPrefs.SetInt("GameCredits", currentCredits);
			epPropertyLv += 1;
			PlayerPrefs.SetInt("PlayerEpLv", epPropertyLv);
			RefeshText();
			AndroidTool.single.Ad3Func();
		}
		else
		{
			AndroidTool.single.CallAdEvent(AndroidToolEnum.EnergyUP, AdUpEpSuccess);
		}
	}

	void AdUpEpSuccess()
	{
		Debug.Log("耐力广告升级");
		epPropertyLv += 1;
		PlayerPrefs.SetInt("PlayerEpLv", epPropertyLv);
		RefeshText();
	}

	/// <summary>
	///每次升级属性需要消耗的钱
	/// </summary>
	public void RefeshText()
	{
		// Credits are read once and compared with all four costs below.
		int currentCredits = PlayerPrefs.GetInt("GameCredits");
		hpt.text = (10 + hpPropertyLv * (5 + hpPropertyLv / 3)).ToString();
		hpLvtext.text = "LV." + hpPropertyLv.ToString();
		tht.text = (10 + thirstyPropertyLv * (5 + thirstyPropertyLv / 3)).ToString();
		thirstyLvtext.text = "LV." + thirstyPropertyLv.ToString();
		hugt.text = (10 + hugPropertyLv * (5 + hugPropertyLv / 3)).ToString();
		hugLvtext.text = "LV." + hugPropertyLv.ToString();
		ept.text = (10 + epPropertyLv * (5 + epPropertyLv / 3)).ToString();
		epLvtext.text = "LV." + epPropertyLv.ToString();

		// A badge shows exactly when the matching Up method would take the ad branch, because it
		// uses the same comparison, inverted.
		HPUPAdObj.SetActive(currentCredits< 10 + hpPropertyLv * (5 + hpPropertyLv / 3));
		ThirstinessUPAdObj.SetActive(currentCredits< 10 + thirstyPropertyLv * (5 + thirstyPropertyLv / 3));
		HungryUPAdObj.SetActive(currentCredits < 10 + hugPropertyLv * (5 + hugPropertyLv / 3));
		EnergyUPAdObj.SetActive(currentCredits< 10 + epPropertyLv * (5 + epPropertyLv / 3));
	}

	/// <summary>
	/// Makes the same two calls as ShowGiftAndAD.
	/// </summary>
	public void JiFenActCall()
	{
		CN_Manager.ShowNotice(-1);
		LorbetraPay.Instance.u3dToJava_msg("100", null, null);
	}

	public void MoreGame(){
		AndroidTool.single.Ad4Func();
	}

	public void KeFu()
	{
		AndroidTool.single.ContectUs();
	}
}
