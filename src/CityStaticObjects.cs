using UnityEngine;

/// <summary>
/// The city scene's fixed objects: fakeTexture is the city's picture that full-screen windows show
/// as their background in place of the live city, a blank texture.
/// </summary>
public static class CityStaticObjects
{
    public static Texture fakeTexture = new Texture();
}
