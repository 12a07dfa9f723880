/// <summary>
/// A radial blur on the fight camera: switched on for a close-up, then faded out.
/// </summary>
public class CameraRadialBlur
{
    public bool open;

    public void IsOpen(bool value)
    {
        open = value;
    }

    public void Fadeout()
    {
        open = false;
    }
}
