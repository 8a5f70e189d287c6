/*
 * Runs the guild shop scene, where the player stocks shelves with items from the inventory and the
 * shop sells them over time for twice each item's price. Start settles sales for the minutes since
 * the timestamp written by OnApplicationPause and OnDestroy, credits the money, and then builds
 * the shelf view. The screen switches between a shelf view (SelectShelf of -1) and an item view
 * for one shelf, and both are drawn into the same scroll content. Two parallel lists hold each
 * shelf's item number and stock, while DataStorage.ItemList holds the inventory count for each
 * item number. Each change is saved through ES3 right after it is made.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildShopController : MonoBehaviour
{
	/// <summary>
	/// Sort key for one row of the item list: the item number, the doubled shop price and the
	/// inventory count, compared in CreateItemList.
	/// </summary>
	private class SortItem
	{
		public int ItemNo;

		public int Price;

		public int Count;

		public SortItem(int itemNo, int price, int cnt)
		{
			this.ItemNo = itemNo;
			this.Price = price;
			this.Count = cnt;
		}
	}

	/// <summary>
	/// Scene nodes for the shelves, by index. CreateShelfList activates one node for each
	/// ShopItemList entry, so this array needs at least as many entries as there are shelves.
	/// </summary>
	public GameObject[] ShelfNode;

	public GameObject EmptyNode = null;

	public RectTransform ItemNode = null;

	public GameObject BtnBack = null;

	public GameObject BtnSort = null;

	public GameObject DbSort = null;

	public GameObject SalePanel = null;

	public GameObject ConfPanel = null;

	public GameObject LevelConfPanel = null;

	public GameObject BtnReplenish = null;

	public GameObject BtnLevelup = null;

	public GameObject PopAddText = null;

	/// <summary>
	/// Item number on each shelf, where 0 means empty. It loads as two empty shelves and grows by
	/// two with each level-up.
	/// </summary>
	private List<int> ShopItemList = null;

	/// <summary>
	/// Stock on each shelf, kept index for index with ShopItemList.
	/// </summary>
	private List<int> ShopItemCnt = null;

	private DataStorage DataSto = null;

	/// <summary>
	/// Audio sources on this object. Index 0 plays on the count buttons, 1 on sales and level-ups,
	/// and 2 on replenish, so at least three are needed.
	/// </summary>
	private AudioSource[] SoundBGM = null;

	/// <summary>
	/// Sort direction: 0 is ascending with the ArrowT icon, 1 is descending with ArrowB. It is kept
	/// in PlayerPrefs.
	/// </summary>
	private int shopSortFlg;

	/// <summary>
	/// Dropdown index of the sort key: 0 is item number, 1 is price, and any other value is count.
	/// </summary>
	private int shopSortNo;

	/// <summary>
	/// Index of the shelf being edited, or -1 while the shelf view is showing.
	/// </summary>
	private int SelectShelf;

	private int SelectItemNo;

	private int SelectItemCnt;

	/// <summary>
	/// Inventory left for SelectItemNo if SelectItemCnt units go on the shelf; the count buttons
	/// move units between these two values.
	/// </summary>
	private int SelectItemMax;

	private void Awake()
	{
		// Finds the shared DataStorage by object name. Every other method reads and writes game
		// state through it.
		this.DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
		this.SoundBGM = base.GetComponents<AudioSource>();
		RectTransform viewport = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport").GetComponent<RectTransform>();
		viewport.anchorMin = new Vector2(0f, 0f);
		viewport.anchorMax = new Vector2(1f, 1f);
	}

	private void Start()
	{
		// When AdsCancel is positive, the button panel shrinks to the bottom 11% of the canvas and
		// the shelf list starts just above it.
		if (this.DataSto.AdsCancel > 0)
		{
			RectTransform component = GameObject.Find("/Canvas/BtnPanel").GetComponent<RectTransform>();
			component.anchorMin = new Vector2(0f, 0f);
			component.anchorMax = new Vector2(1f, 0.11f);
			RectTransform component2 = GameObject.Find("/Canvas/ShelfList").GetComponent<RectTransform>();
			component2.anchorMin = new Vector2(0f, 0.11f);
		}
		Text moneyText = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
		Text foodText = GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text>();
		Text manaText = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>();
		Text waitText = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();
		Text costText = GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>();
		moneyText.text = this.DataSto.money.ToString("N0");
		foodText.text = this.DataSto.food.ToString();
		manaText.text = this.DataSto.mana.ToString();
		waitText.text = this.DataSto.GetWaitMember().ToString() + " / " + this.DataSto.Guild_Member_ID.Count.ToString();
		costText.text = this.DataSto.GetQuestTotalFood().ToString();
		Text placeText = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text>();
		Text listTitle = GameObject.Find("/Canvas/ShelfList/ListTitle").GetComponent<Text>();
		Text levelupText = GameObject.Find("/Canvas/BtnLevelup/Text").GetComponent<Text>();
		Text replenishText = GameObject.Find("/Canvas/BtnReplenish/Text").GetComponent<Text>();
		// DbSort is switched on first because GameObject.Find returns only active objects, and its
		// dropdown and label are looked up below. It is hidden again once the texts are set.
		this.DbSort.SetActive(true);
		this.BtnReplenish.SetActive(true);
		this.BtnLevelup.SetActive(true);
		Dropdown sortDropdown = GameObject.Find("/Canvas/ShelfList/DbSort").GetComponent<Dropdown>();
		if (this.DataSto.language == "Japanese")
		{
			placeText.text = "ギルド商店";
			listTitle.text = "棚を選択してください。";
			levelupText.text = "棚の増築";
			replenishText.text = "補充する";
			sortDropdown.options[0].text = "アイテムNo順";
			sortDropdown.options[1].text = "価格順";
			sortDropdown.options[2].text = "所持数順";
		}
		else
		{
			placeText.text = "Guild shop";
			listTitle.text = "Please select a shelf.";
			levelupText.text = "Add shelves";
			replenishText.text = "Replenish";
			sortDropdown.options[0].text = "Item No";
			sortDropdown.options[1].text = "Price";
			sortDropdown.options[2].text = "Number of items owned";
		}
		AudioSource cameraAudio = GameObject.Find("/Main Camera").GetComponent<AudioSource>();
		cameraAudio.volume = this.DataSto.sound_volume;
		this.SoundBGM[0].volume = this.DataSto.sound_volume;
		this.SoundBGM[1].volume = this.DataSto.sound_volume;
		this.SoundBGM[2].volume = this.DataSto.sound_volume;
		RectTransform scrollView = GameObject.Find("/Canvas/ShelfList/Scroll View").GetComponent<RectTransform>();
		scrollView.anchorMax = new Vector2(0.95f, 0.88f);
		// SelectShelf is -1 before the saved sort index is pushed into the dropdown, so if that
		// change reaches DdSortChange, it returns without building an item list.
		this.SelectShelf = -1;
		this.shopSortFlg = PlayerPrefs.GetInt("shopSortFlg", 0);
		this.shopSortNo = PlayerPrefs.GetInt("shopSortNo", 0);
		sortDropdown.value = this.shopSortNo;
		Image sortImage = GameObject.Find("/Canvas/ShelfList/BtnSort/Image").GetComponent<Image>();
		if (this.shopSortFlg == 0)
		{
			sortImage.sprite = Resources.Load<Sprite>("Icon/ArrowT");
		}
		else
		{
			sortImage.sprite = Resources.Load<Sprite>("Icon/ArrowB");
		}
		Text sortLabel = GameObject.Find("/Canvas/ShelfList/DbSort/Label").GetComponent<Text>();
		sortLabel.text = sortDropdown.options[this.shopSortNo].text;
		this.EmptyNode.SetActive(false);
		this.BtnBack.SetActive(false);
		this.BtnSort.SetActive(false);
		this.DbSort.SetActive(false);
		this.SalePanel.SetActive(false);
		this.ConfPanel.SetActive(false);
		this.LevelConfPanel.SetActive(false);
		for (int i = 0; i < this.ShelfNode.Length; i++)
		{
			this.ShelfNode[i].SetActive(false);
		}
		if (this.DataSto.GuildShopLevel > 4)
		{
			this.BtnLevelup.SetActive(false);
		}
		// With no save, the lists hold two empty shelves, which matches the starting shelf count.
		this.ShopItemList = ES3.Load<List<int>>("ShopItemList", new List<int>
		{
			0,
			0
		});
		this.ShopItemCnt = ES3.Load<List<int>>("ShopItemCnt", new List<int>
		{
			0,
			0
		});
		DateTime now = DateTime.Now;
		// With no saved timestamp, the current time is used, so the elapsed time is zero and
		// nothing is sold.
		string shopDate = PlayerPrefs.GetString("GuildShopDate", string.Empty);
		if (shopDate == string.Empty)
		{
			shopDate = now.ToBinary().ToString();
		}
		DateTime saleDate = DateTime.FromBinary(Convert.ToInt64(shopDate));
		// Each elapsed minute is one sale step, capped at 1440 and then multiplied by the shop
		// level. For example, 3000 minutes at level 2 gives 1440 × 2 = 2880 steps. A negative gap,
		// as from a clock set back, sells nothing.
		int saleSteps = (int)(now - saleDate).TotalMinutes;
		if (saleSteps > 1440)
		{
			saleSteps = 1440;
		}
		saleSteps *= this.DataSto.GuildShopLevel;
		if (saleSteps > 0 && this.ShopItemCnt.Exists((int c) => c > 0))
		{
			List<int> soldItems = new List<int>();
			List<int> soldCounts = new List<int>();
			int shelf = 0;
			int soldIndex = 0;
			int totalStock = 0;
			// Sums the stock across all shelves to decide whether the steps can sell everything.
			for (int j = 0; j < this.ShopItemList.Count; j++)
			{
				totalStock += this.ShopItemCnt[j];
			}
			if (totalStock > saleSteps)
			{
				// Steps are grouped so that at most 199 random picks are made: batch is the
				// smallest value that brings steps / batch below 200. For 2880 steps, batch
				// reaches 15 (2880 / 15 = 192), so 192 picks each sell up to 15 units.
				int batch = 0;
				do
				{
					batch++;
				}
				while (saleSteps / batch >= 200);
				saleSteps /= batch;
				// Picks × batch never exceeds the original steps, which are below the total stock.
				// So some stock always remains, and the random search below always finds a stocked
				// shelf.
				while (saleSteps > 0)
				{
					// Draws random shelves until one holds an item with stock left. Two shelves
					// with the same item can both be drawn.
					do
					{
						shelf = UnityEngine.Random.Range(0, this.ShopItemList.Count);
					}
					while (this.ShopItemList[shelf] <= 0 || this.ShopItemCnt[shelf] <= 0);
					// Units sold are merged by item number, so two shelves of one item give a
					// single line in the summary. A shelf with fewer units than the batch sells
					// what it has.
					soldIndex = soldItems.IndexOf(this.ShopItemList[shelf]);
					if (soldIndex >= 0)
					{
						if (this.ShopItemCnt[shelf] < batch)
						{
							soldCounts[soldIndex] += this.ShopItemCnt[shelf];
							this.ShopItemCnt[shelf] = 0;
						}
						else
						{
							soldCounts[soldIndex] += batch;
							this.ShopItemCnt[shelf] -= batch;
						}
					}
					else
					{
						soldItems.Add(this.ShopItemList[shelf]);
						if (this.ShopItemCnt[shelf] < batch)
						{
							soldCounts.Add(this.ShopItemCnt[shelf]);
							this.ShopItemCnt[shelf] = 0;
						}
						else
						{
							soldCounts.Add(batch);
							this.ShopItemCnt[shelf] -= batch;
						}
					}
					saleSteps--;
				}
			}
			else
			{
				// When the stock doesn't exceed the steps, every stocked shelf sells out at once.
				for (int k = 0; k < this.ShopItemList.Count; k++)
				{
					if (this.ShopItemCnt[k] > 0)
					{
						soldItems.Add(this.ShopItemList[k]);
						soldCounts.Add(this.ShopItemCnt[k]);
						this.ShopItemCnt[k] = 0;
					}
				}
			}
			// Revenue is each sold count times twice the item's price. For example, 3 units of an
			// item priced at 50 add 300.
			int salePrice = 0;
			string text = string.Empty;
			for (int l = 0; l < soldItems.Count; l++)
			{
				text += this.DataSto.GetItemName(soldItems[l]);
				text += " × ";
				text += soldCounts[l].ToString();
				text += "\n";
				salePrice += soldCounts[l] * (this.DataSto.GetItemPrice(soldItems[l]) * 2);
			}
			this.SalePanel.SetActive(true);
			Text saleTitle = GameObject.Find("/Canvas/SalePanel/Window/Title").GetComponent<Text>();
			Text salePriceText = GameObject.Find("/Canvas/SalePanel/Window/Price").GetComponent<Text>();
			Text saleItemText = GameObject.Find("/Canvas/SalePanel/Window/ItemText/Text").GetComponent<Text>();
			if (this.DataSto.language == "Japanese")
			{
				saleTitle.text = "アイテムが販売できました。";
			}
			else
			{
				saleTitle.text = "Items were sold.";
			}
			salePriceText.text = salePrice.ToString("N0");
			saleItemText.text = text;
			this.DataSto.money += salePrice;
			// Money and shelf stock are saved here. The timestamp is rewritten only on pause or
			// destroy.
			ES3.Save<int>("money", this.DataSto.money);
			ES3.Save<List<int>>("ShopItemCnt", this.ShopItemCnt);
			// Spawns the PopAddText prefab under the money panel, showing the amount gained.
			RectTransform moneyPanel = GameObject.Find("/Canvas/StatePanel/MoneyPanel").GetComponent<RectTransform>();
			GameObject moneyPop = UnityEngine.Object.Instantiate<GameObject>(this.PopAddText, base.transform.position, base.transform.rotation);
			moneyPop.transform.SetParent(moneyPanel.transform, false);
			moneyPop.GetComponent<AddTextCntroller>().AddPoint = salePrice.ToString("N0");
			moneyText.text = this.DataSto.money.ToString("N0");
			this.SoundBGM[1].PlayOneShot(this.SoundBGM[1].clip);
		}
		// The shelf view is built after the sale, so it shows the reduced stock.
		this.CreateShelfList();
		this.SelectItemNo = 0;
		this.SelectItemCnt = 0;
		this.SelectItemMax = 0;
		Debug.Log("GuildShopLevel:" + this.DataSto.GuildShopLevel);
	}

	/// <summary>
	/// Saving the timestamp on pause as well as on destroy makes the next Start measure the elapsed
	/// time from when the app was sent to the background.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			// ToBinary keeps the DateTime kind, and Start reverses it with FromBinary.
			PlayerPrefs.SetString("GuildShopDate", DateTime.Now.ToBinary().ToString());
			PlayerPrefs.Save();
		}
	}

	private void OnDestroy()
	{
		PlayerPrefs.SetString("GuildShopDate", DateTime.Now.ToBinary().ToString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Switches from the shelf view to the item view for the shelf index passed by the button. It
	/// hides the shelf nodes, shows the empty-shelf, back and sort controls, and shrinks the scroll
	/// view to 0.74 to make room for them.
	/// </summary>
	public void BtnSelectShelf(int shelf)
	{
		for (int i = 0; i < this.ShelfNode.Length; i++)
		{
			this.ShelfNode[i].SetActive(false);
		}
		this.EmptyNode.SetActive(true);
		this.BtnBack.SetActive(true);
		this.BtnSort.SetActive(true);
		this.DbSort.SetActive(true);
		this.BtnReplenish.SetActive(false);
		this.BtnLevelup.SetActive(false);
		RectTransform scrollView = GameObject.Find("/Canvas/ShelfList/Scroll View").GetComponent<RectTransform>();
		scrollView.anchorMax = new Vector2(0.95f, 0.74f);
		Text listTitle = GameObject.Find("/Canvas/ShelfList/ListTitle").GetComponent<Text>();
		if (this.DataSto.language == "Japanese")
		{
			listTitle.text = "販売するアイテムを選択してください。";
		}
		else
		{
			listTitle.text = "Please select the item to sell.";
		}
		this.SelectShelf = shelf;
		this.CreateItemList();
	}

	/// <summary>
	/// Returns to the shelf view and rebuilds it. The level-up button comes back only while the
	/// level is 4 or below, matching Start.
	/// </summary>
	public void BtnShelfBack()
	{
		this.EmptyNode.SetActive(false);
		this.BtnBack.SetActive(false);
		this.BtnSort.SetActive(false);
		this.DbSort.SetActive(false);
		this.BtnReplenish.SetActive(true);
		this.BtnLevelup.SetActive(this.DataSto.GuildShopLevel <= 4);
		RectTransform scrollView = GameObject.Find("/Canvas/ShelfList/Scroll View").GetComponent<RectTransform>();
		scrollView.anchorMax = new Vector2(0.95f, 0.88f);
		Text listTitle = GameObject.Find("/Canvas/ShelfList/ListTitle").GetComponent<Text>();
		if (this.DataSto.language == "Japanese")
		{
			listTitle.text = "棚を選択してください。";
		}
		else
		{
			listTitle.text = "Please select a shelf.";
		}
		this.SelectShelf = -1;
		this.CreateShelfList();
	}

	/// <summary>
	/// Flips the sort direction, swaps the arrow icon and saves the choice before rebuilding the
	/// item list.
	/// </summary>
	public void BtnSortFlg()
	{
		Image sortImage = GameObject.Find("/Canvas/ShelfList/BtnSort/Image").GetComponent<Image>();
		if (this.shopSortFlg == 0)
		{
			this.shopSortFlg = 1;
			sortImage.sprite = Resources.Load<Sprite>("Icon/ArrowB");
		}
		else
		{
			this.shopSortFlg = 0;
			sortImage.sprite = Resources.Load<Sprite>("Icon/ArrowT");
		}
		PlayerPrefs.SetInt("shopSortFlg", this.shopSortFlg);
		this.CreateItemList();
	}

	/// <summary>
	/// Changes are ignored in the shelf view, where there is no item list to re-sort.
	/// </summary>
	public void DdSortChange(Dropdown dropdown)
	{
		if (this.SelectShelf >= 0)
		{
			this.shopSortNo = dropdown.value;
			PlayerPrefs.SetInt("shopSortNo", this.shopSortNo);
			Debug.Log("SelectShelf：" + this.SelectShelf);
			Debug.Log("通ってる：DdSortChange");
			this.CreateItemList();
		}
	}

	/// <summary>
	/// Opens the placement dialog for an item picked from the item list of SelectShelf, and sets
	/// the starting count and remainder.
	/// </summary>
	public void BtnSelectItem(int itemNo)
	{
		this.SelectItemNo = itemNo;
		this.ConfPanel.SetActive(true);
		Text msgTitle = GameObject.Find("/Canvas/ConfPanel/Window/MsgTitle").GetComponent<Text>();
		Image icon = GameObject.Find("/Canvas/ConfPanel/Window/Icon").GetComponent<Image>();
		Text iconText = GameObject.Find("/Canvas/ConfPanel/Window/Icon/Text").GetComponent<Text>();
		Text nameText = GameObject.Find("/Canvas/ConfPanel/Window/Name").GetComponent<Text>();
		Text priceText = GameObject.Find("/Canvas/ConfPanel/Window/Price").GetComponent<Text>();
		Text buyText = GameObject.Find("/Canvas/ConfPanel/Window/BuyText").GetComponent<Text>();
		Text cntText = GameObject.Find("/Canvas/ConfPanel/Window/CntText").GetComponent<Text>();
		Text yesText = GameObject.Find("/Canvas/ConfPanel/Window/BtnYES/Text").GetComponent<Text>();
		Text noText = GameObject.Find("/Canvas/ConfPanel/Window/BtnNo/Text").GetComponent<Text>();
		if (this.DataSto.language == "Japanese")
		{
			msgTitle.text = "- 棚にアイテムを陳列する -";
			buyText.text = "いくつ陳列しますか？";
			yesText.text = "陳列する";
			noText.text = "しない";
		}
		else
		{
			msgTitle.text = "- Place the items on the shelf -";
			buyText.text = "How many items will you place ?";
			yesText.text = "To place";
			noText.text = "Close";
		}
		// Item sprites load by zero-padded number; for example, item 7 loads from Item/007.
		icon.sprite = Resources.Load<Sprite>("Item/" + this.SelectItemNo.ToString("000"));
		nameText.text = this.DataSto.GetItemName(this.SelectItemNo);
		priceText.text = (this.DataSto.GetItemPrice(this.SelectItemNo) * 2).ToString("N0");
		// Re-selecting the item already on this shelf counts both inventory and shelf stock as
		// available; what stays in the inventory is capped at 99999.
		if (this.ShopItemList[this.SelectShelf] == this.SelectItemNo)
		{
			// For example, an inventory of 5 and a shelf of 3 give 8, minus 3 leaves 5 with a
			// count of 3. An empty shelf of the same item gives 5 − 1 = 4 with a count of 1.
			this.SelectItemMax = this.DataSto.ItemList[this.SelectItemNo] + this.ShopItemCnt[this.SelectShelf];
			// A shelf holding this item with zero left starts the dialog at a count of 1, taking
			// one unit from the inventory side; the shelf itself changes only on accept.
			if (this.ShopItemCnt[this.SelectShelf] == 0)
			{
				this.SelectItemMax--;
			}
			else
			{
				this.SelectItemMax -= this.ShopItemCnt[this.SelectShelf];
			}
			if (this.SelectItemMax > 99999)
			{
				this.SelectItemMax = 99999;
			}
			iconText.text = this.SelectItemMax.ToString();
			this.SelectItemCnt = Mathf.Max(this.ShopItemCnt[this.SelectShelf], 1);
		}
		else
		{
			// A new item starts at one unit; for example, an inventory of 10 leaves a remainder of
			// 9.
			this.SelectItemMax = this.DataSto.ItemList[this.SelectItemNo] - 1;
			iconText.text = this.SelectItemMax.ToString();
			this.SelectItemCnt = 1;
		}
		cntText.text = this.SelectItemCnt.ToString();
	}

	public void BtnMinus()
	{
		// Lowering the count returns one unit to the remainder, which must stay below the 99999
		// cap.
		if (this.SelectItemCnt > 1 && this.SelectItemMax < 99999)
		{
			this.SelectItemCnt--;
			this.SelectItemMax++;
			Text iconText = GameObject.Find("/Canvas/ConfPanel/Window/Icon/Text").GetComponent<Text>();
			Text cntText = GameObject.Find("/Canvas/ConfPanel/Window/CntText").GetComponent<Text>();
			iconText.text = this.SelectItemMax.ToString();
			cntText.text = this.SelectItemCnt.ToString();
		}
		this.SoundBGM[0].PlayOneShot(this.SoundBGM[0].clip);
	}

	public void BtnPlus()
	{
		// Moves one unit from the remainder to the count, up to 99999 on the shelf.
		if (this.SelectItemCnt < 99999 && this.SelectItemMax > 0)
		{
			this.SelectItemCnt++;
			this.SelectItemMax--;
			Text iconText = GameObject.Find("/Canvas/ConfPanel/Window/Icon/Text").GetComponent<Text>();
			Text cntText = GameObject.Find("/Canvas/ConfPanel/Window/CntText").GetComponent<Text>();
			iconText.text = this.SelectItemMax.ToString();
			cntText.text = this.SelectItemCnt.ToString();
		}
		this.SoundBGM[0].PlayOneShot(this.SoundBGM[0].clip);
	}

	public void BtnPlusMax()
	{
		if (this.SelectItemMax > 0 && this.SelectItemCnt < 99999)
		{
			// Moves the whole remainder onto the shelf and pushes any excess above 99999 back. For
			// example, a count of 99000 and a remainder of 2000 end at 99999 and 1001.
			this.SelectItemCnt += this.SelectItemMax;
			if (this.SelectItemCnt > 99999)
			{
				this.SelectItemMax = this.SelectItemCnt - 99999;
				this.SelectItemCnt = 99999;
			}
			else
			{
				this.SelectItemMax = 0;
			}
			Text iconText = GameObject.Find("/Canvas/ConfPanel/Window/Icon/Text").GetComponent<Text>();
			Text cntText = GameObject.Find("/Canvas/ConfPanel/Window/CntText").GetComponent<Text>();
			iconText.text = this.SelectItemMax.ToString();
			cntText.text = this.SelectItemCnt.ToString();
		}
		this.SoundBGM[0].PlayOneShot(this.SoundBGM[0].clip);
	}

	public void BtnConfAccept()
	{
		// Putting a different item on the shelf first returns the old shelf stock to the
		// inventory. This must read ShopItemList before the next line overwrites it.
		if (this.ShopItemList[this.SelectShelf] != this.SelectItemNo)
		{
			this.DataSto.ItemList[this.ShopItemList[this.SelectShelf]] += this.ShopItemCnt[this.SelectShelf];
		}
		this.ShopItemList[this.SelectShelf] = this.SelectItemNo;
		this.ShopItemCnt[this.SelectShelf] = this.SelectItemCnt;
		// The inventory becomes the remainder worked out in the dialog, so the units now on the
		// shelf leave the inventory.
		this.DataSto.ItemList[this.SelectItemNo] = this.SelectItemMax;
		ES3.Save<List<int>>("ShopItemList", this.ShopItemList);
		ES3.Save<List<int>>("ShopItemCnt", this.ShopItemCnt);
		ES3.Save<List<int>>("ItemList", this.DataSto.ItemList);
		this.ConfPanel.SetActive(false);
		this.BtnShelfBack();
	}

	/// <summary>
	/// Cancel only resets the dialog state and saves nothing, since shelf and inventory change only
	/// on accept.
	/// </summary>
	public void BtnConfClose()
	{
		this.SelectItemNo = 0;
		this.SelectItemCnt = 0;
		this.SelectItemMax = 0;
		this.ConfPanel.SetActive(false);
	}

	/// <summary>
	/// Returns the selected shelf's stock to the inventory, capped at 99999, clears the shelf and
	/// goes back to the shelf view. An already empty shelf just goes back.
	/// </summary>
	public void BtnEmptyShelf()
	{
		int itemNo = this.ShopItemList[this.SelectShelf];
		if (itemNo > 0)
		{
			this.DataSto.ItemList[itemNo] += this.ShopItemCnt[this.SelectShelf];
			if (this.DataSto.ItemList[itemNo] > 99999)
			{
				this.DataSto.ItemList[itemNo] = 99999;
			}
			ES3.Save<List<int>>("ItemList", this.DataSto.ItemList);
			this.ShopItemList[this.SelectShelf] = 0;
			this.ShopItemCnt[this.SelectShelf] = 0;
			ES3.Save<List<int>>("ShopItemList", this.ShopItemList);
			ES3.Save<List<int>>("ShopItemCnt", this.ShopItemCnt);
		}
		this.BtnShelfBack();
	}

	/// <summary>
	/// Tops up each stocked shelf from the inventory of its item, with each shelf capped at 99999.
	/// For example, a shelf of 99990 with 20 in the inventory ends at 99999 with 11 left. Shelves
	/// fill in index order, so when two hold the same item, the first takes the inventory first.
	/// The labels update in place instead of rebuilding the list.
	/// </summary>
	public void BtnReplenishAccept()
	{
		for (int i = 0; i < this.ShopItemList.Count; i++)
		{
			if (this.ShopItemList[i] > 0 && this.DataSto.ItemList[this.ShopItemList[i]] > 0)
			{
				if (this.ShopItemCnt[i] + this.DataSto.ItemList[this.ShopItemList[i]] > 99999)
				{
					this.DataSto.ItemList[this.ShopItemList[i]] -= 99999 - this.ShopItemCnt[i];
					this.ShopItemCnt[i] = 99999;
				}
				else
				{
					this.ShopItemCnt[i] += this.DataSto.ItemList[this.ShopItemList[i]];
					this.DataSto.ItemList[this.ShopItemList[i]] = 0;
				}
				string shelfName = "ShelfNode" + i.ToString();
				Text iconText = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport/Content/" + shelfName + "/Icon/Text").GetComponent<Text>();
				iconText.text = this.ShopItemCnt[i].ToString();
			}
		}
		ES3.Save<List<int>>("ShopItemCnt", this.ShopItemCnt);
		ES3.Save<List<int>>("ItemList", this.DataSto.ItemList);
		this.SoundBGM[2].PlayOneShot(this.SoundBGM[2].clip);
	}

	/// <summary>
	/// Shows the level-up dialog, with the shelf count as level × 2; for example, level 2 shows
	/// 4→6. The price turns red when money is below the 10000 cost.
	/// </summary>
	public void BtnLevelConf()
	{
		this.LevelConfPanel.SetActive(true);
		Text msgTitle = GameObject.Find("/Canvas/LevelConfPanel/Window/MsgTitle").GetComponent<Text>();
		Text infoText = GameObject.Find("/Canvas/LevelConfPanel/Window/InfoText").GetComponent<Text>();
		Text priceText = GameObject.Find("/Canvas/LevelConfPanel/Window/Price").GetComponent<Text>();
		Text yesText = GameObject.Find("/Canvas/LevelConfPanel/Window/BtnYES/Text").GetComponent<Text>();
		Text noText = GameObject.Find("/Canvas/LevelConfPanel/Window/BtnNo/Text").GetComponent<Text>();
		if (this.DataSto.language == "Japanese")
		{
			msgTitle.text = "- 棚の増築 -";
			infoText.text = "棚を増築しますか？ " + (this.DataSto.GuildShopLevel * 2).ToString() + "→" + (this.DataSto.GuildShopLevel * 2 + 2).ToString();
			yesText.text = "増築する";
			noText.text = "しない";
		}
		else
		{
			msgTitle.text = "- Add shelves -";
			infoText.text = "Do you want to add shelves? " + (this.DataSto.GuildShopLevel * 2).ToString() + "→" + (this.DataSto.GuildShopLevel * 2 + 2).ToString();
			yesText.text = "To add";
			noText.text = "Close";
		}
		if (this.DataSto.money < 10000)
		{
			priceText.color = new Color(1f, 0f, 0f, 1f);
		}
		else
		{
			priceText.color = new Color(1f, 1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Charges 10000, raises the level and adds two empty slots to both shelf lists so they stay
	/// the same length. Without enough money it does nothing, and the dialog stays open.
	/// </summary>
	public void BtnLevelAccept()
	{
		if (this.DataSto.money >= 10000)
		{
			this.DataSto.money -= 10000;
			ES3.Save<int>("money", this.DataSto.money);
			GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>().text = this.DataSto.money.ToString("N0");
			this.DataSto.GuildShopLevel++;
			ES3.Save<int>("GuildShopLevel", this.DataSto.GuildShopLevel);
			this.ShopItemList.Add(0);
			this.ShopItemList.Add(0);
			this.ShopItemCnt.Add(0);
			this.ShopItemCnt.Add(0);
			ES3.Save<List<int>>("ShopItemList", this.ShopItemList);
			ES3.Save<List<int>>("ShopItemCnt", this.ShopItemCnt);
			if (this.DataSto.GuildShopLevel > 4)
			{
				this.BtnLevelup.SetActive(false);
			}
			this.LevelConfPanel.SetActive(false);
			this.SoundBGM[1].PlayOneShot(this.SoundBGM[1].clip);
			this.CreateShelfList();
		}
	}

	public void BtnLevelClose()
	{
		this.LevelConfPanel.SetActive(false);
	}

	public void SalePanelClose()
	{
		this.SalePanel.SetActive(false);
	}

	/// <summary>
	/// Clears the item rows, found by their ItemNode name prefix, and fills each ShelfNode with its
	/// shelf's item or an empty placeholder. The shelf nodes themselves are kept and reused.
	/// </summary>
	private void CreateShelfList()
	{
		Transform content = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport/Content").transform;
		for (int i = content.childCount - 1; i >= 0; i--)
		{
			if (content.GetChild(i).gameObject.name.StartsWith("ItemNode"))
			{
				UnityEngine.Object.Destroy(content.GetChild(i).gameObject);
			}
		}
		for (int j = 0; j < this.ShopItemList.Count; j++)
		{
			this.ShelfNode[j].SetActive(true);
			string shelfName = "ShelfNode" + j.ToString();
			Image iconImage = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport/Content/" + shelfName + "/Icon/Image").GetComponent<Image>();
			Text iconText = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport/Content/" + shelfName + "/Icon/Text").GetComponent<Text>();
			Text nameText = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport/Content/" + shelfName + "/Name").GetComponent<Text>();
			Text priceText = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport/Content/" + shelfName + "/Price").GetComponent<Text>();
			if (this.ShopItemList[j] > 0)
			{
				iconImage.sprite = Resources.Load<Sprite>("Item/" + this.ShopItemList[j].ToString("000"));
				iconText.text = this.ShopItemCnt[j].ToString();
				nameText.text = this.DataSto.GetItemName(this.ShopItemList[j]);
				priceText.text = (this.DataSto.GetItemPrice(this.ShopItemList[j]) * 2).ToString("N0");
			}
			else
			{
				iconImage.sprite = Resources.Load<Sprite>("Others/NoneImage");
				iconText.text = string.Empty;
				if (this.DataSto.language == "Japanese")
				{
					nameText.text = "空き";
				}
				else
				{
					nameText.text = "Empty";
				}
				priceText.text = "---";
			}
		}
		Scrollbar scrollbar = GameObject.Find("/Canvas/ShelfList/Scroll View/Scrollbar Vertical").GetComponent<Scrollbar>();
		// A scrollbar value of 1 shows the top of the list.
		scrollbar.value = 1f;
	}

	/// <summary>
	/// Builds rows for held items that are on no shelf, plus the item on SelectShelf; items already
	/// on another shelf are left out. Index 0 is skipped because it is the empty-shelf value.
	/// </summary>
	private void CreateItemList()
	{
		Transform content = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport/Content").transform;
		for (int i = content.childCount - 1; i >= 0; i--)
		{
			if (content.GetChild(i).gameObject.name.StartsWith("ItemNode"))
			{
				UnityEngine.Object.Destroy(content.GetChild(i).gameObject);
			}
		}
		List<SortItem> items = new List<SortItem>();
		for (int j = 1; j < this.DataSto.ItemList.Count; j++)
		{
			if (this.DataSto.ItemList[j] > 0)
			{
				int shelf = this.ShopItemList.IndexOf(j);
				if (shelf >= 0)
				{
					if (shelf == this.SelectShelf)
					{
						items.Add(new SortItem(j, this.DataSto.GetItemPrice(j) * 2, this.DataSto.ItemList[j]));
					}
				}
				else
				{
					items.Add(new SortItem(j, this.DataSto.GetItemPrice(j) * 2, this.DataSto.ItemList[j]));
				}
			}
		}
		// Sorting uses subtraction comparers: ascending when shopSortFlg is 0 and descending
		// otherwise, by the key chosen in shopSortNo.
		if (this.shopSortFlg == 0)
		{
			if (this.shopSortNo == 0)
			{
				items.Sort((SortItem a, SortItem b) => a.ItemNo - b.ItemNo);
			}
			else if (this.shopSortNo == 1)
			{
				items.Sort((SortItem a, SortItem b) => a.Price - b.Price);
			}
			else
			{
				items.Sort((SortItem a, SortItem b) => a.Count - b.Count);
			}
		}
		else if (this.shopSortNo == 0)
		{
			items.Sort((SortItem a, SortItem b) => b.ItemNo - a.ItemNo);
		}
		else if (this.shopSortNo == 1)
		{
			items.Sort((SortItem a, SortItem b) => b.Price - a.Price);
		}
		else
		{
			items.Sort((SortItem a, SortItem b) => b.Count - a.Count);
		}
		RectTransform contentRect = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport/Content").GetComponent<RectTransform>();
		for (int k = 0; k < items.Count; k++)
		{
			RectTransform itemNode = UnityEngine.Object.Instantiate<RectTransform>(this.ItemNode);
			itemNode.SetParent(contentRect, false);
			// Naming each row ItemNode plus its number lets the clear loops find and destroy it on
			// the next rebuild.
			itemNode.name = "ItemNode" + items[k].ItemNo.ToString("000");
			// Copied to a local inside the loop, so each button's closure captures its own item
			// number.
			int itemNo = items[k].ItemNo;
			Button button = itemNode.GetComponentInChildren<Button>();
			button.onClick.AddListener(delegate
			{
				this.BtnSelectItem(itemNo);
			});
			Image icon = itemNode.transform.Find("Icon").gameObject.GetComponent<Image>();
			Text iconText = itemNode.transform.Find("Icon/Text").gameObject.GetComponent<Text>();
			Text nameText = itemNode.transform.Find("Name").gameObject.GetComponent<Text>();
			Text priceText = itemNode.transform.Find("Price").gameObject.GetComponent<Text>();
			icon.sprite = Resources.Load<Sprite>("Item/" + items[k].ItemNo.ToString("000"));
			// The count shown is the inventory, not the shelf stock.
			iconText.text = this.DataSto.ItemList[items[k].ItemNo].ToString();
			nameText.text = this.DataSto.GetItemName(items[k].ItemNo);
			priceText.text = items[k].Price.ToString("N0");
		}
		Scrollbar scrollbar = GameObject.Find("/Canvas/ShelfList/Scroll View/Scrollbar Vertical").GetComponent<Scrollbar>();
		scrollbar.value = 1f;
	}
}
