/*
 * Lays out a list of mixed items, where only items implementing IGlyph count as glyphs: each
 * glyph's Layout is called, its Metrics are read and scaled, and glyphs that are ITextModel are
 * moved to the running pen position with an identity world rotation. LayOut fills an out Metrics
 * for the whole text and a caller-supplied list with one Metrics per line, and every pass steps
 * through the glyphs with GetNextCahrGlyph, starting from index -1. Single-line layout measures
 * and places in one pass. Multi-line layout first measures the lines separated by BreakLine
 * glyphs, then adds each line's descent to the next line's advance, then walks the glyphs again to
 * place models left, right or centre aligned. In that last walk each break glyph's cell advance is
 * rewritten so the pen jumps to the next line's start.
 */
using System;
using System.Collections.Generic;

namespace GLSharp
{
    /// <summary>
    /// This class layout a list of items containing glyphs.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class TextLayouter
    {
        /// <summary>
        /// Returns the index of the next IGlyph after currentIndex with it in next; returns -1 when
        /// currentIndex is already the last index, but list.Count with next null when only
        /// non-glyph items remain, so callers must test next, not the index.
        /// </summary>
        static int GetNextCahrGlyph<T>(IList<T> list, int currentIndex, out IGlyph next)
        {
            next = null;
            int from = currentIndex + 1;
            // Only a currentIndex below -1 reaches this; -1 is the start value the layout loops
            // use.
            if (from < 0) throw new ArgumentException();

            if (!(from < list.Count)) return -1;

            // Skips non-glyph items; e.g. for [glyph, obj, obj] and currentIndex 0, from runs 1,
            // 2, 3 and 3 is returned with next still null.
            while (!(list[from] is IGlyph))
            {
                from++;
                if (!(from < list.Count)) return from;
            }

            // The cast cannot fail, because the loop above only exits here once list[from] is an
            // IGlyph.
            next = (IGlyph)list[from];
            return from;
        }

        /// <summary>
        /// 指定したアイテムリストをGLSharpのメトリクスを元にレイアウトする。
        /// </summary>
        public static void LayOut<T>(IList<T> target, TextLayout layout, bool vertical, float charSpace, float lineSpace, out Metrics textMetrics, List<Metrics> lineMetrics)
        {
            // The out value is assigned before the empty check, so callers get a zeroed Metrics on
            // every path; the caller's lineMetrics list is cleared and refilled, so it must not be
            // null.
            textMetrics = new Metrics();
            lineMetrics.Clear();

            // An empty list leaves textMetrics all zero and lineMetrics empty.
            if (target.Count == 0) { return; }

            // The spacing arguments are extra fractions added to 1, so 0 keeps the natural advance
            // and 0.5 makes it 1.5 times.
            float charMul = charSpace + 1;
            float lineMul = lineSpace + 1;

            // preGlyph is the last glyph before the current one; in the single-line loop only
            // visible glyphs set it, in the multi-line loops breaks set it too.
            IGlyph glyph = null;
            IGlyph preGlyph = null;

            // Sentinels for the highest ascent (largest originY) and the lowest ink bottom
            // (smallest originY - blackBoxY) of the current line; the multi-line pass resets them
            // at each break.
            float maxBaseLine = float.MinValue;
            float minBaseLine = float.MaxValue;

            // Horizontal ink extent trackers: lastedMinX is the current line's left ink edge,
            // firstLineOriginX the smallest left edge over all lines and lastedMaxX the largest
            // right edge.
            float firstLineOriginX = float.MaxValue;
            float lastedMinX = float.MaxValue;
            float lastedMaxX = float.MinValue;

            // isFirstLine is cleared at the first break; isBeginingLine is true until a visible
            // glyph is seen in the current line.
            bool isFirstLine = true;
            bool isBeginingLine = true;

            // Running pen position, passed to TranslateAtWorld for each model and then advanced by
            // the glyph's cell.
            float tempX = 0;
            float tempY = 0;
            float tempZ = 0;

            // One line needs no alignment, so measuring and placing happen in the same walk; the
            // other layouts need the widest line before anything can be placed.
            if (layout == TextLayout.SingleLine)
            {
                Metrics lineMetric = new Metrics();

                int current = -1;
                // The loop condition never ends it in practice; it ends at the null-glyph break
                // below.
                while (current <= target.Count)
                {
                    current = GetNextCahrGlyph<T>(target, current, out glyph);
                    // Tests glyph, which covers both the -1 return and a trailing run of non-glyph
                    // items returning list.Count with a null glyph.
                    if (glyph == null) { break; }

                    glyph.Layout();

                    // A line break gets zero advance, so single-line layout keeps everything on
                    // one line.
                    if (glyph.BreakLine)
                    {
                        glyph.Metrics.cellX = 0;
                        glyph.Metrics.cellY = 0;
                        glyph.Metrics.cellZ = 0;
                    }
                    else
                    {
                        // E.g. a glyph with originY 8 and blackBoxY 10 has its ink bottom at -2,
                        // so it can raise maxBaseLine to 8 and lower minBaseLine to -2.
                        if (maxBaseLine < glyph.Metrics.originY)
                            maxBaseLine = glyph.Metrics.originY;
                        float y = glyph.Metrics.originY - glyph.Metrics.blackBoxY;
                        if (minBaseLine > y) { minBaseLine = y; }

                        // Scales the glyph's own advance in place, so calling LayOut again relies
                        // on glyph.Layout() resetting the metrics first.
                        glyph.Metrics.cellX *= charMul;
                        glyph.Metrics.cellY *= lineMul;

                        if (isBeginingLine)
                        {
                            isBeginingLine = false;
                            firstLineOriginX = glyph.Metrics.originX;

                            // The first glyph's left bearing is excluded so the width starts at
                            // its ink, not at its cell.
                            lineMetric.blackBoxX += glyph.Metrics.cellX - glyph.Metrics.originX;
                        }
                        else
                        {
                            lineMetric.blackBoxX += glyph.Metrics.cellX;
                        }
                        lineMetric.cellX += glyph.Metrics.cellX;

                        // Line height comes from the glyph's CellHeight, not its cellY advance,
                        // and the line keeps the tallest value.
                        float height = glyph.CellHeight * lineMul;
                        if (lineMetric.cellY < height)
                            lineMetric.cellY = height;

                        // Depth of the line is the deepest glyph's blackBoxZ, not a sum.
                        if (lineMetric.blackBoxZ < glyph.Metrics.blackBoxZ)
                            lineMetric.blackBoxZ = glyph.Metrics.blackBoxZ;

                        preGlyph = glyph;
                    }

                    #region モデルの位置設定
                    if (glyph is ITextModel)
                    {
                        ITextModel tm = glyph as ITextModel;
                        // Models are placed at the running pen position before it is advanced by
                        // this glyph.
                        tm.Position.TranslateAtWorld(tempX, tempY, tempZ);
                        tm.Position.RotationMatrixWorld = Matrix.IdentityF;
                    }
                    #endregion

                    // The pen moves only after the model is placed, so each model sits at the
                    // start of its own cell.
                    tempX = tempX + glyph.Metrics.cellX;
                    tempY = tempY + glyph.Metrics.cellY;
                    tempZ = tempZ + glyph.Metrics.cellZ;
                }
                // isBeginingLine is false only if a visible glyph was seen, which guarantees
                // preGlyph is set before its metrics are read.
                if (!isBeginingLine)
                {
                    // Replaces the last glyph's full advance with its ink extent: remove cellX,
                    // add originX + blackBoxX.
                    lineMetric.blackBoxX += -preGlyph.Metrics.cellX + preGlyph.Metrics.originX + preGlyph.Metrics.blackBoxX;
                    // Line ink height runs from the highest baseline offset down to the lowest ink
                    // bottom.
                    lineMetric.blackBoxY = maxBaseLine - minBaseLine;
                    // The line's left ink edge is the first visible glyph's originX, and its top
                    // is the highest ascent.
                    lineMetric.originX = firstLineOriginX;
                    lineMetric.originY = maxBaseLine;
                }
                // Single Line
                lineMetrics.Add(lineMetric);
                // The text metrics equal the single line's metrics; the line entry and textMetrics
                // are separate objects from here on.
                textMetrics = (Metrics)lineMetric.Clone();
            }
            else
            {
                // Measuring pass: metric accumulates the current line and is appended to
                // lineMetrics at each break and once after the loop, so lineMetrics ends with one
                // entry per break plus one.
                Metrics metric = new Metrics();
                int current = -1;
                while (current <= target.Count)
                {
                    current = GetNextCahrGlyph<T>(target, current, out glyph);
                    // Like the single-line loop this tests glyph, which also covers the trailing
                    // non-glyph case.
                    if (glyph == null) { break; }

                    glyph.Layout();

                    if (glyph.BreakLine)
                    {
                        // A line with no visible glyphs would leave the sentinels in place; 0
                        // keeps them out of the sums.
                        if (maxBaseLine == float.MinValue) maxBaseLine = 0;
                        if (minBaseLine == float.MaxValue) minBaseLine = 0;

                        // An empty line still takes one line height so consecutive breaks add
                        // vertical space.
                        if (metric.cellY == 0) metric.cellY = glyph.CellHeight * lineMul;
                        // Records the line's ascent and ink height; with the sentinels zeroed
                        // above, a glyph-less line gets 0 for both.
                        metric.originY = maxBaseLine;
                        metric.blackBoxY = maxBaseLine - minBaseLine;

                        // textMetrics.blackBoxY is built as the first line's ascent, plus each
                        // later line's full advance, plus the last line's descent; e.g. ascent 8,
                        // two later lines of 20, descent 2 gives 50.
                        if (isFirstLine)
                        {
                            isFirstLine = false;
                            // No glyph before the first break means the text starts with an empty
                            // line, measured by the break's cell height.
                            if (preGlyph == null)
                            {
                                textMetrics.originY = glyph.CellHeight * lineMul;
                                textMetrics.blackBoxY += glyph.CellHeight * lineMul;
                            }
                            else
                            {
                                textMetrics.originY = maxBaseLine;
                                textMetrics.blackBoxY += maxBaseLine;
                            }
                        }
                        else
                        {
                            textMetrics.blackBoxY += metric.cellY;
                        }
                        // cellY sums raw line advances here; the descent adjustment after the loop
                        // adds the rest.
                        textMetrics.cellY += metric.cellY;
                        if (textMetrics.cellX < metric.cellX)
                            textMetrics.cellX = metric.cellX;
                        // isBeginingLine false means a visible glyph came before this break, and
                        // since a break resets isBeginingLine, preGlyph is the line's last visible
                        // glyph.
                        if (!isBeginingLine)
                        {
                            metric.blackBoxX += -preGlyph.Metrics.cellX + preGlyph.Metrics.originX + preGlyph.Metrics.blackBoxX;
                        }

                        if (textMetrics.blackBoxZ < metric.blackBoxZ)
                            textMetrics.blackBoxZ = metric.blackBoxZ;

                        // Stores the finished line; the resets below start the next line from zero
                        // and sentinels.
                        lineMetrics.Add(metric);
                        // A fresh Metrics per line, since the previous one is stored in
                        // lineMetrics by reference.
                        metric = new Metrics();
                        maxBaseLine = float.MinValue;
                        minBaseLine = float.MaxValue;
                        isBeginingLine = true;
                    }
                    else
                    {
                        // Only cellX is scaled here; unlike the single-line loop, glyph cellY is
                        // left unscaled and lineMul is applied only through CellHeight.
                        glyph.Metrics.cellX *= charMul;

                        if (maxBaseLine < glyph.Metrics.originY)
                            maxBaseLine = glyph.Metrics.originY;
                        float y = glyph.Metrics.originY - glyph.Metrics.blackBoxY;
                        if (minBaseLine > y) { minBaseLine = y; }

                        float height = glyph.CellHeight * lineMul;
                        if (metric.cellY < height)
                            metric.cellY = height;
                        // blackBoxX starts as the advance sum, trimmed by the first glyph's left
                        // bearing below and by the last glyph's right slack at the break or the
                        // end.
                        metric.cellX += glyph.Metrics.cellX;
                        metric.blackBoxX += glyph.Metrics.cellX;

                        if (isBeginingLine)
                        {
                            isBeginingLine = false;
                            metric.originX = glyph.Metrics.originX;
                            metric.blackBoxX -= glyph.Metrics.originX;

                            if (lastedMinX > glyph.Metrics.originX)
                            {
                                lastedMinX = glyph.Metrics.originX;
                            }
                        }

                        if (metric.blackBoxZ < glyph.Metrics.blackBoxZ)
                            metric.blackBoxZ = glyph.Metrics.blackBoxZ;
                    }
                    // Set for breaks too, so after the loop preGlyph tells whether the text ends
                    // with a break.
                    preGlyph = glyph;
                }

                // The last line has no closing break, so its width is compared with the widest
                // line here.
                if (textMetrics.cellX < metric.cellX)
                    textMetrics.cellX = metric.cellX;

                // A trailing empty line, or text with no glyphs at all, would leave the sentinels
                // unset; 0 keeps them out of the totals.
                if (maxBaseLine == float.MinValue) maxBaseLine = 0;
                if (minBaseLine == float.MaxValue) minBaseLine = 0;

                // Still on the first line means no break occurred, so the total height starts from
                // this line's ascent.
                if (isFirstLine)
                {
                    textMetrics.originY = maxBaseLine;
                    textMetrics.blackBoxY += maxBaseLine;
                }
                else
                {
                    textMetrics.blackBoxY += metric.cellY;
                }

                // Same guard as at breaks: only a line with a visible glyph gets its right slack
                // trimmed.
                if (!isBeginingLine)
                {
                    metric.blackBoxX += -preGlyph.Metrics.cellX + preGlyph.Metrics.originX + preGlyph.Metrics.blackBoxX;
                }

                if (textMetrics.blackBoxZ < metric.blackBoxZ)
                    textMetrics.blackBoxZ = metric.blackBoxZ;

                // Text ending in a break adds one more empty line; otherwise the last line's
                // descent below its baseline is added.
                if (preGlyph == null || !preGlyph.BreakLine)
                    textMetrics.blackBoxY -= minBaseLine;
                else
                    textMetrics.blackBoxY += preGlyph.CellHeight * lineMul;
                // After a trailing break the last metric's cellY is still 0, so nothing is added
                // for it here.
                textMetrics.cellY += metric.cellY;

                // The last line gets its ascent and ink height the same way break-ended lines do.
                metric.originY = maxBaseLine;
                metric.blackBoxY = maxBaseLine - minBaseLine;
                lineMetrics.Add(metric);

                // Post
                float totalCellY = 0;
                float totalBlackBoxY = 0;
                // Each later line is pushed down by the previous line's descent (blackBoxY -
                // originY), so lines of mixed sizes do not overlap; the same amounts grow the
                // totals below.
                if (lineMetrics.Count > 1)
                {
                    // E.g. three lines with cellY 20, 20, 22 whose first two descents are 4 and 2
                    // become 20, 24, 24, giving totalCellY 48.
                    for (int i = 1; i < lineMetrics.Count; i++)
                    {
                        float delta = lineMetrics[i - 1].blackBoxY - lineMetrics[i - 1].originY;
                        totalBlackBoxY += delta;
                        lineMetrics[i].cellY += delta;
                        totalCellY += lineMetrics[i].cellY;
                    }
                }
                // Pen starts at the sum of the adjusted line advances from the first line, since
                // breaks move it down by negative cellY.
                tempY = totalCellY;
                // originY was the first line's ascent above its own baseline; adding totalCellY
                // makes it relative to the last line's baseline at y 0.
                textMetrics.originY += totalCellY;
                textMetrics.cellY += totalBlackBoxY;
                textMetrics.blackBoxY += totalBlackBoxY;

                switch (layout)
                {
                    // Left: every line starts at x 0, which is where tempX stands from its
                    // declaration, since the measuring pass never moves it.
                    case TextLayout.Left:
                        {
                            // tempMetric is the entry for the line being walked; metricsIndex
                            // moves to the next entry at each break.
                            Metrics tempMetric = lineMetrics[0];
                            int metricsIndex = 0;

                            // The extent trackers restart because this walk measures ink positions
                            // as placed rather than as measured.
                            lastedMinX = float.MaxValue;
                            firstLineOriginX = float.MaxValue;
                            lastedMaxX = float.MinValue;
                            isBeginingLine = true;

                            // This walk does not call glyph.Layout again, so it uses the metrics
                            // left by the measuring pass, including the charMul-scaled cellX.
                            current = -1;
                            while (current <= target.Count)
                            {
                                current = GetNextCahrGlyph<T>(target, current, out glyph);
                                if (glyph == null) { break; }

                                if (glyph.BreakLine)
                                {
                                    // The break's own metrics are overwritten so that the common
                                    // pen advance below performs the jump to the next line.
                                    glyph.Metrics.cellX = -tempMetric.cellX;
                                    if (textMetrics.cellX < tempMetric.cellX)
                                        textMetrics.cellX = tempMetric.cellX;
                                    // The break returns the pen to the line start and steps down
                                    // by the next line's advance; lineMetrics has one entry per
                                    // break plus one, so the next index always exists.
                                    glyph.Metrics.cellY = -lineMetrics[metricsIndex + 1].cellY;

                                    // Folds the finished line's left ink edge into the overall
                                    // minimum.
                                    if (firstLineOriginX > lastedMinX)
                                        firstLineOriginX = lastedMinX;
                                    if (!isBeginingLine)
                                    {
                                        // A left-aligned line starts at x 0, so its right ink edge
                                        // is simply originX + blackBoxX from the measuring pass.
                                        float end = tempMetric.originX + tempMetric.blackBoxX;
                                        if (lastedMaxX < end)
                                            lastedMaxX = end;
                                    }

                                    // tempMetric now describes the line after the break.
                                    metricsIndex++;
                                    tempMetric = lineMetrics[metricsIndex];

                                    lastedMinX = float.MaxValue;
                                    isBeginingLine = true;
                                }
                                else
                                {
                                    if (isBeginingLine)
                                    {
                                        isBeginingLine = false;
                                        // tempX is back at 0 whenever a left-aligned line starts,
                                        // so originX alone is the line's left ink edge.
                                        lastedMinX = glyph.Metrics.originX;
                                    }
                                }

                                #region モデルの位置設定
                                if (glyph is ITextModel)
                                {
                                    ITextModel tm = glyph as ITextModel;
                                    tm.Position.TranslateAtWorld(tempX, tempY, tempZ);
                                    tm.Position.RotationMatrixWorld = Matrix.IdentityF;
                                }
                                #endregion

                                tempX = tempX + glyph.Metrics.cellX;
                                tempY = tempY + glyph.Metrics.cellY;
                                tempZ = tempZ + glyph.Metrics.cellZ;
                            }
                            // The last line has no closing break, so it is folded into the width
                            // and extents after the loop.
                            if (textMetrics.cellX < tempMetric.cellX)
                                textMetrics.cellX = tempMetric.cellX;
                            if (firstLineOriginX > lastedMinX)
                                firstLineOriginX = lastedMinX;
                            if (!isBeginingLine)
                            {
                                float end = tempMetric.originX + tempMetric.blackBoxX;
                                if (lastedMaxX < end)
                                    lastedMaxX = end;
                            }

                            // With no visible glyphs the sentinels are replaced by 0, giving
                            // originX 0 and blackBoxX 0.
                            if (firstLineOriginX == float.MaxValue) firstLineOriginX = 0;
                            textMetrics.originX = firstLineOriginX;
                            if (lastedMaxX == float.MinValue) lastedMaxX = 0;
                            // E.g. lines with ink from 1 to 59 and from 2 to 99 give originX 1 and
                            // blackBoxX 98.
                            textMetrics.blackBoxX = lastedMaxX - firstLineOriginX;
                            break;
                        }

                    #region other layout
                    // Right: each line starts at widest width minus its own width, so all lines
                    // end at the widest width.
                    case TextLayout.Right:
                        {
                            Metrics tempMetric = lineMetrics[0];
                            int metricsIndex = 0;

                            lastedMinX = float.MaxValue;
                            firstLineOriginX = float.MaxValue;
                            lastedMaxX = float.MinValue;
                            isBeginingLine = true;

                            // Right alignment starts each line at the widest line's width minus
                            // its own, e.g. widths 100 and 60 start the second line at 40.
                            tempX = textMetrics.cellX - lineMetrics[0].cellX;

                            current = -1;
                            while (current <= target.Count)
                            {
                                current = GetNextCahrGlyph<T>(target, current, out glyph);
                                if (glyph == null) { break; }

                                if (glyph.BreakLine)
                                {
                                    // Moving from the end of line n (at width - w_n + w_n) to the
                                    // start of line n+1 needs -w_{n+1}.
                                    glyph.Metrics.cellX = -lineMetrics[metricsIndex + 1].cellX;
                                    glyph.Metrics.cellY = -lineMetrics[metricsIndex + 1].cellY;

                                    if (firstLineOriginX > lastedMinX)
                                        firstLineOriginX = lastedMinX;
                                    if (!isBeginingLine)
                                    {
                                        float end = textMetrics.cellX - tempMetric.cellX + tempMetric.originX + tempMetric.blackBoxX;
                                        if (lastedMaxX < end)
                                            lastedMaxX = end;
                                    }

                                    metricsIndex++;
                                    tempMetric = lineMetrics[metricsIndex];

                                    lastedMinX = float.MaxValue;
                                    isBeginingLine = true;
                                }
                                else
                                {
                                    if (isBeginingLine)
                                    {
                                        isBeginingLine = false;
                                        // Here lines start away from 0, so the pen position is
                                        // added to the bearing to get the left ink edge.
                                        lastedMinX = tempX + glyph.Metrics.originX;
                                    }
                                }

                                #region モデルの位置設定
                                if (glyph is ITextModel)
                                {
                                    ITextModel tm = glyph as ITextModel;
                                    tm.Position.TranslateAtWorld(tempX, tempY, tempZ);
                                    tm.Position.RotationMatrixWorld = Matrix.IdentityF;
                                }
                                #endregion

                                tempX = tempX + glyph.Metrics.cellX;
                                tempY = tempY + glyph.Metrics.cellY;
                                tempZ = tempZ + glyph.Metrics.cellZ;

                                // preGlyph is updated for every glyph here, including breaks.
                                preGlyph = glyph;
                            }
                            // The last line is folded in after the loop, as in the left case.
                            if (firstLineOriginX > lastedMinX)
                                firstLineOriginX = lastedMinX;
                            if (!isBeginingLine)
                            {
                                float end = textMetrics.cellX - tempMetric.cellX + tempMetric.originX + tempMetric.blackBoxX;
                                if (lastedMaxX < end)
                                    lastedMaxX = end;
                            }

                            // Zero fallback for text with no visible glyphs.
                            if (firstLineOriginX == float.MaxValue) firstLineOriginX = 0;
                            textMetrics.originX = firstLineOriginX;
                            if (lastedMaxX == float.MinValue) lastedMaxX = 0;
                            textMetrics.blackBoxX = lastedMaxX - firstLineOriginX;
                            break;
                        }

                    // Center: each line starts half of its slack in from the left edge of the
                    // widest line.
                    case TextLayout.Center:
                        {
                            Metrics tempMetric = lineMetrics[0];
                            int metricsIndex = 0;

                            lastedMinX = float.MaxValue;
                            firstLineOriginX = float.MaxValue;
                            lastedMaxX = float.MinValue;
                            isBeginingLine = true;

                            // Centring puts each line at half the slack; e.g. widest 100 and line
                            // 60 start at 20.
                            tempX = textMetrics.cellX / 2 - lineMetrics[0].cellX / 2;

                            current = -1;
                            while (current <= target.Count)
                            {
                                current = GetNextCahrGlyph<T>(target, current, out glyph);
                                if (glyph == null) { break; }

                                if (glyph.BreakLine)
                                {
                                    // From the end of a centred line to the next line's start:
                                    // -(w_n / 2) - (w_{n+1} / 2), e.g. 60 then 40 gives -50.
                                    glyph.Metrics.cellX = -lineMetrics[metricsIndex].cellX / 2 - lineMetrics[metricsIndex + 1].cellX / 2;
                                    glyph.Metrics.cellY = -lineMetrics[metricsIndex + 1].cellY;

                                    if (firstLineOriginX > lastedMinX)
                                        firstLineOriginX = lastedMinX;
                                    if (!isBeginingLine)
                                    {
                                        // tempX has not yet moved past the break, so tempX -
                                        // preGlyph.cellX is where the line's last visible glyph
                                        // began, and adding its originX + blackBoxX gives its
                                        // right ink edge.
                                        float end = tempX - preGlyph.Metrics.cellX + preGlyph.Metrics.originX + preGlyph.Metrics.blackBoxX;
                                        if (lastedMaxX < end)
                                            lastedMaxX = end;
                                    }

                                    metricsIndex++;
                                    tempMetric = lineMetrics[metricsIndex];

                                    lastedMinX = float.MaxValue;
                                    isBeginingLine = true;
                                }
                                else
                                {
                                    if (isBeginingLine)
                                    {
                                        isBeginingLine = false;
                                        // The left ink edge as placed is the centred pen position
                                        // plus the first glyph's bearing.
                                        lastedMinX = tempX + glyph.Metrics.originX;
                                    }
                                }

                                #region モデルの位置設定
                                if (glyph is ITextModel)
                                {
                                    ITextModel tm = glyph as ITextModel;
                                    tm.Position.TranslateAtWorld(tempX, tempY, tempZ);
                                    tm.Position.RotationMatrixWorld = Matrix.IdentityF;
                                }
                                #endregion

                                tempX = tempX + glyph.Metrics.cellX;
                                tempY = tempY + glyph.Metrics.cellY;
                                tempZ = tempZ + glyph.Metrics.cellZ;

                                // The right-edge calculations above and after the loop rely on
                                // preGlyph being the glyph just walked.
                                preGlyph = glyph;
                            }
                            if (firstLineOriginX > lastedMinX)
                                firstLineOriginX = lastedMinX;
                            if (!isBeginingLine)
                            {
                                // isBeginingLine false means the last glyph walked was visible, so
                                // preGlyph is that glyph.
                                float end = tempX - preGlyph.Metrics.cellX + preGlyph.Metrics.originX + preGlyph.Metrics.blackBoxX;
                                if (lastedMaxX < end)
                                    lastedMaxX = end;
                            }

                            if (firstLineOriginX == float.MaxValue) firstLineOriginX = 0;
                            textMetrics.originX = firstLineOriginX;
                            if (lastedMaxX == float.MinValue) lastedMaxX = 0;
                            // Width of the ink over all centred lines, from the leftmost left edge
                            // to the rightmost right edge.
                            textMetrics.blackBoxX = lastedMaxX - firstLineOriginX;

                            break;
                        }
                        #endregion
                }

            }
        }
        /// <summary>
        /// Swaps X and Y roles for vertical text, reading the old originY before it is overwritten.
        /// </summary>
        static void FlipMetrics(Metrics metrics)
        {
            // E.g. originX 1, originY 8, blackBoxX 6, blackBoxY 10 become originY 6 - 1 = 5 and
            // originX 8 - 10 = -2, with both box sizes and both cell sizes swapped.
            float swap = metrics.originY;
            metrics.originY = metrics.blackBoxX - metrics.originX;
            metrics.originX = swap - metrics.blackBoxY;
            swap = metrics.blackBoxX;
            metrics.blackBoxX = metrics.blackBoxY;
            metrics.blackBoxY = swap;
            swap = metrics.cellX;
            metrics.cellX = metrics.cellY;
            metrics.cellY = swap;
        }
    }
}
