/*
 * Settings popup that mirrors the saved music choice and speed index into three toggles and a
 * slider, writes the user's changes back to DataManager, and saves preferences when the speed
 * changes and when the popup closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopSetting : MonoBehaviour
{
    public Toggle togglePlay1;
    public Toggle togglePlay2;
    public Toggle togglePlay3;

    public Slider speedSlider;

    void Awake()
    {
        SetToggleValue();
    }

    void SetToggleValue()
    {
        // An index outside 0 to 2 leaves every toggle as it was.
        if(DataManager.miBGMIndex == 0)
        {
            togglePlay1.isOn = true;
        }
        else if(DataManager.miBGMIndex == 1)
        {
            togglePlay2.isOn = true;
        }
        else if(DataManager.miBGMIndex == 2)
        {
            togglePlay3.isOn = true;
        }

        speedSlider.value = DataManager.miSpeedIndex;
    }

    public void ActivateTogglePlay(bool _isOn)
    {
        // Only a toggle switching on continues. The first toggle found on, checked in order 1, 2,
        // 3, sets the index, and an unchanged index returns before the music restarts.
        if(_isOn == false)
        {
            return;
        }

        if(togglePlay1.isOn)
        {
            if(DataManager.miBGMIndex == 0)
            {
                return;
            }

            DataManager.miBGMIndex = 0;
        }
        else if(togglePlay2.isOn)
        {
            if(DataManager.miBGMIndex == 1)
            {
                return;
            }

            DataManager.miBGMIndex = 1;
        }
        else if(togglePlay3.isOn)
        {
            if(DataManager.miBGMIndex == 2)
            {
                return;
            }

            DataManager.miBGMIndex = 2;
        }

        SoundManager.Instance.PlayBGM();
    }

    public void SpeedChanged()
    {
        // The cast truncates, so a slider value of 2.7 stores 2.
        DataManager.miSpeedIndex = (int)speedSlider.value;
        DataManager.Instance.SavePref();
    }

    public void ButtonColse()
    {
        DataManager.Instance.SavePref();
        gameObject.SetActive(false);
    }

    public void ButtonCredit()
    {
        Application.OpenURL("http://www.jewelbeat.com");
    }
}
