/*
 * Shows a food or item icon at a random spot and, when clicked, hands its number to the scene's
 * ForestController and plays a short rising animation before destroying itself. FoodNo is set from
 * outside; Update picks the sprite while it is nonzero and arms the button, and the click clears
 * it so later clicks do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopFoodController : MonoBehaviour
{

    /// <summary>
    /// Hidden from the Inspector; zero means not assigned yet or already collected.
    /// </summary>
    [System.NonSerialized]
    public int FoodNo;
    private bool BtnFlg;
    void Awake()
    {
        BtnFlg = false;
    }

    void Start()
    {
        // Random.Range with floats includes both ends, so x lies in -200..200 and y in -120..150
        // of the parent's local space.
        float randomX = Random.Range(-200f,200f);
        float randomY = Random.Range(-120f,150f);
        this.transform.localPosition = new Vector3(randomX,randomY,0);
    }


    // Update is called once per frame
    void Update()
    {
        // Runs on every frame while FoodNo is nonzero, reloading the sprite each time; numbers
        // other than 1 to 7 and 13 keep the current sprite but still arm the button.
        if(FoodNo!=0){
            Image img = GetComponent<Image>();
            switch (FoodNo){
                case 1:
                    img.sprite = Resources.Load<Sprite>("Icon/food1");
                    break;
                case 2:
                    img.sprite = Resources.Load<Sprite>("Icon/food2");
                    break;
                case 3:
                    img.sprite = Resources.Load<Sprite>("Icon/food3");
                    break;
                case 4:
                    img.sprite = Resources.Load<Sprite>("Icon/food4");
                    break;
                case 5:
                    img.sprite = Resources.Load<Sprite>("Icon/food5");
                    break;
                case 6:
                    img.sprite = Resources.Load<Sprite>("Icon/food6");
                    break;
                case 7:
                    img.sprite = Resources.Load<Sprite>("Icon/food7");
                    break;
                
                case 13:
                    img.sprite = Resources.Load<Sprite>("Item/013");
                    break;
            }
            BtnFlg = true;
        }
    }

    public void BtnPopItem(){
        // A click before any Update has seen a nonzero FoodNo is ignored.
        if(FoodNo > 0 && BtnFlg){
            ForestController sc = GameObject.Find("/ForestController").GetComponent<ForestController>();
            sc.BtnPopFood(FoodNo);
            // Clearing FoodNo blocks a second click and stops Update reloading the sprite.
            FoodNo = 0;
            StartCoroutine("GetEffect");
        }
    }

    private IEnumerator GetEffect(){
        float popX;
        float popY;
        float popPower;
        
        popPower = 3.0f;
        popX = this.transform.localPosition.x;
        popY = this.transform.localPosition.y;

        // popPower falls 3.0, 2.85, down to 0.15 over 20 steps, so the icon rises 60 − 0.15 × 190
        // = 31.5 units on a slowing climb; each wait lasts at least one frame.
        for(int i = 0;i < 20;i++){
            popY += popPower;
            popPower -= 0.15f;
            
            this.transform.localPosition = new Vector3(popX,popY,0);
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(0.7f);
        Destroy(gameObject);
    }
}
