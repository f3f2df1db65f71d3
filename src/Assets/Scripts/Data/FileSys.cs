/*
 * Static file helpers that write a byte array to a path, read one back, and fetch bytes over HTTP
 * with Unity's WWW class. The local methods catch exceptions, log them and signal failure with
 * false or null instead of throwing.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 文件工具类
/// </summary>
public static class FileSys
{
    /// <summary>
    /// 根据指定的文件路径创建新的文件，将文件内容写入
    /// </summary>
    /// <param name="filePath">文件存储位置路径 </param>
    /// <param name="bytes">文件内容 </param>
    /// <returns>是否创建成功 </returns>
    public static bool SaveFileToLocal(string filePath, byte[] bytes)
    {
        try
        {
            // File.Create replaces any existing file at the path, so afterwards the file holds
            // exactly the given bytes.
            using (FileStream fs = File.Create(filePath))
            {
                fs.Write(bytes, 0, bytes.Length);
            }
            return true;
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            return false;
        }
    }

    /// <summary>
    /// 按照指定的URL地址请求文件
    /// </summary>
    /// <param name="Url">文件远程URL地址 </param>
    /// <param name="Path">文件存储位置路径 </param>
    /// <returns>文件内容 </returns>
    public static byte[] LoadWebFile(string Url, string Path)
    {
        WWW w = new WWW(Url);

        // Polls the request on the calling thread until it finishes or reports an error; nothing
        // yields in between, so the caller waits the whole time.
        while (true)
        {
            if (w.isDone)
            {
                if (!string.IsNullOrEmpty(w.error))
                {
                    return null;
                }
                else
                {
                    return w.bytes;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(w.error))
                {
                    return null;
                }
            }
        }
    }

    /// <summary>
    /// 按照指定的文件存储路径加载文件
    /// </summary>
    /// <param name="filePath">文件存储位置路径 </param>
    /// <returns>文件内容 </returns>
    public static byte[] LoadLocalFile(string filePath)
    {
        try
        {
            // A missing file gives null without an exception, the same result as a failed read.
            if (File.Exists(filePath))
            {
                return File.ReadAllBytes(filePath);
            }
            return null;
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            return null;
        }
    }
}
