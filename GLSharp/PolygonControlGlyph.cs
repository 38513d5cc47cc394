/*
 * A zero-size control glyph that carries a value of type T and, when drawn, passes itself and that
 * value to a handler given at construction, so arbitrary drawing or state changes can sit inside a
 * glyph list. Dispose marks the glyph disposed and then raises its Disposed event.
 */
using System;
using Gdi = System.Drawing;
using OpenTK.Graphics.OpenGL;

namespace GLSharp {
    /// <summary>
    /// 何らかのオブジェクトを表現するグリフ（文字）。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PolygonControlGlyph<T> : PolygonGlyph {
        public T args;
        public delegate void DrawGlyphEventHandler(PolygonControlGlyph<T> sender, T args);

        private event DrawGlyphEventHandler DrawGlyph;

        private event EventHandler Disposed;

        /// <summary>
        /// Built with no handler, so Draw does nothing.
        /// </summary>
        public PolygonControlGlyph()
            : base('\0', 0, false, 0, false, true) {
        }
        public PolygonControlGlyph(DrawGlyphEventHandler drawGlyph, T args)
            : base('\0', 0, false, 0, false, true) {
            this.DrawGlyph += drawGlyph;
            this.args = args;
        }
                
        public override void Draw() {
            OnDrawGlyph();
        }

        public virtual void OnDrawGlyph() {
            DrawGlyphEventHandler dge = this.DrawGlyph;
            if (dge != null) {
                dge(this, args);
            }
        }

        /// <summary>
        /// このインスタンスのコピーを返す。
        /// </summary>
        public override object Clone() {
            // The memberwise copy keeps the same handler delegates and the same args reference, so
            // both copies call the same code with the same value.
            return MemberwiseClone();
        }

        public override void Dispose() {
            base.Dispose();
            OnDisposed();
        }

        public virtual void OnDisposed() {
            EventHandler eh = this.Disposed;
            if (eh != null) {
                eh(this, EventArgs.Empty);
            }
        }
    }
}
