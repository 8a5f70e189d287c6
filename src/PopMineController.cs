/*
 * Shows a mined item icon at the parent's origin, then plays the same 31.5-unit rising animation
 * as the food icon and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopMineController : MonoBehaviour
{
    [System.NonSerialized]
    public int MineNo;
    private bool BtnFlg;

    void Awake()
    {
        BtnFlg = false;
    }

    void Start(){
        float popX;
        float popY;
        
        popX = 0;
        popY = 0;

        this.transform.localPosition=new Vector3(popX,popY,0);
    }


    // Update is called once per frame
    void Update()
    {
        if(MineNo != 0){
            Image img = GetComponent<Image>();
            if(MineNo != 201){
                // The number is zero-padded to three digits, so 7 loads Item/007 and 45 loads
                // Item/045; only 201 uses the mana icon instead.
                img.sprite = Resources.Load<Sprite>("Item/"+MineNo.ToString("000"));
            }else{
                img.sprite = Resources.Load<Sprite>("Icon/mana");
            }
                // Clearing MineNo at once means the sprite loads once and the check below starts
                // the animation in this same frame, once per assignment.
                MineNo = 0;
                BtnFlg = true;
        }        
        if(BtnFlg){
            StartCoroutine("GetEffect");
            BtnFlg = false;
        }  

    } 

    private IEnumerator GetEffect(){
        float popX;
        float popY;
        float popPower;
        
        popPower = 3.0f;
        popX = this.transform.localPosition.x;
        popY = this.transform.localPosition.y;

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
