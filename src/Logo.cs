/*
 * Runs the logo scene at 60 frames per second, plays the result sound and loads the title scene on
 * request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Logo : MonoBehaviour {

    void Awake()
    {
        Application.targetFrameRate = 60;
    }

    public void Set_TitleScene()
    {
        SceneManager.LoadScene("Scene_Title");
    }

	public void Show_Sound()
	{
		SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_ResultShow);
	}
}
