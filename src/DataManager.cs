using UnityEngine;

//DataManager 클래스
public class DataManager : MonoBehaviour
{
    //private 변수
    private static DataManager _instance = null;          //DataManager 인스턴스
    private static GameObject _container;                   //게임오브젝트 컨테이너

    //멤버변수
    byte[] _SeedKey = new byte[16]
    {
        0x00, 0x00, 0x00, 0x00,
        0x00, 0x00, 0x00, 0x00,
        0x00, 0x00, 0x00, 0x00,
        0x00, 0x00, 0x00, 0x00
    };    // SEED Key, 16바이트(128비트)

    void OnDestroy()
    {
        // A second copy destroyed in Awake leaves the live manager in place.
        if( _instance != this ) return;
        _instance = null;
        _container = null;

        // NOTE : 이 오브젝트의 스크립트 멤버 중 레퍼런스 타입의 변수가 있다면
        // 이곳에 null 처리해주세요.
    }

    /// <summary>
    /// Creates a holder object with the component on first access if none exists yet.
    /// </summary>
    static public DataManager Shard
    {
        get {
            if( _instance == null )
            {
                //게임오브젝트 생성 및 컨테이너에 추가
                _container = new GameObject();
                _container.name = "DataManagerContainer";
                _instance = _container.AddComponent(typeof(DataManager)) as DataManager;

                if( _instance == null ) Debug.Log("DataManager null");
            }

            return _instance;
        }
    }

    //생성자
    //화면이 넘어가도 파괴되지 않고 유지되도록 하는 수단인 DontDestroy()를 Awake() 안에 작성한다.
    void Awake()
    {
        //파괴되지 않기 위한 설정
        if( _instance != null ) { Destroy( this ); return; }
        _instance = this;
        DontDestroyOnLoad( this );
    }

    public void Save_Data(string _key, string _valud)
    {
        // Both key and value are encrypted, so lookups must encrypt the key the same way.
        string l_key = DataSEED.SEED.Encrypt(_key, _SeedKey);
        string l_value = DataSEED.SEED.Encrypt(_valud, _SeedKey);

        PlayerPrefs.SetString(l_key, l_value);
    }

    public string Load_Data(string _key)
    {
        string l_key = DataSEED.SEED.Encrypt(_key, _SeedKey);
        string l_loadValue = PlayerPrefs.GetString(l_key);

        // Returns null when the key is empty or nothing is stored, not an empty string.
        string l_decValue = null;
        if (_key != string.Empty && l_loadValue != string.Empty)
        {
            l_decValue = DataSEED.SEED.Decrypt(l_loadValue, _SeedKey);
        }

        return l_decValue;
    }

    /// <summary>
    /// Stored unencrypted under the plain key, separate from the encrypted entries.
    /// </summary>
    public void Save_KoreanData(string _key, string _valud)
    {
        PlayerPrefs.SetString(_key, _valud);
    }

    public string Load_KoreanData(string _key)
    {
        return PlayerPrefs.GetString(_key);
    }

    /// <summary>
    /// Clears every PlayerPrefs entry, encrypted and plain alike.
    /// </summary>
    public void Delete_AllData()
    {
        PlayerPrefs.DeleteAll();
    }
}
