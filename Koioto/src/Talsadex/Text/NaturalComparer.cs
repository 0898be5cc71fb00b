/*
 * Compares strings token by token. Next splits a string into number tokens and single-character
 * text tokens; numbers come from digit runs, Roman, circled and kanji numerals. Compare orders
 * each pair by value, numbers before text, and text by ordinal. Options is fixed to Default, so
 * the rules that apply are the flags that set holds.
 */
using System;
using System.Collections.Generic;

namespace Talsadex.Text;

/// <summary>
/// 数字の並びを数値として比較する、自然な順序の文字列比較。NaturalComparerOptions.Default で昇順に並べます。
/// </summary>
public class NaturalComparer : IComparer<string>
{
	private readonly NaturalComparerOptions Options = NaturalComparerOptions.Default;

	private const string KanjiDigits = "〇一二三四五六七八九";

	public int Compare(string x, string y)
	{
		// Null is read as the empty string, so null and "" compare equal.
		x ??= "";
		y ??= "";
		int i = 0, j = 0;
		while (true)
		{
			var a = Next(x, ref i);
			var b = Next(y, ref j);
			// The string that runs out of tokens first sorts first, so "a" comes before "a1".
			if (a is null || b is null)
				return a is null ? (b is null ? 0 : -1) : 1;

			var (aNumber, aValue, aText) = a.Value;
			var (bNumber, bValue, bText) = b.Value;
			int r;
			// 数字どうしは値だけで比べ、書き方 (全角や桁数) の違いは無視します (IgnoreNumber)。
			if (aNumber && bNumber)
				r = aValue.CompareTo(bValue);
			else if (aNumber != bNumber)
				r = aNumber ? -1 : 1;
			else
				r = string.CompareOrdinal(aText, bText);

			if (r != 0)
				return r;
		}
	}

	/// <summary>
	/// 位置 i から次の要素を 1 つ読みます。数字の並びはまとめて 1 つの数値になります。
	/// </summary>
	private (bool Number, decimal Value, string Text)? Next(string s, ref int i)
	{
		while (i < s.Length && Options.HasFlag(NaturalComparerOptions.IgnoreSpace) && (char.IsWhiteSpace(s[i]) || s[i] == '\u3000'))
			i++;
		if (i >= s.Length)
			return null;

		var c = s[i];
		var start = i;
		if (Options.HasFlag(NaturalComparerOptions.Number) && c < 128 && char.IsDigit(c)
			|| Options.HasFlag(NaturalComparerOptions.IgnoreWide) && c >= '０' && c <= '９')
		{
			decimal v = 0;
			while (i < s.Length && (s[i] >= '0' && s[i] <= '9' || Options.HasFlag(NaturalComparerOptions.IgnoreWide) && s[i] >= '０' && s[i] <= '９'))
				v = v * 10 + (decimal)char.GetNumericValue(s[i++]);
			return (true, v, s.Substring(start, i - start));
		}
		if (Options.HasFlag(NaturalComparerOptions.RomanNumber) && c >= 'Ⅰ' && c <= 'Ⅻ')
			return (true, c - 'Ⅰ' + 1, s.Substring(i++, 1));
		if (Options.HasFlag(NaturalComparerOptions.JpRomanNumber) && c >= 'ⅰ' && c <= 'ⅻ')
			return (true, c - 'ⅰ' + 1, s.Substring(i++, 1));
		if (Options.HasFlag(NaturalComparerOptions.CircleNumber) && c >= '①' && c <= '⑳')
			return (true, c - '①' + 1, s.Substring(i++, 1));
		if (Options.HasFlag(NaturalComparerOptions.KanjiNumber) && IsKanjiNumber(c))
		{
			// 例: 二千二十四 は 2024、二〇二四 も 2024。
			decimal total = 0, section = 0, digit = -1;
			// For 二千二十四: 二 sets digit 2, 千 adds 2000, 二 sets 2, 十 adds 20, and 四 is added last,
			// giving 2024. A unit with no digit before it counts once, so 十 alone is 10.
			while (i < s.Length && IsKanjiNumber(s[i]))
			{
				var k = s[i++];
				var d = KanjiDigits.IndexOf(k);
				if (d >= 0)
					digit = (digit < 0 ? 0 : digit) * 10 + d;
				else if (k == '万')
				{
					// 三万五: 三 sets digit 3, 万 puts 30000 in total, and 五 adds 5, giving 30005.
					total += (section + Math.Max(digit, 0)) * 10000;
					section = 0;
					digit = -1;
				}
				else
				{
					section += (digit < 0 ? 1 : digit) * (k == '十' ? 10 : k == '百' ? 100 : 1000);
					digit = -1;
				}
			}
			return (true, total + section + Math.Max(digit, 0), s.Substring(start, i - start));
		}

		i++;
		// The full-width range mirrors '!' to '~' at a fixed offset, so ＡＢ compares as AB.
		if (Options.HasFlag(NaturalComparerOptions.IgnoreWide) && c >= '！' && c <= '～')
			c = (char)(c - '！' + '!');
		if (Options.HasFlag(NaturalComparerOptions.IgnoreCase))
			c = char.ToUpperInvariant(c);
		return (false, 0, c.ToString());
	}

	private static bool IsKanjiNumber(char c) => KanjiDigits.IndexOf(c) >= 0 || c is '十' or '百' or '千' or '万';
}
