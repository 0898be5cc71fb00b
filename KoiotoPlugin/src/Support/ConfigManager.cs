/*
 * Reads and writes settings objects as JSON with one shared serializer configuration, so a file
 * written by SaveConfig reads back with the same camelCase keys and enum names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Koioto.Support;

/// <summary>
/// 設定を JSON ファイルで読み書きする。キーは先頭小文字、列挙体は名前で書く。
/// </summary>
public static class ConfigManager
{
    private static readonly JsonSerializerSettings JsonSettings = new()
    {
        ContractResolver = new CamelCasePropertyNamesContractResolver(),
        Converters = [new StringEnumConverter()],
        Formatting = Formatting.Indented,
    };

    /// <summary>
    /// ファイルから読み込む。ファイルがなければ既定値を返し、ファイルにない項目は既定値のまま。
    /// </summary>
    public static T GetConfig<T>(string path) where T : new()
    {
        if (!File.Exists(path))
        {
            return new T();
        }
        // Malformed JSON throws. Text that deserializes to null, such as the literal null, falls
        // back to a default T.
        return JsonConvert.DeserializeObject<T>(File.ReadAllText(path), JsonSettings) ?? new T();
    }

    /// <summary>
    /// すべての項目をファイルに書き出す。
    /// </summary>
    public static void SaveConfig(object obj, string path)
    {
        File.WriteAllText(path, JsonConvert.SerializeObject(obj, JsonSettings));
    }
}
