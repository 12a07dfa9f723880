/// <summary>
/// One of the nine slots of a secret cave: once opened, the reward it gave and who opened it.
/// </summary>
public class SecretSlot
{
    public int slotId;
    public bool isOpen;
    public RefUniformItem uniform;
    public int uniformCount;
    public string playerName;

    public void SetData(core.SecretSlotInfo.data _data)
    {
        slotId = _data.slotId;
        isOpen = _data.isOpen;
        uniform = RefUniformItem.GetRef(_data.uniformId);
        uniformCount = _data.count;
        playerName = _data.playerName;
    }
}
