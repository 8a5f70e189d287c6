/*
 * Writes the status bar's five title labels in Japanese when the system language is Japanese, and
 * in English for every other language.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateLocalize : MonoBehaviour
{
    void Start()
    {
        // The system language's enum name is read here rather than DataStorage.language, which the
        // shop uses, so the two screens can choose different languages.
        string it_language = Application.systemLanguage.ToString();
        Text titleMoney =GameObject.Find("/Canvas/StatePanel/MoneyTitle").GetComponent<Text>();
        Text titleFood =GameObject.Find("/Canvas/StatePanel/FoodTitle").GetComponent<Text>();
        Text titleWait =GameObject.Find("/Canvas/StatePanel/WaitTitle").GetComponent<Text>();
        Text titleCost =GameObject.Find("/Canvas/StatePanel/CostTitle").GetComponent<Text>();
        Text titleMana =GameObject.Find("/Canvas/StatePanel/ManaTitle").GetComponent<Text>();

        if(it_language == "Japanese")
        {
            titleMoney.text = "所持金";
            titleFood.text = "食料";
            titleWait.text = "待機メンバー";
            titleCost.text = "1日の消費食料";
            titleMana.text = "魔石";
        }else{
            titleMoney.text = "Money";
            titleFood.text = "Food";
            titleWait.text = "Waiting members";
            titleCost.text = "Consumed food per day";
            titleMana.text = "Manastone";
        }
    }
}
