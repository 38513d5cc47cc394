/*
 * Plays back a stored simulation result, one time step at a time, in an OpenGL control. The scroll
 * bar, the playback timer and the export handlers each copy one step's values from the mw t_*
 * history arrays into mw's current arrays, optionally taken relative to the ground motion and
 * scaled by on_off.multi3. Each then calls glsControl1.Refresh so the model_view scene, installed
 * in OnLoad, draws them. Camera state lives in static func and model_view fields, which the
 * buttons reset, switch to interior view or write to default.ini. Frames can be read from the GL
 * front buffer into BMP files or an AVI, and a separate handler reads a CSV and shows the maximum
 * drift per storey. Resizing keeps w_width/w_height, the model_view sizes and the control layout
 * in step.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using OpenTK.Graphics.OpenGL;
using System.Runtime.InteropServices;
using GLSharp;

namespace wallstat1
{
	/// <summary>
	/// Movie の概要の説明です。
	/// </summary>
  
    public class Movie : System.Windows.Forms.Form
    {

        /// <summary>
        /// Static flag shared by every Movie instance: when true, each step loader also fills the
        /// M_x/M_y/M_z arrays from the t_M_* history, shifted by the delay box.
        /// </summary>
        public static bool Measure = false; 
        /// <summary>
        /// Capture width for the snapshot button. It starts equal to the 1024 px GL control and is
        /// rewritten by Movie_SizeChanged and by the aspect-ratio dialog in button106_Click.
        /// </summary>
        public static int w_width = 1024;
        /// <summary>
        /// Capture height, kept in step with w_width: 768 at start, then the form height minus 85
        /// after each resize.
        /// </summary>
        public static int w_height = 768;


        /// <summary>
        /// One display-options form per Movie. Its Relative, multi3 and Initialpos values decide
        /// how every step loader transforms the copied coordinates, and button3 shows it again
        /// after it is hidden.
        /// </summary>
        on_off on_off = new on_off();

        /// <summary>
        /// OpenGL surface. Each Refresh on it redraws the scene from the current mw and func
        /// values, and its SizeChanged handler lays out the whole control column.
        /// </summary>
        private GLSharp.GLSControl glsControl1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        /// <summary>
        /// Selects the step index j shown by hScrollBar1_Scroll. Its range is reset to
        /// 1..mw.Read_Nmax on load, on activation and on every GL resize.
        /// </summary>
        private System.Windows.Forms.HScrollBar hScrollBar1;
        private System.Windows.Forms.Label label102;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button button106;
        /// <summary>
        /// Hidden box holding the AVI frame rate. It is parsed with int.Parse when an AVI is made,
        /// so non-numeric text throws there.
        /// </summary>
        private System.Windows.Forms.TextBox fps;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// Hidden box holding a step offset for the measured points. Every step loader parses it
        /// with int.Parse, so it must always hold an integer.
        /// </summary>
        private System.Windows.Forms.TextBox delay;
        private System.Windows.Forms.Label label11;
        /// <summary>
        /// Interior-view switch. Its state sets func.walk and also decides which layout of
        /// default.ini button6_Click writes.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Shows the current GL control size in pixels. It is updated in OnLoad and on each GL
        /// resize.
        /// </summary>
        private System.Windows.Forms.Label pixel_w;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button7;
        /// <summary>
        /// Receives the comma-split fields of mw.default2 when interior view is switched off. The
        /// 50-slot array is replaced by whatever Split returns.
        /// </summary>
        string[] tmp = new string[50];

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Only builds the controls. The rendering scene, the full-screen controller and the timer
        /// hookup are set up later, in OnLoad.
        /// </summary>
        public Movie()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
        }

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose. The base form is
            // disposed in both paths.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Lets Form release its own window handle and the child controls.
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。 
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Movie));
            this.glsControl1 = new GLSharp.GLSControl();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.label102 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.button106 = new System.Windows.Forms.Button();
            this.fps = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.delay = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.pixel_w = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // glsControl1
            // 
            this.glsControl1.Location = new System.Drawing.Point(9, 12);
            this.glsControl1.Name = "glsControl1";
            this.glsControl1.PixelFormat.AccumBits = 64;
            this.glsControl1.PixelFormat.AlphaBits = 8;
            this.glsControl1.PixelFormat.AuxBuffers = 0;
            this.glsControl1.PixelFormat.ColorBits = 32;
            this.glsControl1.PixelFormat.DepthBits = 24;
            this.glsControl1.PixelFormat.DoubleBuffer = true;
            this.glsControl1.PixelFormat.PixelType = GLSharp.PfdPixelType.RGBA;
            this.glsControl1.PixelFormat.StencilBits = 8;
            this.glsControl1.PixelFormatAttribute.Acceleration = GLSharp.PFAAccelerationType.FullAcceleration;
            this.glsControl1.PixelFormatAttribute.SampleBuffers = 0;
            this.glsControl1.PixelFormatAttribute.Samples = 0;
            this.glsControl1.Size = new System.Drawing.Size(1024, 768);
            this.glsControl1.TabIndex = 2;
            this.glsControl1.SizeChanged += new System.EventHandler(this.glsControl1_SizeChanged);
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(1050, 105);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(49, 19);
            this.textBox2.TabIndex = 26;
            this.textBox2.Text = "40";
            this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1048, 90);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 12);
            this.label2.TabIndex = 25;
            this.label2.Text = "奥行き";
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(1050, 2);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(66, 28);
            this.button6.TabIndex = 24;
            this.button6.Text = "POV save";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Visible = false;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(1050, 164);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(66, 28);
            this.button5.TabIndex = 22;
            this.button5.Text = "初期視点";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(1050, 130);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(66, 28);
            this.button4.TabIndex = 23;
            this.button4.Text = "画像保存";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(1048, 43);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(66, 28);
            this.button3.TabIndex = 21;
            this.button3.Text = "外観";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.LargeChange = 1;
            this.hScrollBar1.Location = new System.Drawing.Point(9, 799);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(1024, 19);
            this.hScrollBar1.TabIndex = 18;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // label102
            // 
            this.label102.AutoSize = true;
            this.label102.Location = new System.Drawing.Point(1048, 352);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(44, 12);
            this.label102.TabIndex = 19;
            this.label102.Text = "Number";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1093, 352);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 20;
            this.label3.Text = "0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1050, 378);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(27, 12);
            this.label4.TabIndex = 21;
            this.label4.Text = "Now";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(1093, 378);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(11, 12);
            this.label5.TabIndex = 22;
            this.label5.Text = "0";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(1093, 399);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(11, 12);
            this.label6.TabIndex = 23;
            this.label6.Text = "0";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(1136, 352);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(27, 12);
            this.label7.TabIndex = 24;
            this.label7.Text = "step";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(1137, 378);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(27, 12);
            this.label8.TabIndex = 25;
            this.label8.Text = "step";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(1136, 399);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(25, 12);
            this.label9.TabIndex = 26;
            this.label9.Text = "sec.";
            // 
            // button106
            // 
            this.button106.Location = new System.Drawing.Point(1050, 232);
            this.button106.Name = "button106";
            this.button106.Size = new System.Drawing.Size(66, 27);
            this.button106.TabIndex = 28;
            this.button106.Text = "AVI作成";
            this.button106.UseVisualStyleBackColor = true;
            this.button106.Click += new System.EventHandler(this.button106_Click);
            // 
            // fps
            // 
            this.fps.Location = new System.Drawing.Point(1050, 308);
            this.fps.Name = "fps";
            this.fps.Size = new System.Drawing.Size(50, 19);
            this.fps.TabIndex = 29;
            this.fps.Text = "10";
            this.fps.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.fps.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(1118, 18);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(24, 12);
            this.label10.TabIndex = 24;
            this.label10.Text = "late";
            this.label10.Visible = false;
            // 
            // delay
            // 
            this.delay.Location = new System.Drawing.Point(1120, 33);
            this.delay.Name = "delay";
            this.delay.Size = new System.Drawing.Size(50, 19);
            this.delay.TabIndex = 29;
            this.delay.Text = "150";
            this.delay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.delay.Visible = false;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(0, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 23);
            this.label11.TabIndex = 30;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(1044, 428);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(72, 16);
            this.checkBox1.TabIndex = 31;
            this.checkBox1.Text = "室内視点";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(1041, 486);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(104, 12);
            this.label12.TabIndex = 25;
            this.label12.Text = "左ドラッグ：視点変更";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(1041, 508);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(104, 12);
            this.label13.TabIndex = 25;
            this.label13.Text = "右ドラッグ：拡大縮小";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(1041, 529);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(116, 12);
            this.label14.TabIndex = 25;
            this.label14.Text = "左右ドラッグ：並行移動";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(1041, 463);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(56, 12);
            this.label15.TabIndex = 25;
            this.label15.Text = "マウス操作";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(1050, 198);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(66, 28);
            this.button1.TabIndex = 32;
            this.button1.Text = "変形量";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pixel_w
            // 
            this.pixel_w.AutoSize = true;
            this.pixel_w.Location = new System.Drawing.Point(1041, 557);
            this.pixel_w.Name = "pixel_w";
            this.pixel_w.Size = new System.Drawing.Size(33, 12);
            this.pixel_w.TabIndex = 25;
            this.pixel_w.Text = "横 px";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(1050, 308);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(54, 27);
            this.button2.TabIndex = 33;
            this.button2.Text = "再生";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(1109, 308);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(54, 27);
            this.button7.TabIndex = 33;
            this.button7.Text = "停止";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // Movie
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1178, 826);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.pixel_w);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.glsControl1);
            this.Controls.Add(this.hScrollBar1);
            this.Controls.Add(this.label102);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.button106);
            this.Controls.Add(this.fps);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.delay);
            this.Controls.Add(this.label11);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Movie";
            this.Text = "Movie View";
            this.Load += new System.EventHandler(this.Movie_Load);
            this.SizeChanged += new System.EventHandler(this.Movie_SizeChanged);
            this.Activated += new System.EventHandler(this.Movie_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// Created and configured in OnLoad with an 800x600 target, with resolution change switched
        /// off.
        /// </summary>
        FullScreenModeController screenModeController;

        protected override void OnLoad(EventArgs e)
        {
            // Form.OnLoad raises the Load event, so Movie_Load has already set up the labels and
            // the scroll bar by the time the lines below run.
            base.OnLoad(e);

            // The depth box is filled from the current fov, which raises TextChanged and writes
            // the same value back.
            textBox2.Text = func.fov.ToString();
           
            // The controller is given this form, so any full-screen switch it performs acts on the
            // Movie window.
            screenModeController = new FullScreenModeController(this);
            // The resolution used in full-screen mode. Because ChangeResolution is false on the
            // next line, the display mode itself is not changed.
            screenModeController.FullScreenResolution = new Size(800, 600);
            screenModeController.ChangeResolution = false;
            // With KeyPreview on, the form receives key events before the focused control does.
            KeyPreview = true;

            // The scene has to be attached before the first Refresh below, or that refresh would
            // have nothing to draw.
            glsControl1.RenderingScene = new model_view();

            // First draw with whatever step data mw currently holds.
            glsControl1.Refresh();
            // For the designer size this shows "w:1024px,h:768px".
            pixel_w.Text = "w:" + glsControl1.Width + "px,h:" + glsControl1.Height + "px";

            //アニメーション用タイマー
            timer.Tick += new EventHandler(this.MyClock);
            // 100 ms per tick gives about 10 steps per second, limited by rendering time.
            timer.Interval = 100; // 0.1sec
        }

        //デフォルト視点に戻す 0
        private void button5_Click(object sender, System.EventArgs e)
        {
            // Interior mode puts the eye 5 units in -Y at height 1.6, looking at the model centre.
            // Exterior mode resets angles and the orthographic bounds.
            if (func.walk)
            {
                // Interior yaw and pitch reset. The eye position is set explicitly in
                // model_view.view just below.
                func.thetaC = -1.5;
                func.phaiC = 0.0;
                model_view.view[0] = mw.Center_x;
                model_view.view[1] = -5 ;
                model_view.view[2] = 1.6;
                // The look-at target is the model centre from mw, so the interior eye faces the
                // building's middle.
                func.cnt[0] = mw.Center_x;
                func.cnt[1] = mw.Center_y;
                func.cnt[2] = mw.Center_z;

                // The textBox2 text is not updated here, so the depth box can show a different
                // value from the fov now in use until it is edited again.
                func.fov = 20.0;
                func.nearZ = 1;
                func.farZ = 100;

            }
            else
            {
                // In exterior mode only the angles and target change. model_view.view is left as
                // the interior branch or the checkbox last set it.
                func.thetaC = -2.5;
                func.phaiC = 0.3;
                func.cnt[0] = 0;
                func.cnt[1] = 0;
                // The exterior target sits 2.8 units up on the Z axis above the origin.
                func.cnt[2] = 2.8;

                func.fov = 40.0;
                func.nearZ = 5;
                func.farZ = 100;
                // The orthographic half-widths 0.4 by 0.3 give a 0.8 by 0.6 window, a 4:3 ratio
                // matching 1024x768.
                func.Xmax = 0.4;
                func.Xmin = -0.4;
                func.Ymax = 0.3;
                func.Ymin = -0.3;

            }
            // Redraws immediately, so the reset camera shows without waiting for another event.
            glsControl1.Refresh();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // Each snapshot replaces the previous one, because the name is fixed.
            string filename = "snapshot.bmp";
            // The capture size follows w_width/w_height, which Movie_SizeChanged keeps equal to
            // the GL control size. The file is written relative to the current directory and
            // overwritten each time.
            using (Bitmap bitmap = CaptureBufferAsBitmap(0, 0, wallstat1.Movie.w_width, wallstat1.Movie.w_height))
            {
                // The using block disposes the bitmap once it has been written, so GDI+ memory is
                // not held between snapshots.
                bitmap.Save(filename, ImageFormat.Bmp);
            }
        }


        //フレームバッファの内容をビットマップに変換する
        public static Bitmap CaptureBufferAsBitmap(int x, int y, int width, int height)
        {
            // Three bytes per pixel, with rows padded to 4 bytes as in the Format24bppRgb stride.
            int bpp = 3;//bytes per pixel

            // Each row is rounded up to a multiple of 4 bytes. For example, width 1022 gives 3066
            // bytes, and (3066+3)&~3 = 3068 per row. Width 1024 gives exactly 3072.
            byte[] pixels = new byte[((width * bpp + 3) & ~3) * height];

            // This reads the front buffer, so it takes what was last shown. The Refresh calls
            // before capturing are what put the current frame there.
            GL.ReadBuffer(ReadBufferMode.Front);
            // Pack alignment 4 makes OpenGL pad each returned row to the same 4-byte boundary used
            // in the size above, so GL rows line up with the bitmap stride.
            GL.PixelStore(PixelStoreParameter.PackAlignment, 4);
            // (x, y) is measured from the lower-left corner of the GL viewport, as usual in
            // OpenGL.
            GL.ReadPixels(x, y, width, height,
                OpenTK.Graphics.OpenGL.PixelFormat.Bgr,
                OpenTK.Graphics.OpenGL.PixelType.UnsignedByte,
                pixels);


            // A plain new Bitmap is 32 bpp ARGB. LockBits below asks for a 24 bpp view, and GDI+
            // converts it back on UnlockBits.
            Bitmap bitmap = new Bitmap(width, height);

            // The write-only lock covers the whole image, so the copy below fills every row.
            System.Drawing.Imaging.BitmapData data = bitmap.LockBits(
                new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                System.Drawing.Imaging.ImageLockMode.WriteOnly,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // The whole padded buffer is copied in one block. This relies on the locked 24 bpp
            // stride equalling the row size computed above.
            Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            // Unlocking commits the copied bytes into the bitmap before it is flipped.
            bitmap.UnlockBits(data);
            // GL rows run bottom-up, so this flip makes the image upright. With Bgr input matching
            // GDI's BGR byte order, no channel swap is needed.
            bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
            pixels = null;

            // The caller owns the returned bitmap and must dispose it. Both callers in this form
            // wrap it in using.
            return bitmap;
        }


        private void button3_Click(object sender, System.EventArgs e)
        {
            // on_off is created once with the form and hides when closed, so it is shown again here.
            if (!on_off.IsDisposed)
                on_off.Show();
        }

        private void button6_Click(object sender, System.EventArgs e)
        {
            // This rewrites default.ini beside the exe using the system ANSI code page. The set of
            // lines written depends on the interior-view mode and on the line count
            // mw.default_line.
            StreamWriter sw = new StreamWriter(Application.StartupPath + "\\default.ini", false, Encoding.Default);
            if (checkBox1.Checked)
            {
                // In interior mode the exterior lines are kept, and line 5 holds the interior
                // viewpoint with 11 values, view position included.
                sw.Write("{0}\r\n", mw.default1);
                sw.Write("{0}\r\n", mw.default2);
                sw.Write("{0}\r\n", mw.default3);
                sw.Write("{0}\r\n", mw.default4);
                sw.Write("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}\r\n"
                    , func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov
                    , func.cnt[0], func.cnt[1], func.cnt[2]
                    , model_view.view[0], model_view.view[1], model_view.view[2]);

                mw.default5[0] = func.thetaC.ToString();
                mw.default5[1] = func.phaiC.ToString();
                mw.default5[2] = func.nearZ.ToString();
                mw.default5[3] = func.farZ.ToString();
                mw.default5[4] = func.fov.ToString();
                mw.default5[5] = func.cnt[0].ToString();
                mw.default5[6] = func.cnt[1].ToString();
                mw.default5[7] = func.cnt[2].ToString();
                mw.default5[8] = model_view.view[0].ToString();
                mw.default5[9] = model_view.view[1].ToString();
                mw.default5[10] = model_view.view[2].ToString();

            }
            else if (mw.default_line == 5)
            {
                sw.Write("{0}\r\n", mw.default1);
                // feq is added as a ninth value only when it is positive beyond roughly zero.
                // Readers must accept 8 or 9 fields on line 2.
                if (mw.feq < 0.000000001)
                {
                    sw.Write("{0},{1},{2},{3},{4},{5},{6},{7}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2]);
                    // mw.default2 is rebuilt in memory with the same fields, so unchecking
                    // interior view restores exactly the exterior view just written. Values use
                    // the current culture's number format, as sw.Write does.
                    mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2];
                }
                else
                {
                    sw.Write("{0},{1},{2},{3},{4},{5},{6},{7},{8}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2], mw.feq);
                    mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2] + "," + mw.feq;

                }
                sw.Write("{0}\r\n", mw.default3);
                sw.Write("{0}\r\n", mw.default4);
                // Line 5 is written back unchanged from memory so it survives saving the exterior
                // view.
                sw.Write("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}\r\n"
                    , mw.default5[0], mw.default5[1], mw.default5[2], mw.default5[3], mw.default5[4]
                    , mw.default5[5], mw.default5[6], mw.default5[7], mw.default5[8], mw.default5[9]
                    , mw.default5[10]);



            }
            else if (mw.default_line == 2)
            {
                // A file that had two lines is written back with two lines, only the view line
                // being replaced.
                sw.Write("{0}\r\n", mw.default1);
                if (mw.feq < 0.000000001)
                {
                    sw.Write("{0},{1},{2},{3},{4},{5},{6},{7}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2]);
                    mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2];
                }
                else
                {
                    sw.Write("{0},{1},{2},{3},{4},{5},{6},{7},{8}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2], mw.feq);
                    mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2] + "," + mw.feq;

                }
            }
            else if (mw.default_line == 3)
            {
                sw.Write("{0}\r\n", mw.default1);
                if (mw.feq < 0.000000001)
                {
                    sw.Write("{0},{1},{2},{3},{4},{5},{6},{7}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2]);
                    mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2];
                }
                else
                {
                    sw.Write("{0},{1},{2},{3},{4},{5},{6},{7},{8}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2], mw.feq);
                    mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2] + "," + mw.feq;

                }
                sw.Write("{0}\r\n", mw.default3);

            }
            else if (mw.default_line == 4)
            {
                sw.Write("{0}\r\n", mw.default1);
                // The cut-off here is 1e-10, not 1e-9 as in the other branches, so a feq between
                // the two is written here but omitted there.
                if (mw.feq < 0.0000000001)
                {
                    sw.Write("{0},{1},{2},{3},{4},{5},{6},{7}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2]);
                    mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2];
                }
                else
                {
                    sw.Write("{0},{1},{2},{3},{4},{5},{6},{7},{8}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2], mw.feq);
                    mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2] + "," + mw.feq;

                }
                sw.Write("{0}\r\n", mw.default3);
                sw.Write("{0}\r\n", mw.default4);
            }
            // Close flushes the buffered text and releases default.ini so the file can be read
            // again.
            sw.Close();
        }


        //透視図のfov変更
        private void textBox2_TextChanged(object sender, System.EventArgs e)
        {
            // Receives the parsed number. When parsing fails it is left unassigned and not used.
            double value;
            // Text that does not parse leaves fov unchanged, so partial typing does nothing.
            if (textBox2.Text != "" && double.TryParse(textBox2.Text, out value))
            {
                // Only the field changes, with no Refresh, so the new field of view appears on the
                // next redraw.
                func.fov = value;
            }
        }

        /// <summary>
        /// Closing only hides the form so it can be reused. Its state and the timer live on.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling keeps the window object, its controls and its loaded state alive for the
            // next Show.
            e.Cancel = true;
            // The form only becomes invisible, and an enabled playback timer keeps ticking.
            Hide();
        }

        //Movieがロード
        private void Movie_Load(object sender, System.EventArgs e)
        {
            // Read_Nmax is the number of stored steps and is also used as the scroll bar maximum
            // below.
            label3.Text = wallstat1.mw.Read_Nmax.ToString();
            // The step and time readouts restart at 0 even though the scroll bar is placed at 1.
            label5.Text = "0";
            label6.Text = "0";
            // The step range is 1..Read_Nmax. LargeChange=1 keeps the scroll bar able to reach
            // Maximum.
            hScrollBar1.Maximum = wallstat1.mw.Read_Nmax;
            hScrollBar1.Minimum = 1;
            hScrollBar1.Value = 1;
            // traj = 1 is the mode every step loader in this form sets, and the Relative
            // transforms are applied only under it.
            mw.traj = 1;
        }
        //Movieがアクティブ化
        private void Movie_Activated(object sender, System.EventArgs e)
        {
            // These resets run on every activation, so returning to the window moves the scroll
            // bar back to step 1. The mw current arrays keep the last shown step until the next
            // scroll or tick.
            label3.Text = wallstat1.mw.Read_Nmax.ToString();
            label5.Text = "0";
            label6.Text = "0";
            hScrollBar1.Maximum = wallstat1.mw.Read_Nmax;
            hScrollBar1.Minimum = 1;
            hScrollBar1.Value = 1;
            mw.traj = 1;
        }
        //スクロールバー値変更時
        private void hScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // j indexes the second dimension of every t_* history array, from 1 up to Read_Nmax.
            int j = hScrollBar1.Value;
            // The shown step is published to result.now_j before the arrays are loaded.
            result.now_j = hScrollBar1.Value;
            label5.Text = j.ToString();
            // Time in seconds = step × dt × div. For example, step 50 with dt=0.01 and div=2 gives
            // 1.0 s.
            double jsec = j * mw.dt * wallstat1.mw.div;
            // The time uses the current culture's default double formatting.
            label6.Text = jsec.ToString();

            int row, i;
            // The scrollbar minimum is 1, so j==0 arises only if Minimum changes. This branch then
            // copies step 1 orientations into slot 0.
            if (j == 0)
            {
                mw.traj = 1;
                row = 1;
                for (i = 1; i <= mw.SprInc; i++)
                {
                    // Slot 0 of the t_ arrays is given step 1's direction values so that step 0
                    // can be drawn.
                    mw.t_lx0[i, 0] = mw.t_lx0[i, 1];
                    mw.t_mx0[i, 0] = mw.t_mx0[i, 1];
                    mw.t_nx0[i, 0] = mw.t_nx0[i, 1];
                    mw.t_ly0[i, 0] = mw.t_ly0[i, 1];
                    mw.t_my0[i, 0] = mw.t_my0[i, 1];
                    mw.t_ny0[i, 0] = mw.t_ny0[i, 1];
                    mw.t_lz0[i, 0] = mw.t_lz0[i, 1];
                    mw.t_mz0[i, 0] = mw.t_mz0[i, 1];
                    mw.t_nz0[i, 0] = mw.t_nz0[i, 1];

                }
            }
            else
            {
                mw.traj = 1;// j をトレースする
            }
            // Slot 0 of GL_x/GL_y/GL_z carries the ground displacement of the step being drawn.
            // The relative branch below may zero it again.
            mw.GL_x[0] = mw.GL_x[j];
            mw.GL_y[0] = mw.GL_y[j];
            mw.GL_z[0] = mw.GL_z[j];
            // Node values 1..EleInc are copied for step j. Index 0 of these arrays is not used by
            // this loop.
            for (i = 1; i <= mw.EleInc; i++)
            {
                mw.x[i] = mw.t_x[i, j];
                mw.y[i] = mw.t_y[i, j];
                mw.z[i] = mw.t_z[i, j];
                mw.fx[i] = mw.t_fx[i, j];
                mw.fy[i] = mw.t_fy[i, j];
                mw.fz[i] = mw.t_fz[i, j];

            }
            // Each spring 1..SprInc gets its br value, nine direction components and eight pf_/mf_
            // values from column j.
            for (i = 1; i <= mw.SprInc; i++)
            {
                mw.br[i] = mw.t_br[i, j];
                mw.lx0[i] = mw.t_lx0[i, j];
                mw.mx0[i] = mw.t_mx0[i, j];
                mw.nx0[i] = mw.t_nx0[i, j];
                mw.ly0[i] = mw.t_ly0[i, j];
                mw.my0[i] = mw.t_my0[i, j];
                mw.ny0[i] = mw.t_ny0[i, j];
                mw.lz0[i] = mw.t_lz0[i, j];
                mw.mz0[i] = mw.t_mz0[i, j];
                mw.nz0[i] = mw.t_nz0[i, j];
                mw.pf_y1[i] = mw.t_pf_y1[i, j];
                mw.pf_y2[i] = mw.t_pf_y2[i, j];
                mw.pf_z1[i] = mw.t_pf_z1[i, j];
                mw.pf_z2[i] = mw.t_pf_z2[i, j];
                mw.mf_y1[i] = mw.t_mf_y1[i, j];
                mw.mf_y2[i] = mw.t_mf_y2[i, j];
                mw.mf_z1[i] = mw.t_mf_z1[i, j];
                mw.mf_z2[i] = mw.t_mf_z2[i, j];

            }
            //室内モード下でtraj=1で表示する場合、床・CHSを基準にする
            if (on_off.Relative && mw.traj == 1)
            {
                // Example: t_x[i,1]=2.0, t_x[i,j]=2.05, GL_x[j]=0.03 and multi3=10 give
                // (2.05−0.03−2.0)×10+2.0 = 2.2, so motion beyond the ground is magnified tenfold.
                for (i = 1; i <= mw.EleInc; i++)
                {
                    // In relative mode each node's motion is taken about the ground motion at step
                    // j, scaled by multi3, and added back to the initial position t_*[i,1].
                    mw.x[i] = (mw.x[i] - mw.GL_x[j] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                    mw.y[i] = (mw.y[i] - mw.GL_y[j] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];

                    mw.z[i] = (mw.z[i] - mw.GL_z[j] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                    
                    // Clearing the ground offset here keeps the renderer from moving the ground,
                    // because the nodes already hold values relative to it.
                    mw.GL_x[0] = 0.0;
                    mw.GL_y[0] = 0.0;
                    mw.GL_z[0] = 0.0;
                    
                }

            }

            // delay shifts which stored step the measured points M_* are read from. A negative sum
            // is meant to clamp, but delay1 is set to 0 only when delay1+j<1. A non-numeric delay
            // text throws a FormatException.
            int delay1 = int.Parse(delay.Text);
            if (delay1 + j < 1)
            {
                delay1 = 0;
            }
            // Measured points are loaded only when the static flag is on. M_max bounds this loop
            // independently of EleInc.
            if (Measure)
            {
                if (on_off.Relative && mw.traj == 1)
                {
                    for (i = 1; i <= mw.M_max; i++)
                    {
                        // Unlike the nodes, measured points are not added back to an initial
                        // position: the result is only the scaled offset from the ground at step
                        // j.
                        mw.M_x[i] = (mw.t_M_x[i, j + delay1] - mw.GL_x[j]) * on_off.multi3;
                        mw.M_y[i] = (mw.t_M_y[i, j + delay1] - mw.GL_y[j]) * on_off.multi3;
                        mw.M_z[i] = (mw.t_M_z[i, j + delay1] - mw.GL_z[j]) * on_off.multi3;
                       

                    }
                }
                else
                {
                    for (i = 1; i <= mw.M_max; i++)
                    {
                        // In absolute mode the stored measured coordinates are used as they are,
                        // offset in time by delay1.
                        mw.M_x[i] = mw.t_M_x[i, j + delay1];
                        mw.M_y[i] = mw.t_M_y[i, j + delay1];
                        mw.M_z[i] = mw.t_M_z[i, j + delay1];

                    }
                }
            }

            // Initialpos reuses the M_x/M_y/M_z arrays. When Measure is also on, these loops
            // overwrite the measured values for indices up to EleInc.
            if (on_off.Initialpos)
            {
                if (on_off.Relative && mw.traj == 1)
                {
                    for (i = 1; i <= mw.EleInc; i++)
                    {

                        // The relative case subtracts the ground position at step 1, not step j,
                        // so the initial-shape overlay stays still while playing.
                        mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                        mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                        mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                    }
                }
                else
                {
                    for (i = 1; i <= mw.EleInc; i++)
                    {
                        // Initial positions are shifted by the current ground motion.
                        mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[j];
                        mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[j];
                        mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[j];
                    }
                }
                // The overlay springs take their direction values from step 1, so the initial
                // shape is drawn undeformed.
                for (i = 1; i <= mw.SprInc; i++)
                {
                    mw.M_lx0[i] = mw.t_lx0[i, 1];
                    mw.M_mx0[i] = mw.t_mx0[i, 1];
                    mw.M_nx0[i] = mw.t_nx0[i, 1];
                    mw.M_ly0[i] = mw.t_ly0[i, 1];
                    mw.M_my0[i] = mw.t_my0[i, 1];
                    mw.M_ny0[i] = mw.t_ny0[i, 1];
                    mw.M_lz0[i] = mw.t_lz0[i, 1];
                    mw.M_mz0[i] = mw.t_mz0[i, 1];
                    mw.M_nz0[i] = mw.t_nz0[i, 1];
                }
            }

            // Redraws with the arrays just loaded for step j.
            glsControl1.Refresh();

        }

        //アニメーション画像作成
        private void button104_Click(object sender, System.EventArgs e)
        {
            // Redrawing first puts the current step in the front buffer, which the capture reads.
            glsControl1.Refresh();
            int k = hScrollBar1.Value;
            string filename;
            // Names pad to three digits: step 7 gives 007.bmp, 42 gives 042.bmp and 123 gives
            // 123.bmp. Steps of 1000 or more grow to four digits.
            if (k < 10) { filename = "00" + k.ToString() + ".bmp"; }
            else if (k < 100) { filename = "0" + k.ToString() + ".bmp"; }
            else { filename = k.ToString() + ".bmp"; }

           

            //dispose()とは、確保したリソースを破棄するメソッド
            using (Bitmap bitmap = CaptureBufferAsBitmap(0, 0, 640, 480))
            {
                // The capture is a fixed 640x480 block from the lower-left corner, regardless of
                // the control size.
                bitmap.Save(filename, ImageFormat.Bmp);
            }

        }

        //アニメーション画像1ファイルごと
        private void button105_Click(object sender, System.EventArgs e)
        {
            int i, j, row;
            // Unlike playback and the AVI loop, this loop includes the Maximum step itself.
            for (j = 1; j <= hScrollBar1.Maximum; j++)
            {
                // j starts at 1, so this branch never runs.
                if (j == 0)
                {
                    mw.traj = 0;
                }
                else
                {
                    mw.traj = 1;// j をトレースする
                }
                // Each step is loaded exactly as in hScrollBar1_Scroll before it is drawn and
                // saved.
                mw.GL_x[0] = mw.GL_x[j];
                mw.GL_y[0] = mw.GL_y[j];
                mw.GL_z[0] = mw.GL_z[j];
                for (i = 1; i <= mw.EleInc; i++)
                {
                    mw.x[i] = mw.t_x[i, j];
                    mw.y[i] = mw.t_y[i, j];
                    mw.z[i] = mw.t_z[i, j];
                    mw.fx[i] = mw.t_fx[i, j];
                    mw.fy[i] = mw.t_fy[i, j];
                    mw.fz[i] = mw.t_fz[i, j];
                }
                for (i = 1; i <= mw.SprInc; i++)
                {
                    mw.br[i] = mw.t_br[i, j];
                    mw.lx0[i] = mw.t_lx0[i, j];
                    mw.mx0[i] = mw.t_mx0[i, j];
                    mw.nx0[i] = mw.t_nx0[i, j];
                    mw.ly0[i] = mw.t_ly0[i, j];
                    mw.my0[i] = mw.t_my0[i, j];
                    mw.ny0[i] = mw.t_ny0[i, j];
                    mw.lz0[i] = mw.t_lz0[i, j];
                    mw.mz0[i] = mw.t_mz0[i, j];
                    mw.nz0[i] = mw.t_nz0[i, j];
                    mw.pf_y1[i] = mw.t_pf_y1[i, j];
                    mw.pf_y2[i] = mw.t_pf_y2[i, j];
                    mw.pf_z1[i] = mw.t_pf_z1[i, j];
                    mw.pf_z2[i] = mw.t_pf_z2[i, j];
                    mw.mf_y1[i] = mw.t_mf_y1[i, j];
                    mw.mf_y2[i] = mw.t_mf_y2[i, j];
                    mw.mf_z1[i] = mw.t_mf_z1[i, j];
                    mw.mf_z2[i] = mw.t_mf_z2[i, j];

                }
                //室内モード下でtraj=1で表示する場合、床・CHSを基準にする
                if (on_off.Relative && mw.traj == 1)
                {
                    for (i = 1; i <= mw.EleInc; i++)
                    {
                       
                        mw.x[i] = (mw.x[i] - mw.GL_x[j] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                        mw.y[i] = (mw.y[i] - mw.GL_y[j] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                        mw.z[i] = (mw.z[i] - mw.GL_z[j] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                        mw.GL_x[0] = 0.0;
                        mw.GL_y[0] = 0.0;
                        mw.GL_z[0] = 0.0;
                    }

                }

                // delay1 is read here without the lower clamp used in the scroll handler, so j +
                // delay1 must stay a valid column.
                int delay1 = int.Parse(delay.Text);
                if (Measure)
                {
                    if (on_off.Relative && mw.traj == 1)
                    {
                        for (i = 1; i <= mw.M_max; i++)
                        {

                            mw.M_x[i] = (mw.t_M_x[i, j + delay1] - mw.GL_x[j]) * on_off.multi3;
                            mw.M_y[i] = (mw.t_M_y[i, j + delay1] - mw.GL_y[j]) * on_off.multi3;
                            mw.M_z[i] = (mw.t_M_z[i, j + delay1] - mw.GL_z[j]) * on_off.multi3;
                        }
                    }
                    else
                    {
                        for (i = 1; i <= mw.M_max; i++)
                        {
                            mw.M_x[i] = mw.t_M_x[i, j + delay1];
                            mw.M_y[i] = mw.t_M_y[i, j + delay1];
                            mw.M_z[i] = mw.t_M_z[i, j + delay1];
                        }
                    }
                }

                if (on_off.Initialpos)
                {
                    if (on_off.Relative && mw.traj == 1)
                    {
                        for (i = 1; i <= mw.EleInc; i++)
                        {

                            mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                            mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                            mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                        }
                    }
                    else
                    {
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[j];
                            mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[j];
                            mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[j];
                        }
                    }
                    for (i = 1; i <= mw.SprInc; i++)
                    {
                        mw.M_lx0[i] = mw.t_lx0[i, 1];
                        mw.M_mx0[i] = mw.t_mx0[i, 1];
                        mw.M_nx0[i] = mw.t_nx0[i, 1];
                        mw.M_ly0[i] = mw.t_ly0[i, 1];
                        mw.M_my0[i] = mw.t_my0[i, 1];
                        mw.M_ny0[i] = mw.t_ny0[i, 1];
                        mw.M_lz0[i] = mw.t_lz0[i, 1];
                        mw.M_mz0[i] = mw.t_mz0[i, 1];
                        mw.M_nz0[i] = mw.t_nz0[i, 1];
                    }
                }

                // Each step is redrawn before its capture, so every file holds its own step.
                glsControl1.Refresh();
                string filename;
                if (j < 10) { filename = "00" + j.ToString() + ".bmp"; }
                else if (j < 100) { filename = "0" + j.ToString() + ".bmp"; }
                else { filename = j.ToString() + ".bmp"; }
                // Each step is saved as a zero-padded name: 001..099, then unpadded from 100.
                using (Bitmap bitmap = CaptureBufferAsBitmap(0, 0, 640, 480))
                {
                    // Files go to the current directory, and the using block releases each bitmap
                    // before the next step.
                    bitmap.Save(filename, ImageFormat.Bmp);
                }

            }
            // Shown once, after every step has been written.
            MessageBox.Show("Save finished");

        }


        // メンバ変数の定義 
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer(); 
        /// <summary>
        /// Static step counter shared with MyClock. button2_Click sets it to 1 and each tick
        /// advances it by one.
        /// </summary>
        public static int timer_j;
       

        private void button106_Click(object sender, System.EventArgs e)
        {
            // These are the GL sizes that Movie_SizeChanged writes into model_view, so the AVI
            // frame matches the visible drawing area.
            int width = model_view.w_width;
            int height = model_view.w_height;
            // The AVI is written only for 4:3 (0.75) or 16:9 (0.5625). The check is exact double
            // equality, so the pixel sizes must give exactly that ratio, for example 800x600 or
            // 1024x576.
            if (((double)height / (double)width == 0.75) || ((double)height / (double)width == 0.5625))
            {
                // Frames per second for the AVI header. Non-integer text throws before any file is
                // opened.
                int fps1 = int.Parse(fps.Text);

                AviWriter aviWriter = new AviWriter();
                // The bitmap returned here is the one each frame is copied into before AddFrame,
                // and it is disposed after Close.
                Bitmap bitmap = aviWriter.Open("test.avi", (uint)fps1, width, height);

                int i, j, row, k;
                // This stops before Maximum, so the last step is never added to the movie, while
                // button105 includes it.
                for (j = 1; j < hScrollBar1.Maximum; j++)
                {
                    // Each frame publishes its step to result.now_j, as scrolling and playback do.
                    result.now_j = j;
                    if (j == 0)
                    {
                        mw.traj = 1;
                        row = 1;
                    }
                    else
                    {
                        mw.traj = 1;// j をトレースする
                        // row and j are equal here, so the ground and node copies below read the
                        // same column as the relative and measured branches.
                        row = j;
                    }
                    // Same step load as the scroll handler, so the movie frames match what the
                    // scroll bar would show.
                    mw.GL_x[0] = mw.GL_x[row];
                    mw.GL_y[0] = mw.GL_y[row];
                    mw.GL_z[0] = mw.GL_z[row];
                    for (i = 1; i <= mw.EleInc; i++)
                    {
                        mw.x[i] = mw.t_x[i, row];
                        mw.y[i] = mw.t_y[i, row];
                        mw.z[i] = mw.t_z[i, row];
                        mw.fx[i] = mw.t_fx[i, row];
                        mw.fy[i] = mw.t_fy[i, row];
                        mw.fz[i] = mw.t_fz[i, row];

                    }
                    for (i = 1; i <= mw.SprInc; i++)
                    {
                        mw.br[i] = mw.t_br[i, row];
                        mw.lx0[i] = mw.t_lx0[i, row];
                        mw.mx0[i] = mw.t_mx0[i, row];
                        mw.nx0[i] = mw.t_nx0[i, row];
                        mw.ly0[i] = mw.t_ly0[i, row];
                        mw.my0[i] = mw.t_my0[i, row];
                        mw.ny0[i] = mw.t_ny0[i, row];
                        mw.lz0[i] = mw.t_lz0[i, row];
                        mw.mz0[i] = mw.t_mz0[i, row];
                        mw.nz0[i] = mw.t_nz0[i, row];
                        mw.pf_y1[i] = mw.t_pf_y1[i, row];
                        mw.pf_y2[i] = mw.t_pf_y2[i, row];
                        mw.pf_z1[i] = mw.t_pf_z1[i, row];
                        mw.pf_z2[i] = mw.t_pf_z2[i, row];
                        mw.mf_y1[i] = mw.t_mf_y1[i, row];
                        mw.mf_y2[i] = mw.t_mf_y2[i, row];
                        mw.mf_z1[i] = mw.t_mf_z1[i, row];
                        mw.mf_z2[i] = mw.t_mf_z2[i, row];

                    }
                    if (on_off.Relative && mw.traj == 1)
                    {
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.x[i] = (mw.x[i] - mw.GL_x[j] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                            mw.y[i] = (mw.y[i] - mw.GL_y[j] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                            mw.z[i] = (mw.z[i] - mw.GL_z[j] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                            mw.GL_x[0] = 0.0;
                            mw.GL_y[0] = 0.0;
                            mw.GL_z[0] = 0.0;
                        }

                    }

                    // Parsed again on each frame, without the lower clamp used in the scroll
                    // handler.
                    int delay1 = int.Parse(delay.Text);
                    if (Measure)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            for (i = 1; i <= mw.M_max; i++)
                            {

                                mw.M_x[i] = (mw.t_M_x[i, j + delay1] - mw.GL_x[j]) * on_off.multi3;
                                mw.M_y[i] = (mw.t_M_y[i, j + delay1] - mw.GL_y[j]) * on_off.multi3;
                                mw.M_z[i] = (mw.t_M_z[i, j + delay1] - mw.GL_z[j]) * on_off.multi3;
                               
                            }
                        }
                        else
                        {
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = mw.t_M_x[i, j + delay1];
                                mw.M_y[i] = mw.t_M_y[i, j + delay1];
                                mw.M_z[i] = mw.t_M_z[i, j + delay1];

                            }
                        }
                    }

                    if (on_off.Initialpos)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            for (i = 1; i <= mw.EleInc; i++)
                            {

                                mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                                mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                                mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                            }
                        }
                        else
                        {
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[j];
                                mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[j];
                                mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[j];
                            }
                        }
                        for (i = 1; i <= mw.SprInc; i++)
                        {
                            mw.M_lx0[i] = mw.t_lx0[i, 1];
                            mw.M_mx0[i] = mw.t_mx0[i, 1];
                            mw.M_nx0[i] = mw.t_nx0[i, 1];
                            mw.M_ly0[i] = mw.t_ly0[i, 1];
                            mw.M_my0[i] = mw.t_my0[i, 1];
                            mw.M_ny0[i] = mw.t_ny0[i, 1];
                            mw.M_lz0[i] = mw.t_lz0[i, 1];
                            mw.M_mz0[i] = mw.t_mz0[i, 1];
                            mw.M_nz0[i] = mw.t_nz0[i, 1];
                        }
                    }

                    // The redraw must finish into the front buffer before ReadPixels below reads
                    // it.
                    glsControl1.Refresh();
                    // The filename is built but not used in this loop.
                    string filename;
                    if (j < 10) { filename = "00" + j.ToString() + ".bmp"; }
                    else if (j < 100) { filename = "0" + j.ToString() + ".bmp"; }
                    else { filename = j.ToString() + ".bmp"; }

                    // Pixels go straight into the writer's bitmap without the 180° flip. Row order
                    // is left to AviWriter, which is not shown here.
                    k = width * height;
                    // The buffer is tightly sized: 800x600 gives 480,000 pixels and 1,440,000
                    // bytes.
                    byte[] pixels1 = new byte[k * 3];

                    // As in CaptureBufferAsBitmap, the front buffer holds the frame just
                    // refreshed.
                    GL.ReadBuffer(ReadBufferMode.Front);
                    // This sets the unpack alignment, while ReadPixels follows the pack alignment.
                    // CaptureBufferAsBitmap sets that to 4, which matches OpenGL's default.
                    GL.PixelStore(PixelStoreParameter.UnpackAlignment, 1);
                    GL.ReadPixels(0, 0, width, height,
                                  OpenTK.Graphics.OpenGL.PixelFormat.Bgr,
                                  OpenTK.Graphics.OpenGL.PixelType.UnsignedByte,
                                  pixels1);


                    //C# : よくわからないがたぶんビットマッブデータをメモリに書き込むのに使う・・・？
                    BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                    // Raw BGR rows are copied straight into the writer's bitmap with no flip,
                    // unlike snapshots.
                    Marshal.Copy(pixels1, 0, bitmapData.Scan0, pixels1.Length);

                    // The unlock must happen before AddFrame so the writer sees the updated
                    // pixels.
                    bitmap.UnlockBits(bitmapData);
                    // Appends the current contents of the shared bitmap as the next frame.
                    aviWriter.AddFrame();

                }

                // Closing finishes the AVI file before the frame bitmap it used is released.
                aviWriter.Close();
                bitmap.Dispose();
                MessageBox.Show("Make finished");
            }
            else
            {
                // Yes resizes the window, No returns, and Cancel leaves the branch with nothing
                // done.
                DialogResult ret = MessageBox.Show("アスペクト比を3:4か16:9にしてください。自動調整しますか？",
                                                   "質問",
                                                   MessageBoxButtons.YesNoCancel,
                                                   MessageBoxIcon.Warning,
                                                   MessageBoxDefaultButton.Button2);
                // The new Size raises Movie_SizeChanged, which derives the same 800x600 GL area
                // back from the form size.
                if (ret == DialogResult.Yes)
                {
                    // Choosing Yes resizes the window so the GL area becomes 800x600. The 162/85
                    // margins match the ones subtracted in Movie_SizeChanged. The user has to
                    // press the button again.
                    w_width = 800;
                    w_height = 600;
                    // A maximized window would ignore the new Size, so it is restored to normal
                    // first.
                    this.WindowState = FormWindowState.Normal;
                    this.Size = new System.Drawing.Size(w_width + 162, w_height + 85);


                    return;
                }
                else if (ret == DialogResult.No)
                {


                    return;
                }
            }

        }



        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked == false)
            {
                // Leaving interior view restores the exterior view from the in-memory line 2. It
                // needs at least 8 numeric fields.
                tmp = mw.default2.Split(',');

                // func.walk is set before the camera values, so button5 and the renderer treat the
                // new values as exterior.
                func.walk = checkBox1.Checked;
                // The fields are parsed with the current culture, the same culture button6 used to
                // write them.
                func.thetaC = double.Parse(tmp[0]);
                func.phaiC = double.Parse(tmp[1]);
                func.nearZ = double.Parse(tmp[2]);
                func.farZ = double.Parse(tmp[3]);
                func.fov = double.Parse(tmp[4]);
                func.cnt[0] = double.Parse(tmp[5]);
                func.cnt[1] = double.Parse(tmp[6]);
                func.cnt[2] = double.Parse(tmp[7]);
            }
            else
            {
                // The mode flag changes even when the line-5 read below fails, so the checkbox and
                // func.walk always agree.
                func.walk = checkBox1.Checked;
                // Line 5 exists only when the file has more than four lines. Otherwise fixed
                // interior defaults are used.
                if (mw.default_line > 4)
                {
                    // Needs 11 fields: angles, clip planes, fov, target and eye position.
                    if (mw.default5.Length < 11)
                    {
                        // On this error the camera keeps its previous values while func.walk is
                        // already true.
                        MessageBox.Show("File Read Error Line:2");
                    }
                    else
                    {
                        // Fields 0–7 follow the line-2 order, and 8–10 are the eye position
                        // written by button6.
                        func.thetaC = double.Parse(mw.default5[0]);
                        func.phaiC = double.Parse(mw.default5[1]);
                        func.nearZ = double.Parse(mw.default5[2]);
                        func.farZ = double.Parse(mw.default5[3]);
                        func.fov = double.Parse(mw.default5[4]);
                        func.cnt[0] = double.Parse(mw.default5[5]);
                        func.cnt[1] = double.Parse(mw.default5[6]);
                        func.cnt[2] = double.Parse(mw.default5[7]);
                        model_view.view[0] = double.Parse(mw.default5[8]);
                        model_view.view[1] = double.Parse(mw.default5[9]);
                        model_view.view[2] = double.Parse(mw.default5[10]);
                    }
                }
                else
                {
                    // Fallback interior camera: the eye is at (1, −1, 1.6) and the target is (5,
                    // 5, 1.6), a level gaze at height 1.6.
                    func.thetaC = -2.5;
                    func.phaiC = 0.3;
                    func.cnt[0] = 5;
                    func.cnt[1] = 5;
                    func.cnt[2] = 1.6;
                    model_view.view[0] = 1.0;
                    model_view.view[1] = -1;
                    model_view.view[2] = 1.6;

                    func.fov = 20.0;
                    func.nearZ = 1;
                    func.farZ = 100;

                }

            }



            // One redraw covers all three paths above.
            glsControl1.Refresh();


        }

        //絶対値が最大値を超えたら更新する
        private static void SetMax(double[] max, int i, double value)
        {
            // The maxima start at 0, so signs are ignored: −0.012 replaces 0.010, but 0.009 does
            // not.
            double v = Math.Abs(value);
            if (v > max[i])
                max[i] = v;
        }

        //9層までのデータのみに対応
        //各階の層間変形角の読み込み
        private void button1_Click(object sender, EventArgs e)
        {
            // Each array is indexed by storey 1..9; index 0 is unused. zizi1..4 are X corners,
            // zizi5..8 are Y corners, and 11/55 are the centre values.
            double[] zizi1 = new double[10];
            // Each of these arrays holds one running maximum per storey, filled by SetMax below.
            double[] zizi2 = new double[10];
            double[] zizi3 = new double[10];
            double[] zizi4 = new double[10];
            double[] zizi5 = new double[10];
            double[] zizi6 = new double[10];
            double[] zizi7 = new double[10];
            double[] zizi8 = new double[10];
            double[] zizi11 = new double[10];
            double[] zizi55 = new double[10];
            // The first index is the data row (maximum 10000) and the second is the storey (1..9).
            double[,] ddd1 = new double[10000, 10];
            // Each table holds one value per data row and storey for one corner or centre series,
            // kept so a second pass can take differences from row 0.
            double[,] ddd2 = new double[10000, 10];
            double[,] ddd3 = new double[10000, 10];
            double[,] ddd4 = new double[10000, 10];
            double[,] ddd5 = new double[10000, 10];
            double[,] ddd6 = new double[10000, 10];
            double[,] ddd7 = new double[10000, 10];
            double[,] ddd8 = new double[10000, 10];
            double[,] ddd11 = new double[10000, 10];
            double[,] ddd55 = new double[10000, 10];
            // Ground X and Y per data row. Only the 15-column branch subtracts them.
            double[] Xgr = new double[10000];
            double[] Ygr = new double[10000];

            // Cancelling the dialog skips all reading and shows nothing.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "dataout file(*.csv)|*.csv|All files(*.*)|*.*";
            ofd.Title = "dataoutﾌｧｲﾙを選んでください";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The system ANSI code page is used so the Japanese header cells compare equal to
                // the literal below.
                StreamReader streamReader = new StreamReader(ofd.FileName, System.Text.Encoding.Default);

                // row counts data rows from 0 and row2 is the number of storeys.
                int row = 0, row2 = 0;

                // The first header row decides the column layout: when its fourth cell is this
                // storey-shear label, each storey has 10 columns; otherwise it has 15. An empty
                // file makes ReadLine return null and this line throws.
                string[] str = streamReader.ReadLine().Split(',');
                if (str[3] == "1層_層せん断力Qx")
                {
                    // The storey count comes from the header width. For example, 46 columns give
                    // (46-6)/10 = 4 storeys. The arrays hold index 1..9 only, so a header implying
                    // 10 or more storeys overruns them.
                    row2 = (str.Length - 6) / 10;
                    // Peek returns −1 only at end of stream, so every remaining line is read,
                    // including blank ones.
                    while (streamReader.Peek() > -1)
                    {
                        // Each data row is split on plain commas, so quoted fields containing
                        // commas would shift every index.
                        str = streamReader.ReadLine().Split(',');

                        for (int i = 1; i <= row2; i++)
                        {
                            // In this layout the four corner values for storey i start after 3
                            // leading columns, 2*row2 columns and 3 more, four per storey. The
                            // Y-direction block follows at +4*row2. For example, with row2=4,
                            // storey 1 X reads columns 14..17 and storey 1 Y reads columns 30..33.
                            ddd1[row, i] = double.Parse(str[3 + row2 * 2 + 3 + i * 4 - 4]);
                            ddd2[row, i] = double.Parse(str[3 + row2 * 2 + 3 + i * 4 - 3]);
                            ddd3[row, i] = double.Parse(str[3 + row2 * 2 + 3 + i * 4 - 2]);
                            ddd4[row, i] = double.Parse(str[3 + row2 * 2 + 3 + i * 4 - 1]);
                            ddd5[row, i] = double.Parse(str[3 + row2 * 2 + 3 + row2 * 4 + i * 4 - 4]);
                            ddd6[row, i] = double.Parse(str[3 + row2 * 2 + 3 + row2 * 4 + i * 4 - 3]);
                            ddd7[row, i] = double.Parse(str[3 + row2 * 2 + 3 + row2 * 4 + i * 4 - 2]);
                            ddd8[row, i] = double.Parse(str[3 + row2 * 2 + 3 + row2 * 4 + i * 4 - 1]);

                            // These are the centre values: the absolute mean of the four corner
                            // readings for one storey and one direction.
                            ddd11[row, i] = Math.Abs(ddd1[row, i] + ddd2[row, i] + ddd3[row, i] + ddd4[row, i]) / 4;
                            ddd55[row, i] = Math.Abs(ddd5[row, i] + ddd6[row, i] + ddd7[row, i] + ddd8[row, i]) / 4;
                        }

                        // The ground X and Y values sit right after the 2*row2 block. The
                        // 10-column branch reads them but never uses them in its maxima.
                        Xgr[row] = double.Parse(str[3 + row2 * 2]);
                        Ygr[row] = double.Parse(str[3 + row2 * 2 + 1]);

                        // Rows are capped at 10000 by the array size. A longer file throws
                        // IndexOutOfRange.
                        row++;
                    }

                    // The file is closed before the maxima pass, which works only from the
                    // in-memory tables.
                    streamReader.Close();

                    // In this layout the values are taken as drifts directly, so only their
                    // absolute maxima per storey are kept.
                    int r2 = row;
                    row = 0;
                    while (row < r2)
                    {
                        for (int i = 1; i <= row2; i++)
                        {
                            SetMax(zizi1, i, ddd1[row, i]);
                            SetMax(zizi2, i, ddd2[row, i]);
                            SetMax(zizi3, i, ddd3[row, i]);
                            SetMax(zizi4, i, ddd4[row, i]);
                            SetMax(zizi5, i, ddd5[row, i]);
                            SetMax(zizi6, i, ddd6[row, i]);
                            SetMax(zizi7, i, ddd7[row, i]);
                            SetMax(zizi8, i, ddd8[row, i]);
                            SetMax(zizi11, i, ddd11[row, i]);
                            SetMax(zizi55, i, ddd55[row, i]);
                        }
                        row++;
                    }
                }
                else
                {
                    // This is the 15-column layout. The offset base becomes 3*row2. For example,
                    // 81 columns give (81-6)/15 = 5 storeys.
                    row2 = (str.Length - 6) / 15;
                    // Same reading loop as the 10-column layout, with a different offset base.
                    while (streamReader.Peek() > -1)
                    {
                        str = streamReader.ReadLine().Split(',');

                        for (int i = 1; i <= row2; i++)
                        {
                            // With row2=5 the base is 3+15+3 = 21, so storey 1 X reads columns
                            // 21..24 and storey 1 Y reads columns 41..44, with the 20-column X
                            // block in between.
                            ddd1[row, i] = double.Parse(str[3 + row2 * 3 + 3 + i * 4 - 4]);
                            ddd2[row, i] = double.Parse(str[3 + row2 * 3 + 3 + i * 4 - 3]);
                            ddd3[row, i] = double.Parse(str[3 + row2 * 3 + 3 + i * 4 - 2]);
                            ddd4[row, i] = double.Parse(str[3 + row2 * 3 + 3 + i * 4 - 1]);
                            ddd5[row, i] = double.Parse(str[3 + row2 * 3 + 3 + row2 * 4 + i * 4 - 4]);
                            ddd6[row, i] = double.Parse(str[3 + row2 * 3 + 3 + row2 * 4 + i * 4 - 3]);
                            ddd7[row, i] = double.Parse(str[3 + row2 * 3 + 3 + row2 * 4 + i * 4 - 2]);
                            ddd8[row, i] = double.Parse(str[3 + row2 * 3 + 3 + row2 * 4 + i * 4 - 1]);

                            ddd11[row, i] = Math.Abs(ddd1[row, i] + ddd2[row, i] + ddd3[row, i] + ddd4[row, i]) / 4;
                            ddd55[row, i] = Math.Abs(ddd5[row, i] + ddd6[row, i] + ddd7[row, i] + ddd8[row, i]) / 4;
                        }

                        // For row2=5 the ground values are columns 18 and 19.
                        Xgr[row] = double.Parse(str[3 + row2 * 3]);
                        Ygr[row] = double.Parse(str[3 + row2 * 3 + 1]);

                        row++;
                    }

                    streamReader.Close();

                    // Unlike the 10-column layout, drifts are formed here from differences to row
                    // 0, so row 0 must exist.
                    int r2 = row;
                    row = 0;
                    while (row < r2)
                    {
                        //1層は地盤の変位との差
                        int i = 1;
                        // Storey 1 drift is its displacement minus the ground displacement, each
                        // measured from row 0. This makes the first data row the zero reference.
                        SetMax(zizi1, i, ddd1[row, i] - ddd1[0, i] - Xgr[row] + Xgr[0]);
                        SetMax(zizi2, i, ddd2[row, i] - ddd2[0, i] - Xgr[row] + Xgr[0]);
                        SetMax(zizi3, i, ddd3[row, i] - ddd3[0, i] - Xgr[row] + Xgr[0]);
                        SetMax(zizi4, i, ddd4[row, i] - ddd4[0, i] - Xgr[row] + Xgr[0]);
                        SetMax(zizi5, i, ddd5[row, i] - ddd5[0, i] - Ygr[row] + Ygr[0]);
                        SetMax(zizi6, i, ddd6[row, i] - ddd6[0, i] - Ygr[row] + Ygr[0]);
                        SetMax(zizi7, i, ddd7[row, i] - ddd7[0, i] - Ygr[row] + Ygr[0]);
                        SetMax(zizi8, i, ddd8[row, i] - ddd8[0, i] - Ygr[row] + Ygr[0]);
                        SetMax(zizi11, i, ddd11[row, i] - ddd11[0, i] - Xgr[row] + Xgr[0]);
                        SetMax(zizi55, i, ddd55[row, i] - ddd55[0, i] - Ygr[row] + Ygr[0]);

                        //2層以上は下の層との差
                        i = 2;
                        while (i <= row2)
                        {
                            // Storeys 2 and up take the difference from the storey below, both
                            // measured from row 0. This turns absolute displacements into
                            // interstorey drift.
                            SetMax(zizi1, i, ddd1[row, i] - ddd1[0, i] - ddd1[row, i - 1] + ddd1[0, i - 1]);
                            SetMax(zizi2, i, ddd2[row, i] - ddd2[0, i] - ddd2[row, i - 1] + ddd2[0, i - 1]);
                            SetMax(zizi3, i, ddd3[row, i] - ddd3[0, i] - ddd3[row, i - 1] + ddd3[0, i - 1]);
                            SetMax(zizi4, i, ddd4[row, i] - ddd4[0, i] - ddd4[row, i - 1] + ddd4[0, i - 1]);
                            SetMax(zizi5, i, ddd5[row, i] - ddd5[0, i] - ddd5[row, i - 1] + ddd5[0, i - 1]);
                            SetMax(zizi6, i, ddd6[row, i] - ddd6[0, i] - ddd6[row, i - 1] + ddd6[0, i - 1]);
                            SetMax(zizi7, i, ddd7[row, i] - ddd7[0, i] - ddd7[row, i - 1] + ddd7[0, i - 1]);
                            SetMax(zizi8, i, ddd8[row, i] - ddd8[0, i] - ddd8[row, i - 1] + ddd8[0, i - 1]);
                            SetMax(zizi11, i, ddd11[row, i] - ddd11[0, i] - ddd11[row, i - 1] + ddd11[0, i - 1]);
                            SetMax(zizi55, i, ddd55[row, i] - ddd55[0, i] - ddd55[row, i - 1] + ddd55[0, i - 1]);
                            i++;
                        }

                        row++;
                    }
                }

                // Entries 2i−1 and 2i hold the X and Y lines for storey i. Index 0 is unused.
                string[] againd = new string[100];
                // Only storeys 1..row2 are formatted, so unread storeys never appear.
                for (int i = 1; i <= row2; i++)
                {
                    // The values are multiplied by 1000 and shown in mm with one decimal. The
                    // "max" figure is the largest of the four corner maxima for that direction.
                    againd[2 * i - 1] = i.ToString() + "層 層間変形最大値[mm] X方向：重心 " + (zizi11[i] * 1000).ToString("n1") + "  最大 " + (Math.Max(Math.Max(zizi1[i], zizi2[i]), Math.Max(zizi3[i], zizi4[i])) * 1000).ToString("n1");
                    againd[2 * i] = i.ToString() + "層 層間変形最大値[mm] Y方向：重心 " + (zizi55[i] * 1000).ToString("n1") + "  最大 " + (Math.Max(Math.Max(zizi5[i], zizi6[i]), Math.Max(zizi7[i], zizi8[i])) * 1000).ToString("n1");
                }
                // The "\n\r" order is kept as written. Ctrl+C copies the text of a MessageBox.
                string aaag = "変形量\n\r\n\r";//クリップボードコピー用
                // X then Y for each storey, in storey order.
                for (int i = 1; i <= row2; i++)
                {
                    aaag += againd[2 * i - 1] + "\n\r";
                    aaag += againd[2 * i] + "\n\r";
                }
                aaag += "\n\r\n\r Ctrl + Cでコピーできます";
                // A single message box lists every storey. Nothing is written to a file.
                MessageBox.Show(aaag);
            }
        }

        //Movieの大きさが変わった時、各コントロールのレイアウトを整える
        private void Movie_SizeChanged(object sender, EventArgs e)
        {
            // The sender is the form itself, so these sizes include its border and title bar.
            Control c = (Control)sender;

            // The 162 px on the right holds the control column and the 85 px at the bottom holds
            // the scrollbar and title bar. These margins must match the resize in button106_Click.
            w_width = c.Width - 162;
            w_height = c.Height - 85;

            // Changing the GL control size raises glsControl1_SizeChanged, which moves the control
            // column and resets the step to 1.
            glsControl1.Width = c.Width - 162;
            glsControl1.Height = c.Height - 85;

            // The renderer's copy of the size is the one button106 uses for AVI frames.
            wallstat1.model_view.w_width = c.Width - 162;
            wallstat1.model_view.w_height = c.Height - 85;
            // Redraws at the new size straight away.
            glsControl1.Refresh();
        }

        //Gl_Controlの大きさが変わった時、各コントロールのレイアウトを整える
        private void glsControl1_SizeChanged(object sender, EventArgs e)
        {
            // Every resize of the GL control resets the time position to step 1.
            label3.Text = wallstat1.mw.Read_Nmax.ToString();
            label5.Text = "0";
            label6.Text = "0";
            hScrollBar1.Maximum = wallstat1.mw.Read_Nmax;
            hScrollBar1.Minimum = 1;
            hScrollBar1.Value = 1;
            mw.traj = 1;

            // The control column starts 24 px right of the GL area: 1048 for the default 1024 px
            // width.
            button3.Left = glsControl1.Width + 24;
            button4.Left = glsControl1.Width + 24;
            // The stop button sits 59 px right of the play button, beside it in the same row.
            button7.Left = glsControl1.Width + 24 + 59;
            button5.Left = glsControl1.Width + 24;
            button6.Left = glsControl1.Width + 24;
            button106.Left = glsControl1.Width + 24;
            button2.Left = glsControl1.Width + 24;
            button1.Left = glsControl1.Width + 24;

            label2.Left = glsControl1.Width + 24;

            // Values sit 45 px right of their captions, and units a further 45 px on.
            label3.Left = glsControl1.Width + 24 + 45;
            label4.Left = glsControl1.Width + 24;
            label5.Left = glsControl1.Width + 24 + 45;
            label6.Left = glsControl1.Width + 24 + 45;
            label7.Left = glsControl1.Width + 24 + 45 + 45;
            label8.Left = glsControl1.Width + 24 + 45 + 45;
            label9.Left = glsControl1.Width + 24 + 45 + 45;
            label10.Left = glsControl1.Width + 24;
            label102.Left = glsControl1.Width + 24;
            label12.Left = glsControl1.Width + 24;
            label13.Left = glsControl1.Width + 24;
            label14.Left = glsControl1.Width + 24;
            label15.Left = glsControl1.Width + 24;
            pixel_w.Left = glsControl1.Width + 24;
            // The size label is refreshed here so it follows every GL resize.
            pixel_w.Text = "w:" + glsControl1.Width + "px,h:" + glsControl1.Height + "px";
            checkBox1.Left = glsControl1.Width + 24;
            fps.Left = glsControl1.Width + 24;
            delay.Left = glsControl1.Width + 24;
            textBox2.Left = glsControl1.Width + 24;

            // The scroll bar sits 24 px below the GL area and takes its width.
            hScrollBar1.Top = glsControl1.Height + 24;
            hScrollBar1.Width = glsControl1.Width; ;

        }

        //アニメーション再生
        private void button2_Click(object sender, EventArgs e)
        {
            // The Forms timer ticks on the UI thread, so the reset on the next line always happens
            // before the first MyClock call.
            timer.Enabled = true; 
            // Playback always restarts from step 1, wherever the scroll bar is.
            timer_j = 1; 
        }

        //アニメーション再生用タイマー
         public void MyClock(Object sender, EventArgs e) 
         {
            
             // Each tick shows step timer_j, which starts at 1 in button2_Click. Playback stops
             // once timer_j reaches Maximum, so the final step is not shown.
             int j = timer_j;
             // The scroll bar position is not moved during playback. Only result.now_j tracks the
             // step.
             result.now_j = timer_j;

             int row, i;
             if (j == 0)
             {
                 mw.traj = 1;
                 row = 1;
             }
             else
             {
                 mw.traj = 1;
                 row = j;
             }
             // Same step load as the scroll handler, using row = j.
             mw.GL_x[0] = mw.GL_x[row];
             mw.GL_y[0] = mw.GL_y[row];
             mw.GL_z[0] = mw.GL_z[row];
             for (i = 1; i <= mw.EleInc; i++)
             {
                 mw.x[i] = mw.t_x[i, row];
                 mw.y[i] = mw.t_y[i, row];
                 mw.z[i] = mw.t_z[i, row];
                 mw.fx[i] = mw.t_fx[i, row];
                 mw.fy[i] = mw.t_fy[i, row];
                 mw.fz[i] = mw.t_fz[i, row];

             }
             for (i = 1; i <= mw.SprInc; i++)
             {
                 mw.br[i] = mw.t_br[i, row];
                 mw.lx0[i] = mw.t_lx0[i, row];
                 mw.mx0[i] = mw.t_mx0[i, row];
                 mw.nx0[i] = mw.t_nx0[i, row];
                 mw.ly0[i] = mw.t_ly0[i, row];
                 mw.my0[i] = mw.t_my0[i, row];
                 mw.ny0[i] = mw.t_ny0[i, row];
                 mw.lz0[i] = mw.t_lz0[i, row];
                 mw.mz0[i] = mw.t_mz0[i, row];
                 mw.nz0[i] = mw.t_nz0[i, row];
                 mw.pf_y1[i] = mw.t_pf_y1[i, row];
                 mw.pf_y2[i] = mw.t_pf_y2[i, row];
                 mw.pf_z1[i] = mw.t_pf_z1[i, row];
                 mw.pf_z2[i] = mw.t_pf_z2[i, row];
                 mw.mf_y1[i] = mw.t_mf_y1[i, row];
                 mw.mf_y2[i] = mw.t_mf_y2[i, row];
                 mw.mf_z1[i] = mw.t_mf_z1[i, row];
                 mw.mf_z2[i] = mw.t_mf_z2[i, row];
             }
             //室内モード下でtraj=1で表示する場合、床・CHSを基準にする
             if (on_off.Relative && mw.traj == 1)
             {
                 for (i = 1; i <= mw.EleInc; i++)
                 {
                    
                     mw.x[i] = (mw.x[i] - mw.GL_x[j] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                     mw.y[i] = (mw.y[i] - mw.GL_y[j] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                     mw.z[i] = (mw.z[i] - mw.GL_z[j] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                     mw.GL_x[0] = 0.0;
                     mw.GL_y[0] = 0.0;
                     mw.GL_z[0] = 0.0;
                 }

             }

             // Parsed on every tick, so editing the delay box during playback takes effect on the
             // next frame.
             int delay1 = int.Parse(delay.Text);
             if (Measure)
             {
                 if (on_off.Relative && mw.traj == 1)
                 {
                     for (i = 1; i <= mw.M_max; i++)
                     {

                         mw.M_x[i] = (mw.t_M_x[i, j + delay1] - mw.GL_x[j]) * on_off.multi3;
                         mw.M_y[i] = (mw.t_M_y[i, j + delay1] - mw.GL_y[j]) * on_off.multi3;
                         mw.M_z[i] = (mw.t_M_z[i, j + delay1] - mw.GL_z[j]) * on_off.multi3;
                      
                     }
                 }
                 else
                 {
                     for (i = 1; i <= mw.M_max; i++)
                     {
                         mw.M_x[i] = mw.t_M_x[i, j + delay1];
                         mw.M_y[i] = mw.t_M_y[i, j + delay1];
                         mw.M_z[i] = mw.t_M_z[i, j + delay1];

                     }
                 }
             }

             if (on_off.Initialpos)
             {
                 if (on_off.Relative && mw.traj == 1)
                 {
                     for (i = 1; i <= mw.EleInc; i++)
                     {

                         mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                         mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                         mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                     }
                 }
                 else
                 {
                     for (i = 1; i <= mw.EleInc; i++)
                     {
                         mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[j];
                         mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[j];
                         mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[j];
                     }
                 }
                 for (i = 1; i <= mw.SprInc; i++)
                 {
                     mw.M_lx0[i] = mw.t_lx0[i, 1];
                     mw.M_mx0[i] = mw.t_mx0[i, 1];
                     mw.M_nx0[i] = mw.t_nx0[i, 1];
                     mw.M_ly0[i] = mw.t_ly0[i, 1];
                     mw.M_my0[i] = mw.t_my0[i, 1];
                     mw.M_ny0[i] = mw.t_ny0[i, 1];
                     mw.M_lz0[i] = mw.t_lz0[i, 1];
                     mw.M_mz0[i] = mw.t_mz0[i, 1];
                     mw.M_nz0[i] = mw.t_nz0[i, 1];
                 }
             }

             // Refresh draws synchronously, so a slow frame delays the next tick rather than
             // skipping steps.
             glsControl1.Refresh();

             // Example: with Maximum 200, steps 1..199 are drawn; after step 199, timer_j becomes
             // 200 and the timer stops.
             timer_j++;
             // This compares with == only. If Maximum is not above 1, timer_j passes it and
             // playback does not stop by itself.
             if (timer_j == hScrollBar1.Maximum)
             {
                 // Stopping leaves the last drawn step on screen and timer_j at Maximum.
                 timer.Enabled = false; 
             }

         }

         //アニメーション再生停止
         private void button7_Click(object sender, EventArgs e)
         {
             // Stopping keeps the current frame and timer_j. The play button starts again from
             // step 1.
             timer.Enabled = false; 
         }


    }
}
