/*
 * Plays back a recorded sequence of frames in an OpenGL view, and can record that playback, or a
 * stepped camera move, into an AVI file. Each display step copies one frame column from the mw.t_*
 * tables, indexed [item, frame], into the flat mw arrays. It can then rescale node motion relative
 * to frame 1 and fill the M_ marker arrays before calling glsControl1.Refresh to redraw. The
 * slider handler, the timer tick in MyClock after Play, and the loops in Play and the camera
 * buttons all follow that same sequence. Camera state sits in static fields of func and
 * model_view, which the buttons change, the walk check box reloads from mw.default2 or
 * mw.default5, and POV save writes to default.ini. The form hides instead of closing, so Load runs
 * once, while Activated puts the slider back to frame 1 whenever the form becomes active.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace wallstat1
{
    public partial class Movie : System.Windows.Forms.Form
    {
        /// <summary>
        /// Full-screen helper bound to this form; OnLoad creates it and sets its full-screen
        /// resolution to 800×600.
        /// </summary>
        GLSharp.FullScreenModeController screenModeController;
        /// <summary>
        /// Movie
        /// </summary>
        public Movie()
            : base()
        {
            // Builds the controls and wires their handlers as laid out in the designer part. The
            // set-up that reads shared state (fov, scene object, timer handler) waits until
            // OnLoad.
            InitializeComponent();
           
        }


        /// <summary>
        /// Loadイベントをトラップします
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises the Load event, so Movie_Load has already set the slider range
            // and frame labels by the time the lines below run.
            base.OnLoad(e);
            // Writing the current fov into the box fires textBox2_TextChanged, which parses the
            // same text back into func.fov, so the box and the value start out in step.
            textBox2.Text = func.fov.ToString();

            // The controller is tied to this form; its full-screen size is fixed at 800×600
            // whatever size the canvas has.
            screenModeController = new GLSharp.FullScreenModeController(this);
            screenModeController.FullScreenResolution = new Size(800, 600);

            // With KeyPreview on, key events reach the form before they reach the focused control.
            this.KeyPreview = true;
            // The GL control draws through this model_view instance, so every glsControl1.Refresh
            // call in this form repaints by way of it.
            glsControl1.RenderingScene = new model_view();//レンダリングするシーンを登録

            // First paint with the camera values current at load time.
            glsControl1.Refresh();
            // The tick handler is attached once here, but the timer stays disabled until Play
            // starts it with Make Movie unchecked.
            this.timer.Tick += new System.EventHandler(MyClock);
            // One tick per 100 ms means MyClock advances one recorded frame ten times a second;
            // with a slider maximum of 300 it shows frames 1 to 299, about 30 seconds.
            this.timer.Interval = 100;
        }
        /// <summary>
        /// 外観パネル表示//
        /// </summary>
     
        private void button3_Click(object sender, EventArgs e)
        {
            // The appearance panel is one instance created with the form; once it has been
            // disposed it cannot be shown again, so the button then does nothing.
            if (on_off.IsDisposed == false)
            {
                on_off.Show();
            }
        }
        /// <summary>
        /// Movieのスナップ　//
        /// </summary>
      
        private void button4_Click(object sender, EventArgs e)
        {
            // The path is relative, so the file lands in the process's current directory and each
            // snapshot replaces the previous one.
            string str = "snapshot.bmp";
            // The capture covers w_width × w_height, the canvas size kept by Movie_SizeChanged,
            // starting at the lower-left corner of the framebuffer, and shows whatever was last
            // presented on screen.
            CaptureBufferAsBitmap(0, 0, w_width, w_height).Save(str, System.Drawing.Imaging.ImageFormat.Bmp);
            CaptureBufferAsBitmap(0, 0, w_width, w_height).Dispose();
        }
       

        /// <summary>
        /// Copies a width × height block of the GL front buffer, with (x, y) measured from its
        /// lower-left corner, into a new 24-bit bitmap and turns it upright. Reading the front
        /// buffer means it sees only an image that has already been presented. The caller owns the
        /// returned Bitmap and disposes it.
        /// </summary>
        public static Bitmap CaptureBufferAsBitmap(int x, int y, int width, int height)
        {
            int pixelCount = width * height;//ビットマップのピクセル数
            // Three bytes per pixel, in the blue-green-red order requested from ReadPixels below,
            // which is also the byte order GDI+ keeps in memory for Format24bppRgb, so no channel
            // swap is needed.
            int pixelSize = 3;              //１ピクセルあたりのデータ量(RGB24=３バイト)
            // Each row is rounded up to a multiple of 4 bytes, matching the pack alignment of 4
            // set below and the bitmap stride. For width 1022: 1022 * 3 = 3066, plus 3 is 3069,
            // clearing the low two bits gives 3068, so 768 rows need 3068 * 768 = 2,356,224 bytes.
            // For width 1024 the row is already 3072.
            byte[] buf = new byte[((width * pixelSize + 3) & ~3) * height];//ピクセルデータを受け取る配列

            // カラーバッファのフロントバッファを選択
            OpenTK.Graphics.OpenGL.GL.ReadBuffer(OpenTK.Graphics.OpenGL.ReadBufferMode.Front);

            // 4バイト境界への転送アラインメントを設定
            OpenTK.Graphics.OpenGL.GL.PixelStore(OpenTK.Graphics.OpenGL.PixelStoreParameter.PackAlignment, 4);

            // フレームバッファのデータをRGB24形式で取得
            OpenTK.Graphics.OpenGL.GL.ReadPixels<byte>(x, y, width, height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, buf);


            //ビットマップの作成
            Bitmap bitmap = new Bitmap(width, height);//ビットマップの作成
            // A write-only lock exposes the bitmap's own pixel memory at Scan0, top row first,
            // with the padded row stride the buffer also uses.
            System.Drawing.Imaging.BitmapData bmpdata = bitmap.LockBits
      (new Rectangle(0, 0, bitmap.Width, bitmap.Height),
        System.Drawing.Imaging.ImageLockMode.WriteOnly,
        System.Drawing.Imaging.PixelFormat.Format24bppRgb);//ビットマップの先頭アドレスを取得
            // The copy writes buf as one block from Scan0. The rows line up because buf uses the
            // same 4-byte padded row stride as the bitmap.
            System.Runtime.InteropServices.Marshal.Copy(buf, 0, bmpdata.Scan0, buf.Length);//ビットマップにコピー
            // Unlocking commits the copied bytes; the flip that follows is applied to the unlocked
            // image.
            bitmap.UnlockBits(bmpdata);
            // OpenGL hands rows over bottom row first while the bitmap stores the top row first,
            // so the copy is upside down. Rotate180FlipX is the same transform as a plain vertical
            // flip (RotateNoneFlipY) and puts the image upright without mirroring left and right.
            bitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
            buf = null;
            // The bitmap is returned undisposed; the caller saves it and must then dispose it.
            return bitmap;
        }
    /// <summary>
        /// Initial Position
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            // Walk mode places the eye in model_view.view and points cnt at the model centre; the
            // other branch sets fixed angles, cnt and X/Y limits instead. Both branches end with
            // the same Refresh.
            if (func.walk)
            {
                // Fixed starting angles for walk mode: thetaC -1.5 and phaiC 0.0, the same two
                // fields the left/right and up/down buttons step.
                func.thetaC = -1.5;
                func.phaiC = 0.0;

                // The eye goes to the model's Center_x, at y = -5.0 and height 1.6, while cnt
                // takes Center_x, Center_y and Center_z.
                model_view.view[0] = mw.Center_x;
                model_view.view[1] = -5.0;
                model_view.view[2] = 1.6;
                func.cnt[0] = mw.Center_x;
                func.cnt[1] = mw.Center_y;
                func.cnt[2] = mw.Center_z;
                // Walk-mode view settings: fov 20 with a depth range from nearZ 1 to farZ 100.
                func.fov = 20.0;

                func.nearZ = 1.0;
                func.farZ = 100.0;
            }
            else
            {
                // Non-walk defaults: angles -2.5 and 0.3, cnt at (0, 0, 2.8), fov 40 and depth
                // range 5 to 100.
                func.thetaC = -2.5;
                func.phaiC = 0.3;
                func.cnt[0] = 0.0;
                func.cnt[1] = 0.0;
                func.cnt[2] = 2.80;
                func.fov = 40.0;
                func.nearZ = 5;
                func.farZ = 100.0;
                // The X and Y limits are symmetric about zero, ±0.4 by ±0.3, which is a 4:3
                // width-to-height proportion.
                func.Xmax = 0.4;
                func.Xmin = -0.4;
                func.Ymax = 0.3;
                func.Ymin = -0.3;
            }
            // Repaints at once with the new camera values.
            glsControl1.Refresh();
        }
        /// <summary>
        ///save POV　初期の外観、視線を保存//
       /// </summary>
       
        private void button6_Click(object sender, EventArgs e)
        {
            // Opens default.ini in the executable's folder for overwrite (append is false) in the
            // system default encoding, so whatever the branches below write replaces the whole old
            // file.
            System.IO.StreamWriter file = new System.IO.StreamWriter(
       Application.StartupPath + @"\default.ini", false, System.Text.Encoding.Default);

            if (checkBox1.Checked)
            {
                file.Write("{0}\r\n",  mw.default1);
                file.Write("{0}\r\n", mw.default2);
                file.Write("{0}\r\n", mw.default3);
                file.Write("{0}\r\n", mw.default4);
                file.Write("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2], model_view.view[0], model_view.view[1], model_view.view[2]);
                // Keeping the same eleven values in default5 lets the walk check box restore this
                // camera at once, without reading the file again.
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
            else
                if (mw.default_line == 5)
                {
                    file.Write("{0}\r\n", mw.default1);
                    if (mw.feq < 0.000000001)
                    {
                        file.Write("{0},{1},{2},{3},{4},{5},{6},{7}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2]);
                        // default2 gets the same text as the line just written, so turning walk
                        // mode off later restores this camera; checkBox1 reads only its first
                        // eight fields.
                        mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2];
                    }
                    else
                    {
                        file.Write("{0},{1},{2},{3},{4},{5},{6},{7},{8}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2], mw.feq);
                        mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2] + "," + mw.feq;
                    }
                    file.Write("{0}\r\n", mw.default3);
                    file.Write("{0}\r\n", mw.default4);
                    file.Write("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}\r\n", mw.default5[0], mw.default5[1], mw.default5[2], mw.default5[3], mw.default5[4], mw.default5[5], mw.default5[6], mw.default5[7], mw.default5[8], mw.default5[9], mw.default5[10]);
                }
                else
                    if (mw.default_line == 2)
                    {
                        file.Write("{0}\r\n", mw.default1);
                        if (mw.feq < 0.000000001)
                        {
                            file.Write("{0},{1},{2},{3},{4},{5},{6},{7}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2]);
                            mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2];
                        }
                        else
                        {
                            file.Write("{0},{1},{2},{3},{4},{5},{6},{7},{8}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2], mw.feq);
                            mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2] + "," + mw.feq;
                        }
                    }
                    else
                        if (mw.default_line == 3)
                        {
                            file.Write("{0}\r\n", mw.default1);
                            if (mw.feq < 0.000000001)
                            {
                                file.Write("{0},{1},{2},{3},{4},{5},{6},{7}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2]);
                                mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2];
                            }
                            else
                            {
                                file.Write("{0},{1},{2},{3},{4},{5},{6},{7},{8}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2], mw.feq);
                                mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2] + "," + mw.feq;
                            }
                            file.Write("{0}\r\n", mw.default3);
                        }
                        else
                            if (mw.default_line == 4)
                            {
                                file.Write("{0}\r\n", mw.default1);
                                if (mw.feq < 0.0000000001)
                                {
                                    file.Write("{0},{1},{2},{3},{4},{5},{6},{7}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2]);
                                    mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2];
                                }
                                else
                                {
                                    file.Write("{0},{1},{2},{3},{4},{5},{6},{7},{8}\r\n", func.thetaC, func.phaiC, func.nearZ, func.farZ, func.fov, func.cnt[0], func.cnt[1], func.cnt[2], mw.feq);
                                    mw.default2 = func.thetaC + "," + func.phaiC + "," + func.nearZ + "," + func.farZ + "," + func.fov + "," + func.cnt[0] + "," + func.cnt[1] + "," + func.cnt[2] + "," + mw.feq;
                                }
                                file.Write("{0}\r\n", mw.default3);
                                file.Write("{0}\r\n", mw.default4);
                            }
            // Close flushes and releases the file. Outside walk mode, a default_line other than 2,
            // 3, 4 or 5 writes nothing, so default.ini is then left empty.
            file.Close();

        }
        
        /// <summary>
        /// Keeps func.fov in step with the fov box while the user types.
        /// </summary>
        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            // An empty box leaves fov as it was, so the box can be cleared before typing a new
            // number; any other text must parse as a double, otherwise double.Parse throws a
            // FormatException.
            if (textBox2.Text != "")
            {
                func.fov = double.Parse(textBox2.Text);
            }
            
        }

        /// <summary>
        /// Closing is cancelled and the form hidden, so the same instance, with its timer, camera
        /// state and slider, can be shown again later.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            //e.cancelにtrueをセットしてフォームが閉じるのを中止させます
            e.Cancel = true;
            // Hide keeps the form and its controls alive; Activated resets the slider when it
            // comes back.
            this.Hide();
        }

        /// <summary>
        /// Runs once, inside base.OnLoad, before the rest of OnLoad.
        /// </summary>
        private void Movie_Load(object sender, EventArgs e)
        {
            
            // label3 shows the last frame number; label5 and label6 show frame 0 and time 0 until
            // the slider moves.
            label3.Text = mw.Read_Nmax.ToString();
            label5.Text = "0";
            label6.Text = "0";
            // With LargeChange 1 set in the designer, Maximum itself can be reached, so the slider
            // covers frames 1 to Read_Nmax.
            hScrollBar1.Maximum = mw.Read_Nmax;
            hScrollBar1.Minimum = 1;
            hScrollBar1.Value = 1;
            // traj 1 is the value every Relative and marker test in this form looks for.
            mw.traj = 1;
        }

        /// <summary>
        /// Activated fires each time the form becomes active, not only on first show, so returning
        /// to the form resets the slider and labels to frame 1; frame data is not copied until the
        /// slider moves or playback starts.
        /// </summary>
        private void Movie_Activated(object sender, EventArgs e)
        {
            
            label3.Text = mw.Read_Nmax.ToString();
            label5.Text = "0";
            label6.Text = "0";
            hScrollBar1.Maximum = mw.Read_Nmax;
            hScrollBar1.Minimum = 1;
            hScrollBar1.Value = 1;
            mw.traj = 1;
          
        }

        /// <summary>
        /// Loads the frame under the slider: copies column j of every node and spring table into
        /// the flat arrays, applies the Relative, marker and Initialpos options from on_off, then
        /// redraws. The same order of steps appears in MyClock and in the Play recording loop.
        /// </summary>
        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            int i;
            // j is the frame column read from every t_ table below.
            int j = hScrollBar1.Value;
            // now_j is the slider frame plus the integer held in mw.start: slider 5 with start
            // "100" gives 105. mw.start must hold an integer string.
            mw.now_j = hScrollBar1.Value + int.Parse(mw.start);
            // label5 shows the frame number and label6 its time.
            label5.Text = j.ToString();
            // Time is frame × dt × div: with dt 0.01 and div 5, frame 10 shows 0.5.
            double T = j * mw.dt * mw.div;
            label6.Text = T.ToString();
            // For a slider value of 0, column 0 of the nine spring tables from t_lx0 to t_nz0 is
            // first filled from column 1, so the copy below reads frame-1 values.
            if (j == 0)
            {
                mw.traj = 1;
                i = 1;
                for (i = 1; i <= mw.SprInc; i++)
                {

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
                mw.traj = 1;
            }

            // Slot 0 of GL_x, GL_y and GL_z receives frame j's values; the Relative block below
            // sets it back to zero.
            mw.GL_x[0] = mw.GL_x[j];
            mw.GL_y[0] = mw.GL_y[j];
            mw.GL_z[0] = mw.GL_z[j];
            i = 1;
            // Nodes run from 1 to EleInc; index 0 of x, y, z, fx, fy and fz is not written.
            for (i = 1; i <= mw.EleInc; i++)
            {

                mw.x[i] = mw.t_x[i, j];
                mw.y[i] = mw.t_y[i, j];
                mw.z[i] = mw.t_z[i, j];
                mw.fx[i] = mw.t_fx[i, j];
                mw.fy[i] = mw.t_fy[i, j];
                mw.fz[i] = mw.t_fz[i, j];

            }
            i = 1;
            // Springs run from 1 to SprInc: br, the nine values from lx0 to nz0 and the eight pf_
            // and mf_ values all come from column j.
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
            // Relative mode takes each node's motion since frame 1, after removing the frame's GL
            // offset, scales it by on_off.multi3 and adds it back to the frame-1 position.
            if (on_off.Relative)
            {
                if (mw.traj == 1)
                {
                    i = 1;
                    for (i = 1; i <= mw.EleInc; i++)
                    {
                        // With t_x[i,1] 2.0, x 2.3, GL_x[j] 0.1 and multi3 10: (2.3 - 0.1 - 2.0) *
                        // 10 + 2.0 = 4.0. With multi3 1 and a zero offset the node stays at 2.3.
                        mw.x[i] = (mw.x[i] - mw.GL_x[j] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                        mw.y[i] = (mw.y[i] - mw.GL_y[j] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                        mw.z[i] = (mw.z[i] - mw.GL_z[j] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                        // The offset has already been subtracted from each node, so slot 0 is set
                        // to zero; it is rewritten on every pass and ends at zero whenever EleInc
                        // is at least 1.
                        mw.GL_x[0] = 0;
                        mw.GL_y[0] = 0;
                        mw.GL_z[0] = 0;
                    }
                }
            }
            // The delay box holds a whole number of frames added to j when the marker tables are
            // read; the box is hidden and starts at 150.
            int a = int.Parse(delay.Text);
            // A delay that would point before frame 1 is dropped: j 1 with delay -3 gives -2, so a
            // becomes 0 and column 1 is read; j 10 with delay -3 keeps a and reads column 7.
            if (a + j < 1) a = 0;
            // Marker arrays are filled only while the static Measure flag is true, for items 1 to
            // M_max.
            if (Measure)
            {
                if (on_off.Relative && mw.traj == 1)
                {
                    i = 1;
                    for (i = 1; i <= mw.M_max; i++)
                    {
                        // In Relative mode a marker is shifted by the frame's GL offset and the
                        // result scaled by multi3: marker 2.3, offset 0.1 and multi3 10 give 22.0.
                        mw.M_x[i] = (mw.t_M_x[i, j + a] - mw.GL_x[j]) * on_off.multi3;
                        mw.M_y[i] = (mw.t_M_y[i, j + a] - mw.GL_y[j]) * on_off.multi3;
                        mw.M_z[i] = (mw.t_M_z[i, j + a] - mw.GL_z[j]) * on_off.multi3;
                    }
                }
                else
                {
                    // Otherwise the marker values from column j + a are used as they are.
                    i = 1;
                    for (i = 1; i <= mw.M_max; i++)
                    {
                        mw.M_x[i] = mw.t_M_x[i, j + a];
                        mw.M_y[i] = mw.t_M_y[i, j + a];
                        mw.M_z[i] = mw.t_M_z[i, j + a];
                    }
                }
            }
            // Initialpos runs after the marker block, so for items 1 to EleInc it replaces any
            // marker values in M_x, M_y and M_z with frame-1 node positions; items above EleInc
            // keep their marker values.
            if (on_off.Initialpos)
            {
                if (on_off.Relative && mw.traj == 1)
                {
                    i = 1;
                    for (i = 1; i <= mw.EleInc; i++)
                    {
                        // This loop runs over the EleInc node positions in t_x, the same count as
                        // the branch below.
                        mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                        mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                        mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                    }
                }
                else
                {
                    i = 1;
                    for (i = 1; i <= mw.EleInc; i++)
                    {
                        // Outside Relative mode the frame-1 position moves with the current
                        // frame's GL offset: t_x[i,1] 2.0 plus GL_x[j] 0.1 gives 2.1.
                        mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[j];
                        mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[j];
                        mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[j];
                    }
                }
                i = 1;
                // The M_ copies of the nine spring values always come from frame 1, whichever
                // frame is shown.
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
            // Refresh repaints straight away, so dragging the slider redraws on every Scroll event
            // it raises.
            glsControl1.Refresh();
        }

        private void button104_Click(object sender, EventArgs e)
        {
             glsControl1.Refresh();
            int a = hScrollBar1.Value;
            string aname;
            if (a < 10)
            {
                aname = "00" + a.ToString() + ".bmp";
            }
            else
            {
                if (a < 100)
                {
                    aname = "0" + a.ToString() + ".bmp";
                }
                else
                {
                    aname = a.ToString() + ".bmp";
                }
            }
            CaptureBufferAsBitmap(0, 0, 640, 480).Save(aname, System.Drawing.Imaging.ImageFormat.Bmp);
            CaptureBufferAsBitmap(0, 0, 640, 480).Dispose();
        }

        private void button105_Click(object sender, EventArgs e)
        {
            int i, a;
            for (a = 0; a <= hScrollBar1.Maximum; a++)
            {
                if (a == 0)
                {
                    mw.traj = 0;
                }
                else
                {
                    mw.traj = 1;
                }

                mw.GL_x[0] = mw.GL_x[a];
                mw.GL_y[0] = mw.GL_y[a];
                mw.GL_z[0] = mw.GL_z[a];
                i = 1;
                for (i = 1; i <= mw.EleInc; i++)
                {

                    mw.x[i] = mw.t_x[i, a];
                    mw.y[i] = mw.t_y[i, a];
                    mw.z[i] = mw.t_z[i, a];
                    mw.fx[i] = mw.t_fx[i, a];
                    mw.fy[i] = mw.t_fy[i, a];
                    mw.fz[i] = mw.t_fz[i, a];

                }
                i = 1;
                for (i = 1; i <= mw.SprInc; i++)
                {

                    mw.br[i] = mw.t_br[i, a];
                    mw.lx0[i] = mw.t_lx0[i, a];
                    mw.mx0[i] = mw.t_mx0[i, a];
                    mw.nx0[i] = mw.t_nx0[i, a];
                    mw.ly0[i] = mw.t_ly0[i, a];
                    mw.my0[i] = mw.t_my0[i, a];
                    mw.ny0[i] = mw.t_ny0[i, a];
                    mw.lz0[i] = mw.t_lz0[i, a];
                    mw.mz0[i] = mw.t_mz0[i, a];
                    mw.nz0[i] = mw.t_nz0[i, a];
                    mw.pf_y1[i] = mw.t_pf_y1[i, a];
                    mw.pf_y2[i] = mw.t_pf_y2[i, a];
                    mw.pf_z1[i] = mw.t_pf_z1[i, a];
                    mw.pf_z2[i] = mw.t_pf_z2[i, a];
                    mw.mf_y1[i] = mw.t_mf_y1[i, a];
                    mw.mf_y2[i] = mw.t_mf_y2[i, a];
                    mw.mf_z1[i] = mw.t_mf_z1[i, a];
                    mw.mf_z2[i] = mw.t_mf_z2[i, a];

                }
                if (on_off.Relative && mw.traj == 1)
                {
                    i = 1;
                    for (i = 1; i <= mw.EleInc; i++)
                    {
                        mw.x[i] = (mw.x[i] - mw.GL_x[a] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                        mw.y[i] = (mw.y[i] - mw.GL_y[a] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                        mw.z[i] = (mw.z[i] - mw.GL_z[a] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                        mw.GL_x[0] = 0;
                        mw.GL_y[0] = 0;
                        mw.GL_z[0] = 0;
                    }
                }
                int b = int.Parse(delay.Text);
                if (Measure)
                {
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.M_max; i++)
                        {
                            mw.M_x[i] = (mw.t_M_x[i, a + b] - mw.GL_x[a]) * on_off.multi3;
                            mw.M_y[i] = (mw.t_M_y[i, a + b] - mw.GL_y[a]) * on_off.multi3;
                            mw.M_z[i] = (mw.t_M_z[i, a + b] - mw.GL_z[a]) * on_off.multi3;
                        }
                    }
                    else
                    {
                        i = 1;
                        for (i = 1; i <= mw.M_max; i++)
                        {
                            mw.M_x[i] = mw.t_M_x[i, a + b];
                            mw.M_y[i] = mw.t_M_y[i, a + b];
                            mw.M_z[i] = mw.t_M_z[i, a + b];
                        }
                    }
                }
                if (on_off.Initialpos)
                {
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                            mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                            mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                        }
                    }
                    else
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[a];
                            mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[a];
                            mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[a];
                        }
                    }
                    i = 1;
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
                glsControl1.Refresh();
                string aname;
                if (a < 10)
                {
                    aname = "00" + a.ToString() + ".bmp";
                }
                else
                {
                    if (a < 100)
                    {
                        aname = "0" + a.ToString() + ".bmp";
                    }
                    else
                    {
                        aname = a.ToString() + ".bmp";
                    }
                }
                CaptureBufferAsBitmap(0, 0, 640, 480).Save(aname, System.Drawing.Imaging.ImageFormat.Bmp);
                CaptureBufferAsBitmap(0, 0, 640, 480).Dispose();
            }
            System.Windows.Forms.MessageBox.Show("Save finished");

        }

        private void button106_Click(object sender, EventArgs e)
        {
            int width = w_width;
            int height = w_height;
            int fps = int.Parse(this.fps.Text);
            //avi動画ライターを準備
            AviWriter aviwriter = new AviWriter();
            Bitmap bmp = aviwriter.Open("test.avi", (uint)fps, width, height);

            int i, a, j;
            for (a = 1; a < hScrollBar1.Maximum; a++)
            {
                if (a == 0)
                {
                    mw.traj = 1;
                    j = 1;
                }
                else
                {
                    mw.traj = 1;
                    j = a;
                }

                mw.GL_x[0] = mw.GL_x[j];
                mw.GL_y[0] = mw.GL_y[j];
                mw.GL_z[0] = mw.GL_z[j];
                i = 1;
                for (i = 1; i <= mw.EleInc; i++)
                {

                    mw.x[i] = mw.t_x[i, j];
                    mw.y[i] = mw.t_y[i, j];
                    mw.z[i] = mw.t_z[i, j];
                    mw.fx[i] = mw.t_fx[i, j];
                    mw.fy[i] = mw.t_fy[i, j];
                    mw.fz[i] = mw.t_fz[i, j];

                }
                i = 1;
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
                if (on_off.Relative && mw.traj == 1)
                {
                    i = 1;
                    for (i = 1; i <= mw.EleInc; i++)
                    {
                        mw.x[i] = (mw.x[i] - mw.GL_x[a] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                        mw.y[i] = (mw.y[i] - mw.GL_y[a] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                        mw.z[i] = (mw.z[i] - mw.GL_z[a] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                        mw.GL_x[0] = 0;
                        mw.GL_y[0] = 0;
                        mw.GL_z[0] = 0;
                    }
                }
                int b = int.Parse(delay.Text);
                if (Measure)
                {
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.M_max; i++)
                        {
                            mw.M_x[i] = (mw.t_M_x[i, a + b] - mw.GL_x[a]) * on_off.multi3;
                            mw.M_y[i] = (mw.t_M_y[i, a + b] - mw.GL_y[a]) * on_off.multi3;
                            mw.M_z[i] = (mw.t_M_z[i, a + b] - mw.GL_z[a]) * on_off.multi3;
                        }
                    }
                    else
                    {
                        i = 1;
                        for (i = 1; i <= mw.M_max; i++)
                        {
                            mw.M_x[i] = mw.t_M_x[i, a + b];
                            mw.M_y[i] = mw.t_M_y[i, a + b];
                            mw.M_z[i] = mw.t_M_z[i, a + b];
                        }
                    }
                }
                if (on_off.Initialpos)
                {
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                            mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                            mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                        }
                    }
                    else
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[a];
                            mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[a];
                            mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[a];
                        }
                    }
                    i = 1;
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
                glsControl1.Refresh();
                string aname;
                if (a < 10)
                {
                    aname = "00" + a.ToString() + ".bmp";
                }
                else
                {
                    if (a < 100)
                    {
                        aname = "0" + a.ToString() + ".bmp";
                    }
                    else
                    {
                        aname = a.ToString() + ".bmp";
                    }
                }
                int pixelCount = width * height;//ビットマップのピクセル数
                int pixelSize = 3;              //１ピクセルあたりのデータ量(RGB24=３バイト)
                byte[] buf = new byte[pixelCount * pixelSize];//ピクセルデータを受け取る配列

                // カラーバッファのフロントバッファを選択
                OpenTK.Graphics.OpenGL.GL.ReadBuffer(OpenTK.Graphics.OpenGL.ReadBufferMode.Front);

                // バイト境界への転送アラインメントを設定
                OpenTK.Graphics.OpenGL.GL.PixelStore(OpenTK.Graphics.OpenGL.PixelStoreParameter.UnpackAlignment, 1);

                // フレームバッファのデータをRGB24形式で取得
                OpenTK.Graphics.OpenGL.GL.ReadPixels<byte>(0, 0, width, height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, buf);


                //ビットマップの作成
                System.Drawing.Imaging.BitmapData bmpdata = bmp.LockBits
          (new Rectangle(0, 0, width, height),
            System.Drawing.Imaging.ImageLockMode.WriteOnly,
            System.Drawing.Imaging.PixelFormat.Format24bppRgb);//ビットマップの先頭アドレスを取得
                System.Runtime.InteropServices.Marshal.Copy(buf, 0, bmpdata.Scan0, buf.Length);//ビットマップにコピー
                bmp.UnlockBits(bmpdata);
                aviwriter.AddFrame();
            }
            aviwriter.Close();
            bmp.Dispose();
            System.Windows.Forms.MessageBox.Show("Make finished");

        }

        /// <summary>
        /// Switches func.walk and loads the matching camera: the stored non-walk camera from
        /// default2 when walk mode goes off, or the walk camera from default5, or fixed values,
        /// when it goes on.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            
            if (checkBox1.Checked==false)
            {
                // default2 must hold at least eight comma-separated numbers; a ninth field such as
                // feq is split off but not read. The result replaces the 50-slot tmp array.
                tmp = mw.default2.Split(',');
                // The flag changes before any parsing, so if a field fails to parse the mode has
                // already switched and the fields parsed before it are already applied.
                func.walk = checkBox1.Checked;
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
                func.walk = checkBox1.Checked;
                // default_line above 4 means a fifth line was read, so the walk camera comes from
                // default5.
                if (mw.default_line > 4)
                {
                    // With fewer than eleven fields the camera is left as it was, apart from the
                    // walk flag, and the problem is reported in a message box.
                    if (mw.default5.Length < 11)
                    {
                        System.Windows.Forms.MessageBox.Show("File Read Error Line:2");
                    }
                    else
                    {
                        func.thetaC = double.Parse(mw.default5[0]);
                        func.phaiC = double.Parse(mw.default5[1]);
                        func.nearZ = double.Parse(mw.default5[2]);
                        func.farZ = double.Parse(mw.default5[3]);
                        func.fov = double.Parse(mw.default5[4]);
                        func.cnt[0] = double.Parse(mw.default5[5]);
                        func.cnt[1] = double.Parse(mw.default5[6]);
                        func.cnt[2] = double.Parse(mw.default5[7]);
                        // Fields 8 to 10 are the eye position in model_view.view, the same slots
                        // that button5 and POV save write.
                        model_view.view[0] = double.Parse(mw.default5[8]);
                        model_view.view[1] = double.Parse(mw.default5[9]);
                        model_view.view[2] = double.Parse(mw.default5[10]);
                    }
                }
                else
                {
                    // Without a fifth line, walk mode starts from fixed values: eye at (1, -1,
                    // 1.6), cnt at (5, 5, 1.6), angles -2.5 and 0.3, fov 20 and depth range 1 to
                    // 100.
                    func.thetaC = -2.5;
                    func.phaiC = 0.3;
                    func.cnt[0] = 5.0;
                    func.cnt[1] = 5.0;
                    func.cnt[2] = 1.6;
                    model_view.view[0] = 1.0;
                    model_view.view[1] = -1.0;
                    model_view.view[2] = 1.6;
                    func.fov = 20.0;
                    func.nearZ = 1.0;
                    func.farZ = 100.0;
                }
            }
            // Repaints with whichever camera was loaded.
            glsControl1.Refresh();

        }

        /// <summary>
        /// Up: raises phaiC by the t1 step once per pass for t2 - 1 passes, rebuilding the slider
        /// frame and redrawing after each. With Make Movie checked, each redrawn image is read from
        /// the front buffer into the writer's bitmap and added as an AVI frame; otherwise the steps
        /// are only shown.
        /// </summary>
        private void b1_Click(object sender, EventArgs e)
        {
            //Upper
            int i, j;
            bool flag;
            double a,b;
            int width=w_width;
            int height=w_height;
            // fps is parsed before the branch, so its box must hold an integer even when no movie
            // is made.
            int fps = int.Parse(this.fps.Text);
            
            // a is the change per pass and b the pass bound: t1 0.001 and t2 500 give 499 passes
            // and a total change of 0.499.
            a = double.Parse(t1.Text);
            // b is a double, but its text must be a whole number because int.Parse reads it.
            b = int.Parse(t2.Text);
            flag = checkBox2.Checked;
            // Recording path; the preview path in the else branch repeats the same camera step and
            // frame rebuild without any capture.
            if (flag)
            {
                //avi動画ライターを準備
                AviWriter aviwriter = new AviWriter();
                // Open takes the fixed name test.avi in the current directory, the fps value and
                // the canvas size, and returns the bitmap that every pass fills before AddFrame.
                Bitmap bmp = aviwriter.Open("test.avi", (uint)fps, width, height);
                // j counts from 1 while j < b, so a t2 of 1 or less gives no passes; Open and
                // Close still run.
                for (j = 1; j < b; j++)
                {
                    // The step accumulates: each pass adds a to the phaiC left by the pass before.
                    func.phaiC = func.phaiC + a;
                    // The slider frame f picks the ground frame and marker frame here, so the
                    // model frame stays the same for every step.
                    int f = hScrollBar1.Value;
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            // This applies the relative transform to a fresh copy from t_x for
                            // frame f, so every step gives the same values.
                            mw.x[i] = (mw.t_x[i, f] - mw.GL_x[f] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                            mw.y[i] = (mw.t_y[i, f] - mw.GL_y[f] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                            mw.z[i] = (mw.t_z[i, f] - mw.GL_z[f] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                            mw.GL_x[0] = 0;
                            mw.GL_y[0] = 0;
                            mw.GL_z[0] = 0;
                        }
                    }
                    // The marker frame follows the slider frame f plus the delay.
                    int c = int.Parse(delay.Text);
                    if (Measure)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = (mw.t_M_x[i, f + c] - mw.GL_x[f]) * on_off.multi3;
                                mw.M_y[i] = (mw.t_M_y[i, f + c] - mw.GL_y[f]) * on_off.multi3;
                                mw.M_z[i] = (mw.t_M_z[i, f + c] - mw.GL_z[f]) * on_off.multi3;
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = mw.t_M_x[i, f + c];
                                mw.M_y[i] = mw.t_M_y[i, f + c];
                                mw.M_z[i] = mw.t_M_z[i, f + c];
                            }
                        }
                    }
                    if (on_off.Initialpos)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                                mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                                mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[f];
                                mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[f];
                                mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[f];
                            }
                        }
                        i = 1;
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
                    // Refresh repaints synchronously, so this pass's image is drawn before the
                    // buffer read that follows.
                    glsControl1.Refresh();
                    string aname;
                    if (j < 10)
                    {
                        aname = "00" + j.ToString() + ".bmp";
                    }
                    else
                    {
                        if (j < 100)
                        {
                            aname = "0" + j.ToString() + ".bmp";
                        }
                        else
                        {
                            aname = j.ToString() + ".bmp";
                        }
                    }
                    // Rows are packed tightly here, width * 3 bytes each; the single block copy
                    // below lines them up with the bitmap's 4-byte stride when width * 3 is a
                    // multiple of 4, as for 800 (2400 bytes) or 1024 (3072).
                    int pixelCount = width * height;//ビットマップのピクセル数
                    int pixelSize = 3;              //１ピクセルあたりのデータ量(RGB24=３バイト)
                    byte[] buf = new byte[pixelCount * pixelSize];//ピクセルデータを受け取る配列

                    // カラーバッファのフロントバッファを選択
                    OpenTK.Graphics.OpenGL.GL.ReadBuffer(OpenTK.Graphics.OpenGL.ReadBufferMode.Front);

                    // バイト境界への転送アラインメントを設定
                    OpenTK.Graphics.OpenGL.GL.PixelStore(OpenTK.Graphics.OpenGL.PixelStoreParameter.UnpackAlignment, 1);

                    // フレームバッファのデータをRGB24形式で取得
                    OpenTK.Graphics.OpenGL.GL.ReadPixels<byte>(0, 0, width, height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, buf);


                    //ビットマップの作成
                    System.Drawing.Imaging.BitmapData bmpdata = bmp.LockBits
              (new Rectangle(0, 0, width, height),
                System.Drawing.Imaging.ImageLockMode.WriteOnly,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);//ビットマップの先頭アドレスを取得
                    // buf.Length is width * height * 3, the number of bytes written from Scan0.
                    System.Runtime.InteropServices.Marshal.Copy(buf, 0, bmpdata.Scan0, buf.Length);//ビットマップにコピー
                    bmp.UnlockBits(bmpdata);
                    // One AVI frame per pass, added after the bitmap is unlocked with this pass's
                    // pixels.
                    aviwriter.AddFrame();
                }
                // The writer is closed before the bitmap it returned is disposed.
                aviwriter.Close();
                bmp.Dispose();
                System.Windows.Forms.MessageBox.Show("Make finished");
            }
            else
            {
                // Preview path: the same number of passes and the same rebuild, ending each pass
                // with a redraw only.
                for (j = 1; j < b; j++)
                {
                    // Same accumulating step as the recording path.
                    func.phaiC = func.phaiC + a;
                    int f = hScrollBar1.Value;
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.x[i] = (mw.t_x[i, f] - mw.GL_x[f] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                            mw.y[i] = (mw.t_y[i, f] - mw.GL_y[f] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                            mw.z[i] = (mw.t_z[i, f] - mw.GL_z[f] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                            mw.GL_x[0] = 0;
                            mw.GL_y[0] = 0;
                            mw.GL_z[0] = 0;
                        }
                    }
                    int c = int.Parse(delay.Text);
                    if (Measure)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = (mw.t_M_x[i, f + c] - mw.GL_x[f]) * on_off.multi3;
                                mw.M_y[i] = (mw.t_M_y[i, f + c] - mw.GL_y[f]) * on_off.multi3;
                                mw.M_z[i] = (mw.t_M_z[i, f + c] - mw.GL_z[f]) * on_off.multi3;
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = mw.t_M_x[i, f + c];
                                mw.M_y[i] = mw.t_M_y[i, f + c];
                                mw.M_z[i] = mw.t_M_z[i, f + c];
                            }
                        }
                    }
                    if (on_off.Initialpos)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                                mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                                mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[f];
                                mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[f];
                                mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[f];
                            }
                        }
                        i = 1;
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
                    // The whole sweep runs inside the click handler, so the form takes no other
                    // input until every pass has been drawn.
                    glsControl1.Refresh();
                }
            }
        }

        /// <summary>
        /// Left: the same sweep as the up button, but each pass lowers thetaC by the t1 step
        /// instead of changing phaiC.
        /// </summary>
        private void b2_Click(object sender, EventArgs e)
        {
            //left
            int i, j;
            bool flag;
            double a, b;
            int width = w_width;
            int height = w_height;
            // As in the up button, the fps box must parse as an integer before either path runs.
            int fps = int.Parse(this.fps.Text);

            a = double.Parse(t1.Text);
            b = int.Parse(t2.Text);
            flag = checkBox2.Checked;
            // Recording path when Make Movie is checked, preview path otherwise.
            if (flag)
            {
                AviWriter aviwriter = new AviWriter();
                // Same fixed output name and canvas size as the up button.
                Bitmap bmp = aviwriter.Open("test.avi", (uint)fps, width, height);

                for (j = 1; j < b; j++)
                {
                    // t1 0.001 over t2 500 turns thetaC by -0.499 in total; starting from -2.5 it
                    // ends at -2.999.
                    func.thetaC = func.thetaC - a;
                    int f = hScrollBar1.Value;
                    // Outside Relative mode the node arrays are not touched, so each pass shows
                    // the positions loaded by the last slider move or playback tick.
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.x[i] = (mw.t_x[i, f] - mw.GL_x[f] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                            mw.y[i] = (mw.t_y[i, f] - mw.GL_y[f] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                            mw.z[i] = (mw.t_z[i, f] - mw.GL_z[f] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                            mw.GL_x[0] = 0;
                            mw.GL_y[0] = 0;
                            mw.GL_z[0] = 0;
                        }
                    }
                    // The marker column is f + c as entered: slider frame 5 with delay 150 reads
                    // column 155.
                    int c = int.Parse(delay.Text);
                    if (Measure)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = (mw.t_M_x[i, f + c] - mw.GL_x[f]) * on_off.multi3;
                                mw.M_y[i] = (mw.t_M_y[i, f + c] - mw.GL_y[f]) * on_off.multi3;
                                mw.M_z[i] = (mw.t_M_z[i, f + c] - mw.GL_z[f]) * on_off.multi3;
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = mw.t_M_x[i, f + c];
                                mw.M_y[i] = mw.t_M_y[i, f + c];
                                mw.M_z[i] = mw.t_M_z[i, f + c];
                            }
                        }
                    }
                    // As in the slider handler, Initialpos runs after the marker block and
                    // replaces the first EleInc marker entries with frame-1 positions.
                    if (on_off.Initialpos)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                                mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                                mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[f];
                                mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[f];
                                mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[f];
                            }
                        }
                        i = 1;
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
                    glsControl1.Refresh();
                    string aname;
                    if (j < 10)
                    {
                        aname = "00" + j.ToString() + ".bmp";
                    }
                    else
                    {
                        if (j < 100)
                        {
                            aname = "0" + j.ToString() + ".bmp";
                        }
                        else
                        {
                            aname = j.ToString() + ".bmp";
                        }
                    }
                    // Same tightly packed buffer as the up button; ReadPixels fills it from the
                    // bottom row of the canvas upward.
                    int pixelCount = width * height;//ビットマップのピクセル数
                    int pixelSize = 3;              //１ピクセルあたりのデータ量(RGB24=３バイト)
                    byte[] buf = new byte[pixelCount * pixelSize];//ピクセルデータを受け取る配列

                    // カラーバッファのフロントバッファを選択
                    OpenTK.Graphics.OpenGL.GL.ReadBuffer(OpenTK.Graphics.OpenGL.ReadBufferMode.Front);

                    // バイト境界への転送アラインメントを設定
                    OpenTK.Graphics.OpenGL.GL.PixelStore(OpenTK.Graphics.OpenGL.PixelStoreParameter.UnpackAlignment, 1);

                    // フレームバッファのデータをRGB24形式で取得
                    OpenTK.Graphics.OpenGL.GL.ReadPixels<byte>(0, 0, width, height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, buf);


                    //ビットマップの作成
                    System.Drawing.Imaging.BitmapData bmpdata = bmp.LockBits
              (new Rectangle(0, 0, width, height),
                System.Drawing.Imaging.ImageLockMode.WriteOnly,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);//ビットマップの先頭アドレスを取得
                    System.Runtime.InteropServices.Marshal.Copy(buf, 0, bmpdata.Scan0, buf.Length);//ビットマップにコピー
                    bmp.UnlockBits(bmpdata);
                    // One frame per pass, so t2 500 at 10 fps gives 499 frames, just under 50
                    // seconds.
                    aviwriter.AddFrame();
                }
                // Close before disposing the bitmap, as in the up button.
                aviwriter.Close();
                bmp.Dispose();
                System.Windows.Forms.MessageBox.Show("Make finished");
            }
            else
            {
                // Preview path with the same thetaC step.
                for (j = 1; j < b; j++)
                {
                    // Same decrement as the recording path; the angle is left at its final value
                    // when the sweep ends.
                    func.thetaC = func.thetaC - a;
                    int f = hScrollBar1.Value;
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.x[i] = (mw.t_x[i, f] - mw.GL_x[f] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                            mw.y[i] = (mw.t_y[i, f] - mw.GL_y[f] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                            mw.z[i] = (mw.t_z[i, f] - mw.GL_z[f] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                            mw.GL_x[0] = 0;
                            mw.GL_y[0] = 0;
                            mw.GL_z[0] = 0;
                        }
                    }
                    int c = int.Parse(delay.Text);
                    if (Measure)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = (mw.t_M_x[i, f + c] - mw.GL_x[f]) * on_off.multi3;
                                mw.M_y[i] = (mw.t_M_y[i, f + c] - mw.GL_y[f]) * on_off.multi3;
                                mw.M_z[i] = (mw.t_M_z[i, f + c] - mw.GL_z[f]) * on_off.multi3;
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = mw.t_M_x[i, f + c];
                                mw.M_y[i] = mw.t_M_y[i, f + c];
                                mw.M_z[i] = mw.t_M_z[i, f + c];
                            }
                        }
                    }
                    if (on_off.Initialpos)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                                mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                                mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[f];
                                mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[f];
                                mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[f];
                            }
                        }
                        i = 1;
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
                    glsControl1.Refresh();
                }
            }
        }

        /// <summary>
        /// Right: the mirror of the left button, raising thetaC by the t1 step on each pass.
        /// </summary>
        private void b3_Click(object sender, EventArgs e)
        {
            //right
            int i, j;
            bool flag;
            double a,b;
            int width=w_width;
            int height=w_height;
            // fps is read up front here too, even for a preview.
            int fps = int.Parse(this.fps.Text);

            a = double.Parse(t1.Text);
            b = int.Parse(t2.Text);
            flag = checkBox2.Checked;
            // Recording path when Make Movie is checked, preview path otherwise.
            if (flag)
            {
                AviWriter aviwriter = new AviWriter();
                // The same test.avi name and canvas size as the other camera buttons.
                Bitmap bmp = aviwriter.Open("test.avi", (uint)fps, width, height);

                for (j = 1; j < b; j++)
                {
                    // With t1 0.001 and t2 500, thetaC rises by 0.499; from -2.5 it ends at
                    // -2.001.
                    func.thetaC = func.thetaC + a;
                    int f = hScrollBar1.Value;
                    // The Relative rebuild uses the slider frame with the current multi3 on each
                    // pass, the same formula as in the up button.
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.x[i] = (mw.t_x[i, f] - mw.GL_x[f] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                            mw.y[i] = (mw.t_y[i, f] - mw.GL_y[f] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                            mw.z[i] = (mw.t_z[i, f] - mw.GL_z[f] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                            mw.GL_x[0] = 0;
                            mw.GL_y[0] = 0;
                            mw.GL_z[0] = 0;
                        }
                    }
                    // The delay text is parsed on each pass and must hold an integer.
                    int c = int.Parse(delay.Text);
                    if (Measure)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = (mw.t_M_x[i, f + c] - mw.GL_x[f]) * on_off.multi3;
                                mw.M_y[i] = (mw.t_M_y[i, f + c] - mw.GL_y[f]) * on_off.multi3;
                                mw.M_z[i] = (mw.t_M_z[i, f + c] - mw.GL_z[f]) * on_off.multi3;
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = mw.t_M_x[i, f + c];
                                mw.M_y[i] = mw.t_M_y[i, f + c];
                                mw.M_z[i] = mw.t_M_z[i, f + c];
                            }
                        }
                    }
                    // Initialpos overrides the marker entries for items 1 to EleInc, as elsewhere.
                    if (on_off.Initialpos)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                                mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                                mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[f];
                                mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[f];
                                mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[f];
                            }
                        }
                        i = 1;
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
                    glsControl1.Refresh();
                    string aname;
                    if (j < 10)
                    {
                        aname = "00" + j.ToString() + ".bmp";
                    }
                    else
                    {
                        if (j < 100)
                        {
                            aname = "0" + j.ToString() + ".bmp";
                        }
                        else
                        {
                            aname = j.ToString() + ".bmp";
                        }
                    }
                    // Same capture buffer as the other camera buttons: width * height * 3 bytes
                    // with no row padding.
                    int pixelCount = width * height;//ビットマップのピクセル数
                    int pixelSize = 3;              //１ピクセルあたりのデータ量(RGB24=３バイト)
                    byte[] buf = new byte[pixelCount * pixelSize];//ピクセルデータを受け取る配列

                    // カラーバッファのフロントバッファを選択
                    OpenTK.Graphics.OpenGL.GL.ReadBuffer(OpenTK.Graphics.OpenGL.ReadBufferMode.Front);

                    // バイト境界への転送アラインメントを設定
                    OpenTK.Graphics.OpenGL.GL.PixelStore(OpenTK.Graphics.OpenGL.PixelStoreParameter.UnpackAlignment, 1);

                    // フレームバッファのデータをRGB24形式で取得
                    OpenTK.Graphics.OpenGL.GL.ReadPixels<byte>(0, 0, width, height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, buf);


                    //ビットマップの作成
                    System.Drawing.Imaging.BitmapData bmpdata = bmp.LockBits
              (new Rectangle(0, 0, width, height),
                System.Drawing.Imaging.ImageLockMode.WriteOnly,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);//ビットマップの先頭アドレスを取得
                    System.Runtime.InteropServices.Marshal.Copy(buf, 0, bmpdata.Scan0, buf.Length);//ビットマップにコピー
                    bmp.UnlockBits(bmpdata);
                    // One AVI frame per pass.
                    aviwriter.AddFrame();
                }
                // The file is finished once the last pass is added.
                aviwriter.Close();
                bmp.Dispose();
                System.Windows.Forms.MessageBox.Show("Make finished");
            }
            else
            {
                // Preview path: same passes, no capture.
                for (j = 1; j < b; j++)
                {
                    // Same increment as the recording path.
                    func.thetaC = func.thetaC + a;
                    int f = hScrollBar1.Value;
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.x[i] = (mw.t_x[i, f] - mw.GL_x[f] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                            mw.y[i] = (mw.t_y[i, f] - mw.GL_y[f] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                            mw.z[i] = (mw.t_z[i, f] - mw.GL_z[f] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                            mw.GL_x[0] = 0;
                            mw.GL_y[0] = 0;
                            mw.GL_z[0] = 0;
                        }
                    }
                    int c = int.Parse(delay.Text);
                    if (Measure)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = (mw.t_M_x[i, f + c] - mw.GL_x[f]) * on_off.multi3;
                                mw.M_y[i] = (mw.t_M_y[i, f + c] - mw.GL_y[f]) * on_off.multi3;
                                mw.M_z[i] = (mw.t_M_z[i, f + c] - mw.GL_z[f]) * on_off.multi3;
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = mw.t_M_x[i, f + c];
                                mw.M_y[i] = mw.t_M_y[i, f + c];
                                mw.M_z[i] = mw.t_M_z[i, f + c];
                            }
                        }
                    }
                    if (on_off.Initialpos)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                                mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                                mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[f];
                                mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[f];
                                mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[f];
                            }
                        }
                        i = 1;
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
                    glsControl1.Refresh();
                }
            }
        }

        /// <summary>
        /// Down: the opposite of up, lowering phaiC by the t1 step on each pass, with the same
        /// recording and preview paths.
        /// </summary>
        private void b4_Click(object sender, EventArgs e)
        {
            //down
            int i, j;
            bool flag;
            double a,b;
            int width=w_width;
            int height=w_height;
            // fps must parse as an integer even when only previewing.
            int fps = int.Parse(this.fps.Text);

            a = double.Parse(t1.Text);
            b = int.Parse(t2.Text);
            flag = checkBox2.Checked;
            // Recording path when Make Movie is checked, preview path otherwise.
            if (flag)
            {
                AviWriter aviwriter = new AviWriter();
                // Same fixed name and canvas size as the other camera buttons.
                Bitmap bmp = aviwriter.Open("test.avi", (uint)fps, width, height);
                for (j = 1; j < b; j++)
                {
                    // From phaiC 0.3, t1 0.001 and t2 500 end at 0.3 - 0.499 = -0.199.
                    func.phaiC = func.phaiC - a;
                    int f = hScrollBar1.Value;
                    // The frame rebuilt is the slider frame, with the current Relative and multi3
                    // settings.
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.x[i] = (mw.t_x[i, f] - mw.GL_x[f] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                            mw.y[i] = (mw.t_y[i, f] - mw.GL_y[f] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                            mw.z[i] = (mw.t_z[i, f] - mw.GL_z[f] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                            mw.GL_x[0] = 0;
                            mw.GL_y[0] = 0;
                            mw.GL_z[0] = 0;
                        }
                    }int c = int.Parse(delay.Text);
                    // Markers use column f + c, filled only while Measure is set.
                    if (Measure)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = (mw.t_M_x[i, f + c] - mw.GL_x[f]) * on_off.multi3;
                                mw.M_y[i] = (mw.t_M_y[i, f + c] - mw.GL_y[f]) * on_off.multi3;
                                mw.M_z[i] = (mw.t_M_z[i, f + c] - mw.GL_z[f]) * on_off.multi3;
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = mw.t_M_x[i, f + c];
                                mw.M_y[i] = mw.t_M_y[i, f + c];
                                mw.M_z[i] = mw.t_M_z[i, f + c];
                            }
                        }
                    }
                    // Initialpos replaces the first EleInc marker entries after the marker block.
                    if (on_off.Initialpos)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                                mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                                mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[f];
                                mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[f];
                                mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[f];
                            }
                        }
                        i = 1;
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
                    glsControl1.Refresh();
                    string aname;
                    if (j < 10)
                    {
                        aname = "00" + j.ToString() + ".bmp";
                    }
                    else
                    {
                        if (j < 100)
                        {
                            aname = "0" + j.ToString() + ".bmp";
                        }
                        else
                        {
                            aname = j.ToString() + ".bmp";
                        }
                    }
                    // Capture buffer sized for the current canvas.
                    int pixelCount = width * height;//ビットマップのピクセル数
                    int pixelSize = 3;              //１ピクセルあたりのデータ量(RGB24=３バイト)
                    byte[] buf = new byte[pixelCount * pixelSize];//ピクセルデータを受け取る配列

                    // カラーバッファのフロントバッファを選択
                    OpenTK.Graphics.OpenGL.GL.ReadBuffer(OpenTK.Graphics.OpenGL.ReadBufferMode.Front);

                    // バイト境界への転送アラインメントを設定
                    OpenTK.Graphics.OpenGL.GL.PixelStore(OpenTK.Graphics.OpenGL.PixelStoreParameter.UnpackAlignment, 1);

                    // フレームバッファのデータをRGB24形式で取得
                    OpenTK.Graphics.OpenGL.GL.ReadPixels<byte>(0, 0, width, height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, buf);


                    //ビットマップの作成
                    System.Drawing.Imaging.BitmapData bmpdata = bmp.LockBits
              (new Rectangle(0, 0, width, height),
                System.Drawing.Imaging.ImageLockMode.WriteOnly,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);//ビットマップの先頭アドレスを取得
                    System.Runtime.InteropServices.Marshal.Copy(buf, 0, bmpdata.Scan0, buf.Length);//ビットマップにコピー
                    bmp.UnlockBits(bmpdata);
                    // One AVI frame per pass.
                    aviwriter.AddFrame();
                }
                // Close, then dispose the bitmap.
                aviwriter.Close();
                bmp.Dispose();
                System.Windows.Forms.MessageBox.Show("Make finished");
            }
            else
            {
                // Preview path.
                for (j = 1; j < b; j++)
                {
                    // Same decrement as the recording path.
                    func.phaiC = func.phaiC - a;
                    int f = hScrollBar1.Value;
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.x[i] = (mw.t_x[i, f] - mw.GL_x[f] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                            mw.y[i] = (mw.t_y[i, f] - mw.GL_y[f] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                            mw.z[i] = (mw.t_z[i, f] - mw.GL_z[f] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                            mw.GL_x[0] = 0;
                            mw.GL_y[0] = 0;
                            mw.GL_z[0] = 0;
                        }
                    }
                    int c = int.Parse(delay.Text);
                    if (Measure)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = (mw.t_M_x[i, f + c] - mw.GL_x[f]) * on_off.multi3;
                                mw.M_y[i] = (mw.t_M_y[i, f + c] - mw.GL_y[f]) * on_off.multi3;
                                mw.M_z[i] = (mw.t_M_z[i, f + c] - mw.GL_z[f]) * on_off.multi3;
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = mw.t_M_x[i, f + c];
                                mw.M_y[i] = mw.t_M_y[i, f + c];
                                mw.M_z[i] = mw.t_M_z[i, f + c];
                            }
                        }
                    }
                    if (on_off.Initialpos)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                                mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                                mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[f];
                                mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[f];
                                mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[f];
                            }
                        }
                        i = 1;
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
                    glsControl1.Refresh();
                }
            }
        }
        /// <summary>
        /// Play: with Make Movie checked, records every frame from 1 to the slider Maximum - 1 into
        /// an AVI whose name the user picks; otherwise it starts the timer so MyClock steps through
        /// the frames on screen.
        /// </summary>
        private void b5_Click(object sender, EventArgs e)
        {
            int i, j,k;
            bool flag;

            int width = w_width;
            int height = w_height;
            // fps sets only the AVI frame rate; timer playback runs at the fixed 100 ms interval
            // set in OnLoad.
            int fps = int.Parse(this.fps.Text);
            double a;
            int b;
            a = double.Parse(t1.Text);
            // t2 must parse as an integer here as well, though the frame range comes from the
            // slider.
            b = int.Parse(t2.Text);

            flag = checkBox2.Checked;
            // Recording path; without Make Movie the timer branch at the end runs.
            if (flag)
            {
                // Only 4:3 and 16:9 canvases are recorded. Both ratios are exact binary fractions,
                // so 600/800 = 0.75 and 720/1280 = 0.5625 compare equal, while 1024×600 gives
                // 0.5859375 and goes to the question below.
                if ((((double)height / (double)width) == 0.75) || (((double)height / (double)width) == 0.5625))
                {
                    // The dialog picks the output path; closing it with anything but OK returns
                    // without opening a writer.
                    SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                    saveFileDialog1.Filter = "AVIファイル(*.avi)|*.avi|すべてのファイル(*.*)|*.*";
                    saveFileDialog1.Title = "保存先のファイルを選択してください";
                    //AviWriter作成
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        //avi動画ライターを準備
                        AviWriter aviwriter = new AviWriter();
                        // The writer uses the chosen path, the fps value and the canvas size, and
                        // returns the bitmap refilled for every frame.
                        Bitmap bmp = aviwriter.Open(saveFileDialog1.FileName,
                          (uint)fps, width, height);

                        // k runs from 1 to Maximum - 1: a maximum of 300 records 299 frames, which
                        // at 10 fps last 29.9 seconds.
                        for (k = 1; k < hScrollBar1.Maximum; k++)
                        {
                            // now_j follows the recorded frame, as in the slider handler.
                            mw.now_j = k + int.Parse(mw.start);
                            // k starts at 1, so j equals k for every frame this loop visits.
                            if (k == 0)
                            {
                                mw.traj = 1;
                                j = 1;
                            }
                            else
                            {
                                mw.traj = 1;
                                j = k;
                            }

                            // From here the copy, Relative rescale, marker and Initialpos steps
                            // match the slider handler, with j in place of the slider value.
                            mw.GL_x[0] = mw.GL_x[j];
                            mw.GL_y[0] = mw.GL_y[j];
                            mw.GL_z[0] = mw.GL_z[j];
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {

                                mw.x[i] = mw.t_x[i, j];
                                mw.y[i] = mw.t_y[i, j];
                                mw.z[i] = mw.t_z[i, j];
                                mw.fx[i] = mw.t_fx[i, j];
                                mw.fy[i] = mw.t_fy[i, j];
                                mw.fz[i] = mw.t_fz[i, j];

                            }
                            i = 1;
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
                            // Relative rescale of the freshly copied nodes, with the same formula
                            // and slot-0 reset as in the slider handler.
                            if (on_off.Relative && mw.traj == 1)
                            {
                                i = 1;
                                for (i = 1; i <= mw.EleInc; i++)
                                {
                                    mw.x[i] = (mw.x[i] - mw.GL_x[j] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                                    mw.y[i] = (mw.y[i] - mw.GL_y[j] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                                    mw.z[i] = (mw.z[i] - mw.GL_z[j] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                                    mw.GL_x[0] = 0;
                                    mw.GL_y[0] = 0;
                                    mw.GL_z[0] = 0;
                                }
                            }
                            // No lower bound is applied to the delay here: frame 1 with delay 150
                            // reads marker column 151.
                            int c = int.Parse(delay.Text);
                            if (Measure)
                            {
                                if (on_off.Relative && mw.traj == 1)
                                {
                                    i = 1;
                                    for (i = 1; i <= mw.M_max; i++)
                                    {
                                        mw.M_x[i] = (mw.t_M_x[i, j + c] - mw.GL_x[j]) * on_off.multi3;
                                        mw.M_y[i] = (mw.t_M_y[i, j + c] - mw.GL_y[j]) * on_off.multi3;
                                        mw.M_z[i] = (mw.t_M_z[i, j + c] - mw.GL_z[j]) * on_off.multi3;
                                    }
                                }
                                else
                                {
                                    i = 1;
                                    for (i = 1; i <= mw.M_max; i++)
                                    {
                                        mw.M_x[i] = mw.t_M_x[i, j + c];
                                        mw.M_y[i] = mw.t_M_y[i, j + c];
                                        mw.M_z[i] = mw.t_M_z[i, j + c];
                                    }
                                }
                            }
                            // Initialpos replaces the first EleInc marker entries after the marker
                            // block.
                            if (on_off.Initialpos)
                            {
                                if (on_off.Relative && mw.traj == 1)
                                {
                                    i = 1;
                                    for (i = 1; i <= mw.EleInc; i++)
                                    {
                                        mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                                        mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                                        mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                                    }
                                }
                                else
                                {
                                    i = 1;
                                    for (i = 1; i <= mw.EleInc; i++)
                                    {
                                        mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[j];
                                        mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[j];
                                        mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[j];
                                    }
                                }
                                i = 1;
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
                            // The frame is drawn before the front buffer is read below.
                            glsControl1.Refresh();
                            string aname;
                            if (k < 10)
                            {
                                aname = "00" + k.ToString() + ".bmp";
                            }
                            else
                            {
                                if (k < 100)
                                {
                                    aname = "0" + k.ToString() + ".bmp";
                                }
                                else
                                {
                                    aname = k.ToString() + ".bmp";
                                }
                            }
                            // Tightly packed buffer; row alignment follows the note in the up
                            // button.
                            int pixelCount = width * height;//ビットマップのピクセル数
                            int pixelSize = 3;              //１ピクセルあたりのデータ量(RGB24=３バイト)
                            byte[] buf = new byte[pixelCount * pixelSize];//ピクセルデータを受け取る配列

                            // カラーバッファのフロントバッファを選択
                            OpenTK.Graphics.OpenGL.GL.ReadBuffer(OpenTK.Graphics.OpenGL.ReadBufferMode.Front);

                            // バイト境界への転送アラインメントを設定
                            OpenTK.Graphics.OpenGL.GL.PixelStore(OpenTK.Graphics.OpenGL.PixelStoreParameter.UnpackAlignment, 1);

                            // フレームバッファのデータをRGB24形式で取得
                            OpenTK.Graphics.OpenGL.GL.ReadPixels<byte>(0, 0, width, height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, buf);


                            //ビットマップの作成
                            System.Drawing.Imaging.BitmapData bmpdata = bmp.LockBits
                      (new Rectangle(0, 0, width, height),
                        System.Drawing.Imaging.ImageLockMode.WriteOnly,
                        System.Drawing.Imaging.PixelFormat.Format24bppRgb);//ビットマップの先頭アドレスを取得
                            System.Runtime.InteropServices.Marshal.Copy(buf, 0, bmpdata.Scan0, buf.Length);//ビットマップにコピー
                            bmp.UnlockBits(bmpdata);
                            // One AVI frame per recorded frame.
                            aviwriter.AddFrame();
                        }

                        // Close after the last frame, then dispose the bitmap and report
                        // completion.
                        aviwriter.Close();
                        bmp.Dispose();
                        System.Windows.Forms.MessageBox.Show("Make finished");
                    }
                    else return;
                }
                else
                {
                    // Any other ratio asks whether to switch the canvas to 800×600; the default
                    // button is No.
                    DialogResult result = MessageBox.Show("アスペクト比を3:4か16:9にしてください。自動調整しますか？"
    , "質問",
    MessageBoxButtons.YesNoCancel,
    MessageBoxIcon.Exclamation,
    MessageBoxDefaultButton.Button2);

                    // Yes resizes the form so the canvas becomes 800×600, and the user presses
                    // Play again; nothing is recorded on this press.
                    if (result == DialogResult.Yes)
                    {
                        // The static size is set first; the form resize below recomputes the same
                        // values in Movie_SizeChanged.
                        w_width = 800;
                        w_height = 600;
                        // Form 972×685, less 172 and 85 in Movie_SizeChanged, gives back the
                        // 800×600 canvas.
                        Size = new Size(w_width + 172, w_height + 85);
                        MessageBox.Show("もう一度再生ボタンを押して下さい");
                        return;
                    }
                    else if (result == DialogResult.No)
                    {
                        //何もせーへん
                        return;
                    
                    
                    }

                    else if (result == DialogResult.Cancel)
                    {
                        //何もせーへん
                        return;
                    }
                }
            }
            else
            {
                // Timer playback: MyClock takes over from the next tick. Pressing Play while it
                // runs leaves the timer on and restarts from frame 1.
                timer.Enabled = true;
                // Playback starts at frame 1.
                timer_j = 1;
            }
        }
        /// <summary>
        /// Timer tick: shows frame timer_j using the same steps as the slider handler, then
        /// advances timer_j and stops the timer when it reaches the slider Maximum. The slider and
        /// frame labels are not moved during playback.
        /// </summary>
        public void MyClock(object sender, EventArgs e)
        {

            int i, j, g;
            // j is the frame shown on this tick; g is the column copied below.
            j = timer_j;
            // now_j is kept in step with the shown frame.
            mw.now_j = timer_j + int.Parse(mw.start);
            // For timer_j 0, column 1 is shown instead; Play always starts timer_j at 1.
            if (j == 0)
            {
                mw.traj = 1;
                g = 1;
            }
            else
            {
                mw.traj = 1;
                g = j;
            }

            // Slot 0 gets the frame's GL offset before the Relative block may reset it.
            mw.GL_x[0] = mw.GL_x[g];
            mw.GL_y[0] = mw.GL_y[g];
            mw.GL_z[0] = mw.GL_z[g];
            // Nodes 1 to EleInc, copied from column g.
            for (i = 1; i <= mw.EleInc; i++)
            {

                mw.x[i] = mw.t_x[i, g];
                mw.y[i] = mw.t_y[i, g];
                mw.z[i] = mw.t_z[i, g];
                mw.fx[i] = mw.t_fx[i, g];
                mw.fy[i] = mw.t_fy[i, g];
                mw.fz[i] = mw.t_fz[i, g];

            }
            // Springs 1 to SprInc, copied from column g.
            for (i = 1; i <= mw.SprInc; i++)
            {

                mw.br[i] = mw.t_br[i, g];
                mw.lx0[i] = mw.t_lx0[i, g];
                mw.mx0[i] = mw.t_mx0[i, g];
                mw.nx0[i] = mw.t_nx0[i, g];
                mw.ly0[i] = mw.t_ly0[i, g];
                mw.my0[i] = mw.t_my0[i, g];
                mw.ny0[i] = mw.t_ny0[i, g];
                mw.lz0[i] = mw.t_lz0[i, g];
                mw.mz0[i] = mw.t_mz0[i, g];
                mw.nz0[i] = mw.t_nz0[i, g];
                mw.pf_y1[i] = mw.t_pf_y1[i, g];
                mw.pf_y2[i] = mw.t_pf_y2[i, g];
                mw.pf_z1[i] = mw.t_pf_z1[i, g];
                mw.pf_z2[i] = mw.t_pf_z2[i, g];
                mw.mf_y1[i] = mw.t_mf_y1[i, g];
                mw.mf_y2[i] = mw.t_mf_y2[i, g];
                mw.mf_z1[i] = mw.t_mf_z1[i, g];
                mw.mf_z2[i] = mw.t_mf_z2[i, g];

            }
            // Relative rescale; j equals g for every timer_j of 1 or more, so the offset matches
            // the copied frame.
            if (on_off.Relative && mw.traj == 1)
            {
                i = 1;
                for (i = 1; i <= mw.EleInc; i++)
                {
                    // Same formula as the slider handler: frame-1 position plus multi3 times the
                    // offset-free motion since frame 1.
                    mw.x[i] = (mw.x[i] - mw.GL_x[j] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                    mw.y[i] = (mw.y[i] - mw.GL_y[j] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                    mw.z[i] = (mw.z[i] - mw.GL_z[j] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                    mw.GL_x[0] = 0;
                    mw.GL_y[0] = 0;
                    mw.GL_z[0] = 0;
                }
            }
            // Markers are read from column j + a with no lower bound applied.
            int a = int.Parse(delay.Text);
            // Marker arrays are filled only while Measure is set.
            if (Measure)
            {
                if (on_off.Relative && mw.traj == 1)
                {
                    i = 1;
                    for (i = 1; i <= mw.M_max; i++)
                    {
                        mw.M_x[i] = (mw.t_M_x[i, j + a] - mw.GL_x[j]) * on_off.multi3;
                        mw.M_y[i] = (mw.t_M_y[i, j + a] - mw.GL_y[j]) * on_off.multi3;
                        mw.M_z[i] = (mw.t_M_z[i, j + a] - mw.GL_z[j]) * on_off.multi3;
                    }
                }
                else
                {
                    i = 1;
                    for (i = 1; i <= mw.M_max; i++)
                    {
                        mw.M_x[i] = mw.t_M_x[i, j + a];
                        mw.M_y[i] = mw.t_M_y[i, j + a];
                        mw.M_z[i] = mw.t_M_z[i, j + a];
                    }
                }
            }
            // Initialpos overrides the first EleInc marker entries, as in the slider handler.
            if (on_off.Initialpos)
            {
                if (on_off.Relative && mw.traj == 1)
                {
                    i = 1;
                    for (i = 1; i <= mw.EleInc; i++)
                    {
                        mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                        mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                        mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                    }
                }
                else
                {
                    i = 1;
                    for (i = 1; i <= mw.EleInc; i++)
                    {
                        mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[j];
                        mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[j];
                        mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[j];
                    }
                }
                i = 1;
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
            // Draw this tick's frame.
            glsControl1.Refresh();

            // With Maximum 300, the tick that shows frame 299 moves timer_j to 300 and stops the
            // timer, so frame 300 is not shown.
            timer_j++;
            if (timer_j == hScrollBar1.Maximum)
            {
                // Disabling the timer keeps timer_j; only Play sets it back to 1.
                timer.Enabled = false;

            }
        }
        /// <summary>
        /// Expand: moves nearZ and farZ together by +t1 on each pass, keeping their distance, with
        /// the same recording and preview paths as the camera buttons.
        /// </summary>
        private void b6_Click(object sender, EventArgs e)
        {
            //z+
            int i, j;
            bool flag;
            double a, b;
            int width = w_width;
            int height = w_height;
            // fps is parsed even for a preview.
            int fps = int.Parse(this.fps.Text);

            a = double.Parse(t1.Text);
            b = int.Parse(t2.Text);
            flag = checkBox2.Checked;
            // Recording path when Make Movie is checked.
            if (flag)
            {
                AviWriter aviwriter = new AviWriter();
                // Same fixed name and canvas size as the camera buttons.
                Bitmap bmp = aviwriter.Open("test.avi", (uint)fps, width, height);

                // t2 - 1 passes, as in the other camera buttons.
                for (j = 1; j < b; j++)
                {

                    // From 5 and 100, t1 0.001 and t2 500 end at 5.499 and 100.499; the gap stays
                    // 95.
                    func.nearZ = func.nearZ + a;
                    func.farZ = func.farZ + a;
                    // The frame rebuilt on each pass is the slider frame.
                    int f = hScrollBar1.Value;
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.x[i] = (mw.t_x[i, f] - mw.GL_x[f] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                            mw.y[i] = (mw.t_y[i, f] - mw.GL_y[f] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                            mw.z[i] = (mw.t_z[i, f] - mw.GL_z[f] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                            mw.GL_x[0] = 0;
                            mw.GL_y[0] = 0;
                            mw.GL_z[0] = 0;
                        }
                    }
                    // Marker column is f + c as entered.
                    int c = int.Parse(delay.Text);
                    if (Measure)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = (mw.t_M_x[i, f + c] - mw.GL_x[f]) * on_off.multi3;
                                mw.M_y[i] = (mw.t_M_y[i, f + c] - mw.GL_y[f]) * on_off.multi3;
                                mw.M_z[i] = (mw.t_M_z[i, f + c] - mw.GL_z[f]) * on_off.multi3;
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = mw.t_M_x[i, f + c];
                                mw.M_y[i] = mw.t_M_y[i, f + c];
                                mw.M_z[i] = mw.t_M_z[i, f + c];
                            }
                        }
                    }
                    // Initialpos overrides the first EleInc marker entries.
                    if (on_off.Initialpos)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                                mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                                mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[f];
                                mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[f];
                                mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[f];
                            }
                        }
                        i = 1;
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
                    glsControl1.Refresh();
                    string aname;
                    if (j < 10)
                    {
                        aname = "00" + j.ToString() + ".bmp";
                    }
                    else
                    {
                        if (j < 100)
                        {
                            aname = "0" + j.ToString() + ".bmp";
                        }
                        else
                        {
                            aname = j.ToString() + ".bmp";
                        }
                    }
                    // Capture buffer for the current canvas.
                    int pixelCount = width * height;//ビットマップのピクセル数
                    int pixelSize = 3;              //１ピクセルあたりのデータ量(RGB24=３バイト)
                    byte[] buf = new byte[pixelCount * pixelSize];//ピクセルデータを受け取る配列

                    // カラーバッファのフロントバッファを選択
                    OpenTK.Graphics.OpenGL.GL.ReadBuffer(OpenTK.Graphics.OpenGL.ReadBufferMode.Front);

                    // バイト境界への転送アラインメントを設定
                    OpenTK.Graphics.OpenGL.GL.PixelStore(OpenTK.Graphics.OpenGL.PixelStoreParameter.UnpackAlignment, 1);

                    // フレームバッファのデータをRGB24形式で取得
                    OpenTK.Graphics.OpenGL.GL.ReadPixels<byte>(0, 0, width, height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, buf);


                    //ビットマップの作成
                    System.Drawing.Imaging.BitmapData bmpdata = bmp.LockBits
              (new Rectangle(0, 0, width, height),
                System.Drawing.Imaging.ImageLockMode.WriteOnly,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);//ビットマップの先頭アドレスを取得
                    System.Runtime.InteropServices.Marshal.Copy(buf, 0, bmpdata.Scan0, buf.Length);//ビットマップにコピー
                    bmp.UnlockBits(bmpdata);
                    // One AVI frame per pass.
                    aviwriter.AddFrame();
                }
                // Close the writer, then dispose its bitmap.
                aviwriter.Close();
                bmp.Dispose();
                System.Windows.Forms.MessageBox.Show("Make finished");
            }
            else
            {
                // Preview path.
                for (j = 1; j < b; j++)
                {

                    // The same paired shift as the recording path.
                    func.nearZ = func.nearZ + a;
                    func.farZ = func.farZ + a;
                    int f = hScrollBar1.Value;
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.x[i] = (mw.t_x[i, f] - mw.GL_x[f] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                            mw.y[i] = (mw.t_y[i, f] - mw.GL_y[f] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                            mw.z[i] = (mw.t_z[i, f] - mw.GL_z[f] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                            mw.GL_x[0] = 0;
                            mw.GL_y[0] = 0;
                            mw.GL_z[0] = 0;
                        }
                    }
                    int c = int.Parse(delay.Text);
                    if (Measure)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = (mw.t_M_x[i, f + c] - mw.GL_x[f]) * on_off.multi3;
                                mw.M_y[i] = (mw.t_M_y[i, f + c] - mw.GL_y[f]) * on_off.multi3;
                                mw.M_z[i] = (mw.t_M_z[i, f + c] - mw.GL_z[f]) * on_off.multi3;
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = mw.t_M_x[i, f + c];
                                mw.M_y[i] = mw.t_M_y[i, f + c];
                                mw.M_z[i] = mw.t_M_z[i, f + c];
                            }
                        }
                    }
                    if (on_off.Initialpos)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                                mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                                mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[f];
                                mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[f];
                                mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[f];
                            }
                        }
                        i = 1;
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
                    // Each pass is drawn before the next shift.
                    glsControl1.Refresh();
                }
            }
        }
        /// <summary>
        /// Shrink: the opposite of Expand, moving nearZ and farZ together by -t1 on each pass.
        /// </summary>
        private void b7_Click(object sender, EventArgs e)
        {
            //z-
            int i, j;
            bool flag;
            double a, b;
            int width = w_width;
            int height = w_height;
            int fps = int.Parse(this.fps.Text);

            a = double.Parse(t1.Text);
            // t2 must parse as an integer; it bounds the passes at t2 - 1.
            b = int.Parse(t2.Text);
            flag = checkBox2.Checked;
            // Recording path when Make Movie is checked.
            if (flag)
            {
                AviWriter aviwriter = new AviWriter();
                // Same fixed name and canvas size as the camera buttons.
                Bitmap bmp = aviwriter.Open("test.avi", (uint)fps, width, height);

                // t2 - 1 passes.
                for (j = 1; j < b; j++)
                {

                    // From 5 and 100, t1 0.001 and t2 500 end at 4.501 and 99.501; the gap stays
                    // 95.
                    func.nearZ = func.nearZ - a;
                    func.farZ = func.farZ - a;
                    // The slider frame is rebuilt on each pass.
                    int f = hScrollBar1.Value;
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.x[i] = (mw.t_x[i, f] - mw.GL_x[f] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                            mw.y[i] = (mw.t_y[i, f] - mw.GL_y[f] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                            mw.z[i] = (mw.t_z[i, f] - mw.GL_z[f] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                            mw.GL_x[0] = 0;
                            mw.GL_y[0] = 0;
                            mw.GL_z[0] = 0;
                        }
                    }
                    // Marker column is f + c as entered.
                    int c = int.Parse(delay.Text);
                    if (Measure)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = (mw.t_M_x[i, f + c] - mw.GL_x[f]) * on_off.multi3;
                                mw.M_y[i] = (mw.t_M_y[i, f + c] - mw.GL_y[f]) * on_off.multi3;
                                mw.M_z[i] = (mw.t_M_z[i, f + c] - mw.GL_z[f]) * on_off.multi3;
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = mw.t_M_x[i, f + c];
                                mw.M_y[i] = mw.t_M_y[i, f + c];
                                mw.M_z[i] = mw.t_M_z[i, f + c];
                            }
                        }
                    }
                    // Initialpos overrides the first EleInc marker entries.
                    if (on_off.Initialpos)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                                mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                                mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[f];
                                mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[f];
                                mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[f];
                            }
                        }
                        i = 1;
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
                    glsControl1.Refresh();
                    string aname;
                    if (j < 10)
                    {
                        aname = "00" + j.ToString() + ".bmp";
                    }
                    else
                    {
                        if (j < 100)
                        {
                            aname = "0" + j.ToString() + ".bmp";
                        }
                        else
                        {
                            aname = j.ToString() + ".bmp";
                        }
                    }
                    // Capture buffer for the current canvas.
                    int pixelCount = width * height;//ビットマップのピクセル数
                    int pixelSize = 3;              //１ピクセルあたりのデータ量(RGB24=３バイト)
                    byte[] buf = new byte[pixelCount * pixelSize];//ピクセルデータを受け取る配列

                    // カラーバッファのフロントバッファを選択
                    OpenTK.Graphics.OpenGL.GL.ReadBuffer(OpenTK.Graphics.OpenGL.ReadBufferMode.Front);

                    // バイト境界への転送アラインメントを設定
                    OpenTK.Graphics.OpenGL.GL.PixelStore(OpenTK.Graphics.OpenGL.PixelStoreParameter.UnpackAlignment, 1);

                    // フレームバッファのデータをRGB24形式で取得
                    OpenTK.Graphics.OpenGL.GL.ReadPixels<byte>(0, 0, width, height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, buf);


                    //ビットマップの作成
                    System.Drawing.Imaging.BitmapData bmpdata = bmp.LockBits
              (new Rectangle(0, 0, width, height),
                System.Drawing.Imaging.ImageLockMode.WriteOnly,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);//ビットマップの先頭アドレスを取得
                    System.Runtime.InteropServices.Marshal.Copy(buf, 0, bmpdata.Scan0, buf.Length);//ビットマップにコピー
                    bmp.UnlockBits(bmpdata);
                    // One AVI frame per pass.
                    aviwriter.AddFrame();
                }
                // Close the writer, then dispose its bitmap.
                aviwriter.Close();
                bmp.Dispose();
                System.Windows.Forms.MessageBox.Show("Make finished");
            }
            else
            {
                // Preview path.
                for (j = 1; j < b; j++)
                {
                    // The same paired shift as the recording path.
                    func.nearZ = func.nearZ - a;
                    func.farZ = func.farZ - a;
                    int f = hScrollBar1.Value;
                    if (on_off.Relative && mw.traj == 1)
                    {
                        i = 1;
                        for (i = 1; i <= mw.EleInc; i++)
                        {
                            mw.x[i] = (mw.t_x[i, f] - mw.GL_x[f] - mw.t_x[i, 1]) * on_off.multi3 + mw.t_x[i, 1];
                            mw.y[i] = (mw.t_y[i, f] - mw.GL_y[f] - mw.t_y[i, 1]) * on_off.multi3 + mw.t_y[i, 1];
                            mw.z[i] = (mw.t_z[i, f] - mw.GL_z[f] - mw.t_z[i, 1]) * on_off.multi3 + mw.t_z[i, 1];
                            mw.GL_x[0] = 0;
                            mw.GL_y[0] = 0;
                            mw.GL_z[0] = 0;
                        }
                    }
                    int c = int.Parse(delay.Text);
                    if (Measure)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = (mw.t_M_x[i, f + c] - mw.GL_x[f]) * on_off.multi3;
                                mw.M_y[i] = (mw.t_M_y[i, f + c] - mw.GL_y[f]) * on_off.multi3;
                                mw.M_z[i] = (mw.t_M_z[i, f + c] - mw.GL_z[f]) * on_off.multi3;
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.M_max; i++)
                            {
                                mw.M_x[i] = mw.t_M_x[i, f + c];
                                mw.M_y[i] = mw.t_M_y[i, f + c];
                                mw.M_z[i] = mw.t_M_z[i, f + c];
                            }
                        }
                    }
                    if (on_off.Initialpos)
                    {
                        if (on_off.Relative && mw.traj == 1)
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] - mw.GL_x[1];
                                mw.M_y[i] = mw.t_y[i, 1] - mw.GL_y[1];
                                mw.M_z[i] = mw.t_z[i, 1] - mw.GL_z[1];
                            }
                        }
                        else
                        {
                            i = 1;
                            for (i = 1; i <= mw.EleInc; i++)
                            {
                                mw.M_x[i] = mw.t_x[i, 1] + mw.GL_x[f];
                                mw.M_y[i] = mw.t_y[i, 1] + mw.GL_y[f];
                                mw.M_z[i] = mw.t_z[i, 1] + mw.GL_z[f];
                            }
                        }
                        i = 1;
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
                    // Each pass is drawn before the next shift.
                    glsControl1.Refresh();
                }
            }
        }

        /// <summary>
        /// Form resize: the canvas takes the form's outer size less 172 in width and 85 in height,
        /// and the same numbers go into w_width/w_height and into model_view.
        /// </summary>
        private void Movie_SizeChanged(object sender, EventArgs e)
        {
            // The handler is attached to the form, so sender is the form and its Width and Height
            // include the borders.
            System.Windows.Forms.Control gl1 = (System.Windows.Forms.Control)sender;
            // A form of 972×685 gives an 800×600 canvas; 1196×853 gives 1024×768.
            w_width = gl1.Width - 172;
            w_height = gl1.Height - 85;
            // Width and Height are set one at a time, so glsControl1_SizeChanged can run after
            // each.
            glsControl1.Width = gl1.Width - 172;
            glsControl1.Height = gl1.Height - 85;
            // model_view gets the same canvas size that capture and recording read from w_width
            // and w_height.
            model_view.w_width = gl1.Width - 172;
            model_view.w_height = gl1.Height - 85;
            // Redraw at the new size.
            glsControl1.Refresh();

        }


        /// <summary>
        /// Lays out the side panel to the right of the canvas and the slider beneath it whenever
        /// the canvas resizes.
        /// </summary>
        private void glsControl1_SizeChanged(object sender, EventArgs e)
        {
            // The main column starts 24 px right of the canvas: for an 800 px canvas, x = 824.
            button3.Left = glsControl1.Width + 24;
            button4.Left = glsControl1.Width + 24;
            button5.Left = glsControl1.Width + 24;
            button6.Left = glsControl1.Width + 24;
            // Stop sits 68 px right of the Play column.
            button7.Left = glsControl1.Width + 24+68;
            label2.Left = glsControl1.Width + 24;
            // Value labels sit 45 px right of their captions, and the unit labels a further 45.
            label3.Left = glsControl1.Width + 24 + 45;
            label4.Left = glsControl1.Width + 24;
            label5.Left = glsControl1.Width + 24 + 45;
            label6.Left = glsControl1.Width + 24 + 45;
            label7.Left = glsControl1.Width + 24 + 45+45;
            label8.Left = glsControl1.Width + 24 + 45+45;
            label9.Left = glsControl1.Width + 24 + 45+45;
            label10.Left = glsControl1.Width + 24;
            label102.Left = glsControl1.Width + 24;
            pixel_w.Left = glsControl1.Width + 24;
            // Shows the canvas size, for example "w:800px,h:600px".
            pixel_w.Text = "w:"+glsControl1.Width+"px,h:"+glsControl1.Height+"px";
            checkBox1.Left = glsControl1.Width + 24;
            fps.Left = glsControl1.Width + 24;
            delay.Left = glsControl1.Width + 24;
            textBox2.Left = glsControl1.Width + 24;
            // The slider sits 20 px below the canvas and spans its full width.
            hScrollBar1.Top = glsControl1.Height + 20;
            hScrollBar1.Width = glsControl1.Width;
            // Direction buttons are centred at +48 px, with left at +24 and right at +72.
            l1.Left = glsControl1.Width+48;
            b1.Left = glsControl1.Width + 48;
            b2.Left = glsControl1.Width + 24;
            b3.Left = glsControl1.Width + 24+48;
            b4.Left = glsControl1.Width + 48;
            b5.Left = glsControl1.Width + 24;
            b6.Left = glsControl1.Width + 24;
            b7.Left = glsControl1.Width + 24+58;
            l3.Left = glsControl1.Width + 24;
            l4.Left = glsControl1.Width + 24+48;
            t1.Left = glsControl1.Width + 24;
            t2.Left = glsControl1.Width + 24 + 48;
            // The "fps" label sits 66 px right of the column start.
            label1.Left = glsControl1.Width + 24 + 66;
            checkBox2.Left = glsControl1.Width + 24;
 

        }

        /// <summary>
        /// Stop: ends timer playback only.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            // Disabling the timer keeps timer_j and the frame last drawn.
            timer.Enabled = false;
        }
    }
}
