using System;

namespace Talsadex.Text;

/// <summary>
/// ソートオプションを表します。
/// </summary>
[Flags]
public enum NaturalComparerOptions : int
{
	/// <summary>
	/// 半角数字を比較対象にします。
	/// </summary>
	Number = 1 << 0,

	/// <summary>
	/// ローマ数字を比較対象にします。
	/// </summary>
	RomanNumber = 1 << 1,

	/// <summary>
	/// 小書きローマ数字を比較対象にします。
	/// </summary>
	JpRomanNumber = 1 << 2,

	/// <summary>
	/// 丸数字を比較対象にします。
	/// </summary>
	CircleNumber = 1 << 3,

	/// <summary>
	/// 漢数字を比較対象にします。
	/// </summary>
	KanjiNumber = 1 << 4,

	/// <summary>
	/// 数字系の値をすべて対象にします。
	/// </summary>
	NumberAll = Number | RomanNumber | JpRomanNumber | CircleNumber | KanjiNumber,

	/// <summary>
	/// スペースを空文字として評価します。
	/// </summary>
	IgnoreSpace = 65536 * 1,

	/// <summary>
	/// 数字を空文字として評価します。
	/// </summary>
	IgnoreNumber = 65536 * 2,

	/// <summary>
	/// 全角・半角を同一文字として評価します。
	/// </summary>
	IgnoreWide = 65536 * 4,

	/// <summary>
	/// 大文字・小文字を同一文字として評価します。
	/// </summary>
	IgnoreCase = 65536 * 8,

	/// <summary>
	/// カタカナ・ひらがなを同一文字として評価します。
	/// </summary>
	IgnoreKana = 65536 * 16,

	/// <summary>
	/// 評価を無視するオプションをすべて有効にします。
	/// </summary>
	IgnoreAll = IgnoreSpace | IgnoreNumber | IgnoreWide | IgnoreCase | IgnoreKana,

	/// <summary>
	/// 数字系の値をすべて対象にし、カタカナ・ひらがな以外の評価を無視するオプションを有効にします。
	/// </summary>
	Default = NumberAll | IgnoreSpace | IgnoreNumber | IgnoreWide | IgnoreCase
}

/// <summary>
/// 列挙の順序を表します。
/// </summary>
public enum NaturalSortOrder
{
	/// <summary>
	/// 並び替えを行いません。
	/// </summary>
	None = 0,

	/// <summary>
	/// 昇順に並び替えます。
	/// </summary>
	Ascending = 1,

	/// <summary>
	/// 降順に並び替えます。
	/// </summary>
	Descending = 2
}
