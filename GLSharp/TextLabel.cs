/*
 * Keeps a label's string and a parallel list of glyph copies taken from a glyph dictionary, one
 * per character, and turns the layout settings into metrics and drawing offsets for a subclass's
 * Draw. Incoming text is normalized by dropping carriage returns and turning tabs into four
 * spaces, which keeps text and glyph list index-aligned. LayOutText passes the glyph list to
 * TextLayouter for the whole-text and per-line metrics, and CalcOffsetToOrigin then derives the
 * first-line start offset and the origin offset. Adding or removing text does not lay out again,
 * so LayOutText must be called before metrics and offsets match the glyphs.
 */
using System;
using System.Collections.Generic;

namespace GLSharp {
    /// <summary>
    /// レイアウトされた文字列を管理し、描画機能を提供する。
    /// </summary>
    /// <typeparam name="Glyph">文字。</typeparam>
    /// <typeparam name="GlyphFont">文字に対応するフォントオブジェクト。</typeparam>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class TextLabel<Glyph, GlyphFont> : ICloneable
        where Glyph : IGlyph, ICloneable
        where GlyphFont : class, IGlyphFont, IEquatable<GlyphFont> {
        /// <summary>
        /// ラベルに表示する文字列。
        /// </summary>
        private string text;
        /// <summary>
        /// ラベルの文字リスト。<br/>
        /// LayOutTextメソッドで文字列の長さと並びをこのリストに合わせる。
        /// </summary>
        private List<Glyph> charList = new List<Glyph>();
        /// <summary>
        /// ラベルの文字間隔。<br/>
        /// 1で通常。
        /// </summary>
        private float charSpace;
        /// <summary>
        /// ラベルの行間隔。<br/>
        /// 1で通常。
        /// </summary>
        private float lineSpace;
        /// <summary>
        /// ラベルの文字間隔。<br/>
        /// 1で通常。
        /// </summary>
        private float charSpace_1 = 1;
        /// <summary>
        /// ラベルの行間隔。<br/>
        /// 1で通常。
        /// </summary>
        private float lineSpace_1 = 1;
        /// <summary>
        /// 文字のレイアウト形式。
        /// </summary>
        private TextLayout layout;
        /// <summary>
        /// 文字を縦向きに描画する場合はtrue。<br />
        /// 初期値はfalse。
        /// </summary>
        private bool verticalText;
        /// <summary>
        /// 文字列全体のメトリクス。
        /// </summary>
        private Metrics textMetrics = new Metrics();
        /// <summary>
        /// 各行のメトリクス。
        /// </summary>
        private List<Metrics> lineMetrics = new List<Metrics>();
        /// <summary>
        /// 文字列の描画開始座標を示すオフセットベクトル。
        /// </summary>
        private float[] offset = new float[3];
        /// <summary>
        /// 描画した文字列の原点。<br/>
        /// 初期値はLastBaseLineLeft。
        /// </summary>
        private TextOrigin originType = TextOrigin.LastBaseLineLeft;
        /// <summary>
        /// オブジェクトの幾何中心を描画した文字列の原点に移動するオフセットベクトル。
        /// </summary>
        private float[] offsetToOrigin = new float[3];
        /// <summary>
        /// 描画を行います。<br />
        /// オブジェクトの状態も特に変更しません。
        /// </summary>
        public abstract void Draw();
        /// <summary>
        /// 描画する文字列。
        /// </summary>
        public string Text {
            get {
                return text;
            }
        }
        /// <summary>
        /// ラベルの文字リスト。
        /// </summary>
        public IList<Glyph> CharList {
            get {
                // Returns the live list, so changes made through it are seen by the label but are
                // not laid out until LayOutText runs.
                return charList;
            }
        }
        /// <summary>
        /// ラベルの文字間隔。<br/>
        /// 値が大きいほど文字の間隔が開き、小さいと接近する。
        /// </summary>
        public float CharSpace {
            get {
                return charSpace;
            }
            set {
                // Keeps charSpace_1 at one plus the spacing; for example, a spacing of 0.2 gives
                // 1.2.
                charSpace = value;
                charSpace_1 = 1 + charSpace;
            }
        }
        /// <summary>
        /// ラベルの行間隔。<br/>
        /// 値が大きいほど文字の間隔が開き、小さいと接近する。
        /// </summary>
        public float LineSpace {
            get {
                return lineSpace;
            }
            set {
                // Follows the same rule as CharSpace: lineSpace_1 becomes one plus the value.
                lineSpace = value;
                lineSpace_1 = 1 + lineSpace;
            }
        }
        /// <summary>
        /// レイアウトを参照する。<br/>
        /// レイアウトを変更するにはLayOutText(TextLayout layout)メソッドを使う。
        /// </summary>
        public TextLayout Layout {
            get {
                return layout;
            }
        }
        /// <summary>
        /// 文字を縦向きに描画する場合はtrue。<br />
        /// </summary>
        public bool VerticalText {
            get {
                return verticalText;
            }
            set {
                // Changing this does not lay out again; call LayOutText for the metrics to follow.
                verticalText = value;
            }
        }
        /// <summary>
        /// 現在の文字列のメトリクス。
        /// </summary>
        public Metrics TextMetrics {
            get {
                return textMetrics;
            }
        }
        /// <summary>
        /// 各行のメトリクス。
        /// </summary>
        public IList<Metrics> LineMetrics {
            get {
                // The wrapper stops callers from adding or removing lines, but the Metrics objects
                // inside are the label's own.
                return lineMetrics.AsReadOnly();
            }
        }
        /// <summary>
        /// 文字列の描画開始座標を示すオフセットベクトル。
        /// </summary>
        public float[] FirstCharPosition {
            get {
                // Returns a copy, so callers cannot change the stored offset.
                return (float[])offset.Clone();
            }
        }
        /// <summary>
        /// TextLabelクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="text">ラベルに表示する文字列。</param>
        /// <param name="glyphFont">文字に対応するフォントオブジェクト。</param>
        /// <param name="layout">文字のレイアウト形式。</param>
        /// <param name="vertical">縦向きに文字を並べる場合はtrue。</param>
        /// <param name="charSpace">ラベルの文字間隔。値が大きいほど文字の間隔が開き、小さいと接近する。</param>
        /// <param name="lineSpace">ラベルの行間隔。値が大きいほど文字の間隔が開き、小さいと接近する。</param>
        /// <param name="dictionary">ラベルに含まれるすべての文字が登録されているディクショナリ。違う場合は動作を保証しない。</param>
        public TextLabel(string text, GlyphFont glyphFont, TextLayout layout, bool vertical, float charSpace, float lineSpace, GlyphDictionary<Glyph, GlyphFont> dictionary) {
            // The dictionary is checked before anything is stored; a null text fails later, on the
            // Replace call.
            if (dictionary == null) {
                throw new ArgumentException("引数dictionaryにnullを指定することはできません。", "dictionary");
            }
            // For example, "a", tab, "b", carriage return, line feed becomes "a    b" plus the
            // line feed, which is seven characters and therefore seven glyphs.
            text = text.Replace("\r", "").Replace("\t", "    ");

            this.text = text;
            this.verticalText = vertical;
            // Set through the properties so that the one-plus spacing fields are updated too.
            this.CharSpace = charSpace;
            this.LineSpace = lineSpace;
            this.layout = layout;
            for (int i = 0; i < text.Length; i++) {
                // The indexer hands back a copy for every character, so repeated characters get
                // separate glyphs and layout can change each glyph's metrics without affecting the
                // cache.
                charList.Add(dictionary[glyphFont, text[i]]);
            }
            // Runs after the glyph list is full, so the label starts with metrics and offsets that
            // match its glyphs.
            LayOutText(this.layout);
        }

        /// <summary>
        /// TextLabelクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="layout">文字のレイアウト形式。</param>
        /// <param name="charSpace">ラベルの文字間隔。値が大きいほど文字の間隔が開き、小さいと接近する。</param>
        /// <param name="lineSpace">ラベルの行間隔。値が大きいほど文字の間隔が開き、小さいと接近する。</param>
        public TextLabel(TextLayout layout, float charSpace, float lineSpace) {
            // No layout runs here: the metrics stay as freshly built, the line list is empty and
            // both offsets are zero until text is added and LayOutText is called.
            text = "";
            this.CharSpace = charSpace;
            this.LineSpace = lineSpace;
            this.layout = layout;
        }

        /// <summary>
        /// 文字を再度指定して文字を再構築する。
        /// </summary>
        /// <param name="text">ラベルに表示する文字列。</param>
        /// <param name="glyphFont">文字に対応するフォントオブジェクト。</param>
        /// <param name="dictionary">ラベルに含まれるすべての文字が登録されているディクショナリ。</param>
        public void RebuildText(string text, GlyphFont glyphFont, GlyphDictionary<Glyph, GlyphFont> dictionary) {
            if (dictionary == null) {
                throw new ArgumentException("引数dictionaryにnullを指定することはできません。", "dictionary");
            }
            // Uses the same normalization as the constructor so that text and glyph list stay
            // index-aligned.
            text = text.Replace("\r", "").Replace("\t", "    ");

            this.text = text;
            this.charList.Clear();

            for (int i = 0; i < text.Length; i++) {
                charList.Add(dictionary[glyphFont, text[i]]);
            }
            // Lays out with the current layout, spacing and vertical setting.
            LayOutText(this.layout);
        }

        /// <summary>
        /// ラベルに描画する文字をすべて消去する。
        /// </summary>
        public void ClearText() {
            text = "";
            charList.Clear();
            // Lays out the empty list so that metrics and offsets are recomputed for the empty
            // label.
            LayOutText();
        }
        /// <summary>
        /// 指定した箇所から削除する
        /// </summary>
        /// <param name="startIndex">削除する文字の開始位置</param>
        /// <param name="count">削除する文字数</param>
        public void RemoveText(int startIndex, int count) {
            // Both calls use the same range because text and charList are index-aligned; an
            // out-of-range request throws from String.Remove before the list is touched. No layout
            // runs afterwards.
            text = text.Remove(startIndex, count);
            charList.RemoveRange(startIndex, count);
        }

        /// <summary>
        /// ラベルに文字列を追加する。
        /// </summary>
        /// <param name="text">文字列。</param>
        /// <param name="glyphFont">文字列に対応するフォントオブジェクト。</param>
        /// <param name="dictionary">ラベルに含まれるすべての文字が登録されているディクショナリ。違う場合は動作を保証しない。</param>
        public void AddText(string text, GlyphFont glyphFont, GlyphDictionary<Glyph, GlyphFont> dictionary) {
            text = text.Replace("\r", "").Replace("\t", "    ");
            // Appends to both the text and the glyph list without laying out again.
            this.text = this.text + text;
            for (int i = 0; i < text.Length; i++) {
                charList.Add(dictionary[glyphFont, text[i]]);
            }
        }
        public void AddText(char c, GlyphFont glyphFont, GlyphDictionary<Glyph, GlyphFont> dictionary) {
            // Mirrors the string normalization for a single character: a carriage return is
            // ignored, and a tab adds four space glyphs and four spaces to the text.
            if(c == '\r')
                return;
            if (c == '\t') {
                for (int i = 0; i < 4; i++)
                    charList.Add(dictionary[glyphFont, ' ']);
                text = text + "    ";
                return;
            }
            charList.Add(dictionary[glyphFont, c]);
            text = text + c;
        }

        /// <summary>
        /// 描画した文字列の原点。
        /// </summary>
        public TextOrigin Origin {
            get {
                return originType;
            }
            set {
                // Setting the same origin does nothing; otherwise only the offsets are recomputed
                // from the current metrics, since the origin does not change the layout itself.
                if (value == originType)
                    return;
                originType = value;
                CalcOffsetToOrigin();
            }
        }
        /// <summary>
        /// オブジェクトの幾何中心を描画した文字列の原点に移動するオフセットベクトル。
        /// </summary>
        public float[] OffsetToOrigin {
            get {
                // Returns a copy, so callers cannot change the stored offset.
                return (float[])offsetToOrigin.Clone();
            }
        }

        /// <summary>
        /// Derives two vectors from the current metrics: offset, the start of the first line, and
        /// offsetToOrigin, the shift that puts the chosen origin at the drawing point. Both treat
        /// textMetrics.cellX as the full width and lineMetrics[0] as the first line.
        /// </summary>
        private void CalcOffsetToOrigin() {
            // With no lines only offset is zeroed; offsetToOrigin keeps its previous values.
            if (lineMetrics.Count == 0) {
                offset[0] = 0; offset[1] = 0; offset[2] = 0;
                return;
            }
            switch (layout) {
                case TextLayout.Center:
                    // Centers the first line within the full width; for example, a total cellX of
                    // 10 and a first-line cellX of 6 give 2.
                    offset[0] = (textMetrics.cellX - lineMetrics[0].cellX) * 0.5f;
                    break;
                case TextLayout.Right:
                    // Right alignment shifts by the full difference, which is 4 in the same
                    // example.
                    offset[0] = textMetrics.cellX - lineMetrics[0].cellX;
                    break;
                default:
                    offset[0] = 0;
                    break;
            }
            // Vertical distance from the text's cellY to the first line's cellY; the
            // first-baseline origins below cancel it.
            offset[1] = textMetrics.cellY - lineMetrics[0].cellY;
            offset[2] = 0;

            switch (originType) {
                case TextOrigin.FirstBaseLineLeft:
                    // First-baseline origins undo the first-line vertical offset, and their
                    // horizontal parts use the full text width.
                    offsetToOrigin[0] = 0;
                    offsetToOrigin[1] = -offset[1];
                    break;
                case TextOrigin.FirstBaseLineCenter:
                    offsetToOrigin[0] = textMetrics.cellX * -0.5f;
                    offsetToOrigin[1] = -offset[1];
                    break;
                case TextOrigin.FirstBaseLineRight:
                    offsetToOrigin[0] = -textMetrics.cellX;
                    offsetToOrigin[1] = -offset[1];
                    break;
                case TextOrigin.LastBaseLineCenter:
                    // Last-baseline origins keep a vertical shift of zero; LastBaseLineLeft, the
                    // default origin, reaches the default branch and gets no shift at all.
                    offsetToOrigin[0] = textMetrics.cellX * -0.5f;
                    offsetToOrigin[1] = 0;
                    break;
                case TextOrigin.LastBaseLineRight:
                    offsetToOrigin[0] = -textMetrics.cellX;
                    offsetToOrigin[1] = 0;
                    break;
                case TextOrigin.TopLeft:
                    // Box-based origins start from the negated black-box origin and then move by
                    // half of the black box or all of it.
                    offsetToOrigin[0] = -textMetrics.originX;
                    offsetToOrigin[1] = -textMetrics.originY;
                    break;
                case TextOrigin.TopCenter:
                    offsetToOrigin[0] = -textMetrics.originX + textMetrics.blackBoxX * -0.5f;
                    offsetToOrigin[1] = -textMetrics.originY;
                    break;
                case TextOrigin.TopRight:
                    offsetToOrigin[0] = -textMetrics.originX - textMetrics.blackBoxX;
                    offsetToOrigin[1] = -textMetrics.originY;
                    break;
                case TextOrigin.CenterLeft:
                    offsetToOrigin[0] = -textMetrics.originX;
                    offsetToOrigin[1] = -textMetrics.originY + textMetrics.blackBoxY * 0.5f;
                    break;
                case TextOrigin.Center:
                    // For example, originX 0.1, originY 1, blackBoxX 4 and blackBoxY 3 give an
                    // offset of (-2.1, 0.5).
                    offsetToOrigin[0] = -textMetrics.originX + textMetrics.blackBoxX * -0.5f;
                    offsetToOrigin[1] = -textMetrics.originY + textMetrics.blackBoxY * 0.5f;
                    break;
                case TextOrigin.CenterRight:
                    offsetToOrigin[0] = -textMetrics.originX - textMetrics.blackBoxX;
                    offsetToOrigin[1] = -textMetrics.originY + textMetrics.blackBoxY * 0.5f;
                    break;
                case TextOrigin.BottomLeft:
                    offsetToOrigin[0] = -textMetrics.originX;
                    offsetToOrigin[1] = -textMetrics.originY + textMetrics.blackBoxY;
                    break;
                case TextOrigin.BottomCenter:
                    offsetToOrigin[0] = -textMetrics.originX + textMetrics.blackBoxX * -0.5f;
                    offsetToOrigin[1] = -textMetrics.originY + textMetrics.blackBoxY;
                    break;
                case TextOrigin.BottomRight:
                    offsetToOrigin[0] = -textMetrics.originX - textMetrics.blackBoxX;
                    offsetToOrigin[1] = -textMetrics.originY + textMetrics.blackBoxY;
                    break;
                default:
                    offsetToOrigin[0] = 0;
                    offsetToOrigin[1] = 0;
                    break;
            }
            // Every origin stays in the XY plane.
            offsetToOrigin[2] = 0;
        }

        /// <summary>
        /// 文字列を現在の設定で再度レイアウトする。
        /// </summary>
        public void LayOutText() {
            // textMetrics is replaced through the out parameter, and lineMetrics is handed over
            // together with the raw spacing values.
            TextLayouter.LayOut(charList, layout, verticalText, charSpace, lineSpace, out textMetrics, lineMetrics);

            // With no lines, the start offset is zeroed and the origin offset is not recalculated.
            if (lineMetrics.Count == 0) {
                offset[0] = 0; offset[1] = 0; offset[2] = 0;
                return;
            }
            
            CalcOffsetToOrigin();
        }
        /// <summary>
        /// 文字列を想定した設定で再度レイアウトする。
        /// </summary>
        /// <param name="layout">文字のレイアウト形式。</param>
        /// <param name="charSpace">ラベルの文字間隔。値が大きいほど文字の間隔が開き、小さいと接近する。</param>
        /// <param name="lineSpace">ラベルの行間隔。値が大きいほど文字の間隔が開き、小さいと接近する。</param>
        public void LayOutText(TextLayout layout, float charSpace, float lineSpace) {
            // Stores the given values and lays out again.
            this.layout = layout;
            this.charSpace = charSpace;
            this.lineSpace = lineSpace;
            LayOutText();
        }
        /// <summary>
        /// 文字列を想定した設定で再度レイアウトする。
        /// </summary>
        /// <param name="layout">文字のレイアウト形式。</param>
        public void LayOutText(TextLayout layout) {
            // Only the layout changes; spacing and the vertical setting stay as they are.
            this.layout = layout;
            LayOutText();
        }

        /// <summary>
        /// ラベルのAABBを求める。
        /// </summary>
        /// <returns>AABB。</returns>
        public AABB GetAABB() {
            // The box comes from the whole-text metrics shifted by the origin offset; the
            // first-line offset is not included, and the vertical flag is passed along.
            return textMetrics.ToAABB(offsetToOrigin[0], offsetToOrigin[1], offsetToOrigin[2], verticalText);
        }

        /// <summary>
        /// このインスタンスのコピーを返す。
        /// </summary>
        public object Clone() {
            // MemberwiseClone alone would leave the glyph list, the line metrics, the text metrics
            // and both offset arrays shared with this label, so each of them is replaced below;
            // the string and the scalar settings can stay as copied.
            TextLabel<Glyph, GlyphFont> tl = (TextLabel<Glyph, GlyphFont>)MemberwiseClone();

            tl.charList = ArrayCloner.CloneCloneable<Glyph>(charList);
            tl.lineMetrics = ArrayCloner.CloneCloneable<Metrics>(lineMetrics);
            tl.textMetrics = (Metrics)textMetrics.Clone();
            tl.offset = (float[])offset.Clone();
            tl.offsetToOrigin = (float[])offsetToOrigin.Clone();

            return tl;
        }
    }
}
