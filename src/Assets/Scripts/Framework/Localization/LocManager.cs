/*
 * Serves the player's texts from a JSON table of key names to strings loaded from Resources. It
 * reloads the table whenever the language UIDropDown reports differs from the one last loaded.
 * SetLanguage saves the choice, reloads, and asks the active scene to re-run Localize.
 */
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

// The texts in the player's language: one table a language under Resources/Loc (EN, TH, IN), keyed by LocKey's names.
public class LocManager : LMMonoSingleton<LocManager>
{
    private readonly Dictionary<string, string> mTexts = new Dictionary<string, string>();
    private string mLanguage;

    public string GetText(LocKey key)
    {
        // Checked on every lookup, so a changed language reloads the table here on first use.
        string language = UIDropDown.GetSystemLanguage();
        if (language != mLanguage)
        {
            Load(language);
        }
        string text;
        // A key missing from the table shows as its own name, e.g. KEY_GAME14_PASS.
        return mTexts.TryGetValue(key.ToString(), out text) ? text : key.ToString();
    }

    // The name of a sound: its key's name (Resources/AudioClip/<name>).
    public string GetSoundName(System.Enum key)
    {
        return key.ToString();
    }

    public void SetLanguage(string language)
    {
        PlayerPrefs.SetString(PrefsKey.SELECT_LANGUAGE, language);
        Load(language);
        foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
        {
            root.BroadcastMessage("Localize", null, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void Load(string language)
    {
        mLanguage = language;
        mTexts.Clear();
        TextAsset table = Resources.Load<TextAsset>("Loc/" + language);
        // mLanguage is already set, so a missing table is not retried, and every text then falls
        // back to its key name.
        if (table == null)
        {
            return;
        }
        foreach (JsonProperty p in JsonDocument.Parse(table.text, new JsonDocumentOptions { AllowTrailingCommas = true }).RootElement.EnumerateObject())
        {
            mTexts[p.Name] = p.Value.GetString();
        }
    }
}
