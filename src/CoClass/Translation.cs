using LitJson;

namespace CoClass
{
    /// <summary>
    /// Reads the text out of a Google Translate reply (translate/v2):
    /// { "data": { "translations": [ { "translatedText": … } ] } }.
    /// </summary>
    public class Translation
    {
        /// <summary>
        /// The first translated text of the reply; empty when the reply holds none.
        /// </summary>
        public string GetTranslatedTextByLitJson(string _json)
        {
            JsonData reply = JsonMapper.ToObject(_json);
            if (!reply.IsObject || !reply.ContainsKey("data"))
            {
                return string.Empty;
            }
            JsonData data = reply["data"];
            if (!data.IsObject || !data.ContainsKey("translations"))
            {
                return string.Empty;
            }
            JsonData translations = data["translations"];
            if (!translations.IsArray || translations.Count == 0 || !translations[0].IsObject || !translations[0].ContainsKey("translatedText"))
            {
                return string.Empty;
            }
            return (string)translations[0]["translatedText"];
        }
    }
}
