/*
 * Only stores a label reference; this class never reads or changes it.
 */
using UnityEngine;

public class UI_Language : MonoBehaviour
{
    public UILabel m_Label;
}
