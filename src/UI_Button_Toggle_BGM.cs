/*
 * Links a toggle to background music: Start sets the toggle to the opposite of IsBGM, and each
 * touch flips it and calls BGM_Active with the opposite of the new state.
 */
using UnityEngine;

public class UI_Button_Toggle_BGM : UI_Button_Toggle_Base
{
    private void Start()
    {
        m_isOn = SoundManager.GetInstance().IsBGM();
        base.Set_Touch();
        Set_TouchColor();
    }

    public void Set_Touch()
    {
        base.Set_Touch();
        Set_TouchColor();
        SoundManager.GetInstance().BGM_Active(!m_isOn);
    }
}
