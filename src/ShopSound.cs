/*
 * Keeps this object's AudioSource alive across scene loads and sets its volume once from the
 * DataStorage setting.
 */
using UnityEngine;

public class ShopSound : MonoBehaviour
{
    DataStorage DataSto;
    void Awake()
    {
        DataSto = GameObject.Find("DataStorage").GetComponent<DataStorage>();
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        AudioSource SoundBGM = GetComponent<AudioSource>();
        SoundBGM.volume = DataSto.sound_volume;
    }
}
