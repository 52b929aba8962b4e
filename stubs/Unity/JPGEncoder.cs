// Stand-in for the JPGEncoder script (a JPEG encoder for Unity textures that came from the Unity
// community wiki): encodes a Texture2D as JPEG, handing the work to the NuGet package StbImageWriteSharp.
using System.IO;
using UnityEngine;

public class JPGEncoder
{
    readonly byte[] bytes;

    public JPGEncoder(Texture2D texture, float quality)
    {
        MemoryStream stream = new MemoryStream();
        new StbImageWriteSharp.ImageWriter().WriteJpg(texture.RawPixels(), texture.width, texture.height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, (int)quality);
        bytes = stream.ToArray();
    }

    /// <summary>The encoding is done in the constructor.</summary>
    public bool isDone
    {
        get { return true; }
    }

    public byte[] GetBytes()
    {
        return bytes;
    }
}
