// The languages of the texts.
public enum eLanguageType
{
    enLanguage_EN,
    enLanguage_TH,
    enLanguage_IN,
}
