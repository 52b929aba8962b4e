/*
 * Copies a texture's size and pixels once, so colors can later be read from the stored array
 * without going back to the texture.
 */
using UnityEngine;

public class BitmapData
{
    //文件头
    public int height;
    public int width;

    //自定义数据部分
    private Color[] pixels;

    public BitmapData(Texture2D texture)
    {
        height = texture.height;
        width = texture.width;
        pixels = texture.GetPixels();
    }

    /// <summary>
    /// Clamps coordinates to the nearest edge and reads the row-by-row array, e.g. width 4, (5, -1)
    /// reads (3, 0), index 3.
    /// </summary>
    public Color getPixelColor(int x, int y)
    {
        if (x >= width)
        {
            x = width - 1;
        }
        if (y >= height)
        {
            y = height - 1;
        }
        if (x < 0)
        {
            x = 0;
        }
        if (y < 0)
        {
            y = 0;
        }

        return pixels[y * width + x];
    }
}
