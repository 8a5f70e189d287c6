using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildShopController : MonoBehaviour
{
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

	private List<int> ShopItemList = null;

	private List<int> ShopItemCnt = null;

	private DataStorage DataSto = null;

	private AudioSource[] SoundBGM = null;

	private int shopSortFlg;

	private int shopSortNo;

	private int SelectShelf;

	private int SelectItemNo;

	private int SelectItemCnt;

	private int SelectItemMax;

	private void Awake()
	{
		this.DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
		this.SoundBGM = base.GetComponents<AudioSource>();
		RectTransform component = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport").GetComponent<RectTransform>();
		component.anchorMin = new Vector2(0f, 0f);
		component.anchorMax = new Vector2(1f, 1f);
	}

	private void Start()
	{
		if (this.DataSto.AdsCancel > 0)
		{
			RectTransform component = GameObject.Find("/Canvas/BtnPanel").GetComponent<RectTransform>();
			component.anchorMin = new Vector2(0f, 0f);
			component.anchorMax = new Vector2(1f, 0.11f);
			RectTransform component2 = GameObject.Find("/Canvas/ShelfList").GetComponent<RectTransform>();
			component2.anchorMin = new Vector2(0f, 0.11f);
		}
		Text component3 = GameObject.Find("/Canvas/StatePanel/MoneyPanel/MoneyText").GetComponent<Text>();
		Text component4 = GameObject.Find("/Canvas/StatePanel/FoodPanel/FoodText").GetComponent<Text>();
		Text component5 = GameObject.Find("/Canvas/StatePanel/ManaPanel/ManaText").GetComponent<Text>();
		Text component6 = GameObject.Find("/Canvas/StatePanel/WaitPanel/WaitText").GetComponent<Text>();
		Text component7 = GameObject.Find("/Canvas/StatePanel/CostPanel/CostText").GetComponent<Text>();
		component3.text = this.DataSto.money.ToString("N0");
		component4.text = this.DataSto.food.ToString();
		component5.text = this.DataSto.mana.ToString();
		component6.text = this.DataSto.GetWaitMember().ToString() + " / " + this.DataSto.Guild_Member_ID.Count.ToString();
		component7.text = this.DataSto.GetQuestTotalFood().ToString();
		Text component8 = GameObject.Find("/Canvas/PlacePanel/Text").GetComponent<Text>();
		Text component9 = GameObject.Find("/Canvas/ShelfList/ListTitle").GetComponent<Text>();
		Text component10 = GameObject.Find("/Canvas/BtnLevelup/Text").GetComponent<Text>();
		Text component11 = GameObject.Find("/Canvas/BtnReplenish/Text").GetComponent<Text>();
		this.DbSort.SetActive(true);
		this.BtnReplenish.SetActive(true);
		this.BtnLevelup.SetActive(true);
		Dropdown component12 = GameObject.Find("/Canvas/ShelfList/DbSort").GetComponent<Dropdown>();
		if (this.DataSto.language == "Japanese")
		{
			component8.text = "ギルド商店";
			component9.text = "棚を選択してください。";
			component10.text = "棚の増築";
			component11.text = "補充する";
			component12.options[0].text = "アイテムNo順";
			component12.options[1].text = "価格順";
			component12.options[2].text = "所持数順";
		}
		else
		{
			component8.text = "Guild shop";
			component9.text = "Please select a shelf.";
			component10.text = "Add shelves";
			component11.text = "Replenish";
			component12.options[0].text = "Item No";
			component12.options[1].text = "Price";
			component12.options[2].text = "Number of items owned";
		}
		AudioSource component13 = GameObject.Find("/Main Camera").GetComponent<AudioSource>();
		component13.volume = this.DataSto.sound_volume;
		this.SoundBGM[0].volume = this.DataSto.sound_volume;
		this.SoundBGM[1].volume = this.DataSto.sound_volume;
		this.SoundBGM[2].volume = this.DataSto.sound_volume;
		RectTransform component14 = GameObject.Find("/Canvas/ShelfList/Scroll View").GetComponent<RectTransform>();
		component14.anchorMax = new Vector2(0.95f, 0.88f);
		this.SelectShelf = -1;
		this.shopSortFlg = PlayerPrefs.GetInt("shopSortFlg", 0);
		this.shopSortNo = PlayerPrefs.GetInt("shopSortNo", 0);
		component12.value = this.shopSortNo;
		Image component15 = GameObject.Find("/Canvas/ShelfList/BtnSort/Image").GetComponent<Image>();
		if (this.shopSortFlg == 0)
		{
			component15.sprite = Resources.Load<Sprite>("Icon/ArrowT");
		}
		else
		{
			component15.sprite = Resources.Load<Sprite>("Icon/ArrowB");
		}
		Text component16 = GameObject.Find("/Canvas/ShelfList/DbSort/Label").GetComponent<Text>();
		component16.text = component12.options[this.shopSortNo].text;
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
		string @string = PlayerPrefs.GetString("GuildShopDate", string.Empty);
		if (@string == string.Empty)
		{
			@string = now.ToBinary().ToString();
		}
		DateTime dateTime = DateTime.FromBinary(Convert.ToInt64(@string));
		// Minutes away since the last save, capped at one day (1440) and then scaled by shop
		// level, so level 2 away for 3 hours gives 180 * 2 = 360 sale steps. A missing saved date
		// falls back to now, which gives 0 and sells nothing.
		int num = (int)(now - dateTime).TotalMinutes;
		if (num > 1440)
		{
			num = 1440;
		}
		num *= this.DataSto.GuildShopLevel;
		if (num > 0 && this.ShopItemCnt.Exists((int c) => c > 0))
		{
			List<int> list = new List<int>();
			List<int> list2 = new List<int>();
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			for (int j = 0; j < this.ShopItemList.Count; j++)
			{
				num4 += this.ShopItemCnt[j];
			}
			// When stock is no larger than the step budget, everything on the shelves sells at
			// once; otherwise a random draw loop spends the budget.
			if (num4 > num)
			{
				// Finds the smallest batch size that keeps the loop count under 200, e.g. 1000
				// steps gives batch 6 and 1000 / 6 = 166 draws of 6 items each. A total exactly
				// equal to the budget takes the sell-all branch.
				int num5 = 0;
				do
				{
					num5++;
				}
				while (num / num5 >= 200);
				num /= num5;
				while (num > 0)
				{
					// Redraws until it hits a stocked shelf. The loop ends because total stock
					// exceeds the budget, so some shelf still has items, but each draw costs a
					// step even when the shelf holds fewer than a batch.
					do
					{
						num2 = UnityEngine.Random.Range(0, this.ShopItemList.Count);
					}
					while (this.ShopItemList[num2] <= 0 || this.ShopItemCnt[num2] <= 0);
					// Sales are merged by item number, so two shelves holding the same item
					// produce one line in the summary.
					num3 = list.IndexOf(this.ShopItemList[num2]);
					if (num3 >= 0)
					{
						// A shelf with fewer items than the batch size sells only what it has and
						// drops to zero, never below.
						if (this.ShopItemCnt[num2] < num5)
						{
							list2[num3] += this.ShopItemCnt[num2];
							this.ShopItemCnt[num2] = 0;
						}
						else
						{
							list2[num3] += num5;
							this.ShopItemCnt[num2] -= num5;
						}
					}
					else
					{
						list.Add(this.ShopItemList[num2]);
						if (this.ShopItemCnt[num2] < num5)
						{
							list2.Add(this.ShopItemCnt[num2]);
							this.ShopItemCnt[num2] = 0;
						}
						else
						{
							list2.Add(num5);
							this.ShopItemCnt[num2] -= num5;
						}
					}
					num--;
				}
			}
			else
			{
				for (int k = 0; k < this.ShopItemList.Count; k++)
				{
					if (this.ShopItemCnt[k] > 0)
					{
						list.Add(this.ShopItemList[k]);
						list2.Add(this.ShopItemCnt[k]);
						this.ShopItemCnt[k] = 0;
					}
				}
			}
			int num7 = 0;
			string text = string.Empty;
			for (int l = 0; l < list.Count; l++)
			{
				text += this.DataSto.GetItemName(list[l]);
				text += " × ";
				text += list2[l].ToString();
				text += "\n";
				// Shop sale price is always twice the item's base price; the same doubling appears
				// in the shelf list, item list and confirm panel.
				num7 += list2[l] * (this.DataSto.GetItemPrice(list[l]) * 2);
			}
			this.SalePanel.SetActive(true);
			Text component17 = GameObject.Find("/Canvas/SalePanel/Window/Title").GetComponent<Text>();
			Text component18 = GameObject.Find("/Canvas/SalePanel/Window/Price").GetComponent<Text>();
			Text component19 = GameObject.Find("/Canvas/SalePanel/Window/ItemText/Text").GetComponent<Text>();
			if (this.DataSto.language == "Japanese")
			{
				component17.text = "アイテムが販売できました。";
			}
			else
			{
				component17.text = "Items were sold.";
			}
			component18.text = num7.ToString("N0");
			component19.text = text;
			// Money and remaining shelf counts are saved right after the sale so a crash does not
			// sell the same stock again; the sale time itself is saved only on pause or destroy.
			this.DataSto.money += num7;
			ES3.Save<int>("money", this.DataSto.money);
			ES3.Save<List<int>>("ShopItemCnt", this.ShopItemCnt);
			RectTransform component20 = GameObject.Find("/Canvas/StatePanel/MoneyPanel").GetComponent<RectTransform>();
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.PopAddText, base.transform.position, base.transform.rotation);
			gameObject.transform.SetParent(component20.transform, false);
			gameObject.GetComponent<AddTextCntroller>().AddPoint = num7.ToString("N0");
			component3.text = this.DataSto.money.ToString("N0");
			this.SoundBGM[1].PlayOneShot(this.SoundBGM[1].clip);
		}
		this.CreateShelfList();
		this.SelectItemNo = 0;
		this.SelectItemCnt = 0;
		this.SelectItemMax = 0;
		Debug.Log("GuildShopLevel:" + this.DataSto.GuildShopLevel);
	}

	/// <summary>
	/// Records the time the app went to the background so the next Start can compute how long the
	/// shop was selling.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			string value = DateTime.Now.ToBinary().ToString();
			PlayerPrefs.SetString("GuildShopDate", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Also stamps the time when leaving the screen, so returning later credits only the time spent
	/// away.
	/// </summary>
	private void OnDestroy()
	{
		string value = DateTime.Now.ToBinary().ToString();
		PlayerPrefs.SetString("GuildShopDate", value);
		PlayerPrefs.Save();
	}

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
		RectTransform component = GameObject.Find("/Canvas/ShelfList/Scroll View").GetComponent<RectTransform>();
		component.anchorMax = new Vector2(0.95f, 0.74f);
		Text component2 = GameObject.Find("/Canvas/ShelfList/ListTitle").GetComponent<Text>();
		if (this.DataSto.language == "Japanese")
		{
			component2.text = "販売するアイテムを選択してください。";
		}
		else
		{
			component2.text = "Please select the item to sell.";
		}
		this.SelectShelf = shelf;
		this.CreateItemList();
	}

	public void BtnShelfBack()
	{
		this.EmptyNode.SetActive(false);
		this.BtnBack.SetActive(false);
		this.BtnSort.SetActive(false);
		this.DbSort.SetActive(false);
		this.BtnReplenish.SetActive(true);
		this.BtnLevelup.SetActive(this.DataSto.GuildShopLevel <= 4);
		RectTransform component = GameObject.Find("/Canvas/ShelfList/Scroll View").GetComponent<RectTransform>();
		component.anchorMax = new Vector2(0.95f, 0.88f);
		Text component2 = GameObject.Find("/Canvas/ShelfList/ListTitle").GetComponent<Text>();
		if (this.DataSto.language == "Japanese")
		{
			component2.text = "棚を選択してください。";
		}
		else
		{
			component2.text = "Please select a shelf.";
		}
		this.SelectShelf = -1;
		this.CreateShelfList();
	}

	public void BtnSortFlg()
	{
		Image component = GameObject.Find("/Canvas/ShelfList/BtnSort/Image").GetComponent<Image>();
		if (this.shopSortFlg == 0)
		{
			this.shopSortFlg = 1;
			component.sprite = Resources.Load<Sprite>("Icon/ArrowB");
		}
		else
		{
			this.shopSortFlg = 0;
			component.sprite = Resources.Load<Sprite>("Icon/ArrowT");
		}
		PlayerPrefs.SetInt("shopSortFlg", this.shopSortFlg);
		this.CreateItemList();
	}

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
	/// Opens the placement dialog. SelectItemMax is what stays in the inventory and SelectItemCnt
	/// is what goes on the shelf; the +/- buttons move units between the two so their sum stays
	/// fixed.
	/// </summary>
	public void BtnSelectItem(int itemNo)
	{
		this.SelectItemNo = itemNo;
		this.ConfPanel.SetActive(true);
		Text component = GameObject.Find("/Canvas/ConfPanel/Window/MsgTitle").GetComponent<Text>();
		Image component2 = GameObject.Find("/Canvas/ConfPanel/Window/Icon").GetComponent<Image>();
		Text component3 = GameObject.Find("/Canvas/ConfPanel/Window/Icon/Text").GetComponent<Text>();
		Text component4 = GameObject.Find("/Canvas/ConfPanel/Window/Name").GetComponent<Text>();
		Text component5 = GameObject.Find("/Canvas/ConfPanel/Window/Price").GetComponent<Text>();
		Text component6 = GameObject.Find("/Canvas/ConfPanel/Window/BuyText").GetComponent<Text>();
		Text component7 = GameObject.Find("/Canvas/ConfPanel/Window/CntText").GetComponent<Text>();
		Text component8 = GameObject.Find("/Canvas/ConfPanel/Window/BtnYES/Text").GetComponent<Text>();
		Text component9 = GameObject.Find("/Canvas/ConfPanel/Window/BtnNo/Text").GetComponent<Text>();
		if (this.DataSto.language == "Japanese")
		{
			component.text = "- 棚にアイテムを陳列する -";
			component6.text = "いくつ陳列しますか？";
			component8.text = "陳列する";
			component9.text = "しない";
		}
		else
		{
			component.text = "- Place the items on the shelf -";
			component6.text = "How many items will you place ?";
			component8.text = "To place";
			component9.text = "Close";
		}
		component2.sprite = Resources.Load<Sprite>("Item/" + this.SelectItemNo.ToString("000"));
		component4.text = this.DataSto.GetItemName(this.SelectItemNo);
		component5.text = (this.DataSto.GetItemPrice(this.SelectItemNo) * 2).ToString("N0");
		// Re-selecting the item already on this shelf counts both inventory and shelf stock as
		// available; what stays in the inventory is capped at 99999.
		if (this.ShopItemList[this.SelectShelf] == this.SelectItemNo)
		{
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
			component3.text = this.SelectItemMax.ToString();
			this.SelectItemCnt = Mathf.Max(this.ShopItemCnt[this.SelectShelf], 1);
		}
		else
		{
			// A different item starts with one unit on the shelf and the rest left in the
			// inventory.
			this.SelectItemMax = this.DataSto.ItemList[this.SelectItemNo] - 1;
			component3.text = this.SelectItemMax.ToString();
			this.SelectItemCnt = 1;
		}
		component7.text = this.SelectItemCnt.ToString();
	}

	public void BtnMinus()
	{
		// The minimum shelf count is 1; the cap check keeps the inventory side at or below 99999.
		if (this.SelectItemCnt > 1 && this.SelectItemMax < 99999)
		{
			this.SelectItemCnt--;
			this.SelectItemMax++;
			Text component = GameObject.Find("/Canvas/ConfPanel/Window/Icon/Text").GetComponent<Text>();
			Text component2 = GameObject.Find("/Canvas/ConfPanel/Window/CntText").GetComponent<Text>();
			component.text = this.SelectItemMax.ToString();
			component2.text = this.SelectItemCnt.ToString();
		}
		this.SoundBGM[0].PlayOneShot(this.SoundBGM[0].clip);
	}

	public void BtnPlus()
	{
		if (this.SelectItemCnt < 99999 && this.SelectItemMax > 0)
		{
			this.SelectItemCnt++;
			this.SelectItemMax--;
			Text component = GameObject.Find("/Canvas/ConfPanel/Window/Icon/Text").GetComponent<Text>();
			Text component2 = GameObject.Find("/Canvas/ConfPanel/Window/CntText").GetComponent<Text>();
			component.text = this.SelectItemMax.ToString();
			component2.text = this.SelectItemCnt.ToString();
		}
		this.SoundBGM[0].PlayOneShot(this.SoundBGM[0].clip);
	}

	public void BtnPlusMax()
	{
		if (this.SelectItemMax > 0 && this.SelectItemCnt < 99999)
		{
			// Moves all remaining inventory to the shelf. Past 99999 the surplus goes back to the
			// inventory side, e.g. 99990 + 20 gives a shelf of 99999 and 11 kept.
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
			Text component = GameObject.Find("/Canvas/ConfPanel/Window/Icon/Text").GetComponent<Text>();
			Text component2 = GameObject.Find("/Canvas/ConfPanel/Window/CntText").GetComponent<Text>();
			component.text = this.SelectItemMax.ToString();
			component2.text = this.SelectItemCnt.ToString();
		}
		this.SoundBGM[0].PlayOneShot(this.SoundBGM[0].clip);
	}

	public void BtnConfAccept()
	{
		// Swapping items returns the old shelf stock to the inventory first. When the item is the
		// same, SelectItemMax already counts the old stock, so nothing is added back.
		if (this.ShopItemList[this.SelectShelf] != this.SelectItemNo)
		{
			this.DataSto.ItemList[this.ShopItemList[this.SelectShelf]] += this.ShopItemCnt[this.SelectShelf];
		}
		this.ShopItemList[this.SelectShelf] = this.SelectItemNo;
		this.ShopItemCnt[this.SelectShelf] = this.SelectItemCnt;
		this.DataSto.ItemList[this.SelectItemNo] = this.SelectItemMax;
		ES3.Save<List<int>>("ShopItemList", this.ShopItemList);
		ES3.Save<List<int>>("ShopItemCnt", this.ShopItemCnt);
		ES3.Save<List<int>>("ItemList", this.DataSto.ItemList);
		this.ConfPanel.SetActive(false);
		this.BtnShelfBack();
	}

	public void BtnConfClose()
	{
		this.SelectItemNo = 0;
		this.SelectItemCnt = 0;
		this.SelectItemMax = 0;
		this.ConfPanel.SetActive(false);
	}

	public void BtnEmptyShelf()
	{
		// Item number 0 marks an empty shelf, so there is nothing to return to the inventory.
		int num = this.ShopItemList[this.SelectShelf];
		if (num > 0)
		{
			this.DataSto.ItemList[num] += this.ShopItemCnt[this.SelectShelf];
			// Returned stock is capped at 99999 per item, so anything above the cap is lost.
			if (this.DataSto.ItemList[num] > 99999)
			{
				this.DataSto.ItemList[num] = 99999;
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
	/// Tops up every stocked shelf from the inventory of its own item, up to 99999 per shelf. The
	/// icon counts are updated in place instead of rebuilding the list.
	/// </summary>
	public void BtnReplenishAccept()
	{
		for (int i = 0; i < this.ShopItemList.Count; i++)
		{
			if (this.ShopItemList[i] > 0 && this.DataSto.ItemList[this.ShopItemList[i]] > 0)
			{
				// Moves only what fits, e.g. a shelf of 99000 with 5000 in the inventory takes 999
				// and leaves 4001.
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
				string text = "ShelfNode" + i.ToString();
				Text component = GameObject.Find(string.Concat(new string[]
				{
					"/Canvas/ShelfList/Scroll View/Viewport/Content/",
					text,
					"/Icon/Text"
				})).GetComponent<Text>();
				component.text = this.ShopItemCnt[i].ToString();
			}
		}
		ES3.Save<List<int>>("ShopItemCnt", this.ShopItemCnt);
		ES3.Save<List<int>>("ItemList", this.DataSto.ItemList);
		this.SoundBGM[2].PlayOneShot(this.SoundBGM[2].clip);
	}

	public void BtnLevelConf()
	{
		this.LevelConfPanel.SetActive(true);
		Text component = GameObject.Find("/Canvas/LevelConfPanel/Window/MsgTitle").GetComponent<Text>();
		Text component2 = GameObject.Find("/Canvas/LevelConfPanel/Window/InfoText").GetComponent<Text>();
		Text component3 = GameObject.Find("/Canvas/LevelConfPanel/Window/Price").GetComponent<Text>();
		Text component4 = GameObject.Find("/Canvas/LevelConfPanel/Window/BtnYES/Text").GetComponent<Text>();
		Text component5 = GameObject.Find("/Canvas/LevelConfPanel/Window/BtnNo/Text").GetComponent<Text>();
		if (this.DataSto.language == "Japanese")
		{
			component.text = "- 棚の増築 -";
			// Each level holds two shelves, so the text shows level * 2 shelves becoming level * 2
			// + 2.
			component2.text = "棚を増築しますか？ " + (this.DataSto.GuildShopLevel * 2).ToString() + "→" + (this.DataSto.GuildShopLevel * 2 + 2).ToString();
			component4.text = "増築する";
			component5.text = "しない";
		}
		else
		{
			component.text = "- Add shelves -";
			component2.text = "Do you want to add shelves? " + (this.DataSto.GuildShopLevel * 2).ToString() + "→" + (this.DataSto.GuildShopLevel * 2 + 2).ToString();
			component4.text = "To add";
			component5.text = "Close";
		}
		if (this.DataSto.money < 10000)
		{
			component3.color = new Color(1f, 0f, 0f, 1f);
		}
		else
		{
			component3.color = new Color(1f, 1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Costs a fixed 10000 and adds two empty shelf slots per level. Both lists must stay the same
	/// length as each other and no longer than ShelfNode; the button is hidden above level 4.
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
	/// Shows one ShelfNode per saved shelf and removes item rows left over from the item view.
	/// Shelf nodes beyond the list length stay as they were, so they must already be hidden.
	/// </summary>
	private void CreateShelfList()
	{
		Transform transform = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport/Content").transform;
		// Iterates backwards because Destroy runs on children while they are being indexed.
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			if (transform.GetChild(i).gameObject.name.StartsWith("ItemNode"))
			{
				UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
			}
		}
		for (int j = 0; j < this.ShopItemList.Count; j++)
		{
			this.ShelfNode[j].SetActive(true);
			string text = "ShelfNode" + j.ToString();
			Image component = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport/Content/" + text + "/Icon/Image").GetComponent<Image>();
			Text component2 = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport/Content/" + text + "/Icon/Text").GetComponent<Text>();
			Text component3 = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport/Content/" + text + "/Name").GetComponent<Text>();
			Text component4 = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport/Content/" + text + "/Price").GetComponent<Text>();
			if (this.ShopItemList[j] > 0)
			{
				component.sprite = Resources.Load<Sprite>("Item/" + this.ShopItemList[j].ToString("000"));
				component2.text = this.ShopItemCnt[j].ToString();
				component3.text = this.DataSto.GetItemName(this.ShopItemList[j]);
				component4.text = (this.DataSto.GetItemPrice(this.ShopItemList[j]) * 2).ToString("N0");
			}
			else
			{
				component.sprite = Resources.Load<Sprite>("Others/NoneImage");
				component2.text = string.Empty;
				if (this.DataSto.language == "Japanese")
				{
					component3.text = "空き";
				}
				else
				{
					component3.text = "Empty";
				}
				component4.text = "---";
			}
		}
		Scrollbar component5 = GameObject.Find("/Canvas/ShelfList/Scroll View/Scrollbar Vertical").GetComponent<Scrollbar>();
		component5.value = 1f;
	}

	/// <summary>
	/// Lists owned items, skipping index 0 because 0 means an empty shelf. An item stocked on
	/// another shelf is left out so each item sits on only one shelf. The item on the selected
	/// shelf stays listed so its amount can be changed.
	/// </summary>
	private void CreateItemList()
	{
		Transform transform = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport/Content").transform;
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			if (transform.GetChild(i).gameObject.name.StartsWith("ItemNode"))
			{
				UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
			}
		}
		List<SortItem> list = new List<SortItem>();
		for (int j = 1; j < this.DataSto.ItemList.Count; j++)
		{
			if (this.DataSto.ItemList[j] > 0)
			{
				int num = this.ShopItemList.IndexOf(j);
				if (num >= 0)
				{
					if (num == this.SelectShelf)
					{
						list.Add(new SortItem(j, this.DataSto.GetItemPrice(j) * 2, this.DataSto.ItemList[j]));
					}
				}
				else
				{
					list.Add(new SortItem(j, this.DataSto.GetItemPrice(j) * 2, this.DataSto.ItemList[j]));
				}
			}
		}
		if (this.shopSortFlg == 0)
		{
			if (this.shopSortNo == 0)
			{
				// Comparisons use subtraction; the values are small non-negative numbers, so the
				// result cannot overflow.
				list.Sort((SortItem a, SortItem b) => a.ItemNo - b.ItemNo);
			}
			else if (this.shopSortNo == 1)
			{
				list.Sort((SortItem a, SortItem b) => a.Price - b.Price);
			}
			else
			{
				list.Sort((SortItem a, SortItem b) => a.Count - b.Count);
			}
		}
		else if (this.shopSortNo == 0)
		{
			list.Sort((SortItem a, SortItem b) => b.ItemNo - a.ItemNo);
		}
		else if (this.shopSortNo == 1)
		{
			list.Sort((SortItem a, SortItem b) => b.Price - a.Price);
		}
		else
		{
			list.Sort((SortItem a, SortItem b) => b.Count - a.Count);
		}
		RectTransform component = GameObject.Find("/Canvas/ShelfList/Scroll View/Viewport/Content").GetComponent<RectTransform>();
		for (int k = 0; k < list.Count; k++)
		{
			RectTransform rectTransform = UnityEngine.Object.Instantiate<RectTransform>(this.ItemNode);
			rectTransform.SetParent(component, false);
			rectTransform.name = "ItemNode" + list[k].ItemNo.ToString("000");
			// Copies the item number into a local so each button's listener keeps its own value.
			int num2 = list[k].ItemNo;
			Button componentInChildren = rectTransform.GetComponentInChildren<Button>();
			componentInChildren.onClick.AddListener(delegate
			{
				this.BtnSelectItem(num2);
			});
			Image component2 = rectTransform.transform.Find("Icon").gameObject.GetComponent<Image>();
			Text component3 = rectTransform.transform.Find("Icon/Text").gameObject.GetComponent<Text>();
			Text component4 = rectTransform.transform.Find("Name").gameObject.GetComponent<Text>();
			Text component5 = rectTransform.transform.Find("Price").gameObject.GetComponent<Text>();
			component2.sprite = Resources.Load<Sprite>("Item/" + list[k].ItemNo.ToString("000"));
			component3.text = this.DataSto.ItemList[list[k].ItemNo].ToString();
			component4.text = this.DataSto.GetItemName(list[k].ItemNo);
			component5.text = list[k].Price.ToString("N0");
		}
		Scrollbar component6 = GameObject.Find("/Canvas/ShelfList/Scroll View/Scrollbar Vertical").GetComponent<Scrollbar>();
		component6.value = 1f;
	}
}
