/*
 * Declares price holders for upgrades, devices and marbles, and numbers the upgrade kinds from 0.
 */
using System;
using UnityEngine;

namespace COMMON
{
    #region 업그레이드에 필요한 가격정보들
    /// <summary>
    /// Each price struct wraps a single int and is marked Serializable, so Unity can store and show
    /// it inside other serialized objects.
    /// </summary>
    [Serializable]
    public struct st_UpGrade_Price
    {
        public int m_Price;
    }
    [Serializable]
    public struct st_Device_Price
    {
        public int m_Price;
    }
    [Serializable]
    public struct st_Marble_Price
    {
        public int m_Price;
    }
    #endregion


    public enum eUpGradeType
    {
        eUpGrade_MaxCount = 0,
        eUpGrade_MaxCollision,
        eUpGrade_GageSpeed,
        eUpGrade_Ball_Appear,
        eUpGrade_Gem_Appear,
        eUpGrade_BombBlock_Appear,
        eUpGrade_Banana_Appear,
        eUpGrade_Pig_Appear,
        eUpGrade_Fever_Appear,

    }
}
