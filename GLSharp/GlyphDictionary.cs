/*
 * Caches glyphs in a two-level map, first keyed by font information (using the font type's
 * equality and hash code) and then by character. Missing glyphs are built through the abstract
 * CreateGlyph with the stored device context. Callers read through the indexer, which returns a
 * clone of the cached glyph, so the cached instance stays as a template and each caller owns its
 * copy. Entries are created lazily by GetGlyph or in bulk by the AddToGlyphDictionary overloads,
 * and Dispose disposes every cached glyph and empties both levels.
 */
using System;
using System.Collections.Generic;
using Gdi = System.Drawing;

namespace GLSharp {
    /// <summary>
    /// 種々の条件により作成される文字のディクショナリを管理する。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class GlyphDictionary<Glyph, GlyphFont> : IDisposable
        where Glyph : IGlyph, ICloneable
        where GlyphFont : class, IGlyphFont, IEquatable<GlyphFont> {

        /// <summary>
        /// Glyphを作成する。
        /// </summary>
        /// <param name="c">作成するGlyphの文字。</param>
        /// <param name="glyphFont">Glyphの作成に使用する図形情報。</param>
        /// <param name="hDC">フォントの描画対象。</param>
        /// <returns>作成したGlyph。</returns>
        protected abstract Glyph CreateGlyph(char c, GlyphFont glyphFont, IntPtr hDC);

        /// <summary>
        /// フォントの描画対象。GlyphDictionary()のコンストラクタで指定する。
        /// </summary>
        private IntPtr hDC;

        public abstract float DrawText(string text, GlyphFont glyphFont);

        /// <summary>
        /// The handle is read only when a glyph is created, so a new value affects glyphs built
        /// afterwards and leaves cached ones as they are.
        /// </summary>
        public IntPtr HDC {
            get {
                return hDC;
            }
            set {
                hDC = value;
            }
        }

        /// <summary>
        /// フォント情報と文字に対応する辞書。
        /// </summary>
        private Dictionary<GlyphFont, Dictionary<char, Glyph>> glyphDictionary = new Dictionary<GlyphFont, Dictionary<char, Glyph>>();

        public GlyphDictionary(IntPtr hDC) {
            this.hDC = hDC;
        }

        /// <summary>
        /// ディクショナリに格納されているGlyphオブジェクトの総数を返す。
        /// </summary>
        /// <returns>Glyphオブジェクトの総数。</returns>
        public int CountGlyph() {
            // Sums the sizes of the per-font character maps; for example, two fonts holding 95 and
            // 10 glyphs give 105, and an empty dictionary gives 0.
            int i = 0;
            foreach (KeyValuePair<GlyphFont, Dictionary<char, Glyph>> p in glyphDictionary) {
                i += p.Value.Count;
            }
            return i;
        }

        /// <summary>
        /// 指定したフォント情報が辞書に存在しかつ指定した文字のGlyphがある場合はそのコピーを取得し、
        /// 存在しない場合は新しくGlyphを作成して辞書に追加し、そのコピーを取得する。
        /// </summary>
        /// <param name="glyphFont">指定したフォント情報。</param>
        /// <param name="c">作成する文字。</param>
        /// <returns>指定した条件のGlyph。</returns>
        public virtual Glyph this[GlyphFont glyphFont, char c] {
            get {
                // GetGlyph may first create and cache the glyph, but the clone is what is
                // returned, so disposing the returned glyph leaves the cached one usable. For
                // PolygonCharGlyph the clone shares the display list and raises its share count.
                return (Glyph)GetGlyph(glyphFont, c).Clone();
            }
        }

        /// <summary>
        /// 指定したフォント情報と文字に対応するGlyphを取得する。存在しない場合は作成して登録する。
        /// </summary>
        /// <param name="glyphFont">使用する図形情報。</param>
        /// <param name="c">文字。</param>
        /// <returns>登録されているGlyph。</returns>
        protected Glyph GetGlyph(GlyphFont glyphFont, char c) {
            Dictionary<char, Glyph> charDict;
            Glyph glyph;
            // Three cases follow: the font and character are both cached; the font is cached
            // without the character; or the font is unseen, in which case a new character map is
            // created and registered after the glyph is built.
            if (glyphDictionary.TryGetValue(glyphFont, out charDict)) {
                if (charDict.TryGetValue(c, out glyph)) {
                    // A cached glyph that has since been disposed is dropped and rebuilt, so the
                    // indexer never clones a disposed glyph; PolygonCharGlyph's copy constructor
                    // throws for a disposed source.
                    if (glyph.IsDisposed) {
                        charDict.Remove(c);
                        glyph = CreateGlyph(c, glyphFont, hDC);
                        charDict.Add(c, glyph);

                    }
                } else {
                    glyph = CreateGlyph(c, glyphFont, hDC);
                    charDict.Add(c, glyph);

                }
            } else {
                // If CreateGlyph throws here, the new map is never added, so no empty font entry
                // is left behind.
                charDict = new Dictionary<char, Glyph>();
                glyph = CreateGlyph(c, glyphFont, hDC);
                charDict.Add(c, glyph);
                glyphDictionary.Add(glyphFont, charDict);
            }
            return glyph;
        }

        /// <summary>
        /// ディクショナリに指定した文字・形式に対応するGlyphを、指定したライブラリから参照・作成して登録する。
        /// </summary>
        /// <param name="glyphFont">使用する図形情報。</param>
        /// <param name="text">登録する文字を含む文字列。</param>
        public void AddToGlyphDictionary(GlyphFont glyphFont, string text) {
            // Null text is rejected with ArgumentException rather than ArgumentNullException, and
            // empty text returns before any font entry is created.
            if (text == null) {
                throw new ArgumentException("テキストがnullです。", "text");
            }
            if (text.Length == 0) {
                return;
            }
            if (!glyphDictionary.ContainsKey(glyphFont)) {
                glyphDictionary.Add(glyphFont, new Dictionary<char, Glyph>());
            }
            for (int i = 0; i < text.Length; i++) {
                // Characters already cached, including repeats within text, are skipped, so
                // existing entries are kept even if disposed; GetGlyph replaces those when they
                // are next requested.
                if (!glyphDictionary[glyphFont].ContainsKey(text[i])) {
                    glyphDictionary[glyphFont].Add(text[i], CreateGlyph(text[i], glyphFont, hDC));
                }
            }
        }

        /// <summary>
        /// ディクショナリに、指定した範囲のコード値を持つ文字・形式に対応するGlyphを、指定したライブラリから参照・作成して登録する。
        /// </summary>
        /// <remarks>
        /// 例：<br></br>
        /// AddToGlyphDictionary(ゴシック 標準, 0, 0xff)とした場合は、ゴシック 標準の半角英数記号文字をすべて格納する。
        /// </remarks>
        /// <param name="glyphFont">使用する図形情報。</param>
        /// <param name="startChar">範囲内の開始インデックス。</param>
        /// <param name="length">要素数。</param>
        public void AddToGlyphDictionary(GlyphFont glyphFont, ushort startChar, ushort length) {
            // A zero length is rejected before any font entry is created.
            if (length == 0) {
                throw new ArgumentException("作成する文字コードの範囲が0です。", "length");
            }
            if (!glyphDictionary.ContainsKey(glyphFont)) {
                glyphDictionary.Add(glyphFont, new Dictionary<char, Glyph>());
            }
            // length now holds the exclusive end code; for example, startChar 0x20 with length
            // 0x5F gives an end of 0x7F, so codes 0x20 through 0x7E are created.
            length += startChar;
            for (ushort i = startChar; i < length; i++) {
                if (!glyphDictionary[glyphFont].ContainsKey((char)i)) {
                    glyphDictionary[glyphFont].Add((char)i, CreateGlyph((char)i, glyphFont, hDC));
                }
            }
        }

        /// <summary>
        /// 使用済リソースの破棄処理をする。
        /// </summary>
        public virtual void Dispose() {
            // フォント情報ごとの辞書を参照
            Dictionary<GlyphFont, Dictionary<char, Glyph>>.ValueCollection vc = this.glyphDictionary.Values;
            // フォント情報ごと
            foreach (Dictionary<char, Glyph> charDict in vc) {
                // 文字ごと
                Dictionary<char, Glyph>.ValueCollection vc2 = charDict.Values;
                // Each glyph's Dispose runs before the maps are cleared. For PolygonCharGlyph this
                // only lowers the share count, so a display list still used by clones handed out
                // by the indexer stays alive until those clones are disposed too.
                foreach (Glyph glyph in vc2) {
                    // グリフを破棄する
                    glyph.Dispose();
                }
                // フォント情報内のすべての文字を破棄する
                charDict.Clear();
            }
            // すべてのフォント情報を破棄する
            glyphDictionary.Clear();
        }
    }
}
