/*
 * Loads and copies game data files. LoadTexFile opens path plus name, splits every line on '&' and
 * returns all pieces in order. If the file cannot be opened, it returns a one-element array
 * holding an error message. The two coroutines fetch packaged assets from the APK one by one
 * through WWW and write each to publicVar.androidFilePath, so that path must be set first.
 * convertStrToInt parses an integer with a fallback of 0.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class readWriteStream : MonoBehaviour {
    /// <summary>
    /// Lines "a&amp;b" and "c" yield {"a", "b", "c"}; an empty line adds one empty string, because
    /// Split returns the whole line when no '&amp;' is found.
    /// </summary>
    public static string[] LoadTexFile(string path, string name) {
        StreamReader sr = null;
        try {
            sr = File.OpenText(path + name);
        }
        catch(Exception e) {
            Debug.Log("open file failed" + e.ToString());
            return new string[]{"读取文件失败，请重启游戏或重新安装游戏！"};
        }
        string line;
        ArrayList arrlist = new ArrayList();
        while ((line = sr.ReadLine()) != null) {
            string[] res = line.Split('&');
            foreach(string item in res) {
                arrlist.Add(item);
            }
        }
        sr.Close();
        sr.Dispose();

        return (string[])arrlist.ToArray(typeof(string));
    }

    public static IEnumerator ExtractTutorialFile() {
        // The jar:file URL addresses the assets folder inside the APK. Each request is yielded, so
        // this must run as a coroutine.
        string arResoucePath = "jar:file://" + Application.dataPath + "!/assets/";
        int len = publicVar.tutorialFileName.Length;
        for(int i = 0; i < len; i++) {
            string wwwPath = arResoucePath + publicVar.tutorialFileName[i]+ ".txt";
            WWW www = new WWW(wwwPath);
            yield return www;

            if(www.error != null) {
                Debug.Log("download ExtractTutorialFile error!");
            }
            else { 
                string savePath = publicVar.androidFilePath + publicVar.tutorialFileName[i] + ".dat";
                FileInfo f = new FileInfo(savePath);
                // An existing copy is kept, so a changed asset is not copied again once its file
                // exists.
                if(!f.Exists) {
                    try {
                        File.WriteAllText(savePath, www.text);
                    }
                    catch(Exception e) {
                       Debug.Log("The process failed: {0}" + e.ToString());
                    }
                }
            }
        }
    }

    public static IEnumerator ExtractTextresFile() {
        string arResoucePath = "jar:file://" + Application.dataPath + "!/assets/";
        int len = 24;
        for(int i = 0; i < len; i++) {
            string indexStr = string.Empty;
            // The source name is zero-padded to two digits: i 3 reads "03.dat" and i 12 reads
            // "12.dat". The saved name is not padded, so i 3 is saved as "3.dat".
            if(i < 10) {
                indexStr = "0";
            }
            string wwwPath = arResoucePath + indexStr + i + ".dat";
            WWW www = new WWW(wwwPath);
            yield return www;

            if(www.error != null) {
                Debug.Log("ExtractTexturesFile error!");
            }
            else {
                byte[] pngData = www.bytes;
                UnityEngine.Object.Destroy(www.texture);
                string savePath = publicVar.androidFilePath + i + ".dat";
                FileInfo f = new FileInfo(savePath);
                if(!f.Exists) {
                    try {
                        File.WriteAllBytes(savePath, pngData);
                    }
                    catch(Exception e) {
                        Debug.Log("The process failed: {0}" + e.ToString());
                    }
                }
            }
        }
    }

    /// <summary>
    /// A failed parse leaves res at 0, so "abc" and "0" both return 0.
    /// </summary>
    public static int convertStrToInt(string str) {
        int res = 0;
        Int32.TryParse(str, out res);
        return res;
    }
}
