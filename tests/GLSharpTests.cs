/*
 * Tests GLSharp scenes on a GLSControl, display lists, light positions, centred bitmap labels,
 * merged axis-aligned boxes and view-volume corners. Show puts a 200 × 120 control on a form,
 * pumps events so the control is created, makes its context current and sets the viewport to the
 * control's size. Pixel and ReadPixels then sample that context's buffers in window coordinates,
 * with the origin at the bottom left. The box and view-volume tests use no context. Dispose
 * disposes the form Show created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using Xunit;

namespace GLSharp.Tests
{
	// GLSharp's first-commit rules the program rests on. GL tests draw on a GLSControl shown on a
	// form, as Movie does, with the control's context current.
	public class GLSharpTests : IDisposable
	{
		Form form;

		public void Dispose()
		{
			if (form != null) form.Dispose();
		}

		static GLSControl NewControl()
		{
			var gl = new GLSControl { Size = new Size(200, 120) };
			// The colour, depth and double-buffer settings are made on the new control before it
			// is added to a form.
			gl.PixelFormat.ColorBits = 32;
			gl.PixelFormat.DepthBits = 24;
			gl.PixelFormat.DoubleBuffer = true;
			return gl;
		}

		GLSControl Show()
		{
			GLSControl gl = NewControl();
			// The form is 240 high so that a second 120-high control can sit below the first.
			form = new Form { ClientSize = new Size(200, 240) };
			form.Controls.Add(gl);
			form.Show();
			Application.DoEvents();
			gl.Context.MakeCurrent();
			// With the viewport at 200 × 120, Pixel(100, 60) samples the centre of the control.
			GL.Viewport(0, 0, 200, 120);
			return gl;
		}

		// Colour at (x, y) of the buffer read, bottom-up window coordinates.
		static Color Pixel(int x, int y)
		{
			var p = new byte[4];
			GL.ReadPixels(x, y, 1, 1, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, p);
			// Alpha is dropped, so the result compares equal to the opaque colours in the
			// assertions.
			return Color.FromArgb(p[0], p[1], p[2]);
		}

		static void FillViewport(float r, float g, float b)
		{
			// Identity projection and modelview make the rectangle from (-1, -1) to (1, 1) cover
			// the whole viewport.
			GL.MatrixMode(MatrixMode.Projection); GL.LoadIdentity();
			GL.MatrixMode(MatrixMode.Modelview); GL.LoadIdentity();
			GL.Color3(r, g, b);
			GL.Rect(-1f, -1f, 1f, 1f);
		}

		class ColourScene : Scene
		{
			public readonly float[] Colour;
			/// <summary>
			/// Frames counts RenderScene calls, and Calls records each hook together with whether
			/// Context was set at that moment.
			/// </summary>
			public int Frames;
			public List<string> Calls = new List<string>();
			public ColourScene(params float[] colour) { Colour = colour; }
			protected override void RenderScene()
			{
				Frames++;
				GL.ClearColor(Colour[0], Colour[1], Colour[2], 1f);
				GL.Clear(ClearBufferMask.ColorBufferBit);
			}
			public override void OnClientSizeChanged() { }
			protected override void OnSetToRenderingControl(EventArgs e) { Calls.Add("set " + (Context != null)); }
			protected override void OnPreRemovedFromRenderingControl(EventArgs e) { Calls.Add("removed " + (Context != null)); }
		}

		[Fact]
		public void SceneOnControlDrawsOnRefreshThroughItsImmediateController()
		{
			GLSControl gl = Show();
			var green = new ColourScene(0, 1, 0);
			gl.RenderingScene = green;
			Assert.Equal(new[] { "set True" }, green.Calls);
			// A second control's context is current now: the frame must still go to gl.
			form.Controls.Add(new GLSControl { Top = 120, Size = gl.Size });
			// One Refresh should give exactly one RenderScene call.
			gl.Refresh();
			Assert.Equal(1, green.Frames);
			gl.Context.MakeCurrent();
			// The front buffer is read, so green there means the double-buffered frame was
			// swapped, and it was swapped into gl rather than into the newer control.
			GL.ReadBuffer(ReadBufferMode.Front);
			Assert.Equal(Color.FromArgb(0, 255, 0), Pixel(100, 60));

			// Replacing the scene tells the old one while it can still reach the context.
			var blue = new ColourScene(0, 0, 1);
			gl.RenderingScene = blue;
			// The removal hook runs while Context is still set, and the context is cleared only
			// afterwards.
			Assert.Equal(new[] { "set True", "removed True" }, green.Calls);
			Assert.Null(green.Context);
			gl.Refresh();
			// Frames stays 1: the detached green scene is no longer drawn. The pixel is still read
			// from the front buffer selected earlier.
			Assert.Equal(1, green.Frames);
			Assert.Equal(Color.FromArgb(0, 0, 255), Pixel(100, 60));

			// A controller moved to another scene keeps that scene as its target.
			var taken = blue.FrameController;
			green.FrameController = taken;
			// Assigning the controller to green retargets it and takes it away from blue.
			Assert.Same(green, taken.TargetScene);
			Assert.Null(blue.FrameController);
		}

		[Fact]
		public void DisplayListReplaysWhatWasRecordedUntilDisposed()
		{
			Show();
			GL.ClearColor(1f, 1f, 1f, 1f);
			GL.Clear(ClearBufferMask.ColorBufferBit);
			var list = new DisplayList("red");
			list.NewList(ListMode.Compile);
			FillViewport(1, 0, 0);
			list.EndList();
			GL.ReadBuffer(ReadBufferMode.Back);
			// Compile mode records the rectangle without drawing it, so the back buffer is still
			// white.
			Assert.Equal(Color.FromArgb(255, 255, 255), Pixel(100, 60));

			list.CallList();
			Assert.Equal(Color.FromArgb(255, 0, 0), Pixel(100, 60));

			list.Dispose();
			Assert.False(GL.IsList(list.DisplayListNumber));
			Assert.True(list.IsDisposed);
			// Assert.Throws matches the exact type, so CallList on a disposed list must throw a
			// plain Exception.
			Assert.Throws<Exception>(() => list.CallList());
		}

		[Fact]
		public void DirectionalLightShinesAgainstItsDirection()
		{
			Show();
			// As model_view sets up its light.
			var light = new Light(LightName.Light0, LightType.DirectionalLight, 0, 0, 7, -0.3f, -0.3f, -1f);
			light.ON();
			var p = new float[4];
			Assert.True(GL.IsEnabled(EnableCap.Light0));
			GL.GetLight(LightName.Light0, LightParameter.Position, p);
			// A directional light is stored with the direction negated and w = 0: (-0.3, -0.3, -1)
			// becomes (0.3, 0.3, 1, 0).
			Assert.Equal(new[] { 0.3f, 0.3f, 1f, 0f }, p);

			light.LightType = LightType.LightPoint;
			light.ON();
			GL.GetLight(LightName.Light0, LightParameter.Position, p);
			// As a point light, the constructor's position (0, 0, 7) is used, with w = 1.
			Assert.Equal(new[] { 0f, 0f, 7f, 1f }, p);
		}

		[Fact]
		public void CentredLabelPutsEachLineUnderTheMiddleOfTheWidest()
		{
			GLSControl gl = Show();
			var dictionary = new BitmapGlyphDictionary(gl.Context.HDC);
			var font = new BitmapGlyphFont(new Font("Times New Roman", 20), AntiAliasFormat.None, Color.Black);
			var label = new BitmapTextLabel("y\n234", font, TextLayout.Center, 0, 0, dictionary);

			float wTop = label.CharList[0].OriginalMetrics.cellX;
			// Skip(2) passes the y and the entry for the line break, which leaves the glyphs of
			// 234.
			float w234 = label.CharList.Skip(2).Sum(g => g.OriginalMetrics.cellX);
			Assert.Equal(2, label.LineMetrics.Count);
			Assert.Equal(w234, label.TextMetrics.cellX, 3);
			// If 234 is 30 wide and y is 10 wide, the y starts (30 - 10) / 2 = 10 in from the left
			// edge.
			Assert.Equal((w234 - wTop) / 2, label.FirstCharPosition[0], 3);
			// The first baseline sits a line height above the last, plus the descent of the y.
			Metrics m = label.CharList[0].OriginalMetrics;
			Assert.Equal(label.CharList[0].CellHeight + m.blackBoxY - m.originY, label.FirstCharPosition[1], 3);

			GL.ClearColor(1f, 1f, 1f, 1f);
			GL.Clear(ClearBufferMask.ColorBufferBit);
			GL.Color3(0f, 0f, 0f);
			GL.WindowPos2(40, 30);
			label.Draw();
			// The pen ends on the last line's baseline, at its right end.
			var pen = new float[4];
			GL.GetFloat(GetPName.CurrentRasterPosition, pen);
			Assert.Equal(40 + w234, pen[0], 3);
			Assert.Equal(30f, pen[1], 3);

			GL.ReadBuffer(ReadBufferMode.Back);
			// One red byte per pixel gives rows of 200 bytes, a multiple of the default pack
			// alignment of 4, so ink[y * 200 + x] addresses pixel (x, y).
			var ink = new byte[200 * 120];
			GL.ReadPixels(0, 0, 200, 120, OpenTK.Graphics.OpenGL.PixelFormat.Red, PixelType.UnsignedByte, ink);
			Func<int, int, bool> dark = (x, y) => ink[y * 200 + x] < 128;
			// Ink columns of the rows from y0 up to y1.
			Func<int, int, int[]> columns = (y0, y1) => Enumerable.Range(0, 200).Where(x => Enumerable.Range(y0, y1 - y0).Any(y => dark(x, y))).ToArray();
			int[] rows = Enumerable.Range(0, 120).Where(y => Enumerable.Range(0, 200).Any(x => dark(x, y))).ToArray();
			// gap is the top row of the lowest run of inked rows, which is the 234 line, because
			// rows count upward. The split assumes the two lines' ink does not touch.
			int gap = rows.First(y => !rows.Contains(y + 1));
			int[] lower = columns(rows.First(), gap + 1), upper = columns(gap + 1, rows.Last() + 1);
			// min + max is twice a line's centre, so a difference of at most 2 puts the two
			// centres within one pixel of each other.
			Assert.True(Math.Abs(lower.Min() + lower.Max() - upper.Min() - upper.Max()) <= 2, $"lower {lower.Min()}-{lower.Max()}, upper {upper.Min()}-{upper.Max()}");

			// The label's box is its ink, measured from the last baseline's left end.
			AABB box = label.GetAABB();
			// Ink edges are taken relative to the raster position (40, 30). Max edges add 1
			// because they are exclusive, and each edge is allowed a tolerance of one unit.
			Assert.Equal(lower.Min() - 40, box.min[0], 1.0);
			Assert.Equal(lower.Max() + 1 - 40, box.max[0], 1.0);
			Assert.Equal(rows.First() - 30, box.min[1], 1.0);
			Assert.Equal(rows.Last() + 1 - 30, box.max[1], 1.0);
			dictionary.Dispose();
		}

		[Fact]
		public void MergedBoxesEncloseEveryPartAndLeaveThePartsAsTheyWere()
		{
			var a = new AABB(0, 0, 0, 1, 1, 1);
			// Built from points, the box takes the smallest and largest value on each axis, so its
			// z depth is 4 - 0.5 = 3.5.
			var b = new AABB(new[] { new float[] { 3, 0, 4 }, new float[] { 2, -1, 0.5f } });
			Assert.Equal(new float[] { 2, -1, 0.5f }, b.min);
			Assert.Equal(new float[] { 3, 0, 4 }, b.max);
			Assert.Equal(new float[] { 2.5f, -0.5f, 2.25f }, b.center);
			Assert.Equal(3.5f, b.depth);

			AABB ab = a + b;
			AABB cd = new AABB(5, 5, 5, 6, 6, 6) + new AABB(-2, 0, 0, -1, 1, 1);
			AABB all = ab + cd;
			// Merging flattens the nesting: the four innermost boxes appear directly in innerAABB.
			Assert.Equal(4, all.innerAABB.Length);
			Assert.Equal(new float[] { -2, -1, 0 }, all.min);
			Assert.Equal(new float[] { 6, 6, 6 }, all.max);
			Assert.Equal(8f, all.width);
			// A null entry is accepted, and the bounds come out the same as those of the merged
			// box.
			AABB flat = new AABB(new[] { a, null, b, cd });
			Assert.Equal(all.min, flat.min);
			Assert.Equal(all.max, flat.max);

			float[] shift = Matrix.IdentityF;
			// Index 12 is the x translation in a column-major 4 × 4 matrix.
			shift[12] = 10;
			AABB moved = all.GenVertexesTransformed(shift);
			// GenVertexesTransformed returns a new box: -2 + 10 = 8, and part a's 0 becomes 10.
			Assert.Equal(8f, moved.min[0]);
			Assert.Equal(10f, moved.innerAABB[0].min[0]);
			ab.TransformVertexes(shift);
			// The moved part is ab's own copy: it differs from b by 10, while b keeps 2.
			Assert.Equal(10f, ab.innerAABB[1].min[0] - b.min[0]);
			// Neither the transform nor the merges changed the source boxes a and all.
			Assert.Equal(new float[] { 0, 0, 0 }, a.min);
			Assert.Equal(new float[] { -2, -1, 0 }, all.min);
			Assert.Equal(0f, all.innerAABB[0].vertexes[0][0]);
		}

		static void Near(double[] expected, double[] actual)
		{
			// Each value must match to 9 decimal places.
			for (int k = 0; k < expected.Length; k++) Assert.Equal(expected[k], actual[k], 9);
		}

		[Fact]
		public void PerspectiveVolumeWidensWithDistanceAndOrthoVolumeBoundsIt()
		{
			double[] eye = { 0, 0, 0 }, up = { 0, 1, 0 }, dir = { 0, 0, 1 };
			// 90 degrees: half height equals distance; aspect 2 doubles the width.
			var frustum = new PerspectiveViewVolume(eye, up, dir, 90, 2, 1, 10);
			eye[0] = 5;
			// Changing the caller's eye array afterwards leaves the volume unchanged, so the
			// constructor keeps its own copy.
			Assert.Equal(0, frustum.eyePosition[0]);
			// Near ring 0-3 from left-bottom anticlockwise; far ring 4-7 from left-bottom the other way.
			double[][] corners = { new double[] { -2, -1, 1 }, new double[] { 2, -1, 1 }, new double[] { 2, 1, 1 }, new double[] { -2, 1, 1 },
				new double[] { -20, -10, 10 }, new double[] { -20, 10, 10 }, new double[] { 20, 10, 10 }, new double[] { 20, -10, 10 } };
			// At 90 degrees, tan 45° = 1, so the near half height is 1 and the far half height is
			// 10; aspect 2 gives half widths of 2 and 20.
			for (int i = 0; i < 8; i++) Near(corners[i], frustum.vertexes[i]);

			var box = new OrthoViewVolume(eye, up, dir, frustum.vertexes);
			// The box bounds all eight frustum corners: x from -20 to 20, y from -10 to 10, depth
			// from 1 to 10.
			Near(new double[] { -20, 20, 10, -10, 1, 10 }, new[] { box.left, box.right, box.top, box.bottom, box.zNear, box.zFar });
			Near(new double[] { 20, -10, 1 }, box.vertexes[1]);
			Near(new double[] { -20, 10, 10 }, box.vertexes[5]);

			// This matrix is a column-major translation of -3 along z.
			double[] shift = { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, -3, 1 };
			frustum.TransFormVertexes(shift);
			// z moves from 10 to 7 on the far ring and from 1 to -2 on the near ring.
			Near(new double[] { 20, -10, 7 }, frustum.vertexes[7]);
			Near(new double[] { -2, -1, -2 }, frustum.vertexes[0]);
		}
	}
}
