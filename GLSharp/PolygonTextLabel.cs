/*
 * Binds the generic text label to polygon glyphs and fonts and draws the laid-out glyph list with
 * OpenGL. Draw saves state and moves to the start position plus the origin offset computed by the
 * base class. It then lets each glyph draw and advance the matrix in list order. The AddText
 * overloads build a PolygonGlyphFont with deviation 0 and POLYGONS format before delegating to the
 * base class.
 */
using System;
using System.Collections.Generic;
using Gdi = System.Drawing;
using OpenTK.Graphics.OpenGL;

namespace GLSharp {
    /// <summary>
    /// ポリゴン文字で構成された文字列情報を管理し、レイアウトを行う。<br />
    /// また文字列の描画も行う。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PolygonTextLabel : TextLabel<PolygonGlyph, PolygonGlyphFont> {
        /// <summary>
        /// 空の文字列でPolygonTextLabelクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="layout">文字のレイアウト形式。</param>
        /// <param name="charSpace">ラベルの文字間隔。</param>
        /// <param name="lineSpace">ラベルの行間隔。</param>
        public PolygonTextLabel(TextLayout layout, float charSpace, float lineSpace) : base(layout, charSpace, lineSpace) {
        }
        /// <summary>
        /// PolygonTextLabelクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="text">ラベルに表示する文字列。</param>
        /// <param name="glyphFont">文字に対応するフォントオブジェクト。</param>
        /// <param name="layout">文字のレイアウト形式。</param>
        /// <param name="charSpace">ラベルの文字間隔。値が大きいほど文字の間隔が開き、小さいと接近する。</param>
        /// <param name="lineSpace">ラベルの行間隔。値が大きいほど文字の間隔が開き、小さいと接近する。</param>
        /// <param name="dictionary">ラベルに含まれるすべての文字が登録されているディクショナリ。違う場合は動作を保証しない。</param>
        public PolygonTextLabel(string text, PolygonGlyphFont glyphFont, TextLayout layout, float charSpace, float lineSpace, PolygonGlyphDictionary dictionary)
            : base(text, glyphFont, layout,glyphFont.font.GdiVerticalFont, charSpace, lineSpace, dictionary) { 
        }
        /// <summary>
        /// PolygonTextLabelクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="text">ラベルに表示する文字列。</param>
        /// <param name="font">文字に対応するフォントオブジェクト。</param>
        /// <param name="size">フォントのサイズ。1.0が標準。</param>
        /// <param name="extrusion">押し出し比率。フォントサイズに対する割合。</param>
        /// <param name="layout">文字のレイアウト形式。</param>
        /// <param name="charSpace">ラベルの文字間隔。値が大きいほど文字の間隔が開き、小さいと接近する。</param>
        /// <param name="lineSpace">ラベルの行間隔。値が大きいほど文字の間隔が開き、小さいと接近する。</param>
        /// <param name="dictionary">ラベルに含まれるすべての文字が登録されているディクショナリ。違う場合は動作を保証しない。</param>
        public PolygonTextLabel(string text, Gdi.Font font, float size, float extrusion, TextLayout layout, float charSpace, float lineSpace, PolygonGlyphDictionary dictionary)
            : base(text, new PolygonGlyphFont(font, size, 0, extrusion, OutlineFontFormat.POLYGONS), layout, font.GdiVerticalFont, charSpace, lineSpace, dictionary) { 
        }

        /// <summary>
        /// 文字列をディスプレイリストに基づいて描画を行う。
        /// </summary>
        public override void Draw() {
            IList<PolygonGlyph> list = CharList;
            // An empty label returns before pushing any state, so nothing needs restoring.
            if (list.Count == 0) {
                return;
            }
            // Control glyphs in the list may enable or disable states such as color material;
            // popping these attribute groups at the end undoes that for the caller.
            GL.PushAttrib(AttribMask.PolygonBit | AttribMask.EnableBit);
            GL.PushMatrix();
            // Character glyphs scale their display lists with GL.Scale, which also scales normals;
            // Normalize rescales them to unit length so lighting stays correct.
            GL.Enable(EnableCap.Normalize);
            if (VerticalText) {
                // Vertical text is drawn by turning the whole horizontally laid-out frame a
                // quarter turn about Z.
                GL.Rotate(-90, 0, 0, 1);
            }
            float[] first = FirstCharPosition;
            float[] offsets = OffsetToOrigin;
            // FirstCharPosition aligns the first line for Center or Right layout, and
            // OffsetToOrigin moves the chosen origin to the current point; both getters return
            // copies.
            GL.Translate(first[0] + offsets[0], first[1] + offsets[1], first[2] + offsets[2]);

            for (int i = 0; i < list.Count; i++) {
                // Each character glyph draws and then translates by its cell advance, so the next
                // glyph starts where this one ends, and the list order is the drawing order.
                list[i].Draw();
            }
            // Restores the caller's matrix, discarding all the glyph advances.
            GL.PopMatrix();
            GL.PopAttrib();
        }

        /// <summary>
        /// ディクショナリに指定されていない文字が含まれる場合は文字列を指定された設定で作成しそれを追加する。
        /// </summary>
        /// <param name="text">文字列。</param>
        /// <param name="font">文字列に対応するフォントオブジェクト。</param>
        /// <param name="size">フォントのサイズ。1.0が標準。</param>
        /// <param name="extrusion">押し出し比率。フォントサイズに対する割合。</param>
        /// <param name="dictionary">ラベルに含まれるすべての文字が登録されているディクショナリ。</param>
        public void AddText(string text, Gdi.Font font, float size, float extrusion, PolygonGlyphDictionary dictionary) {
            // Size and extrusion are not part of PolygonGlyphFont equality, so this matches any
            // cached entry with the same font name, style and vertical flag, deviation 0 and
            // POLYGONS format.
            PolygonGlyphFont glyphFont = new PolygonGlyphFont(font, size, 0, extrusion, OutlineFontFormat.POLYGONS);
            AddText(text, glyphFont, dictionary);
        }
        /// <summary>
        /// ディクショナリに指定されていない文字の場合はその文字を指定された設定で作成しそれを追加する。
        /// </summary>
        /// <param name="c">文字。</param>
        /// <param name="font">指定した文字に対応するフォントオブジェクト。</param>
        /// <param name="size">フォントのサイズ。1.0が標準。</param>
        /// <param name="extrusion">押し出し比率。フォントサイズに対する割合。</param>
        /// <param name="dictionary">ラベルに含まれるすべての文字が登録されているディクショナリ。</param>
        public void AddText(char c, Gdi.Font font, float size, float extrusion, PolygonGlyphDictionary dictionary) {
            // Builds the same font key as the string overload, so single characters and strings
            // added with the same settings share cache entries.
            PolygonGlyphFont glyphFont = new PolygonGlyphFont(font, size, 0, extrusion, OutlineFontFormat.POLYGONS);
            AddText(c, glyphFont, dictionary);
        }
    }
}
