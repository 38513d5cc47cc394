/*
 * Draws text labels as OpenGL bitmap glyphs and supplies an abstract base for bitmap glyphs that
 * keeps a fixed cell height. The overloads that take a System.Drawing.Font wrap it in a
 * BitmapGlyphFont with no anti-aliasing and an empty color, then pass it to the overload that
 * takes a BitmapGlyphFont. Draw checks that the current raster position is valid, shifts it to the
 * first character with an empty GL.Bitmap call, and then calls Draw on each glyph in list order.
 */
using System.Drawing;
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    /// <summary>
    /// 文字列ラベルクラス。文字を円滑にハンドルできる。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class BitmapTextLabel : TextLabel<BitmapGlyph, BitmapGlyphFont>
    {
        /// <summary>
        /// 指定した文字列と設定で文字列ラベルクラスのインスタンスを作る。
        /// </summary>
        /// <param name="text">ラベルの中身のString文字列</param>
        /// <param name="font">System.Drawing.Fontフォント情報</param>
        /// <param name="layout">レイアウト</param>
        /// <param name="charSpace">字送りの幅倍率(1が通常幅)</param>
        /// <param name="lineSpace">行送りの幅倍率(1が通常幅)</param>
        /// <param name="dictionary">グリフ辞書</param>
        public BitmapTextLabel(string text, Font font, TextLayout layout, float charSpace, float lineSpace, BitmapGlyphDictionary dictionary) : this(text, new BitmapGlyphFont(font, AntiAliasFormat.None, Color.Empty), layout, charSpace, lineSpace, dictionary) { }

        /// <summary>
        /// 指定した文字列と設定で文字列ラベルクラスのインスタンスを作る。
        /// </summary>
        /// <param name="text">ラベルの中身のString文字列</param>
        /// <param name="fontInfo">詳細なBitmapフォント情報</param>
        /// <param name="layout">レイアウト</param>
        /// <param name="charSpace">字送りの幅倍率(1が通常幅)</param>
        /// <param name="lineSpace">行送りの幅倍率(1が通常幅)</param>
        /// <param name="dictionary">グリフ辞書</param>
        public BitmapTextLabel(
            string text, BitmapGlyphFont fontInfo, TextLayout layout, float charSpace, float lineSpace, BitmapGlyphDictionary dictionary
            ) : base(text, fontInfo, layout, fontInfo.font.GdiVerticalFont, charSpace, lineSpace, dictionary) { }

        /// <summary>
        /// 文字の設定無しで文字列ラベルクラスのインスタンスを作る。
        /// </summary>
        /// <param name="layout">レイアウト</param>
        /// <param name="charSpace">字送りの幅倍率(1が通常幅)</param>
        /// <param name="lineSpace">行送りの幅倍率(1が通常幅)</param>
        public BitmapTextLabel(TextLayout layout, float charSpace, float lineSpace) : base(layout, charSpace, lineSpace) { }

        /// <summary>
        /// 文字列ラベルを描画する。
        /// </summary>
        public override void Draw()
        {
            // An empty label returns here, before the raster position is read or moved.
            System.Collections.Generic.IList<BitmapGlyph> list = CharList;
            if (list.Count == 0) { return; }

            // OpenGL ignores bitmap drawing while the current raster position is invalid, for
            // example after it was clipped, so nothing is drawn in that case.
            bool[] valid = new bool[1];
            GL.GetBoolean(GetPName.CurrentRasterPositionValid, valid);
            if (!valid[0]) { return; }

            float[] position = FirstCharPosition;
            float[] offset = OffsetToOrigin;
            // A zero-sized bitmap with null data draws no pixels but still adds the move values to
            // the raster position. For example, position (10, 20) plus offset (-2, 5) moves it by
            // (8, 25).
            GL.Bitmap(0, 0, 0, 0, position[0] + offset[0], position[1] + offset[1], (byte[])null);

            // Glyphs are drawn in stored order, starting from the raster position set just above.
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Draw();
            }
        }

        /// <summary>
        /// 文字列を追加する。
        /// </summary>
        /// <param name="text">String文字列</param>
        /// <param name="font">System.Drawing.Fontフォント情報</param>
        /// <param name="dictionary">グリフ辞書</param>
        public void AddText(string text, Font font, BitmapGlyphDictionary dictionary)
        {
            AddText(text, new BitmapGlyphFont(font, AntiAliasFormat.None, Color.Empty), dictionary);
        }

        /// <summary>
        /// 指定した文字を追加する。
        /// </summary>
        /// <param name="c">文字</param>
        /// <param name="font">System.Drawing.Fontフォント情報</param>
        /// <param name="dictionary">グリフ辞書</param>
        public void AddText(char c, Font font, BitmapGlyphDictionary dictionary)
        {
            AddText(c, new BitmapGlyphFont(font, AntiAliasFormat.None, Color.Empty), dictionary);
        }
    }

    /// <summary>
    /// ビットマップで描画するグリフの基底クラス。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class BitmapGlyph : GlyphBase
    {
        /// <summary>
        /// The cell height given to the constructor cannot change later and is returned as
        /// CellHeight.
        /// </summary>
        readonly float fontHeight;
        public override float CellHeight { get { return fontHeight; } }

        public BitmapGlyph(char c, float cellHeight, bool vertical, bool isBreakLine, bool isControl) : base(c, vertical, isBreakLine, isControl)
        {
            this.fontHeight = cellHeight;
        }

        /// <summary>
        /// Layout does no measuring of its own and only calls ResetMetrics.
        /// </summary>
        public override void Layout()
        {
            ResetMetrics();
        }
    }
}
