/*
 * Wraps OpenGL state queries and switches in static properties, so callers can read or change
 * fixed-function pipeline state without calling the GL functions themselves. Most getters send a
 * fresh query to the GL context that is current on the calling thread each time they are read. The
 * version pair is the exception: it queries the version string once and caches both the text and
 * its parsed form in shared static fields. Array-valued getters allocate a new buffer on every
 * read, so the caller owns the result. The current-matrix getters first read the matrix mode and
 * then use it to choose which matrix to fetch.
 */
using System;
                using System.Runtime.InteropServices;
                using OpenTK.Graphics.OpenGL;
				namespace	GLSharp
				{
					[ComVisible(false)]
                    public static class glp
                    {
                        /// <summary>
                        /// Offset added to the numeric value of the current MatrixMode in
                        /// CurrentMatrixFloat and CurrentMatrixDouble. The sum is cast to GetPName
                        /// to choose which matrix query is sent, so this value and the enum values
                        /// it is added to must stay consistent.
                        /// </summary>
                        private const int _matrixmode = -2906;

						#region GL Versions

                        /// <summary>
                        /// Raw version text from GL. It stays null until the first read of
                        /// GLVersion or GLVersionString, and both properties treat either field
                        /// being null as a reason to query again.
                        /// </summary>
                        static string glVertionStr = null;
						/// <summary>
						/// Parsed form of the leading token of glVertionStr, filled by the same
						/// query that sets the text.
						/// </summary>
						static Version glVersion   = null;
                        /// <summary>
                        /// OpenGL Version
                        /// </summary>
                        public static System.Version GLVersion
                        {
                            get
                            {
                                // A query runs when either field is null, and it needs a GL
                                // context current on this thread. If an earlier parse threw and
                                // left the text set but the version null, the next read runs the
                                // query again instead of returning null.
                                if ((glVertionStr == null) || (glVersion == null))
                                {
                                    GetGLVersion();
                                }
                                return glVersion;
                            }
                        }
                        /// <summary>
                        /// OpenGL Version String
                        /// </summary>
                        public static string GLVersionString
                        {
                            get
                            {
                                // Uses the same lazy check as GLVersion, so reading either
                                // property first fills both fields.
                                if ((glVertionStr == null) || (glVersion == null))
                                {
                                    GetGLVersion();
                                }
                                return glVertionStr;
                            }
                        }
                        /// <summary>
                        /// Utillity to Collect OpenGL Versions
                        /// </summary>
                        static void GetGLVersion()
                        {
                            // The text is stored before it is parsed, so a parse failure below
                            // leaves this field set and glVersion still null.
                            glVertionStr = GL.GetString(StringName.Version);
                            // Only the first space-separated token is parsed. For example, "4.6.0
                            // vendor build" gives the token "4.6.0" and the version 4.6.0, and
                            // everything after the first space is ignored.
                            string[] r = glVertionStr.Split(' ');
                            // System.Version needs two to four dot-separated numeric parts. A
                            // token like "4.6.0" parses, but a single part or any non-numeric
                            // characters make this constructor throw.
                            glVersion = new System.Version(r[0]);
                        }
						#endregion
						#region	Depth, Status, Attrib

                        public static int ModelviewMatrixStackDepth
                        {
                            get
                            {
                                int result;
                                // Reports how many matrices are on the modelview stack. GL counts
                                // the current matrix, so an untouched stack reads 1; the
                                // projection, texture and name depth getters follow the same query
                                // pattern.
                                GL.GetInteger(GetPName.ModelviewStackDepth, out result);
                                return result;
                            }
                        }
                        public static int ProjectionMatrixStackDepth
                        {
                            get
                            {
                                int result;
                                GL.GetInteger(GetPName.ProjectionStackDepth, out result);
                                return result;
                            }
                        }
                        public static int TextureMatrixStackDepth
                        {
                            get
                            {
                                int result;
                                GL.GetInteger(GetPName.TextureStackDepth, out result);
                                return result;
                            }
                        }
                        public static int NameStackDepth
                        {
                            get
                            {
                                int result;
                                GL.GetInteger(GetPName.NameStackDepth, out result);
                                return result;
                            }
                        }
                        public static int AttribStackDepth
                        {
                            get
                            {
                                int result;
                                // Reads 0 when no attribute push is outstanding and rises by one
                                // for each push.
                                GL.GetInteger(GetPName.AttribStackDepth, out result);
                                return result;
                            }
                        }
                        public static int ClientAttribStackDepth
                        {
                            get
                            {
                                int result;
                                GL.GetInteger(GetPName.ClientAttribStackDepth, out result);
                                return result;
                            }
                        }
                        public static bool Lighting
                        {
                            get
                            {
                                bool result;
                                // Reads the enable flag directly from GL, so it reflects changes
                                // made anywhere, not a value cached here.
                                GL.GetBoolean(GetPName.Lighting, out result);
                                return result;
                            }
                            set
                            {
                                // The early return keeps Enable and Disable mutually exclusive for
                                // one assignment. The DepthTest and AlphaTest setters use the same
                                // pattern.
                                if (value)
                                {
                                    GL.Enable(EnableCap.Lighting);
                                    return;
                                }
                                GL.Disable(EnableCap.Lighting);
                            }
                        }
                        public static bool LightModelLocalViewer
                        {
                            get
                            {
                                int param;
                                GL.GetInteger(GetPName.LightModelLocalViewer, out param);
                                // The light model parameter is read back as an integer, and any
                                // nonzero value counts as true, matching the setter that writes 1
                                // or 0.
                                return (param != 0);
                            }
                            set
                            {
                                // The bool is sent as the integer 1 or 0 because LightModel takes
                                // a numeric parameter.
                                GL.LightModel(LightModelParameter.LightModelLocalViewer, value ? 1 : 0);
                            }
                        }
                        public static bool LightModelTwoSide
                        {
                            get
                            {
                                int param;
                                GL.GetInteger(GetPName.LightModelTwoSide, out param);
                                return (param != 0);
                            }
                            set { GL.LightModel(LightModelParameter.LightModelTwoSide, value ? 1 : 0); }
                        }

                        public static bool LightModelAmbient
                        {
                            get
                            {
                                int[] param = new int[4];
                                GL.GetInteger(GetPName.LightModelAmbient, param);
                                // Only the first of the four ambient components decides the
                                // result. GL scales the stored float colour to the integer range,
                                // so 1.0 reads as a large nonzero value and 0.0 reads as 0. A
                                // colour with zero red but nonzero green, blue or alpha therefore
                                // reads false.
                                return (param[0] != 0);
                            }
                            set
                            {
                                // Writing true sets the global ambient colour to (1,1,1,1) and
                                // false sets it to (0,0,0,0), overwriting any other colour set
                                // elsewhere.
                                float v = value ? 1f : 0f;
                                GL.LightModel(LightModelParameter.LightModelAmbient, new float[] { v, v, v, v });
                            }
                        }
                        public static bool DepthTest
                        {
                            get
                            {
                                bool result;
                                GL.GetBoolean(GetPName.DepthTest, out result);
                                return result;
                            }
                            set
                            {
                                if (value)
                                {
                                    GL.Enable(EnableCap.DepthTest);
                                    return;
                                }
                                GL.Disable(EnableCap.DepthTest);
                            }
                        }

                        public static bool AlphaTest
                        {
                            get
                            {
                                bool result;
                                GL.GetBoolean(GetPName.AlphaTest, out result);
                                return result;
                            }
                            set
                            {
                                if (value)
                                {
                                    GL.Enable(EnableCap.AlphaTest);
                                    return;
                                }
                                GL.Disable(EnableCap.AlphaTest);
                            }
                        }
                        public static float[] CurrentColor
                        {
                            get
                            {
                                float[] temp = new float[4];
                                // Holds four components in RGBA order. The array is new on each
                                // read, so callers may keep or modify it without affecting GL.
                                GL.GetFloat(GetPName.CurrentColor, temp);
                                return temp;

                            }
                        }
                        public static float[] CurrentNormal
                        {
                            get
                            {
                                float[] temp = new float[3];
                                // Holds three components: x, y and z of the current normal.
                                GL.GetFloat(GetPName.CurrentNormal, temp);
                                return temp;
                            }
                        }
                        public static int[] CurrentRasterPosition
                        {
                            get
                            {
                                int[] temp = new int[4];
                                // Holds four components x, y, z and w. GL converts the
                                // floating-point raster position to integers, so fractional parts
                                // are lost.
                                GL.GetInteger(GetPName.CurrentRasterPosition, temp);
                                return temp;
                            }
                        }
                        public static bool CurrentRasterPositionValid
                        {
                            get
                            {
                                bool result;
                                // Becomes false when the last raster position set fell outside the
                                // view volume, and in that case the raster position and raster
                                // colour values are undefined.
                                GL.GetBoolean(GetPName.CurrentRasterPositionValid, out result);
                                return result;
                            }
                        }

                        public static float[] CurrentRasterColor
                        {
                            get
                            {
                                float[] temp = new float[4];
                                GL.GetFloat(GetPName.CurrentRasterColor, temp);
                                return temp;
                            }
                        }
                        #endregion
						#region Current Matrix and Transform
                        /// <summary>
                        /// スタック状態のModel View マトリックスを取得します．
                        /// </summary>
                        public static float[] CurrentModelviewMatrixFloat
                        {
                            get
                            {
                                float[] a = new float[16];
                                // Returns sixteen values in the column-major order GL uses, so the
                                // translation is in elements 12, 13 and 14.
                                GL.GetFloat(GetPName.ModelviewMatrix, a);
                                return a;
                            }
                        }
                        /// <summary>
                        /// スタック状態のModel View マトリックスを取得します．
                        /// </summary>
                        public static double[] CurrentModelviewMatrixDouble
                        {
                            get
                            {
                                double[] a = new double[16];
                                // Returns the same modelview matrix as the float getter, queried
                                // at double precision.
                                GL.GetDouble(GetPName.ModelviewMatrix, a);
                                return a;
                            }
                        }
                        public static int[] CurrentViewport
                        {
                            get
                            {
                                int[] a = new int[4];
                                // Returns x, y, width and height in window pixels. For example, an
                                // 800 by 600 window with the default viewport gives {0, 0, 800,
                                // 600}.
                                GL.GetInteger(GetPName.Viewport, a);
                                return a;
                            }
                        }
                        /// <summary>
                        /// スタック状態のProjection マトリックスを取得します．
                        /// </summary>
                        public static double[] CurrentProjectionMatrixDouble
                        {
                            get
                            {
                                double[] a = new double[16];
                                // Returns sixteen column-major values for the top of the
                                // projection stack.
                                GL.GetDouble(GetPName.ProjectionMatrix, a);
                                return a;
                            }
                        }
                        /// <summary>
                        /// スタック状態のProjection マトリックスを取得します．
                        /// </summary>
                        public static float[] CurrentProjectionMatrixFloat
                        {
                            get
                            {
                                float[] a = new float[16];
                                GL.GetFloat(GetPName.ProjectionMatrix, a);
                                return a;
                            }
                        }
                        /// <summary>
                        /// スタック状態のTexture マトリックスを取得します．
                        /// </summary>
                        public static float[] CurrentTextureMatrixFloat
                        {
                            get
                            {
                                float[] a = new float[16];
                                // Returns the texture matrix that belongs to the currently active
                                // texture unit, as sixteen column-major values.
                                GL.GetFloat(GetPName.TextureMatrix, a);
                                return a;
                            }
                        }
                        /// <summary>
                        /// スタック状態のTexture マトリックスを取得します．
                        /// </summary>
                        public static double[] CurrentTextureMatrixDouble
                        {
                            get
                            {
                                double[] a = new double[16];
                                // Double-precision counterpart of CurrentTextureMatrixFloat, read
                                // from the same active texture unit.
                                GL.GetDouble(GetPName.TextureMatrix, a);
                                return a;
                            }
                        }
                        /// <summary>
                        /// 適用するスタックの種類を取得します．
                        /// </summary>
                        public static MatrixMode CurrentMatrixMode
                        {
                            get
                            {
                                int mode;
                                GL.GetInteger(GetPName.MatrixMode, out mode);
                                // The raw GL enum integer is cast straight to MatrixMode, without
                                // checking that it is a defined member.
                                return (MatrixMode)mode;
                            }
                        }
                        /// <summary>
                        /// 現在のスタックにおける行列を取得します．
                        /// </summary>
                        public static float[] CurrentMatrixFloat
                        {
                            get
                            {
                                float[] ret;
                                ret = new float[16];
                                // Reads the mode first, then adds _matrixmode to its integer value
                                // and casts the sum to GetPName. The matrix fetched is whichever
                                // query that sum names, and each read of this property makes two
                                // GL queries.
                                GL.GetFloat((GetPName)((int)CurrentMatrixMode + _matrixmode), ret);
                                return ret;
                            }
                        }
                        /// <summary>
                        /// 現在のスタックにおける行列を取得します．
                        /// </summary>
                        public static double[] CurrentMatrixDouble
                        {
                            get
                            {
                                double[] ret;
                                ret = new double[16];
                                // Double-precision counterpart of CurrentMatrixFloat, using the
                                // same mode-plus-offset selection, so it also costs two GL queries
                                // per read.
                                GL.GetDouble((GetPName)((int)CurrentMatrixMode + _matrixmode), ret);
                                return ret;
                            }
                        }
                        #endregion
					}
				}
