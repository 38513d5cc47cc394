/*
 * Turns one character of a GDI outline font into a Mesh. GetGlyphShape selects a 10000-unit copy
 * of the font into the device context and reads the glyph's native outline through
 * GetGlyphOutline. It flattens the quadratic splines into straight segments and scales the closed
 * contours down to the requested size. Tessellate fills those contours into front triangles, can
 * add an extruded back copy with side quads and planar UVs, and then measures the bounding box.
 * Every glyph reads the shared numCurveSplit, so changing it affects all later calls. The caller
 * owns hdc; each HFONT made here stays selected only during the call, then the old font is
 * restored and the HFONT deleted.
 */
using System;
using System.Collections.Generic;
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    /// <summary>
    /// アウトラインフォントの曲線を分割して、メッシュを作る静的クラスです。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class OutlineFontTessellator
    {
        /// <summary>
        /// 曲線の分割数を取得、設定します。
        /// </summary>
        public static int numCurveSplit = 4;

        /// <summary>
        /// フォントと設定と文字から、ポリゴンメッシュを作ります。
        /// </summary>
        public static Mesh Tessellate(IntPtr hdc, System.Drawing.Font font, float size, float extrusion, char c,
            bool createBackAndSideFaces, bool setTextureUVCoords, Material material, out GlyphMetricsFloat gmf)
        {
            // The contour is fetched before the switch, so GDI is queried even for space
            // characters. That is also where gmf receives its metrics.
            Contour[] contour = GetGlyphShape(hdc, font, size, c, numCurveSplit, out gmf);
            Mesh mesh = null;
            switch (c)
            {
                //テセレートすると、改行文字、スペース文字、全角スペースで反応がないので、これらの文字は予めはじいておく
                case '\r':
                case '\n':
                case ' ':
                case '　':
                    // Blank characters get an empty mesh that still holds the material;
                    // GetGlyphShape returns no contours for them, so there is nothing to fill.
                    mesh = new Mesh();
                    mesh.Materials.Add(material);
                    break;
                default:
                    // Fills the contours with the odd winding rule, so a region enclosed by two
                    // contours, such as the hole of an 'o', stays empty; both extra arrays passed
                    // here are the +z unit vector.
                    mesh = Tessellator.Tessellate(
                        contour, OpenTK.Graphics.OpenGL.TessWinding.TessWindingOdd,
                        new float[] {0f,0f,1f}, material, new float[]{0f,0f,1f});
                    mesh.ShadingModel = OpenTK.Graphics.OpenGL.ShadingModel.Smooth;
                    break;
            }
            // Must run after front tessellation, because the side-face indexing counts on the
            // front vertices being the only vertices in the mesh at this point.
            if (createBackAndSideFaces)
                BuildBottomAndSidePolygons(contour, mesh, extrusion);
            // UVs are assigned after extrusion so the back and side primitives get coordinates
            // too; with fitToModel false, one texture unit spans size world units.
            if (setTextureUVCoords)
                SetPrimitiveUV(mesh, false, size, font.GdiVerticalFont);

            // Measured last so the bounding box includes the extruded back vertices.
            mesh.MeasureAABB();

            return mesh;
        }

        /// <summary>
        /// フォントと設定と文字から、ポリゴンメッシュを作ります。
        /// </summary>
        public static Mesh Tessellate(IntPtr hdc, System.Drawing.Font font, float size, float extrusion, char c,
             Material material, out GlyphMetricsFloat gmf)
        {
            // Convenience overload that always builds the back and side faces and the UVs.
            return Tessellate(hdc, font, size, extrusion, c,
                true, true, material, out gmf);
        }

        /// <summary>
        /// Extrudes the filled glyph along -z. It appends a shifted copy of every front vertex, a
        /// mirrored copy of every front triangle, and one quad per contour edge joining the two
        /// layers. The side-face indexing treats the k-th front vertex as the k-th contour vertex,
        /// counted across the contours in array order.
        /// </summary>
        private static void BuildBottomAndSidePolygons(Contour[] contour, Mesh mesh, float extrusion)
        {
            // Nothing to extrude when the front has no vertices or no primitives.
            if (mesh == null || mesh.Vertexes.Count == 0 || mesh.Primitives.Count == 0)
                return;
            // N = vertexCount is captured before appending, so back vertex i sits at index i + N.
            int vertexCount = mesh.Vertexes.Count;
            int primitiveCount = mesh.Primitives.Count;
            int i;
            for (i = 0; i < vertexCount; i++)
                mesh.Vertexes.Add(new float[] { mesh.Vertexes[i][0], mesh.Vertexes[i][1], mesh.Vertexes[i][2] - extrusion });
            // Only the first primitiveCount primitives, the front faces, are mirrored; primitives
            // added inside this loop are not revisited.
            for (int j = 0; j < primitiveCount; j++)
            {
                Primitive prim = (Primitive)mesh.Primitives[j].Clone();
                // Swapping indices 0 and 2 while adding N reverses the winding, so front triangle
                // (a,b,c) becomes back triangle (c+N, b+N, a+N), which faces -z; only the first
                // three indices are touched.
                int tmp = prim.vertexIndex[0];
                prim.vertexIndex[0] = prim.vertexIndex[2] + vertexCount;
                prim.vertexIndex[1] += vertexCount;
                prim.vertexIndex[2] = tmp + vertexCount;
                // Normals are negated to match the reversed face; vertex normals 0 and 2 are
                // swapped first so each normal stays with its vertex after the index swap.
                Vector.Scale(prim.faceNormal, -1f);
                float[] tmpA = prim.vertexNormal[0];
                prim.vertexNormal[0] = prim.vertexNormal[2];
                prim.vertexNormal[2] = tmpA;
                Vector.Scale(prim.vertexNormal[0], -1f);
                Vector.Scale(prim.vertexNormal[1], -1f);
                Vector.Scale(prim.vertexNormal[2], -1f);
                mesh.Primitives.Add(prim);
            }

            // Side primitives start here; GenNormals below recomputes normals only from this index
            // on, so the mirrored back normals are kept as set.
            int sideFacesStart = mesh.Primitives.Count;
            // vertexIdx walks the front vertices contour by contour and ends each contour one past
            // its last vertex.
            int vertexIdx = 0;

            for (int l = 0; l < contour.Length; l++)
            {
                // Each pair of neighbouring contour vertices v, v+1 gives the quad (v+1, v, v+N,
                // v+N+1) linking front and back; for a 3-vertex contour starting at 0 with N = 10,
                // this yields (1,0,10,11) and (2,1,11,12).
                for (i = 0; i < contour[l].vertexes.Count - 1; i++)
                {
                    int[] vIdx = new int[4];
                    vIdx[0] = vertexIdx + 1;
                    vIdx[1] = vertexIdx;
                    vIdx[2] = vIdx[1] + vertexCount;
                    vIdx[3] = vIdx[2] + 1;
                    
                    Primitive prim = new Primitive(vIdx, null, 0);
                    mesh.Primitives.Add(prim);
                    vertexIdx += 1;
                }
                // The closing quad joins the contour's last vertex back to its first: in the
                // example vertexIdx is 2, so first = 2 - 3 + 1 = 0 and the quad is (0,2,12,10);
                // vertexIdx then moves to 3, the next contour's first vertex.
                int[] vIdx2 = new int[4];
                vIdx2[0] = vertexIdx - contour[l].vertexes.Count + 1;
                vIdx2[1] = vertexIdx;
                vIdx2[2] = vIdx2[1] + vertexCount;
                vIdx2[3] = vIdx2[0] + vertexCount;
                
                Primitive prim2 = new Primitive(vIdx2, null, 0);
                mesh.Primitives.Add(prim2);
                vertexIdx += 1;
            }
            // Side normals are computed from vertex positions, from sideFacesStart up to the index
            // of the last primitive.
            mesh.GenNormals(sideFacesStart, mesh.Primitives.Count - 1);
        }

        /// <summary>
        /// Gives every primitive planar UVs taken from vertex x and y while ignoring z, so back
        /// vertices reuse the coordinates of the front points they were copied from, and each side
        /// quad collapses to a line in texture space.
        /// </summary>
        private static void SetPrimitiveUV(Mesh mesh, bool fitToModel, float size, bool verticalFont)
        {
            if (mesh == null || mesh.Primitives.Count == 0)
                return;
            Primitive prim = null;
            float[] vertex = null;
            // The bounding box supplies the UV origin, so it is measured here if the mesh has none
            // yet.
            if (mesh.AABB == null)
                mesh.MeasureAABB();
            float[] min = mesh.AABB.min;
            float[] max = mesh.AABB.max;
            float[] coefficient = null;
            // fitToModel divides by the box extent so the model spans 0 to 1, and an axis with
            // zero extent gives an infinite coefficient; otherwise one UV unit equals size world
            // units.
            if (fitToModel)
            {
                coefficient = new float[]{
                    1f / (max[0]-min[0]),
                    1f / (max[1]-min[1]),
                    1f / (max[2]-min[2])
                };
            }
            else
            {
                coefficient = new float[]{
                    1f / size,
                    1f / size,
                    1f / size
                };
            }

            // Subtracting the box minimum puts the box's lower-left corner at UV (0,0). Horizontal
            // example with size 2 and min (-1,0): a vertex at (1,1) gets u = (1+1)/2 = 1 and v =
            // (0+1)/2 = 0.5.
            float[] offset = new float[] { -min[0], -min[1] };
            // Vertical fonts rotate the mapping, with u following y and v following negative x, so
            // the same vertex gets (0.5, -1).
            if (verticalFont)
            {
                for (int i = 0; i < mesh.Primitives.Count; i++)
                {
                    prim = mesh.Primitives[i];
                    // Each primitive gets a fresh UV array with one entry per index, replacing any
                    // earlier one; triangles and side quads are handled alike.
                    prim.uv = new float[prim.vertexIndex.Length][];
                    for (int j = 0; j < prim.vertexIndex.Length; j++)
                    {
                        vertex = mesh.Vertexes[prim.vertexIndex[j]];
                        prim.uv[j] = new float[] {
                            (offset[1]+vertex[1]) * coefficient[1],
                            -(offset[0]+vertex[0]) * coefficient[0]};
                    }
                }
            }
            else
            {
                for (int i = 0; i < mesh.Primitives.Count; i++)
                {
                    prim = mesh.Primitives[i];
                    prim.uv = new float[prim.vertexIndex.Length][];
                    for (int j = 0; j < prim.vertexIndex.Length; j++)
                    {
                        vertex = mesh.Vertexes[prim.vertexIndex[j]];
                        prim.uv[j] = new float[] { 
                            (offset[0]+vertex[0]) * coefficient[0],
                            (offset[1]+vertex[1]) * coefficient[1]};
                    }
                }
            }
        }

        /// <summary>
        /// フォントと設定と文字から、Contourを作ります。
        /// </summary>
        public static Contour[] GetGlyphShape(IntPtr hdc, System.Drawing.Font f, float size, char c,
            int curveSplitNum, out GlyphMetricsFloat gmf)
        {
            // Line breaks have no outline and no metrics.
            if (c == '\r' || c == '\n')
            {
                gmf = new GlyphMetricsFloat();
                return new Contour[0];
            }
            // The outline is read from a copy of the font sized 10000 world units, keeping its
            // family, style, charset and vertical flag; scale later maps every coordinate back to
            // the requested size.
            System.Drawing.Font drawingFont = new System.Drawing.Font(f.FontFamily, 10000, f.Style, System.Drawing.GraphicsUnit.World, f.GdiCharSet, f.GdiVerticalFont);

            Contour[] ret = new Contour[0];
            // scale = size / 10000 because drawingFont.Size is the 10000 given above; with size 2,
            // a point at 5000 becomes 1.
            double scale = 1d / drawingFont.Size * size;
            float scale2 = (float)scale;//gmf の float型の値に掛け算をするので、double型ではなくfloat型は必要がある

            Glyphmetrics glyphMetrics = new Glyphmetrics();
            // Identity transform for GetGlyphOutline: eM11 and eM22 have whole part 1 and the
            // others 0, so GDI neither rotates nor scales the glyph.
            MAT2 mat = new MAT2();
            mat.eM11.value = 1;
            mat.eM12.value = 0;
            mat.eM21.value = 0;
            mat.eM22.value = 1;

            // Spaces are queried only for metrics, with no outline buffer, and return no contours;
            // the previous font is restored before the temporary HFONT is deleted.
            if (c == ' ' || c == '　')
            {
                IntPtr spaceHfont = drawingFont.ToHfont();
                IntPtr oldSpaceHfont = win32.SelectObject(hdc, spaceHfont);
                win32.GetGlyphOutline(hdc, c, GetGlyphOutlineFormat.METRICS, out glyphMetrics, 0, IntPtr.Zero, ref mat);
                win32.SelectObject(hdc, oldSpaceHfont);
                win32.DeleteObject(spaceHfont);
                gmf.cellIncX = glyphMetrics.cellIncX * scale2;
                gmf.cellIncY = glyphMetrics.cellIncY * scale2;
                gmf.glyphOrigin.x = (float)glyphMetrics.glyphOrigin.x * scale2;
                gmf.glyphOrigin.y = (float)glyphMetrics.glyphOrigin.y * scale2;
                // A space has no outline, so its black box is set from the advance width and from
                // size times scale2.
                gmf.blackBoxX = gmf.cellIncX;
                gmf.blackBoxY = size * scale2;

                return ret;
            }

            // From here until the finally block, the 10000-unit font stays selected in hdc.
            IntPtr hfont = drawingFont.ToHfont();
            IntPtr oldHfont = win32.SelectObject(hdc, hfont);

            // アウトラインのバッファサイズを問い合わせる
            int buffer_size = (int)win32.GetGlyphOutline(hdc, c, GetGlyphOutlineFormat.NATIVE, out glyphMetrics, 0, IntPtr.Zero, ref mat);

            // アウトラインのバッファ確保
            IntPtr p = System.Runtime.InteropServices.Marshal.AllocHGlobal(buffer_size);

            // アウトラインのグリフを取得
            try
            {
                uint apiResult = 0;
                // The second call fills p with the outline; a zero result is turned into an
                // exception, and the finally block still restores the font and frees the buffer.
                if ((apiResult = win32.GetGlyphOutline(hdc, c, GetGlyphOutlineFormat.NATIVE, out glyphMetrics, (uint)buffer_size, p, ref mat)) > 0)
                {
                    int polygonHeaderSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(TTPOLYGONHEADER));
                    int polyCurveHeaderSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(TTPOLYCURVEHEADER));
                    int pfxSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(POINTFX));
                    int offset = 0;
                    // The buffer is a run of polygons. Each TTPOLYGONHEADER gives the polygon's
                    // byte length (countBuffer, header included) and its start point, and is
                    // followed by TTPOLYCURVEHEADER records that each carry countPFX POINTFX
                    // points.
                    while (offset < buffer_size)
                    {
                        Contour newContour = new Contour();

                        TTPOLYGONHEADER polygonHeader = (TTPOLYGONHEADER)System.Runtime.InteropServices.Marshal.PtrToStructure(new IntPtr(p.ToInt64() + offset), typeof(TTPOLYGONHEADER));
                        // startPos tracks the last on-curve point, because each curve record
                        // continues from where the previous one ended.
                        POINTFX startPos = polygonHeader.start;
                        
                        // 輪郭をContourにいれる
                        newContour.vertexes.Add(new double[] { polygonHeader.start.x.ToDouble(), polygonHeader.start.y.ToDouble(), 0 });
                        // endPolyCurve is computed before skipping the header because countBuffer
                        // counts the header bytes too.
                        int endPolyCurve = offset + polygonHeader.countBuffer;
                        offset += polygonHeaderSize;
                        while (offset < endPolyCurve)
                        {
                            TTPOLYCURVEHEADER curveHeader = (TTPOLYCURVEHEADER)System.Runtime.InteropServices.Marshal.PtrToStructure(new IntPtr(p.ToInt64() + offset), typeof(TTPOLYCURVEHEADER));
                            offset += polyCurveHeaderSize;
                            POINTFX[] pfx = new POINTFX[curveHeader.countPFX];

                            for (int i = 0; i < curveHeader.countPFX; i++)
                            {
                                pfx[i] = (POINTFX)System.Runtime.InteropServices.Marshal.PtrToStructure(new IntPtr(p.ToInt64() + offset), typeof(POINTFX));
                                offset += pfxSize;
                            }
                            // Line records are already polylines: every point is added and the
                            // last one becomes the start of the next record.
                            if (curveHeader.type == win32.TT_PRIM_LINE)
                            {
                                for (int i = 0; i < curveHeader.countPFX; i++)
                                {
                                    newContour.vertexes.Add(new double[] { pfx[i].x.ToDouble(), pfx[i].y.ToDouble(), 0 });
                                    startPos = pfx[i];
                                }
                            }
                            else//TT_PRIM_QSPLINE
                            {
                                // Spline records are flattened by BSpline2D; its first sample
                                // equals startPos, which is already in the contour, so copying
                                // starts at index 1 to avoid a duplicate vertex.
                                double[][] bSplinedDoubles = BSpline2D(startPos, pfx, curveSplitNum);
                                startPos = pfx[pfx.Length-1];
                                
                                // z is forced to 0 so every contour lies in the z = 0 plane that
                                // the extrusion pushes back from.
                                bSplinedDoubles[0][2] = 0;
                                for (int i = 1; i < bSplinedDoubles.Length; i++)
                                {
                                    bSplinedDoubles[i][2] = 0;
                                    newContour.vertexes.Add(bSplinedDoubles[i]);
                                }
                            }
                        }
                        // コンターの始端と終端が同じだったら、終端を取り除く
                        double[] contourStart = newContour.vertexes[0];
                        double[] contourEnd = newContour.vertexes[newContour.vertexes.Count - 1];
                        if (contourStart[0] == contourEnd[0] && contourStart[1] == contourEnd[1] && contourStart[2] == contourEnd[2])
                        {
                            newContour.vertexes.RemoveAt(newContour.vertexes.Count - 1);
                        }

                        // Reversing flips the direction in which the contour runs as read from
                        // GDI; the side quads in BuildBottomAndSidePolygons follow this reversed
                        // order.
                        newContour.vertexes.Reverse();
                        // Vertices stay in 10000-unit space until here, then are multiplied by
                        // scale.
                        newContour.ScaleVertices(scale);

                        // The result array grows by one per polygon, copying the earlier contours
                        // across.
                        Contour[] tmpC = ret;
                        ret = new Contour[tmpC.Length + 1];
                        tmpC.CopyTo(ret, 0);
                        ret[ret.Length - 1] = newContour;
                    }
                }
                else
                {
                    // This branch runs only when apiResult is 0, so the message reports 0x0.
                    throw new Exception("Could not retrieve glyph (GDI Error: 0x" + apiResult.ToString("X") + ")");
                }
            }
            finally
            {
                // Runs whether parsing succeeded or threw: the previous font is restored before
                // the HFONT is deleted, because GDI objects still selected into a DC should not be
                // deleted; then the buffer and the temporary Font are released.
                win32.SelectObject(hdc, oldHfont);
                win32.DeleteObject(hfont);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(p);
                drawingFont.Dispose();
            }

            // Metrics come from the last GetGlyphOutline call and are scaled with scale2 to the
            // requested size.
            gmf.blackBoxX = glyphMetrics.blackBoxX * scale2;
            gmf.blackBoxY = glyphMetrics.blackBoxY * scale2;
            gmf.cellIncX = glyphMetrics.cellIncX * scale2;
            gmf.cellIncY = glyphMetrics.cellIncY * scale2;

            // The origin combines the whole part, shifted into the upper 16 bits, with the
            // fraction in the lower 16 bits before multiplying by scale2.
            gmf.glyphOrigin.x = (glyphMetrics.glyphOrigin.x.value << 0x10 | glyphMetrics.glyphOrigin.x.fract) * scale2;
            gmf.glyphOrigin.y = (glyphMetrics.glyphOrigin.y.value << 0x10 | glyphMetrics.glyphOrigin.y.fract) * scale2;
            return ret;
        }

        #region 曲線補間
        /// <summary>
        /// Evaluates one coordinate of a quadratic Bézier with end points p1 and p3 and control
        /// point p2; at t = 0.5 it returns 0.25·p1 + 0.5·p2 + 0.25·p3.
        /// </summary>
        private static double BSpline2D(double p1, double p2, double p3, double t)
        {
            double sComp = 1 - t;
            double ret = sComp * sComp * p1 + 2d * sComp * t * p2 + t * t * p3;
            return ret;
        }

        /// <summary>
        /// Flattens one quadratic spline record. points holds off-curve control points with the
        /// final on-curve end point last, and the on-curve point between two neighbouring controls
        /// is their midpoint. Each resulting Bézier segment is sampled splitNum times, starting the
        /// output with startPoint.
        /// </summary>
        private static double[][] BSpline2D(POINTFX startPoint, POINTFX[] points, int splitNum)
        {
            if (splitNum <= 0)
                throw new System.ArgumentException("曲線の分割数は1以上でなければなりません。", "splitNum");
            // pfx holds the off-curve controls, meaning every point except the last.
            double[][] pfx = new double[points.Length - 1][];
            {
                for (int i = 0; i < points.Length - 1; i++)
                    pfx[i] = points[i].ToDoubleArray();
            }
            // pfx2 holds the on-curve points: startPoint, one midpoint per neighbouring control
            // pair, and the final point, so it has one more entry than pfx.
            double[][] pfx2 = new double[pfx.Length + 1][];
            pfx2[0] = startPoint.ToDoubleArray();
            { //始点と終点以外の、第2～第2最後までの制御点を、新たに作る
                for (int i = 1, j = 0; i < pfx2.Length - 1; i++, j++)
                {
                    pfx2[i] = new double[2];
                    pfx2[i][0] = (pfx[j][0] + pfx[j + 1][0]) / 2d;
                    pfx2[i][1] = (pfx[j][1] + pfx[j + 1][1]) / 2d;
                }
            }
            pfx2[pfx2.Length - 1] = points[points.Length - 1].ToDoubleArray();
            // For n points the size is n + (n - 1)(splitNum - 1) = 1 + (n - 1)·splitNum; with n =
            // 3 and splitNum 4, that is 9 rows.
            double[][] ret = new double[pfx2.Length + pfx.Length * (splitNum - 1)][];
            ret[0] = new double[] { pfx2[0][0], pfx2[0][1], 0 };
            int retIdx = 1;
            float t = 0;
            float step = 1f / splitNum;
            // Segment i runs from pfx2[i] through control pfx[i] to pfx2[i + 1]; t goes from
            // 1/splitNum to 1, skipping t = 0, so each segment's last sample lands on the next
            // segment's start.
            for (int i = 0; i < pfx.Length; i++)
            {
                for (int j = 1; j <= splitNum; j++)
                {
                    t = step * j;
                    ret[retIdx] = new double[3];
                    ret[retIdx][0] = BSpline2D(pfx2[i][0], pfx[i][0], pfx2[i + 1][0], t);
                    ret[retIdx][1] = BSpline2D(pfx2[i][1], pfx[i][1], pfx2[i + 1][1], t);
                    ret[retIdx][2] = 0;
                    retIdx++;
                }
            }
            return ret;
        }
        #endregion
    }
}
