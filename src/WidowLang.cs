/*
 * Loads localized strings from the Lang/lang JSON resource into one dictionary per language and
 * serves text for the current language. Get builds the singleton lazily and selects the language
 * from the system language name. The static GetText goes through Get.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SimpleJSONWidow;
using UnityEngine;

public class WidowLang
{
    public class Language
    {
        int ID;
        string ISOID;
        Dictionary<string, string> data;

        /// <summary>
        /// Builds the key-to-text map for column ID by pairing each key of N["data"], by position,
        /// with entry [index][ID]. Null or empty text becomes an empty string.
        /// </summary>
        public Language(int id, string isoid, JSONNode N)
        {
            ID = id;
            ISOID = isoid;

            data = new Dictionary<string, string>();
            ArrayList keys = N["data"].GetKeys();
            int index = 0;
            foreach (string obj in keys)
            {
                string val = (string)N["data"][index][ID];
                val = string.IsNullOrEmpty(val) ? string.Empty : val;
                data.Add(obj, val);
                index++;
            }
        }


        /// <summary>
        /// A missing key logs an error and returns an empty string instead of throwing.
        /// </summary>
        public string GetText(string key)
        {
            if (data.ContainsKey(key))
                return data[key];
            else
                Debug.LogError("Text missing " + key + " for language [" + ID + " , " + ISOID + "]");
            return string.Empty;
        }

        public string GetISOID()
        {
            return ISOID;
        }
    }

    public static WidowLang instance;
    System.Collections.Generic.List<Language> Languages;

    Language CurrentLanguage;
    List<string> langIDsISO;
    string baseJSON;
    JSONNode data;

    /// <summary>
    /// If the file is missing, this logs and leaves Languages null, so SetLangUsing(string) only
    /// logs. Each entry of langs becomes a Language whose column index equals its position.
    /// </summary>
    WidowLang()
    {
        instance = this;
        TextAsset langFile = Resources.Load("Lang/lang") as TextAsset;
        if (!langFile)
        {
            Debug.LogError("NO Languages File");
            return;
        }
        baseJSON = langFile.text;
        data = JSON.Parse(baseJSON);
        langIDsISO = new List<string>();
        Languages = new List<Language>();

        for (int i = 0; i < data["langs"].Count; i++)
        {
            Language l = new Language(i, (string)data["langs"][i], data);
            Languages.Add(l);
            langIDsISO.Add((string)data["langs"][i]);
        }
    }

    public static WidowLang Get()
    {
        if (instance == null)
        {
            instance = new WidowLang();
            // The SystemLanguage enum name is compared with the stored ids; with no match the
            // first language stays selected.
            instance.SetLangUsing(Application.systemLanguage.ToString());
        }
        return instance;
    }

    public List<string> GetPosibleLanguagesIDsISO()
    {
        return langIDsISO;
    }

    public void SetLangUsing(string ID)
    {
        if (Languages == null || Languages.Count <= 0)
        {
            Debug.LogError("No language");
            return;
        }
        Language lang = Languages[0];

        // Later matches override earlier ones, so the last language with a given id wins.
        foreach (var language in Languages)
        {
            if (language.GetISOID() == ID)
                lang = language;
        }
        CurrentLanguage = lang;
    }

    /// <summary>
    /// The id must be a valid index into the loaded languages.
    /// </summary>
    public void SetLangUsing(int id)
    {
        CurrentLanguage = Languages[id];
    }

    string GetTextT(string stringID)
    {
        return CurrentLanguage.GetText(stringID);
    }
    public static string GetText(string stringID)
    {
        return Get().GetTextT(stringID);
    }


}
