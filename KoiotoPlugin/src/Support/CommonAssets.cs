/*
 * Collects theme images shared between screens as settable properties, all null until assigned.
 * GetCourseIcon maps each course to one of the five icon properties and returns whatever that
 * property holds, null included.
 */
using Amaoto;
using Koioto.Support.FileReader;

namespace Koioto.Support;

/// <summary>
/// 画面をまたいで使うテーマの画像。ゲーム本体が読み込んで設定する。
/// </summary>
public class CommonAssets
{
    public AnimateTexture Loading { get; set; }

    public Texture Card { get; set; }

    public Texture PrimaryButton { get; set; }

    public Texture SecondaryButton { get; set; }

    /// <summary>
    /// GUI のフォーカス枠。
    /// </summary>
    public ResizeableBoxTexture Focus { get; set; }

    public Texture EasyIcon { get; set; }

    public Texture NormalIcon { get; set; }

    public Texture HardIcon { get; set; }

    public Texture OniIcon { get; set; }

    /// <summary>
    /// Returned for Edit and for any Courses value outside the four named cases.
    /// </summary>
    public Texture EditIcon { get; set; }

    /// <summary>
    /// コースのアイコンを返す。
    /// </summary>
    public Texture GetCourseIcon(Courses course) => course switch
    {
        Courses.Easy => EasyIcon,
        Courses.Normal => NormalIcon,
        Courses.Hard => HardIcon,
        Courses.Inner => OniIcon,
        _ => EditIcon,
    };
}
