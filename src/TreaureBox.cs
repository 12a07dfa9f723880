/// <summary>
/// A stage box of the secret cave: it opens after boxId slots are opened.
/// </summary>
public class TreaureBox
{
    public int boxId;
    public bool isOpened;

    public void SetData(core.TreasureBoxInfo.data _data)
    {
        boxId = _data.boxId;
        isOpened = _data.isOpened;
    }
}
