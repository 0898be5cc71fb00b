/*
 * Holds the default combo number layout for play as settable properties, so a theme can replace
 * any of them. Each ComboTexture entry pairs a Single layout with a Multiple array indexed by
 * player slot. Multiple holds two slots, which matches General's default MaximumPlayer of 2.
 * Positions are in pixels on General's default 1920 by 1080 screen. Apart from the horizontal
 * spacing in the last entry, the seven entries hold the same numbers, so a theme that edits only
 * some of them gets a combo number that moves or changes between entries.
 */
namespace Koioto.Theme.Player;

using global::Koioto.Support;
using global::Koioto.Support.Theme;
using System.Drawing;
using System.Runtime.Versioning;


/// <summary>
/// Combo number layout in play.
/// </summary>
public class Combo
{
    /// <summary>
    /// 3 is the smallest combo count given here; the name marks it as the point below which the
    /// number is not shown.
    /// </summary>
    public int MinCombo { get; set; } = 3;

    /// <summary>
    /// There are seven Player entries, and the code that reads this array picks between them. Each
    /// entry sets the same position, size and BottomCenter anchor. Only the last entry uses 56
    /// instead of 60 for horizontal spacing, which packs its digits more tightly. If an entry is
    /// added or removed, the code that picks from the array must also change, or it could go past
    /// the end. In every entry the second player's Multiple slot sits at y 640, which is 260 below
    /// the first slot's y 380. This gap matches the 260 offset that Lane, LaneFlash and JudgeText
    /// use for the second lane. If the lane height or positions change, update all of these
    /// together so the combo stays on the correct lane.
    /// </summary>
    public Player<NumberTexture>[] ComboTexture { get; set; } = new Player<NumberTexture>[]
    {
        new Player<NumberTexture>
        {
            // Spacing X 60 is less than the 100-pixel digit width, so neighbouring digit textures
            // overlap by 40 pixels.
            Single = new NumberTexture()
            {
                X = 248,
                Y = 380,
                Width = 100,
                Height = 100,
                ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                Spacing = new Support.Theme.Point()
                {
                    X = 60,
                    Y = 0,
                }
            },
            Multiple = [
                new NumberTexture()
                {
                    // First entry, first player's slot, with the same values as its Single. With
                    // BottomCenter at (248, 380) and a 100 by 100 cell, each digit box is centred
                    // on x 248 and reaches from y 280 down to y 380. So 380 is the line the digits
                    // stand on, and growing Height pushes the top edge up rather than the bottom
                    // edge down.
                    X = 248,
                    Y = 380,
                    Width = 100,
                    Height = 100,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 60,
                        Y = 0,
                    }
                },
                new NumberTexture()
                {
                    X = 248,
                    Y = 640,
                    Width = 100,
                    Height = 100,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 60,
                        Y = 0,
                    }
                }
            ]
        },
        new Player<NumberTexture>
        {
            Single = new NumberTexture()
            {
                X = 248,
                Y = 380,
                Width = 100,
                Height = 100,
                ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                Spacing = new Support.Theme.Point()
                {
                    X = 60,
                    Y = 0,
                }
            },
            Multiple = [
                new NumberTexture()
                {
                    // Second entry, first slot, which repeats the first entry value for value.
                    // Each entry builds its own NumberTexture and Point objects instead of sharing
                    // one, so a theme that changes a field here changes this entry only. To move
                    // the combo for every entry, the same field has to be edited in all seven
                    // entries and in each of their Single and Multiple layouts.
                    X = 248,
                    Y = 380,
                    Width = 100,
                    Height = 100,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 60,
                        Y = 0,
                    }
                },
                new NumberTexture()
                {
                    X = 248,
                    Y = 640,
                    Width = 100,
                    Height = 100,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 60,
                        Y = 0,
                    }
                }
            ]
        },
        new Player<NumberTexture>
        {
            Single = new NumberTexture()
            {
                X = 248,
                Y = 380,
                Width = 100,
                Height = 100,
                ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                Spacing = new Support.Theme.Point()
                {
                    X = 60,
                    Y = 0,
                }
            },
            Multiple = [
                new NumberTexture()
                {
                    // Third entry, first slot. The second slot below it uses the same BottomCenter
                    // anchor, so its digit box spans y 540 to 640. The 260 gap between the slots
                    // is larger than the 100-pixel cell height, which leaves 160 pixels of empty
                    // space between the two players' digit boxes and keeps them from overlapping.
                    X = 248,
                    Y = 380,
                    Width = 100,
                    Height = 100,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 60,
                        Y = 0,
                    }
                },
                new NumberTexture()
                {
                    X = 248,
                    Y = 640,
                    Width = 100,
                    Height = 100,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 60,
                        Y = 0,
                    }
                }
            ]
        },
        new Player<NumberTexture>
        {
            Single = new NumberTexture()
            {
                X = 248,
                Y = 380,
                Width = 100,
                Height = 100,
                ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                Spacing = new Support.Theme.Point()
                {
                    X = 60,
                    Y = 0,
                }
            },
            Multiple = [
                new NumberTexture()
                {
                    // Fourth entry, first slot. Every Spacing in this array has Y 0, which keeps
                    // all the digits of a number on one row at the same height; only the X value
                    // steps each digit sideways. Setting a non-zero Y here would make the digits
                    // of a longer combo climb or fall in a slant instead of lining up.
                    X = 248,
                    Y = 380,
                    Width = 100,
                    Height = 100,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 60,
                        Y = 0,
                    }
                },
                new NumberTexture()
                {
                    X = 248,
                    Y = 640,
                    Width = 100,
                    Height = 100,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 60,
                        Y = 0,
                    }
                }
            ]
        },
        new Player<NumberTexture>
        {
            Single = new NumberTexture()
            {
                X = 248,
                Y = 380,
                Width = 100,
                Height = 100,
                ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                Spacing = new Support.Theme.Point()
                {
                    X = 60,
                    Y = 0,
                }
            },
            Multiple = [
                new NumberTexture()
                {
                    // Fifth entry, first slot. Its x 248 lies left of both the mini taiko at x 370
                    // and the judge point at x 600 in Notes. Its y 380 is 10 above their shared
                    // centre y 390, and in the second slot 640 is likewise 10 above their 650.
                    // This keeps the combo number in line with the drum for each player.
                    X = 248,
                    Y = 380,
                    Width = 100,
                    Height = 100,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 60,
                        Y = 0,
                    }
                },
                new NumberTexture()
                {
                    X = 248,
                    Y = 640,
                    Width = 100,
                    Height = 100,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 60,
                        Y = 0,
                    }
                }
            ]
        },
        new Player<NumberTexture>
        {
            Single = new NumberTexture()
            {
                X = 248,
                Y = 380,
                Width = 100,
                Height = 100,
                ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                Spacing = new Support.Theme.Point()
                {
                    X = 60,
                    Y = 0,
                }
            },
            Multiple = [
                new NumberTexture()
                {
                    // Sixth entry, the last one that steps its digits by 60. The seventh entry
                    // differs from it only in stepping by 56 in Single and both Multiple slots.
                    // With a four-digit combo there are 3 steps between digits, so the seventh
                    // entry's strip is 3 × 4 = 12 pixels narrower than this one's.
                    X = 248,
                    Y = 380,
                    Width = 100,
                    Height = 100,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 60,
                        Y = 0,
                    }
                },
                new NumberTexture()
                {
                    X = 248,
                    Y = 640,
                    Width = 100,
                    Height = 100,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 60,
                        Y = 0,
                    }
                }
            ]
        },
        new Player<NumberTexture>
        {
            Single = new NumberTexture()
            {
                X = 248,
                Y = 380,
                Width = 100,
                Height = 100,
                ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                Spacing = new Support.Theme.Point()
                {
                    X = 56,
                    Y = 0,
                }
            },
            Multiple = [
                new NumberTexture()
                {
                    // The last entry's tighter 56 spacing applies to Single and to both Multiple
                    // slots.
                    X = 248,
                    Y = 380,
                    Width = 100,
                    Height = 100,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 56,
                        Y = 0,
                    }
                },
                new NumberTexture()
                {
                    X = 248,
                    Y = 640,
                    Width = 100,
                    Height = 100,
                    ReferencePoint = Amaoto.ReferencePoint.BottomCenter,
                    Spacing = new Support.Theme.Point()
                    {
                        X = 56,
                        Y = 0,
                    }
                }
            ]
        },
    };

    /// <summary>
    /// 50000 is a twentieth of GoGoSplash's 1000000, in the same unit.
    /// </summary>
    public int ComboAnimationTime { get; set; } = 50000;
}
