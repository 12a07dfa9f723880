/// <summary>
/// The guild hall's camera: it moves in (towards the guild board) or back out.
/// </summary>
public class GuildCameraControl
{
    public bool zoomedIn;

    public void CameraTween(bool zoomIn)
    {
        zoomedIn = zoomIn;
    }
}
