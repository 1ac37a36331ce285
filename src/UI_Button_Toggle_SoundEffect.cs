/*
 * Links a toggle to sound effects: Start sets the toggle to the opposite of IsEffect, and each
 * touch flips it and calls Effect_Active with the opposite of the new state.
 */
using UnityEngine;

public class UI_Button_Toggle_SoundEffect : UI_Button_Toggle_Base
{
    private void Start()
    {
        m_isOn = SoundManager.GetInstance().IsEffect();
        base.Set_Touch();
        Set_TouchColor();
    }

    public void Set_Touch()
    {
        base.Set_Touch();
        Set_TouchColor();
        SoundManager.GetInstance().Effect_Active(!m_isOn);
    }
}
