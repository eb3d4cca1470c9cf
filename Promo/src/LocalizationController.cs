// ReSharper disable once CheckNamespace

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// UI localization management component
/// </summary>
public class LocalizationController : Singleton<LocalizationController>
{
    protected Dictionary<string, string> localStrs =
        new Dictionary<string, string>();

    private string fileLocals = string.Empty;

    /// <summary>
    /// Try to use system language in the first order to load localisation template.
    /// Use default:"English" UI localisation instead IF reading fails
    /// </summary>
    private void LoadLocalizationFile()
    {
        var systemLanguage = Application.systemLanguage;
        var filePath =Path.Combine(Application.streamingAssetsPath,
                            "Localization/Localization_"+systemLanguage+".xml");

        try
        {
            ReadFileByPath(filePath);
        }
        catch (Exception)
        {
            
        }

        if (fileLocals.Length == 0)
        {
            var defaultFilePath = Path.Combine(Application.streamingAssetsPath, "Localization/Localization.xml");
            ReadFileByPath(defaultFilePath);
        }
    }

    private void ReadFileByPath(string filePath)
    {
        // Streaming assets inside an Android apk have a URL path that File cannot read, so WWW is
        // used, blocking this thread until it finishes.
        if (filePath.Contains("://"))
        {
            WWW reader = new WWW(filePath); //for .apk
            while (!reader.isDone)
            {
                Thread.Sleep(20);
            }
            fileLocals = reader.text;
            reader.Dispose();
        }
        else
        {
            fileLocals = File.ReadAllText(filePath); //for editor
        }
    }

    public override void AfterInitInstance()
	{
		var i = 0;
        LoadLocalizationFile();
        // Each line holds "key=value" or "key = value"; lines shorter than 3 characters and "//"
        // lines are skipped.
        var lins = fileLocals.Split('\n');
        foreach (var lin in lins)
        {
            try
            {
                if (lin.Length < 3)
                    continue;
                if (lin.Length >= 2 && lin[0]=='/' && lin[1] == '/')        //comment in Localization file
                    continue;

                var pair = new string[2];
                // Only a " = " that holds the first '=' is closed up, so the value keeps its own.
                int sep = lin.IndexOf(" = ");
                string str = sep >= 0 && sep + 1 == lin.IndexOf('=') ? lin.Remove(sep, 1).Remove(sep + 1, 1) : lin;
                // Splits at the first '=', so values may contain '='; a line without '=' or with a
                // duplicate key throws and is skipped.
                var idex = str.IndexOf('=');
                pair[0] = str.Substring(0, idex);
                pair[1] = str.Substring(idex + 1);
                // The text "\n" in the file turns into a real line break.
                localStrs.Add(pair[0], pair[1].Replace("\\n", "\n"));
                i++;
            }
            catch (Exception e)
            {
            }
        }
        Debug.Log("LocalizationController: " + i + " lines loaded");
    }

    private void Awake()
    {
		InitInstance();
    }

    /// <summary>
    /// Localization lines
    /// </summary>
    /// <param name="strID"></param>
    /// <param name="tag"> tag = NameMan|Money|Name|{Last name},etc. </param>
    /// <returns>itag args must be string without '[' and ']' characters. 
    /// Example: "M_AP_FRN_SCR_LESSON_18_CAPTIONx[NameMan]" string.Empty for 
    ///                                      general local strings w\o attributes</returns>
	public string GetStr(string strID, string tag)
	{
        // Only ids ending in '}' are changed, by putting tag in place of "{*}": "HELLO_{*}" with
        // "Man" looks up "HELLO_Man".
        if ((strID.Length > 3) && (strID[strID.Length - 1] == '}'))
            {
                strID = strID.Replace("{*}",tag);
            }
	    string outStr;
        if (!localStrs.TryGetValue(strID, out outStr))
		{
			// An unknown id is returned as it is, so missing entries show their key.
			return strID;
		}
		else
        {
            return outStr;
        }
	}
    public string GetStr(string strID)
    {
        string outStr;
        if (!localStrs.TryGetValue(strID, out outStr))
        {
            return strID;
        }
        else
        {
            return outStr;
        }
    }
}
