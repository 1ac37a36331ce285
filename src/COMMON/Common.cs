/*
 * Holds game-wide state (stage and mission indices, play, clear, camera and popup flags, scene
 * types, a camera position and coin and ads flags) in a plain class. Shared creates one instance
 * on first access and returns that same instance afterwards.
 */
using UnityEngine;

namespace COMMON
{
    public class Common
    {
	    /// <summary>
	    /// A fresh instance starts with these values until some other code assigns new ones.
	    /// </summary>
	    public int m_StageIndex = 3;
        public int m_MissionIndex = 2;

        public bool m_isStart;
        public bool m_isPlay;
        public bool m_isClear;
        public bool m_isCameraMove;
        public bool m_isPlay_CameraMove;
        public int m_RetryCount;
        public bool m_isPopupAni;
        public bool m_isResultCalc;
        public eSceneType m_prevSceneType;
        public eSceneType m_CurSceneType;

        public Vector3 m_MainCamera_CurPos;

        public bool m_isDoublCoin;
        public bool m_isNoBannerAds;


        static Common instance = null; // 단 하나의 인스턴스 객체

        public static Common Shared
        {
            get
            {
                // Creation is deferred until first access; later calls return the same object.
                if (instance == null)
                    instance = new Common();
                return instance;
            }
        }

        void OnDestroy()
        {
            instance = null;
        }
    }
}
