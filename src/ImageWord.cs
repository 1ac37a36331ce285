/// <summary>
/// One entry of Country.ImageList; nothing reads its members, so it holds none.
/// </summary>
[System.Serializable]
public class ImageWord
{
}
