/*
 * Collects bytes one at a time into an in-memory stream and returns them as a single array.
 */
using System;
using UnityEngine;
using System.IO;

public class ByteArray
{
    private MemoryStream stream;
    private BinaryWriter writer;
    public ByteArray()
    {
        stream = new MemoryStream();
        writer = new BinaryWriter(stream);
    }

    public void writeByte(Byte value)
    {
        writer.Write(value);
    }

    public Byte[] GetAllBytes()
    {
        Byte[] result = new Byte[stream.Length];
        // Rewinds before reading; the full read leaves the position at the end, so later writes
        // append.
        stream.Position = 0;
        stream.Read(result, 0, result.Length);
        return result;
    }

}
