/*
 * Picks a display language and serves translated strings and a matching font from tables set in
 * the inspector. Awake chooses the language: the system language in AUTO mode, or the inspector
 * value otherwise. It then resolves the font once. Lookups try the chosen language first, then
 * defaultLanguage, then return an empty string or no font.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour {
    /// <summary>
    /// Holds the first instance to wake; later instances still run their own Awake but are not
    /// reachable here.
    /// </summary>
    public static LanguageManager instance { get; set; }
    public enum Mode { AUTO, MANUAL }
    public Mode mode;

    [System.Serializable]
    public struct Translated
    {
        public SystemLanguage lang;
        [TextArea]
        public string str;
    }
    [System.Serializable]
    public struct Word
    {
        public string id;
        public Translated[] str;
    }
    public Word[] words;

    public SystemLanguage language;
    public SystemLanguage defaultLanguage;
    [System.Serializable]
    public struct Fonts
    {
        public SystemLanguage lang;
        public Font font;
    }
    public Fonts[] fonts;
    private Font currentFont;

    void Awake(){
        if(instance == null){
            instance = this;
        }

        // MANUAL mode keeps the serialized language, so the system language applies only in AUTO.
        if(mode.Equals(Mode.AUTO)){
            language = Application.systemLanguage;
        }

        setCurrentFont();
    }

    /// <summary>
    /// If neither the chosen language nor the default has a font entry, currentFont stays null and
    /// getLanguageFont returns null.
    /// </summary>
    void setCurrentFont(){
        for(int i = 0; i < fonts.Length; i++){
            if(fonts[i].lang.Equals(language)){
                currentFont = fonts[i].font;
                return;
            }
        }
        for(int i = 0; i < fonts.Length; i++){
            if(fonts[i].lang.Equals(defaultLanguage)){
                currentFont = fonts[i].font;
                Debug.Log("Set current font FAIL, Set Default font");
                return;
            }
        }
    }
    /// <summary>
    /// An unknown id logs a message and returns an empty string rather than throwing.
    /// </summary>
    public string translate(string id){        
        int index = indexOf(id);
        if(index.Equals(-1)){
            Debug.Log("Invalid word ID");
            return string.Empty;
        }
        return getTranslated(index);
    }
    /// <summary>
    /// Linear search; with duplicate ids, the first matching entry wins.
    /// </summary>
    int indexOf(string id){
        for(int i = 0; i < words.Length; i++){
            if(words[i].id.Equals(id)){
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Example: language Korean, default English, and a word with only an English entry returns the
    /// English text; with neither language present it returns an empty string.
    /// </summary>
    string getTranslated(int index){
        Word tempWord = words[index];

        for(int i = 0; i < tempWord.str.Length; i++){
            if(tempWord.str[i].lang.Equals(language)){
                return tempWord.str[i].str;
            }
        }
        for(int i = 0; i < tempWord.str.Length; i++){
            if(tempWord.str[i].lang.Equals(defaultLanguage)){
                return tempWord.str[i].str;
            }
        }
        Debug.Log("There is no translated default words");
        return string.Empty;
    }

    public Font getLanguageFont(){
        return currentFont;
    }

    public void logAllText(SystemLanguage lang){
        Debug.Log("All " + lang + " Text : " + getAllText(lang));
    }
    public void logAllTextUnique(SystemLanguage lang){
        string text = getAllText(lang);
    }
    /// <summary>
    /// Concatenates every matching translation in table order with no separator between words.
    /// </summary>
    string getAllText(SystemLanguage lang){
        string temp = string.Empty;
        for(int i = 0; i < words.Length; i++){
            for(int u = 0; u < words[i].str.Length; u++){
                if(words[i].str[u].lang.Equals(lang)){
                    temp += words[i].str[u].str;
                }
            }
        }
        return temp;
    }
}
