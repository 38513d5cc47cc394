/*
 * Draws a structural model and its results with fixed-function OpenGL inside a GLSharp scene.
 * Positions, index pairs and per-element values come from static arrays of mw, display switches
 * from on_off, camera angles and distances from func, and the current frame index from result.
 * Each RenderScene call clears the buffers and runs InitGL to build the frustum and the look-at
 * camera. It then runs Draw to emit elements, markers, ground grid and roof, and Draw2D for a
 * history chart when on_off.Wave is set. The mouse handlers change func's angles, the clip
 * distances or the static view point, and for the buttons they handle they invalidate the control
 * so the next repaint uses the new values.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using GLSharp;
using OpenTK.Graphics.OpenGL;
using OpenTK.Platform;

namespace wallstat1
{
    /// <summary>
    /// A Scene subclass whose instance fields are mostly per-frame scratch: lx..h carry one
    /// element's frame between branches of Draw. The public static fields below can be read or
    /// changed by any other class.
    /// </summary>
    public class model_view : Scene
    {
        /// <summary>
        /// Receives the eye, centre and up vectors from InitGL on each render and applies them in
        /// Draw; its projection mode is set when the scene is attached to a control.
        /// </summary>
        private Camera cam;
        private Light light0;
        /// <summary>
        /// Rebuilt from the context's device handle at the start of each Draw, together with
        /// bitmapFont below, before any label is created.
        /// </summary>
        private BitmapGlyphDictionary bitmapGlyphDictionary;
        /// <summary>
        /// Holds only the most recent label; each beam, element or angle label replaces it just
        /// before it is drawn.
        /// </summary>
        private BitmapTextLabel      bitmapTextLabel;
        /// <summary>
        /// Fixed viewport size used by InitGL and Draw2D instead of the control's client size;
        /// being static, it is shared by all instances. With the defaults, InitGL's aspectRatio is
        /// 768 / 1024 = 0.75.
        /// </summary>
        public static int w_width = 1024, w_height = 768;
        /// <summary>
        /// Times New Roman 8 for most of the frame, swapped for Arial 15 the first time an angle
        /// label is drawn; the next Draw restores the Times font.
        /// </summary>
        private BitmapGlyphFont      bitmapFont;
        private EmptyRenderingParams renderingParams;
        private float[] clearColor;
        private Bitmap bmp;
        
        /// <summary>
        /// Length of the raw up vector in InitGL before it is divided into unit length; zero when
        /// the eye is straight above or below the centre.
        /// </summary>
        public static double norm;
        /// <summary>
        /// Eye position. In walk mode it is the fixed point and func.cnt is derived from it;
        /// otherwise InitGL recomputes it from func.cnt on each render.
        /// </summary>
        public static double [] view=new double[3];
        /// <summary>
        /// Unit up vector computed in InitGL, perpendicular to the viewing direction and with a
        /// non-negative Z component.
        /// </summary>
        public static double [] up=new double[3];
        /// <summary>
        /// Height over width of the fixed viewport, used as the vertical half-extent of the
        /// frustum.
        /// </summary>
        public static double aspectRatio;
        /// <summary>
        /// Element index from which panel pairing is counted in Draw. It is reset to 0 at the start
        /// of Draw while initial is 1, set by the first panel element, and moved forward at each
        /// model boundary in mw.SprInc_models.
        /// </summary>
        public static int wall_begin=0;
        /// <summary>
        /// Index of the first typ 9 element met; roof quads are drawn only for elements an even
        /// distance from it.
        /// </summary>
        public static int roof_begin=0;
        public static int start=0;
        
        /// <summary>
        /// While 1, Draw resets wall_begin and roof_begin at the start of the frame and lets the
        /// first panel element set wall_begin; OnSetToRenderingControl sets it back to 1.
        /// </summary>
        private int initial=1;
        
        private on_off on_off;
        
        /// <summary>
        /// Specular reflectance is all zero, so the shininess of 50 gives no visible highlight;
        /// Draw resends both values before most colour changes.
        /// </summary>
        private float[] mat_specular = new float[4] { 0f, 0f, 0f, 0f };
        private float[] mat_shininess = new float[1] { 50f };
        private float[] light_position = new float[4] { -5f, -5f, 10f, 0f };
        /// <summary>
        /// Opaque black, used for beam edge outlines, beam centrelines, typ 8 members and the
        /// outlines of the JumpUp columns.
        /// </summary>
        private float[] mat_diffuse_line	=new float[4] { 0f, 0f, 0f, 1f };
        /// <summary>
        /// Light grey, 206/256 ≈ 0.80 per channel, used for the ground grid and the roof outlines.
        /// </summary>
        private float[] mat_diffuse_gray	=new float[4] { (float)206/256, (float)206/256, (float)206/256, 1f };
        /// <summary>
        /// Inside Draw these field colours are hidden by locals of the same names, which take their
        /// alpha from on_off.trans. Draw reaches the field red only through this.mat_diffuse_red
        /// for angle labels. Draw2D, which has no such locals, uses the field red with alpha 1 for
        /// its frame marker.
        /// </summary>
        private float[] mat_diffuse_blue	=new float[4] { 0f, 0f, 1f, 0f };
        private float[] mat_diffuse_green	=new float[4] { 0f , 1f, 0f, 0f };
        private float[] mat_diffuse_yellow	=new float[4] { 1f, 1f, 0f, 0f};
        private float[] mat_diffuse_red		=new float[4] { 1f, 0f, 0f, 1f };
        private float[] mat_diffuse_orange	=new float[4] { 1f, (float)122/256, (float)25/256, 0f };
        /// <summary>
        /// Opaque orange for the end-1 failure spheres of beams and for the measurement lines and
        /// spheres.
        /// </summary>
        private float[] mat_diffuse_broken	=new float[4] { 1f, 0.5f, 0.1f, 1f };
        /// <summary>
        /// Opaque tan for beam surfaces when on_off.material_trans is off; the transparent variant
        /// used in Draw is a local built from on_off.trans.
        /// </summary>
        private float[] mat_diffuse			=new float[4] { (float)200/256, (float)164/256, (float)110/256, 1f };
        private float[] mat_diffuse_trans	=new float[4] { (float)200/256, (float)164/256, (float)110/256, (float)0.30};
        private float[] mat_diffuse_trans2	=new float[4] { (float)200/256, (float)164/256, (float)110/256, 0.0f };
        private float[] mat_diffuse_wall    =new float[4] { 0 /256, 0 /256, 0 /256, 0.0f };
        private float[] mat_diffuse_roof    =new float[4] { 214 /256, 214 /256, 214 /256, 0.0f };
        
        /// <summary>
        /// Panel level colours: grey 170, yellow, orange 255/122/25 and red, each channel divided
        /// by 255. Their alpha is read from on_off.trans once, when the static fields are
        /// initialised, so later changes to on_off.trans do not reach them. Draw overwrites the RGB
        /// of d0, d1 and d2 in smooth mode and resets d0 to grey when on_off.Plastic is off.
        /// </summary>
        public static float[] mat_diffuse_d0 = new float[4] { (float)170 / 255, (float)170 / 255, (float)170 / 255, (float)on_off.trans };
        public static float[] mat_diffuse_d1 = new float[4] { (float)255 / 255, (float)255 / 255, (float)0 / 255, (float)on_off.trans };
        public static float[] mat_diffuse_d2 = new float[4] { (float)255 / 255, (float)122 / 255, (float)25 / 255, (float)on_off.trans };
        public static float[] mat_diffuse_d3 = new float[4] { (float)255 / 255, (float)0 / 255, (float)0 / 255, (float)on_off.trans };
        
        /// <summary>
        /// Integer RGB endpoints, 0 to 255, of the four levels. Smooth colouring in Draw
        /// interpolates between consecutive sets, for example from d2 (255, 122, 25) toward d3
        /// (255, 0, 0), then divides by 255.
        /// </summary>
        public static int d0_R = 170, d0_G = 170, d0_B = 170, d1_R = 255, d1_G = 255, d1_B = 0, d2_R = 255, d2_G = 122, d2_B = 25, d3_R = 255, d3_G = 0, d3_B = 0;
        
        private Material[] testMaterial;
        /// <summary>
        /// Mouse position from the previous down or move event; OnMouseMove takes its pixel deltas
        /// from it and then stores the new position.
        /// </summary>
        private Point lastPos;
        
        /// <summary>
        /// White diffuse and specular with black ambient; Draw passes these to Light0 on each
        /// frame, after setting its position.
        /// </summary>
        private float[] lightDiffuse0 =  new float[4]{   1f, 1f, 1f, 0f};
        private float[] lightSpecular0 = new float[4]{   1f, 1f, 1f, 0f};
        private float[] lightAmbient0 =  new float[4]{   0f, 0f, 0f, 0f};
        
        /// <summary>
        /// Per-element frame and half section sizes. (lx,mx,nx) is the first axis and cap normal,
        /// (ly,my,ny) and (lz,mz,nz) are the two section axes, and b and h are the half sizes along
        /// them. Because they are fields, an element whose branch assigns nothing inherits the
        /// previous element's values, as do panels whose normal tests all fail.
        /// </summary>
        private double lx,mx,nx,ly,my,ny,lz,mz,nz,b,h;
        private Mesh quad;
        
        /// <summary>
        /// Creates only CPU-side objects; GL state waits for OnSetToRenderingControl, which makes
        /// the context current first.
        /// </summary>
        public model_view()
        {
            cam = new Camera();
            clearColor = new float[4] { 1f, 1f, 1f, 1f };
            quad = new Mesh();
        }
        //-----------------------------
        protected override void OnSetToRenderingControl(EventArgs e)
        {
            // Runs when the scene is attached to a rendering control and sets up the camera, light
            // and depth state once.
            cam.ProjectionMode = ProjectionMode.Perspective;
            
            bmp = new Bitmap(640, 480);
            
            // traj 0 selects the axis-aligned beam frames and hides the initial-position boxes
            // until other code changes it; initial 1 makes the next Draw restart the panel
            // pairing.
            mw.traj = 0;
            
            initial = 1;
            
            // The context has to be current before the Light is created and before the GL state
            // calls below, which act on whichever context is current.
            Context.MakeCurrent();
            // Light0 is made directional with position (0, 0, 7) and direction (−0.3, −0.3, −1);
            // Draw replaces the position on each frame with on_off's light_x, light_y and light_z.
            light0 = new Light(
                LightName.Light0,
                LightType.DirectionalLight,
               0, 0, 7,
                -0.3f, -0.3f, -1f);
            
            renderingParams = new EmptyRenderingParams();
            
            // Lequal lets outlines drawn at the same depth as an earlier filled face pass the
            // depth test, where the Less default would reject them.
            GL.ClearColor(clearColor[0], clearColor[1], clearColor[2], clearColor[3]);
            GL.Enable(EnableCap.DepthTest);
            GL.DepthFunc(DepthFunction.Lequal);
            
        }
        //------------------------
        protected override void OnPreRemovedFromRenderingControl(EventArgs e)
        {
            // Releases the mesh made in the constructor when the scene leaves its control.
            quad.Dispose();
        }
        //------------
        public void SetProjection()
        {
            // Sizes the viewport to the control and lets cam build a projection from the client
            // aspect. InitGL later loads identity into the projection matrix and sets its own
            // frustum and fixed viewport on each RenderScene.
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Viewport(0, 0, RenderingControl.ClientRectangle.Width, RenderingControl.ClientRectangle.Height);
            cam.SetAspect(RenderingControl.ClientSize);
            cam.ApplyProjection();
        }
        //----------------------
        protected override void RenderScene()
        {
            // Lighting is switched on here and again in Draw. Material alphas only show as
            // transparency because blending is enabled further down, before any geometry is sent.
            GL.Enable(EnableCap.Lighting);
            light0.ON();
            
            GL.ClearColor(1, 1, 1, 1);
            GL.Clear(ClearBufferMask.DepthBufferBit | ClearBufferMask.ColorBufferBit);
            
            // InitGL has to run before Draw: it loads the frustum and hands the eye, centre and up
            // to cam, and Draw then applies that view before placing the light.
            InitGL();
            
            GL.Enable(EnableCap.PolygonSmooth);
            // Offset fill only takes effect together with the GL.PolygonOffset(1, 1) calls in
            // Draw. Those push filled faces slightly back, so outlines drawn over them win the
            // Lequal depth test.
            GL.Enable(EnableCap.PolygonOffsetFill);
            GL.Enable(EnableCap.Blend);
            // With lighting on, a vertex's alpha is the diffuse material alpha, so on_off.trans
            // and the 0.3 alpha of initial-position boxes decide how much of what lies behind
            // shows through. Faces are blended in element order, not sorted by depth.
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            
            Draw();
            
            //-------------------------------------------------------
            if (on_off.Wave)
            {
                // The history chart is drawn last and over the model, because Draw2D replaces both
                // matrices with identity.
                Draw2D();
            }
            //-------------------------------------------------------
            
            GL.Flush();
            // Finish waits until all queued commands have completed, so the frame is complete when
            // RenderScene returns.
            GL.Finish();
        }
        //-------------
        private void Draw()
        {
            // Centre of the bounding box from the Max and Min values; panel normals in the loop
            // below point away from Center_x and Center_y. Example: Min_x = 0 and Max_x = 9 give
            // Center_x = 4.5.
            mw.Center_x = (mw.Max_x + mw.Min_x) / 2.0f;
            mw.Center_y = (mw.Max_y + mw.Min_y) / 2.0f;
            mw.Center_z = (mw.Max_z + mw.Min_z) / 2.0f;
            
            // The view is applied before the light position is set, so that position is
            // transformed by the camera and the light stays fixed relative to the model while the
            // camera moves.
            cam.ApplyView();
            
            // The light position comes from on_off each frame, replacing the position given when
            // Light0 was created.
            float[] tmp = new float[3] { on_off.light_x, on_off.light_y, on_off.light_z };
            
            GL.Light(LightName.Light0, LightParameter.Position, tmp);
            ///////////////////////////////////////////////////////////////
            GL.Light(LightName.Light0, LightParameter.Ambient, lightAmbient0);
            GL.Light(LightName.Light0, LightParameter.Diffuse, lightDiffuse0);
            GL.Light(LightName.Light0, LightParameter.Specular,lightSpecular0);
            ///////////////////////////////////////////////////////////////
            GL.Enable(EnableCap.Lighting);
            GL.Enable(EnableCap.Light0);
            
            // Clears colour and depth again after the camera and light are set and before any
            // geometry, so this clear is the one that starts the visible frame.
            GL.Clear(ClearBufferMask.DepthBufferBit | ClearBufferMask.ColorBufferBit);
            
            
            GL.Enable(EnableCap.DepthTest);
            
            //-----------
            GL.ShadeModel(ShadingModel.Smooth);
            
            // These locals hide the fields of the same names for the rest of Draw. Their alpha is
            // on_off.trans read afresh on each frame, unlike the static d-colours. Blue and solid
            // green stay opaque and the initial-position colour keeps a fixed 0.3.
            float[] mat_diffuse_trans = new float[4] { (float)200/255, (float)164/255, (float)110/255, (float)on_off.trans };
            float[] mat_diffuse_initial = new float[4] { (float)200/255, (float)164/255, (float)110/255, 0.3f };
            
            float[] mat_diffuse_blue = new float[4] { 0f, 0f, 1f, 1f };
            float[] mat_diffuse_green_solid = new float[4] { 0f, 1f, 0f, 1f };
            float[] mat_diffuse_green = new float[4] { 0f, 1f, 0f, (float)on_off.trans };
            float[] mat_diffuse_yellow = new float[4] { 1f, 1f, 0f, (float)on_off.trans };
            float[] mat_diffuse_red = new float[4] { 1f, 0f, 0f, (float)on_off.trans };
            float[] mat_diffuse_orange = new float[4] { 1f, 0.5f, 0.1f, (float)on_off.trans };
            
            float[] mat_diffuse_roof = new float[4] { (float)100/255, (float)100/255, (float)100/255, (float)on_off.trans };
            ////////////////////////////////////////
            bitmapGlyphDictionary = new BitmapGlyphDictionary(Context.HDC);
            bitmapFont            = new BitmapGlyphFont(new System.Drawing.Font ( "Times New Roman"       ,8,System.Drawing.FontStyle.Regular), AntiAliasFormat.None,System.Drawing.Color.Black);
            
            //////////////////Beam Number////////////////////
            if (on_off.SprNo)
            {
                // Beam labels run from 1 to mw.SprInc, like the element loop below, and sit one
                // third of the way from the S_i end to the S_j end: with x values 0 and 3 the
                // label is at x = 1. RasterPos goes through the modelview and projection, so
                // labels follow the camera.
                for (int v = 1; v <= mw.SprInc; v++)
               {
                    bitmapTextLabel  = new BitmapTextLabel(
                        (v).ToString(),
                        bitmapFont,                        
                        TextLayout.Center,
                        0,0,
                        bitmapGlyphDictionary
                        );
                    
                    GL.RasterPos3((mw.x[mw.S_i[v]]*2+mw.x[mw.S_j[v]])/3.0, (mw.y[mw.S_i[v]]*2+mw.y[mw.S_j[v]])/3.0, (mw.z[mw.S_i[v]]*2+mw.z[mw.S_j[v]])/3.0);
                    
                    bitmapTextLabel.Draw();
               }
            }
            
            /////////////////Element Number//////////////////
            if (on_off.EleNo)
            {
                // Element labels use index v directly into mw.x, mw.y and mw.z, for v from 1 to
                // mw.EleInc.
                for (int v = 1; v <= mw.EleInc; v++)
               {   
                
                bitmapTextLabel  = new BitmapTextLabel(
                    (v).ToString(),
                    bitmapFont,                        
                    TextLayout.Center,
                    0,0,
                    bitmapGlyphDictionary
                    );
                
                GL.RasterPos3(mw.x[v], mw.y[v], mw.z[v]);
                
                bitmapTextLabel.Draw();
               }
                
            }
            
            // While initial is 1 the pairing anchors start from zero each frame, so the first
            // panel and roof elements met in this loop set them again.
            if (initial == 1)
            {
                wall_begin = 0;
                roof_begin = 0;
            }
            // Counts failure markers drawn this frame across both ends of all beams; once it
            // reaches 30, further ends that exceed the limits get no sphere.
            int number=0;
            ////////////////////////////////
            for (int v = 1; v <= mw.SprInc; v++)
            {//梁单元
                // Types 1 and 10 are drawn as solid boxes; the else-if chain below is tested in
                // order, so each element takes at most one branch of it, and the initial-position
                // block after the chain runs separately.
                if (mw.typ[v] == 1||mw.typ[v]==10)
                {
                    // With traj 0 the frame comes from the first axis, checked in X, Y, Z order,
                    // along which the ends differ by more than 0.001; the sign of the difference
                    // is not used. If all three differences are within 0.001, none of the branches
                    // runs and the previous element's frame is kept.
                    if (mw.traj == 0)
                    {
                        if (Math.Abs(mw.x[mw.S_j[v]] - mw.x[mw.S_i[v]]) > 0.001)  //X轴方向构件
                        {
                            lx = 1; mx = 0; nx = 0; ly = 0; my = 1; ny = 0; lz = 0; mz = 0; nz = 1; b = mw.b[mw.S_i[v]] / 2.0; h = mw.h[mw.S_i[v]] / 2.0;
                        }
                        else if (Math.Abs(mw.y[mw.S_j[v]] - mw.y[mw.S_i[v]]) > 0.001)  //Y轴方向构件
                        {
                            // Member along Y: the first axis is Y and the section axes are X then
                            // Z.
                            lx = 0; mx = 1; nx = 0; ly = 1; my = 0; ny = 0; lz = 0; mz = 0; nz = 1; b = mw.b[mw.S_i[v]] / 2.0; h = mw.h[mw.S_i[v]] / 2.0;
                        }
                        else if (Math.Abs(mw.z[mw.S_j[v]] - mw.z[mw.S_i[v]]) > 0.001)  //Z轴方向构件
                        {
                            // Member along Z: the first axis is Z and the section axes are X then
                            // Y.
                            lx = 0; mx = 0; nx = 1; ly = 1; my = 0; ny = 0; lz = 0; mz = 1; nz = 0; b = mw.b[mw.S_i[v]] / 2.0; h = mw.h[mw.S_i[v]] / 2.0;
                        }

                    }
                    else
                    {
                        // Otherwise the three axes come from the per-element rows lx0..nz0, each
                        // row divided by its own length so the section offsets are in true units.
                        // A row (3, 0, 4) has length 5 and becomes (0.6, 0, 0.8); a zero-length
                        // row gives NaN components.
                        double a1 = Math.Sqrt(mw.lx0[v]*((double)mw.lx0[v]) + mw.mx0[v]*((double)mw.mx0[v]) + mw.nx0[v]*((double)mw.nx0[v]));
                        double b1 = Math.Sqrt(mw.ly0[v]*((double)mw.ly0[v]) + mw.my0[v]*((double)mw.my0[v]) + mw.ny0[v]*((double)mw.ny0[v]));
                        double c1 = Math.Sqrt(mw.lz0[v]*((double)mw.lz0[v]) + mw.mz0[v]*((double)mw.mz0[v]) + mw.nz0[v]*((double)mw.nz0[v]));
                        lx = mw.lx0[v]/((double)a1); mx = mw.mx0[v]/((double)a1);nx = mw.nx0[v]/((double)a1);
                        ly = mw.ly0[v]/((double)b1); my = mw.my0[v]/((double)b1);ny = mw.ny0[v]/((double)b1);
                        lz = mw.lz0[v]/((double)c1); mz = mw.mz0[v]/((double)c1);nz = mw.nz0[v]/((double)c1);

                        // b and h are half the section values read at the S_i index, so the box
                        // reaches b either side along the second axis and h along the third; a
                        // value of 0.3 gives 0.15.
                        b = mw.b[mw.S_i[v]] / 2.0; h = mw.h[mw.S_i[v]] / 2.0;
                    }

                    // The box is six quads, each corner being an end point plus ±b along
                    // (ly,my,ny) and ±h along (lz,mz,nz). The S_j cap, the S_i cap, the
                    // ±second-axis sides and the ±third-axis sides follow in that order, each
                    // listing its corners around the rectangle.
                    if (on_off.Surface)
                    {
                        
                        
                        GL.PolygonMode(MaterialFace.Front, PolygonMode.Fill);
                        GL.PolygonMode(MaterialFace.Back, PolygonMode.Fill);
                        // Pushes the filled faces back in depth so the black outlines drawn next
                        // at the same corners stay visible.
                        GL.PolygonOffset(1, 1);
                        GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                        GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                        // material_trans picks the local tan with alpha on_off.trans over the
                        // opaque field tan.
                        if (on_off.material_trans==true)
                        {
                            GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_trans);
                        }
                        else
                        {
                            GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse);
                        }
                        GL.Begin(BeginMode.Quads);

                        // S_j end cap, whose normal is the first axis as set above; the S_i cap
                        // below uses its negation.
                        GL.Normal3(lx, mx, nx);
                        GL.Vertex3(mw.x[mw.S_j[v]] + b * ly + h * lz, mw.y[mw.S_j[v]] + b * my + h * mz, mw.z[mw.S_j[v]] + b * ny + h * nz);
                        GL.Vertex3(mw.x[mw.S_j[v]] + b * ly - h * lz, mw.y[mw.S_j[v]] + b * my - h * mz, mw.z[mw.S_j[v]] + b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_j[v]] - b * ly - h * lz, mw.y[mw.S_j[v]] - b * my - h * mz, mw.z[mw.S_j[v]] - b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_j[v]] - b * ly + h * lz, mw.y[mw.S_j[v]] - b * my + h * mz, mw.z[mw.S_j[v]] - b * ny + h * nz);

                        GL.Normal3(-lx, -mx, -nx);
                        GL.Vertex3(mw.x[mw.S_i[v]] + b * ly + h * lz, mw.y[mw.S_i[v]] + b * my + h * mz, mw.z[mw.S_i[v]] + b * ny + h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] + b * ly - h * lz, mw.y[mw.S_i[v]] + b * my - h * mz, mw.z[mw.S_i[v]] + b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] - b * ly - h * lz, mw.y[mw.S_i[v]] - b * my - h * mz, mw.z[mw.S_i[v]] - b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] - b * ly + h * lz, mw.y[mw.S_i[v]] - b * my + h * mz, mw.z[mw.S_i[v]] - b * ny + h * nz);

                        // The four long sides join matching corners of the two caps, with normals
                        // ±second axis and ±third axis.
                        GL.Normal3(ly, my, ny);
                        GL.Vertex3(mw.x[mw.S_j[v]] + b * ly + h * lz, mw.y[mw.S_j[v]] + b * my + h * mz, mw.z[mw.S_j[v]] + b * ny + h * nz);
                        GL.Vertex3(mw.x[mw.S_j[v]] + b * ly - h * lz, mw.y[mw.S_j[v]] + b * my - h * mz, mw.z[mw.S_j[v]] + b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] + b * ly - h * lz, mw.y[mw.S_i[v]] + b * my - h * mz, mw.z[mw.S_i[v]] + b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] + b * ly + h * lz, mw.y[mw.S_i[v]] + b * my + h * mz, mw.z[mw.S_i[v]] + b * ny + h * nz);

                        GL.Normal3(-ly, -my, -ny);
                        GL.Vertex3(mw.x[mw.S_j[v]] - b * ly - h * lz, mw.y[mw.S_j[v]] - b * my - h * mz, mw.z[mw.S_j[v]] - b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_j[v]] - b * ly + h * lz, mw.y[mw.S_j[v]] - b * my + h * mz, mw.z[mw.S_j[v]] - b * ny + h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] - b * ly + h * lz, mw.y[mw.S_i[v]] - b * my + h * mz, mw.z[mw.S_i[v]] - b * ny + h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] - b * ly - h * lz, mw.y[mw.S_i[v]] - b * my - h * mz, mw.z[mw.S_i[v]] - b * ny - h * nz);

                        GL.Normal3(lz, mz, nz);
                        GL.Vertex3(mw.x[mw.S_j[v]] + b * ly + h * lz, mw.y[mw.S_j[v]] + b * my + h * mz, mw.z[mw.S_j[v]] + b * ny + h * nz);
                        GL.Vertex3(mw.x[mw.S_j[v]] - b * ly + h * lz, mw.y[mw.S_j[v]] - b * my + h * mz, mw.z[mw.S_j[v]] - b * ny + h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] - b * ly + h * lz, mw.y[mw.S_i[v]] - b * my + h * mz, mw.z[mw.S_i[v]] - b * ny + h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] + b * ly + h * lz, mw.y[mw.S_i[v]] + b * my + h * mz, mw.z[mw.S_i[v]] + b * ny + h * nz);

                        GL.Normal3(-lz, -mz, -nz);
                        GL.Vertex3(mw.x[mw.S_j[v]] + b * ly - h * lz, mw.y[mw.S_j[v]] + b * my - h * mz, mw.z[mw.S_j[v]] + b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_j[v]] - b * ly - h * lz, mw.y[mw.S_j[v]] - b * my - h * mz, mw.z[mw.S_j[v]] - b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] - b * ly - h * lz, mw.y[mw.S_i[v]] - b * my - h * mz, mw.z[mw.S_i[v]] - b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] + b * ly - h * lz, mw.y[mw.S_i[v]] + b * my - h * mz, mw.z[mw.S_i[v]] + b * ny - h * nz);

                        GL.End();
                    }
                    //---line
                    if (on_off.Line)
                    {
                        // Black outline over the box: a loop around each end cap, then the four
                        // long edges as Lines pairs from each S_j corner to the matching S_i
                        // corner. The Line polygon mode set here stays in effect for later
                        // polygons until another branch sets Fill.
                        GL.PolygonMode(MaterialFace.Front, PolygonMode.Line);
                        GL.PolygonMode(MaterialFace.Back, PolygonMode.Line);
                        GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                        GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                        GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_line);
                        // Width 0.5 is set before the loops; the later branches set their own
                        // widths, since line width persists across draw calls.
                        GL.LineWidth(0.5f);
                        GL.Begin(BeginMode.LineLoop);
                        GL.Vertex3(mw.x[mw.S_j[v]] + b * ly + h * lz, mw.y[mw.S_j[v]] + b * my + h * mz, mw.z[mw.S_j[v]] + b * ny + h * nz);
                        GL.Vertex3(mw.x[mw.S_j[v]] + b * ly - h * lz, mw.y[mw.S_j[v]] + b * my - h * mz, mw.z[mw.S_j[v]] + b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_j[v]] - b * ly - h * lz, mw.y[mw.S_j[v]] - b * my - h * mz, mw.z[mw.S_j[v]] - b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_j[v]] - b * ly + h * lz, mw.y[mw.S_j[v]] - b * my + h * mz, mw.z[mw.S_j[v]] - b * ny + h * nz);
                        GL.End();
                        GL.Begin(BeginMode.LineLoop);
                        GL.Vertex3(mw.x[mw.S_i[v]] + b * ly + h * lz, mw.y[mw.S_i[v]] + b * my + h * mz, mw.z[mw.S_i[v]] + b * ny + h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] + b * ly - h * lz, mw.y[mw.S_i[v]] + b * my - h * mz, mw.z[mw.S_i[v]] + b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] - b * ly - h * lz, mw.y[mw.S_i[v]] - b * my - h * mz, mw.z[mw.S_i[v]] - b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] - b * ly + h * lz, mw.y[mw.S_i[v]] - b * my + h * mz, mw.z[mw.S_i[v]] - b * ny + h * nz);
                        GL.End();
                        GL.Begin(BeginMode.Lines);
                        GL.Vertex3(mw.x[mw.S_j[v]] + b * ly - h * lz, mw.y[mw.S_j[v]] + b * my - h * mz, mw.z[mw.S_j[v]] + b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] + b * ly - h * lz, mw.y[mw.S_i[v]] + b * my - h * mz, mw.z[mw.S_i[v]] + b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_j[v]] - b * ly + h * lz, mw.y[mw.S_j[v]] - b * my + h * mz, mw.z[mw.S_j[v]] - b * ny + h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] - b * ly + h * lz, mw.y[mw.S_i[v]] - b * my + h * mz, mw.z[mw.S_i[v]] - b * ny + h * nz);
                        GL.Vertex3(mw.x[mw.S_j[v]] + b * ly + h * lz, mw.y[mw.S_j[v]] + b * my + h * mz, mw.z[mw.S_j[v]] + b * ny + h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] + b * ly + h * lz, mw.y[mw.S_i[v]] + b * my + h * mz, mw.z[mw.S_i[v]] + b * ny + h * nz);
                        GL.Vertex3(mw.x[mw.S_j[v]] - b * ly - h * lz, mw.y[mw.S_j[v]] - b * my - h * mz, mw.z[mw.S_j[v]] - b * ny - h * nz);
                        GL.Vertex3(mw.x[mw.S_i[v]] - b * ly - h * lz, mw.y[mw.S_i[v]] - b * my - h * mz, mw.z[mw.S_i[v]] - b * ny - h * nz);



                        GL.End();
                    }
                    if (on_off.Broken)
                    {   
                        // End 1 is marked when any of its four values exceeds 1. The marker sits a
                        // tenth of the way from S_i toward S_j, at (xj + 9·xi)/10: with xi = 0 and
                        // xj = 10 it is at x = 1.
                        if (mw.pf_y1[v] > 1 || mw.mf_y1[v] > 1 || mw.pf_z1[v] > 1 || mw.mf_z1[v] > 1)
                        {
                            if (number < 30)
                            {
                                number++;
                              
                                // The local red with alpha on_off.trans colours a single point;
                                // the sphere that follows uses the orange broken colour.
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_red);
                                
                                GL.Begin(BeginMode.Points);
                                
                                GL.Vertex3((mw.x[mw.S_j[v]] + 9 * mw.x[mw.S_i[v]]) / 10.0, (mw.y[mw.S_j[v]] + 9 * mw.y[mw.S_i[v]]) / 10.0, (mw.z[mw.S_j[v]] + 9 * mw.z[mw.S_i[v]]) / 10.0);
                               
                                    GL.End();

                                    GL.LineWidth(4.0f);
                                    GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                                    GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                                    GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_broken);
                                    // Push and Pop keep the translate and scale local to this
                                    // sphere; a scale of 0.4 on glSolidSphere's radius of 0.5
                                    // gives a radius of 0.2.
                                    GL.PushMatrix();
                                    GL.Translate((mw.x[mw.S_j[v]] + 9 * mw.x[mw.S_i[v]]) / 10.0, (mw.y[mw.S_j[v]] + 9 * mw.y[mw.S_i[v]]) / 10.0, (mw.z[mw.S_j[v]] + 9 * mw.z[mw.S_i[v]]) / 10.0);
                                    GL.Scale(0.4f, 0.4f, 0.4f);
                                    glSolidSphere(16);
                                    GL.PopMatrix();
                            }
                        }

                        // End 2 uses the mirror point (xi + 9·xj)/10, which is x = 9 in the same
                        // example, and the local red. Both ends draw on the same 30-marker count
                        // in number.
                        if (mw.pf_y2[v] > 1 || mw.mf_y2[v] > 1 || mw.pf_z2[v] > 1 || mw.mf_z2[v] > 1)
                        {
                            if(number<30)
                            {
                                number++;
                                GL.LineWidth(4.0f);
                                GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                                GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_red);
                                GL.PushMatrix();
                                GL.Translate((mw.x[mw.S_i[v]] + 9 * mw.x[mw.S_j[v]]) / 10.0, (mw.y[mw.S_i[v]] + 9 * mw.y[mw.S_j[v]]) / 10.0, (mw.z[mw.S_i[v]] + 9 * mw.z[mw.S_j[v]]) / 10.0);
                                GL.Scale(0.4f, 0.4f, 0.4f);
                                glSolidSphere(16);
                                GL.PopMatrix();
                            }
                            
                        }

                    }
                    //---------------------
                    if (on_off.LineFrame)
                    {
                        // A two-vertex line loop draws only the segment between the two ends.
                        // LineSmooth is enabled and not disabled in this branch, so it stays on
                        // for following elements until another branch turns it off.
                        GL.Enable(EnableCap.LineSmooth);
                        GL.PolygonMode(MaterialFace.Front, PolygonMode.Fill);
                        GL.PolygonMode(MaterialFace.Back, PolygonMode.Fill);
                        GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                        GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                        GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_line);
                        GL.LineWidth(1.2f);
                        GL.Begin(BeginMode.LineLoop);
                        GL.Vertex3(mw.x[mw.S_i[v]], mw.y[mw.S_i[v]], mw.z[mw.S_i[v]]);
                        GL.Vertex3(mw.x[mw.S_j[v]], mw.y[mw.S_j[v]], mw.z[mw.S_j[v]]);
                        GL.End();
                    }
                }
                else if ((mw.typ[v]==2||mw.typ[v]==20||mw.typ[v]==21||mw.typ[v]==22||mw.typ[v]==210||mw.typ[v]==211||mw.typ[v]==215||mw.typ[v]==216||mw.typ[v]==220||mw.typ[v]==221) && on_off.LineFrame)
                {//非线性桁架
                    // A typ of 2 reaches this branch only when LineFrame is set; otherwise it
                    // falls to the next branch. The switch covers br 0, 3 and 1; any other value
                    // keeps the material left by the previous call.
                    GL.Enable(EnableCap.LineSmooth);
                    GL.PolygonMode(MaterialFace.Front, PolygonMode.Line);
                    GL.PolygonMode(MaterialFace.Back, PolygonMode.Line);
                    GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                    GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                    switch (mw.br[v])
                    {
                        case 0:
                            GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_blue);
                            break;
                        case 3:
                            GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_yellow);
                            break;
                        case 1:
                            GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_red);
                            break;
                    }
                    GL.LineWidth(1.0f);
                    // A br of 1 sets red but draws no line, so such members disappear from the
                    // frame.
                    if (mw.br[v] != 1)
                    {
                        GL.Begin(BeginMode.Lines);
                        GL.Vertex3(mw.x[mw.S_i[v]], mw.y[mw.S_i[v]], mw.z[mw.S_i[v]]);
                        GL.Vertex3(mw.x[mw.S_j[v]], mw.y[mw.S_j[v]], mw.z[mw.S_j[v]]);
                        GL.End();
                    }
                    GL.Disable(EnableCap.LineSmooth);
                    
                }
                else if (mw.typ[v]==2)//线性桁架 
                {
                    // Reached only by typ 2 with LineFrame off. Besides the width, the only output
                    // is a blue sphere of radius 0.15 (scale 0.3 on radius 0.5) at the S_i end,
                    // when Broken is on and br is 1.
                    GL.LineWidth(2.0f);
                    if (on_off.Broken)
                    {
                        if (mw.br[v] == 1)
                        {
                            GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_blue);
                            GL.PushMatrix();
                            GL.Translate(mw.x[mw.S_i[v]], mw.y[mw.S_i[v]], mw.z[mw.S_i[v]]);
                            GL.Scale(0.3f,0.3f,0.3f);
                            glSolidSphere(16);
                            GL.PopMatrix();
                        }
                    }
                }
                else if (mw.ParmID[v] >= 4000 && mw.ParmID[v] < 5000 && on_off.Truss)
                {
                    // Members with ParmID from 4000 to 4999 are drawn as width-2 lines when Truss
                    // is on, unless their typ matched one of the branches above.
                    GL.Enable(EnableCap.LineSmooth);
                    GL.PolygonMode(MaterialFace.Front, PolygonMode.Fill);
                    GL.PolygonMode(MaterialFace.Back, PolygonMode.Fill);
                    GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                    GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                    GL.LineWidth(2.0f);

                    // With Plastic on, the colour follows br: 0 green, 2 yellow, 3 orange, 1 red,
                    // anything else blue; without it all such members are green. The green,
                    // yellow, orange and red here carry alpha on_off.trans.
                    if (on_off.Plastic)
                    {
                        switch (mw.br[v])
                        {
                            case 0:
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_green);
                                break;
                            case 2:
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_yellow);
                                break;
                            case 3:
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_orange);
                                break;
                            case 1:
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_red);
                                break;
                            default:
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_blue);
                                break;

                        }
                    }
                    else
                    {
                        GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_green);  
                    }
                    
                    // As in the other truss branches, br 1 leaves the member undrawn even though
                    // red was selected.
                    if (mw.br[v] != 1)
                    {
                        GL.Begin(BeginMode.Lines);
                        GL.Vertex3(mw.x[mw.S_i[v]], mw.y[mw.S_i[v]], mw.z[mw.S_i[v]]);
                        GL.Vertex3(mw.x[mw.S_j[v]], mw.y[mw.S_j[v]], mw.z[mw.S_j[v]]);

                        GL.End();
                    }
                    GL.Disable(EnableCap.LineSmooth);
                }
                else if ((mw.typ[v] == 5 || mw.typ[v] == 50 || mw.typ[v] == 501 || mw.typ[v] == 502) && on_off.Panel)
                {
                    // When v has passed the last element of model k (SprInc_models[k]), there are
                    // more than k models, and wall_begin still lies before that boundary, pairing
                    // restarts at v. Example: with SprInc_models[1] = 100, a first panel 41 and
                    // the next panel 103, wall_begin moves from 41 to 103.
                    if (v > mw.SprInc_models[1] && mw.model_number > 1 && wall_begin < mw.SprInc_models[1])
                    {
                        wall_begin = v;
                    }
                    if (v > mw.SprInc_models[2] && mw.model_number > 2 && wall_begin < mw.SprInc_models[2])
                    {
                        wall_begin = v;
                    }
                    if (v > mw.SprInc_models[3] && mw.model_number > 3 && wall_begin < mw.SprInc_models[3])
                    {
                        wall_begin = v;
                    }

                    // The first panel element met in the frame anchors the pairing when no model
                    // boundary has done so.
                    if (wall_begin == 0 && initial == 1)
                    {
                        wall_begin = v;
                    }

                    // Only elements an even distance from wall_begin draw, each standing for
                    // itself and v+1: with wall_begin 41, elements 41, 43, 45 … are candidates and
                    // 42, 44 … are skipped. A candidate is also skipped when its S_i equals that
                    // of v+2 and its S_j equals S_i of v+3, so S_i must have entries up to v+3.
                    if ((v - wall_begin) % 2 != 0 || (mw.S_i[v] == mw.S_i[v + 2] && mw.S_j[v] == mw.S_i[v + 3]))
                    {//v是偶数,奇数开始，维护两节点不会重叠。左右奇-偶成对
                        continue;
                    }

                    // The normal follows the coordinate along which the S_i–S_j edge changes by
                    // less than 0.3. For X and Y it points away from the model centre: ends near x
                    // = 8 with Center_x = 4.5 give (1, 0, 0). A horizontal edge gets +Z. If no
                    // span is below 0.3, the previous element's normal is kept.
                    if (Math.Abs(mw.x[mw.S_j[v]] - mw.x[mw.S_i[v]]) < 0.3)//法向
                    {
                        if (mw.x[mw.S_i[v]] > mw.Center_x - 0.1)
                        {
                            lx = 1; mx = 0; nx = 0;
                        }
                        else
                        {
                            lx = -1; mx = 0; nx = 0;

                        }
                    }
                    else if (Math.Abs(mw.y[mw.S_j[v]] - mw.y[mw.S_i[v]]) < 0.3)
                    {
                        if (mw.y[mw.S_i[v]] > mw.Center_y - 0.4)
                        {
                            lx = 0; mx = 1; nx = 0;
                        }
                        else
                        {
                            lx = 0; mx = -1; nx = 0;

                        }
                    }
                    else if (Math.Abs(mw.z[mw.S_j[v]] - mw.z[mw.S_i[v]]) < 0.3)
                    {
                        lx = 0;
                        mx = 0;
                        nx = 1;
                    }


                    GL.PolygonMode(MaterialFace.Front, PolygonMode.Fill);
                    GL.PolygonMode(MaterialFace.Back, PolygonMode.Fill);
                    GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                    GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                    
                    // l is the S_i–S_j edge length. lig is the dot product of the vectors from
                    // S_i[v] to S_j[v+1] and to S_i[v+1], and li and lj are their lengths. So
                    // acos(lig/li/lj) is the angle at S_i[v], and subtracting π/2 gives its
                    // departure from a right angle in radians. Example: vectors (0, 0, 1) and (1,
                    // 0, 0.1) give cos ≈ 0.0995 and a departure of about −0.0997.
                    double l = Math.Sqrt((mw.x[mw.S_j[v]] - mw.x[mw.S_i[v]]) * (mw.x[mw.S_j[v]] - mw.x[mw.S_i[v]]) + (mw.y[mw.S_j[v]] - mw.y[mw.S_i[v]]) * (mw.y[mw.S_j[v]] - mw.y[mw.S_i[v]]) + (mw.z[mw.S_j[v]] - mw.z[mw.S_i[v]]) * (mw.z[mw.S_j[v]] - mw.z[mw.S_i[v]]));
                    double lig = (mw.x[mw.S_j[v + 1]] - mw.x[mw.S_i[v]]) * (mw.x[mw.S_i[v + 1]] - mw.x[mw.S_i[v]]) + (mw.y[mw.S_j[v + 1]] - mw.y[mw.S_i[v]]) * (mw.y[mw.S_i[v + 1]] - mw.y[mw.S_i[v]]) + (mw.z[mw.S_j[v + 1]] - mw.z[mw.S_i[v]]) * (mw.z[mw.S_i[v + 1]] - mw.z[mw.S_i[v]]);
                    double li = Math.Sqrt((mw.x[mw.S_i[v + 1]] - mw.x[mw.S_i[v]]) * (mw.x[mw.S_i[v + 1]] - mw.x[mw.S_i[v]]) + (mw.y[mw.S_i[v + 1]] - mw.y[mw.S_i[v]]) * (mw.y[mw.S_i[v + 1]] - mw.y[mw.S_i[v]]) + (mw.z[mw.S_i[v + 1]] - mw.z[mw.S_i[v]]) * (mw.z[mw.S_i[v + 1]] - mw.z[mw.S_i[v]]));
                    double lj = Math.Sqrt((mw.x[mw.S_j[v + 1]] - mw.x[mw.S_i[v]]) * (mw.x[mw.S_j[v + 1]] - mw.x[mw.S_i[v]]) + (mw.y[mw.S_j[v + 1]] - mw.y[mw.S_i[v]]) * (mw.y[mw.S_j[v + 1]] - mw.y[mw.S_i[v]]) + (mw.z[mw.S_j[v + 1]] - mw.z[mw.S_i[v]]) * (mw.z[mw.S_j[v + 1]] - mw.z[mw.S_i[v]]));

                    //-------------------
                    if(on_off.Angle)
                    {
                        // The label shows the signed departure with four decimals at the edge
                        // midpoint; the colouring below uses its absolute value.
                        GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, this.mat_diffuse_red);
                        // Replaces bitmapFont for the rest of this frame, so every later label in
                        // the frame also uses Arial 15.
                        bitmapFont = new BitmapGlyphFont(new System.Drawing.Font ( "Arial"       ,15,System.Drawing.FontStyle.Regular), AntiAliasFormat.None,System.Drawing.Color.Navy);
                        bitmapTextLabel = new BitmapTextLabel(
                        (Math.Acos(lig / li / lj) - Math.PI / 2).ToString("F4"),
                        bitmapFont,
                        TextLayout.Center,
                        0, 0,
                        bitmapGlyphDictionary
                        );

                        GL.RasterPos3((mw.x[mw.S_i[v]] + mw.x[mw.S_j[v]]) / 2.0, (mw.y[mw.S_i[v]] + mw.y[mw.S_j[v]]) / 2.0, (mw.z[mw.S_i[v]] + mw.z[mw.S_j[v]]) / 2.0);
                        
                        bitmapTextLabel.Draw();
                        
                    }
                    // With Plastic on, a panel takes level 3 when br is 1, otherwise level 2 or
                    // level 1 when its departure exceeds on_off.d2 or on_off.d1. Since && binds
                    // before ||, a level is also kept when its recorded frame in br2 or br1 is
                    // positive and below result.now_j.
                    if (on_off.Plastic)
                    {
                        if (on_off.Smooth)
                        {
                            if (mw.br[v] == 1)
                            {
                                // br 1 always takes the red level-3 colour, whatever the angle.
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_d3);
                            }
                            else if (Math.Abs(Math.Acos(lig / li / lj) - Math.PI / 2) > on_off.d2 || mw.br2[v] < result.now_j && result.now_j > 0)
                            {
                                // Level 2 blends the d2 colour toward d3 as the departure goes
                                // from d2 to 0.1. Example: d2 = 0.02 and a departure of 0.06 give
                                // t = 0.5, so R = 255, G = 122 − 61 = 61 and B = 12.5, each then
                                // divided by 255. The formula needs d2 to differ from 0.1.
                                mat_diffuse_d2[0] = (float)((d2_R + (Math.Abs(Math.Acos(lig / li / lj) - Math.PI / 2) - on_off.d2) / (0.1 - on_off.d2) * (d3_R - d2_R)) / 255);
                                mat_diffuse_d2[1] = (float)((d2_G + (Math.Abs(Math.Acos(lig / li / lj) - Math.PI / 2) - on_off.d2) / (0.1 - on_off.d2) * (d3_G - d2_G)) / 255);
                                mat_diffuse_d2[2] = (float)((d2_B + (Math.Abs(Math.Acos(lig / li / lj) - Math.PI / 2) - on_off.d2) / (0.1 - on_off.d2) * (d3_B - d2_B)) / 255);
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_d2);
                                // br2[v] is lowered to the current frame index, keeping the
                                // smallest index at which level 2 was reached. Later frames with a
                                // larger now_j then keep this panel at level 2 even if its angle
                                // recovers. Frames before it fall back to the angle test.
                                if (mw.br2[v] > result.now_j)
                                {
                                    mw.br2[v] = result.now_j;
                                }
                            }
                            else if (Math.Abs(Math.Acos(lig / li / lj) - Math.PI / 2) > on_off.d1 || mw.br1[v] < result.now_j && result.now_j > 0)
                            {
                                // Level 1 blends d1 toward d2 across d1…d2. Example: d1 = 0.01, d2
                                // = 0.02 and a departure of 0.015 give t = 0.5, so G = 255 − 66.5
                                // = 188.5 and B = 12.5. The formula needs d1 to differ from d2.
                                mat_diffuse_d1[0] = (float)((d1_R + (Math.Abs(Math.Acos(lig / li / lj) - Math.PI / 2) - on_off.d1) / (on_off.d2 - on_off.d1) * (d2_R - d1_R)) / 255);
                                mat_diffuse_d1[1] = (float)((d1_G + (Math.Abs(Math.Acos(lig / li / lj) - Math.PI / 2) - on_off.d1) / (on_off.d2 - on_off.d1) * (d2_G - d1_G)) / 255);
                                mat_diffuse_d1[2] = (float)((d1_B + (Math.Abs(Math.Acos(lig / li / lj) - Math.PI / 2) - on_off.d1) / (on_off.d2 - on_off.d1) * (d2_B - d1_B)) / 255);
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_d1);
                                if (mw.br1[v] > result.now_j)
                                {
                                    // Records the smallest frame index at which level 1 was
                                    // reached, like br2 above.
                                    mw.br1[v] = result.now_j;
                                }
                            }
                            else
                            {
                                // Level 0 blends grey toward yellow across 0…d1. Example: d1 =
                                // 0.01 and a departure of 0.005 give t = 0.5, so R = G = 212.5 and
                                // B = 85. d1 must be non-zero.
                                mat_diffuse_d0[0] = (float)((d0_R + (Math.Abs(Math.Acos(lig / li / lj) - Math.PI / 2) - 0) / (on_off.d1 - 0) * (d1_R - d0_R)) / 255);
                                mat_diffuse_d0[1] = (float)((d0_G + (Math.Abs(Math.Acos(lig / li / lj) - Math.PI / 2) - 0) / (on_off.d1 - 0) * (d1_G - d0_G)) / 255);
                                mat_diffuse_d0[2] = (float)((d0_B + (Math.Abs(Math.Acos(lig / li / lj) - Math.PI / 2) - 0) / (on_off.d1 - 0) * (d1_B - d0_B)) / 255);
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_d0);
                            }
                        }
                        else
                        {
                            // Stepped mode uses the static level colours as they stand. After
                            // smooth mode has run, d0, d1 and d2 hold the last blended RGB written
                            // into them, not their initial values.
                            if (mw.br[v] == 1)
                            {
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_d3);
                            }
                            else if (Math.Abs(Math.Acos(lig / li / lj) - Math.PI / 2) > on_off.d2 || mw.br2[v] < result.now_j && result.now_j > 0)
                            {
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_d2);
                                if (mw.br2[v] > result.now_j)
                                {
                                    mw.br2[v] = result.now_j;
                                }
                            }
                            else if (Math.Abs(Math.Acos(lig / li / lj) - Math.PI / 2) > on_off.d1 || mw.br1[v] < result.now_j && result.now_j > 0)
                            {
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_d1);
                                if (mw.br1[v] > result.now_j)
                                {
                                    mw.br1[v] = result.now_j;
                                }
                                
                            }
                            else 
                            {
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_d0);
                            }
                        }
                    }
                    else
                    {
                        // 0.6666667 is 170/255, which puts d0 back to its initial grey so a later
                        // stepped or smooth pass starts from that colour.
                        mat_diffuse_d0[0] = (float)(0.6666667);
                        mat_diffuse_d0[1] = (float)(0.6666667);
                        mat_diffuse_d0[2] = (float)(0.6666667);
                        GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_d0);
                    }
                    // Panels whose S_i–S_j edge is 10 or longer get a colour but no quad.
                    if (l < 10)
                    {
                        GL.Begin(BeginMode.Quads);
                        
                        // The quad uses S_i and S_j of both v and v+1 as corners. When the edge
                        // rises more than 0.4 in z and its x0 or y0 increase exceeds 0.1, the
                        // order is i, i(v+1), j, j(v+1); otherwise the first pair and the last
                        // pair are swapped. Quad corners are joined in listed order, so the order
                        // decides whether the outline crosses itself.
                        if (Math.Abs(mw.z[mw.S_j[v]] - mw.z[mw.S_i[v]]) > 0.4 && (mw.x0[mw.S_j[v]] - mw.x0[mw.S_i[v]] > 0.1 || mw.y0[mw.S_j[v]] - mw.y0[mw.S_i[v]] > 0.1))
                        {
                            GL.Normal3(lx, mx, nx);
                            GL.Vertex3(mw.x[mw.S_i[v]], mw.y[mw.S_i[v]], mw.z[mw.S_i[v]]);
                            GL.Vertex3(mw.x[mw.S_i[v + 1]], mw.y[mw.S_i[v + 1]], mw.z[mw.S_i[v + 1]]);
                            GL.Vertex3(mw.x[mw.S_j[v]], mw.y[mw.S_j[v]], mw.z[mw.S_j[v]]);
                            GL.Vertex3(mw.x[mw.S_j[v + 1]], mw.y[mw.S_j[v + 1]], mw.z[mw.S_j[v + 1]]);
                        }
                        else
                        {
                            GL.Normal3(lx, mx, nx);
                            GL.Vertex3(mw.x[mw.S_i[v + 1]], mw.y[mw.S_i[v + 1]], mw.z[mw.S_i[v + 1]]);
                            GL.Vertex3(mw.x[mw.S_i[v]], mw.y[mw.S_i[v]], mw.z[mw.S_i[v]]);
                            GL.Vertex3(mw.x[mw.S_j[v + 1]], mw.y[mw.S_j[v + 1]], mw.z[mw.S_j[v + 1]]);
                            GL.Vertex3(mw.x[mw.S_j[v]], mw.y[mw.S_j[v]], mw.z[mw.S_j[v]]);
                        }
                        GL.End();
                    }
                        
                }
                else if (mw.typ[v] == 9 && on_off.Panel)
                {
                    // The first typ 9 element met anchors the roof pairing; since roof_begin is
                    // static, it carries over to later frames unless the initial reset clears it.
                    if (roof_begin == 0)
                    {
                        roof_begin = v;
                    }
                    // Only even offsets from roof_begin draw a quad, built from the S_i and S_j
                    // ends of v and v+1.
                    if ((v - roof_begin) % 2 == 0)//v是偶数
                    {
                        // Normals here are fixed: −X, +Y or +Z by which span is below 0.3, with no
                        // test against the model centre.
                        if (Math.Abs(mw.x[mw.S_j[v]] - mw.x[mw.S_i[v]]) < 0.3)//法向
                        {
                            lx = -1; mx = 0; nx = 0;
                        }
                        else if (Math.Abs(mw.y[mw.S_j[v]] - mw.y[mw.S_i[v]]) < 0.3)
                        {
                            lx = 0; mx = 1; nx = 0;
                        }
                        else if (Math.Abs(mw.z[mw.S_j[v]] - mw.z[mw.S_i[v]]) < 0.3)
                        {
                            lx = 0; mx = 0; nx = 1;
                        }


                        GL.PolygonMode(MaterialFace.Front, PolygonMode.Fill);
                        GL.PolygonMode(MaterialFace.Back, PolygonMode.Fill);
                        GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                        GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                        // The local roof grey, 100/255 per channel, with alpha on_off.trans.
                        GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_roof);
                        GL.Begin(BeginMode.Quads);


                        GL.Normal3(lx, mx, nx);
                        GL.Vertex3(mw.x[mw.S_i[v]], mw.y[mw.S_i[v]], mw.z[mw.S_i[v]]);
                        GL.Vertex3(mw.x[mw.S_i[v + 1]], mw.y[mw.S_i[v + 1]], mw.z[mw.S_i[v + 1]]);
                        GL.Vertex3(mw.x[mw.S_j[v]], mw.y[mw.S_j[v]], mw.z[mw.S_j[v]]);
                        GL.Vertex3(mw.x[mw.S_j[v + 1]], mw.y[mw.S_j[v + 1]], mw.z[mw.S_j[v + 1]]);


                        GL.End();
                    }


                }
                else if ((mw.typ[v] == 5 || mw.typ[v] == 50 || mw.typ[v] == 501 || mw.typ[v] == 502 || mw.typ[v] == 6 || mw.typ[v] == 7 || mw.typ[v] == 60 || mw.typ[v] == 70) && on_off.Truss)
                {
                    // Panel types reach this branch only when Panel is off or when they were not
                    // taken earlier by the ParmID branch. Unlike the earlier truss branches, the
                    // line is drawn for every br value, with br 1 shown in red.
                    GL.Enable(EnableCap.LineSmooth);
                    GL.PolygonMode(MaterialFace.Front, PolygonMode.Fill);
                    GL.PolygonMode(MaterialFace.Back, PolygonMode.Fill);
                    GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                    GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                    GL.LineWidth(2.0f);

                    if (on_off.Plastic)
                    {
                        switch (mw.br[v])
                        {
                            case 0:
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_blue);
                                break;
                            case 2:
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_yellow);
                                break;
                            case 3:
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_orange);
                                break;
                            case 1:
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_red);
                                break;
                            default:
                                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_blue);
                                break;
                        }
                    }
                    else
                    {
                        GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_blue);
                    }

                    GL.Begin(BeginMode.Lines);
                    GL.Vertex3(mw.x[mw.S_i[v]], mw.y[mw.S_i[v]], mw.z[mw.S_i[v]]);
                    GL.Vertex3(mw.x[mw.S_j[v]], mw.y[mw.S_j[v]], mw.z[mw.S_j[v]]);
                    GL.End();
                    GL.Disable(EnableCap.LineSmooth);
                }
                else if (mw.typ[v] == 8 && on_off.Truss)
                {
                    // typ 8 members are black width-2.5 lines, left out when br is 1.
                    GL.Enable(EnableCap.LineSmooth);
                    GL.PolygonMode(MaterialFace.Front, PolygonMode.Line);
                    GL.PolygonMode(MaterialFace.Back, PolygonMode.Line);
                    GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                    GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                    GL.LineWidth(2.5f);
                    GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_line);
                    if (mw.br[v] != 1)
                    {
                        GL.Begin(BeginMode.Lines);
                        GL.Vertex3(mw.x[mw.S_i[v]], mw.y[mw.S_i[v]], mw.z[mw.S_i[v]]);
                        GL.Vertex3(mw.x[mw.S_j[v]], mw.y[mw.S_j[v]], mw.z[mw.S_j[v]]);
                        GL.End();
                    }
                    GL.Disable(EnableCap.LineSmooth);
                }
                else if (mw.typ[v] == 4 && on_off.LineFrame)
                {
                    // typ 4 members are opaque green width-1 lines, drawn when LineFrame is on and
                    // br is not 1.
                    GL.Enable(EnableCap.LineSmooth);
                    GL.PolygonMode(MaterialFace.Front, PolygonMode.Line);
                    GL.PolygonMode(MaterialFace.Back, PolygonMode.Line);
                    GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                    GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                    GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_green_solid);
                    GL.LineWidth(1.0f);
                    if (mw.br[v] != 1)
                    {
                        GL.Begin(BeginMode.Lines);
                        GL.Vertex3(mw.x[mw.S_i[v]], mw.y[mw.S_i[v]], mw.z[mw.S_i[v]]);
                        GL.Vertex3(mw.x[mw.S_j[v]], mw.y[mw.S_j[v]], mw.z[mw.S_j[v]]);
                        GL.End();
                    }
                    GL.Disable(EnableCap.LineSmooth);
                }

                //---initial position of beams
                if (mw.typ[v] == 1)
                {
                    // Only typ 1 (not 10) gets an initial-position box. Its frame is worked out
                    // again with the same axis-aligned rule when traj is 0, overwriting the fields
                    // whether or not a box is drawn.
                    if (mw.traj == 0)
                    {
                        if (Math.Abs(mw.x[mw.S_j[v]] - mw.x[mw.S_i[v]]) > 0.001)
                        {
                            lx = 1; mx = 0; nx = 0; ly = 0; my = 1; ny = 0; lz = 0; mz = 0; nz = 1; b = mw.b[mw.S_i[v]] / 2.0; h = mw.h[mw.S_i[v]] / 2.0;
                        }
                        else if (Math.Abs(mw.y[mw.S_j[v]] - mw.y[mw.S_i[v]]) > 0.001)
                        {
                            lx = 0; mx = 1; nx = 0; ly = 1; my = 0; ny = 0; lz = 0; mz = 0; nz = 1; b = mw.b[mw.S_i[v]] / 2.0; h = mw.h[mw.S_i[v]] / 2.0;
                        }
                        else if (Math.Abs(mw.z[mw.S_j[v]] - mw.z[mw.S_i[v]]) > 0.001)
                        {
                            lx = 0; mx = 0; nx = 1; ly = 1; my = 0; ny = 0; lz = 0; mz = 1; nz = 0; b = mw.b[mw.S_i[v]] / 2.0; h = mw.h[mw.S_i[v]] / 2.0;
                        }
                    }
                    else
                    {
                        // With traj set, the frame is copied from M_lx0..M_nz0 as stored, without
                        // the division by row length used for the current frame above.
                        lx = mw.M_lx0[v]; mx = mw.M_mx0[v]; nx = mw.M_nx0[v];
                        ly = mw.M_ly0[v]; my = mw.M_my0[v]; ny = mw.M_ny0[v];
                        lz = mw.M_lz0[v]; mz = mw.M_mz0[v]; nz = mw.M_nz0[v];

                        b = mw.b[mw.S_i[v]] / 2.0; h = mw.h[mw.S_i[v]] / 2.0;
                    }

                    // The initial box is drawn at the M_x, M_y, M_z positions with alpha 0.3, so
                    // it shows as a faint shell next to the current box.
                    if (mw.traj != 0 && on_off.Initialpos)
                    {
                        GL.PolygonMode(MaterialFace.Front, PolygonMode.Fill);
                        GL.PolygonMode(MaterialFace.Back, PolygonMode.Fill);
                        GL.PolygonOffset(1, 1);
                        GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                        GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                        GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_initial);
                        GL.Begin(BeginMode.Quads);

                        GL.Normal3(lx, mx, nx);
                        GL.Vertex3(mw.M_x[mw.S_j[v]] + b * ly + h * lz, mw.M_y[mw.S_j[v]] + b * my + h * mz, mw.M_z[mw.S_j[v]] + b * ny + h * nz);
                        GL.Vertex3(mw.M_x[mw.S_j[v]] + b * ly - h * lz, mw.M_y[mw.S_j[v]] + b * my - h * mz, mw.M_z[mw.S_j[v]] + b * ny - h * nz);
                        GL.Vertex3(mw.M_x[mw.S_j[v]] - b * ly - h * lz, mw.M_y[mw.S_j[v]] - b * my - h * mz, mw.M_z[mw.S_j[v]] - b * ny - h * nz);
                        GL.Vertex3(mw.M_x[mw.S_j[v]] - b * ly + h * lz, mw.M_y[mw.S_j[v]] - b * my + h * mz, mw.M_z[mw.S_j[v]] - b * ny + h * nz);

                        GL.Normal3(-lx, -mx, -nx);
                        GL.Vertex3(mw.M_x[mw.S_i[v]] + b * ly + h * lz, mw.M_y[mw.S_i[v]] + b * my + h * mz, mw.M_z[mw.S_i[v]] + b * ny + h * nz);
                        GL.Vertex3(mw.M_x[mw.S_i[v]] + b * ly - h * lz, mw.M_y[mw.S_i[v]] + b * my - h * mz, mw.M_z[mw.S_i[v]] + b * ny - h * nz);
                        GL.Vertex3(mw.M_x[mw.S_i[v]] - b * ly - h * lz, mw.M_y[mw.S_i[v]] - b * my - h * mz, mw.M_z[mw.S_i[v]] - b * ny - h * nz);
                        GL.Vertex3(mw.M_x[mw.S_i[v]] - b * ly + h * lz, mw.M_y[mw.S_i[v]] - b * my + h * mz, mw.M_z[mw.S_i[v]] - b * ny + h * nz);

                        GL.Normal3(ly, my, ny);
                        GL.Vertex3(mw.M_x[mw.S_j[v]] + b * ly + h * lz, mw.M_y[mw.S_j[v]] + b * my + h * mz, mw.M_z[mw.S_j[v]] + b * ny + h * nz);
                        GL.Vertex3(mw.M_x[mw.S_j[v]] + b * ly - h * lz, mw.M_y[mw.S_j[v]] + b * my - h * mz, mw.M_z[mw.S_j[v]] + b * ny - h * nz);
                        GL.Vertex3(mw.M_x[mw.S_i[v]] + b * ly - h * lz, mw.M_y[mw.S_i[v]] + b * my - h * mz, mw.M_z[mw.S_i[v]] + b * ny - h * nz);
                        GL.Vertex3(mw.M_x[mw.S_i[v]] + b * ly + h * lz, mw.M_y[mw.S_i[v]] + b * my + h * mz, mw.M_z[mw.S_i[v]] + b * ny + h * nz);

                        GL.Normal3(-ly, -my, -ny);
                        GL.Vertex3(mw.M_x[mw.S_j[v]] - b * ly - h * lz, mw.M_y[mw.S_j[v]] - b * my - h * mz, mw.M_z[mw.S_j[v]] - b * ny - h * nz);
                        GL.Vertex3(mw.M_x[mw.S_j[v]] - b * ly + h * lz, mw.M_y[mw.S_j[v]] - b * my + h * mz, mw.M_z[mw.S_j[v]] - b * ny + h * nz);
                        GL.Vertex3(mw.M_x[mw.S_i[v]] - b * ly + h * lz, mw.M_y[mw.S_i[v]] - b * my + h * mz, mw.M_z[mw.S_i[v]] - b * ny + h * nz);
                        GL.Vertex3(mw.M_x[mw.S_i[v]] - b * ly - h * lz, mw.M_y[mw.S_i[v]] - b * my - h * mz, mw.M_z[mw.S_i[v]] - b * ny - h * nz);

                        GL.Normal3(lz, mz, nz);
                        GL.Vertex3(mw.M_x[mw.S_j[v]] + b * ly + h * lz, mw.M_y[mw.S_j[v]] + b * my + h * mz, mw.M_z[mw.S_j[v]] + b * ny + h * nz);
                        GL.Vertex3(mw.M_x[mw.S_j[v]] - b * ly + h * lz, mw.M_y[mw.S_j[v]] - b * my + h * mz, mw.M_z[mw.S_j[v]] - b * ny + h * nz);
                        GL.Vertex3(mw.M_x[mw.S_i[v]] - b * ly + h * lz, mw.M_y[mw.S_i[v]] - b * my + h * mz, mw.M_z[mw.S_i[v]] - b * ny + h * nz);
                        GL.Vertex3(mw.M_x[mw.S_i[v]] + b * ly + h * lz, mw.M_y[mw.S_i[v]] + b * my + h * mz, mw.M_z[mw.S_i[v]] + b * ny + h * nz);

                        GL.Normal3(-lz, -mz, -nz);
                        GL.Vertex3(mw.M_x[mw.S_j[v]] + b * ly - h * lz, mw.M_y[mw.S_j[v]] + b * my - h * mz, mw.M_z[mw.S_j[v]] + b * ny - h * nz);
                        GL.Vertex3(mw.M_x[mw.S_j[v]] - b * ly - h * lz, mw.M_y[mw.S_j[v]] - b * my - h * mz, mw.M_z[mw.S_j[v]] - b * ny - h * nz);
                        GL.Vertex3(mw.M_x[mw.S_i[v]] - b * ly - h * lz, mw.M_y[mw.S_i[v]] - b * my - h * mz, mw.M_z[mw.S_i[v]] - b * ny - h * nz);
                        GL.Vertex3(mw.M_x[mw.S_i[v]] + b * ly - h * lz, mw.M_y[mw.S_i[v]] + b * my - h * mz, mw.M_z[mw.S_i[v]] + b * ny - h * nz);

                        GL.End();
                    }
                }



            }//--end of for beam element plot
            //--------------------------------------------
            

            
            //////////////////////////////
            if (mw.traj != 0 && on_off.JumpUp == true)
            {
                // Index v runs over mw.EleInc and reads mw.x[v] and mw.t_z[v, 0]; a column is
                // drawn only where t_z lies strictly between 0.115 and 0.215 (0.5 × 0.2 + 0.115).
                for (int v = 1; v <= mw.EleInc; v++)
                {
                    if (mw.t_z[v,0] > 0.115 && mw.t_z[v, 0] < 0.5 * 0.2 + 0.115)
                    {
                        // First axis +Z, second +X, third +Y; b and h give a square column 0.4
                        // wide in X and Y.
                        lx = 0; mx = 0; nx = 1; ly = 1; my = 0; ny = 0; lz = 0; mz = 1; nz = 0;
                        b = 0.2; h = 0.2;

                        // Without relative mode the ground offset is scaled by multi2. mw.z is
                        // shifted only while the column is drawn, and put back after it.
                        double z0 = mw.z[v];
                        if (on_off.Relative == false)
                        {
                            mw.z[v] = mw.z[v] - mw.GL_z[0] + mw.GL_z[0] / on_off.multi2;
                        }
                        // Example with Relative off, GL_z[0] = 1, multi2 = 10 and z = 1.5: z
                        // becomes 1.5 − 1 + 0.1 = 0.6, then 0.5325, so the top face is at 5.325
                        // and the bottom at 1.
                        mw.z[v] = mw.z[v] - 0.0675;

                        GL.PolygonMode(MaterialFace.Front, PolygonMode.Fill);
                        GL.PolygonMode(MaterialFace.Back, PolygonMode.Fill);
                        GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                        GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                        GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_blue);
                        GL.Begin(BeginMode.Quads);
                        //前
                        GL.Normal3(lx, mx, nx);
                        // The top face is at z × multi2 and the bottom at GL_z[0], so multi2
                        // stretches the column height.
                        GL.Vertex3(mw.x[v] - b, mw.y[v] - h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] + h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] + h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] - h, (mw.z[v])*on_off.multi2);
                        //后        
                        GL.Normal3(-lx, -mx, -nx);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] - h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] + h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] + h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] - h, mw.GL_z[0]);
                        //右
                        GL.Normal3(ly, my, ny);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] - h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] - h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] + h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] + h, (mw.z[v])*on_off.multi2);
                        //左
                        GL.Normal3(-ly, -my, -ny);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] - h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] - h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] + h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] + h, (mw.z[v])*on_off.multi2);
                        //上
                        GL.Normal3(lz, mz, nz);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] + h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] + h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] + h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] + h, mw.GL_z[0]);
                        //下
                        GL.Normal3(-lz, -mz, -nz);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] - h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] - h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] - h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] - h, mw.GL_z[0]);

                        GL.End();
                        //---line
                        GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_line);
                        GL.LineWidth(1.5f);
                        GL.Begin(BeginMode.Lines);
                        GL.Normal3(lx, mx, nx);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] - h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] + h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] + h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] - h, (mw.z[v])*on_off.multi2);

                        GL.Normal3(-lx, -mx, -nx);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] - h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] + h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] + h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] - h, mw.GL_z[0]);

                        GL.Normal3(ly, my, ny);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] - h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] - h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] + h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] + h, (mw.z[v])*on_off.multi2);

                        GL.Normal3(-ly, -my, -ny);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] - h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] - h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] + h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] + h, (mw.z[v])*on_off.multi2);

                        GL.Normal3(lz, mz, nz);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] + h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] + h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] + h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] + h, mw.GL_z[0]);

                        GL.Normal3(-lz, -mz, -nz);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] - h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] - h, (mw.z[v])*on_off.multi2);
                        GL.Vertex3(mw.x[v] + b, mw.y[v] - h, mw.GL_z[0]);
                        GL.Vertex3(mw.x[v] - b, mw.y[v] - h, mw.GL_z[0]);

                        GL.End();
                        // Restores the saved z so later code in this frame, such as the force
                        // lines, sees the unshifted value.
                        mw.z[v] = z0;
                    }

                }//--end of u-bar jump
            }
            //////////////////////////////

            GL.Enable(EnableCap.LineSmooth);
            // Measurement lines join M_line1[v] to M_line2[v] for v from 1 to M_line_max
            // inclusive; each end is M plus GL_start plus M0 per axis, all in orange and width 4.
            if (mw.traj != 0 && Movie.Measure == true)
            {

                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_broken);
                    

                GL.LineWidth(4.0f);
                for (int v = 1; v < mw.M_line_max + 1; v++)
                {
                    GL.Begin(BeginMode.Lines);
                    GL.Vertex3(mw.M_x[mw.M_line1[v]] + mw.GL_x_start + mw.M_x0[mw.M_line1[v]], mw.M_y[mw.M_line1[v]] + mw.GL_y_start + mw.M_y0[mw.M_line1[v]], mw.M_z[mw.M_line1[v]] + mw.GL_z_start + mw.M_z0[mw.M_line1[v]]);
                    GL.Vertex3(mw.M_x[mw.M_line2[v]] + mw.GL_x_start + mw.M_x0[mw.M_line2[v]], mw.M_y[mw.M_line2[v]] + mw.GL_y_start + mw.M_y0[mw.M_line2[v]], mw.M_z[mw.M_line2[v]] + mw.GL_z_start + mw.M_z0[mw.M_line2[v]]);
                    GL.End();
                }


                GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_broken);
                // One orange sphere of radius 0.1 (scale 0.2 on radius 0.5) per point from 1 to
                // M_max, at the same summed position as the line ends.
                for (int v = 1; v < mw.M_max + 1; v++)
                {
                    GL.PushMatrix();
                    GL.Translate(mw.M_x[v] + mw.GL_x_start + mw.M_x0[v], mw.M_y[v] + mw.GL_y_start + mw.M_y0[v], mw.M_z[v] + mw.GL_z_start + mw.M_z0[v]);
                    GL.Scale(0.2f, 0.2f, 0.2f);
                    glSolidSphere(16);
                    GL.PopMatrix();
                }

                
            }
            ///////////////////////////////
            GL.Disable(EnableCap.LineSmooth);
            
            // Ground grid drawn as grey quad outlines, since PolygonMode Line is set on both faces
            // just before.
            GL.PolygonMode(MaterialFace.Front, PolygonMode.Line);
            GL.PolygonMode(MaterialFace.Back, PolygonMode.Line);
            GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
            GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
            GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_gray);
            GL.LineWidth(1.0f);
            //----平面网格，用于Z轴方向控制拍摄方向------//
            if (on_off.mesh_x == 30 && on_off.mesh_y == 30) 
            {
                // With the default 30 × 30 setting, the count follows the model size: Max_x = 9.1
                // gives (int)(9.1 / 0.455) + 8 = 28, so v runs 1 to 27, giving 27 columns of
                // tiles.
                for (int v = 1; v < (int)(mw.Max_x / 0.455) + 8; v++)
                {
                    for (int c = 1; c < (int)(mw.Max_y / 0.455) + 8; c++)
                    {
                        GL.Begin(BeginMode.Quads);
                        // Tiles are 0.455 wide and start 1.82 (four tiles) before GL_x[0] and
                        // GL_y[0]. Because v and c start at 1, the first tile begins at −1.365
                        // relative to them, on the plane z = GL_z[0].
                        GL.Vertex3(mw.GL_x[0] - 1.82 + v * 0.455, mw.GL_y[0] - 1.82 + c * 0.455, mw.GL_z[0]);
                        GL.Vertex3(mw.GL_x[0] - 1.82 + 0.455 + v * 0.455, mw.GL_y[0] - 1.82 + c * 0.455, mw.GL_z[0]);
                        GL.Vertex3(mw.GL_x[0] - 1.82 + 0.455 + v * 0.455, mw.GL_y[0] - 1.82 + 0.455 + c * 0.455, mw.GL_z[0]);
                        GL.Vertex3(mw.GL_x[0] - 1.82 + v * 0.455, mw.GL_y[0] - 1.82 + 0.455 + c * 0.455, mw.GL_z[0]);
                        GL.End();
                    }
                }
            }
            else
            {
                // Any other setting draws exactly mesh_x by mesh_y tiles from the same origin.
                for (int v = 1; v < on_off.mesh_x + 1; v++)
                {
                    for (int c = 1; c < on_off.mesh_y + 1; c++)
                    {
                        GL.Begin(BeginMode.Quads);
                        GL.Vertex3(mw.GL_x[0] - 1.82 + v * 0.455, mw.GL_y[0] - 1.82 + c * 0.455, mw.GL_z[0]);
                        GL.Vertex3(mw.GL_x[0] - 1.82 + 0.455 + v * 0.455, mw.GL_y[0] - 1.82 + c * 0.455, mw.GL_z[0]);
                        GL.Vertex3(mw.GL_x[0] - 1.82 + 0.455 + v * 0.455, mw.GL_y[0] - 1.82 + 0.455 + c * 0.455, mw.GL_z[0]);
                        GL.Vertex3(mw.GL_x[0] - 1.82 + v * 0.455, mw.GL_y[0] - 1.82 + 0.455 + c * 0.455, mw.GL_z[0]);
                        GL.End();
                    }
                }
            }
            //-------
            if (on_off.ShowForce == true)
            {
                // Red segment from each point along its fx, fy, fz scaled by on_off.multi; with
                // multi 0.01, a value of 100 gives a length of 1.
                for (int v = 1; v <= mw.EleInc; v++)
                {
                    GL.PolygonMode(MaterialFace.Front, PolygonMode.Line);
                    GL.PolygonMode(MaterialFace.Back, PolygonMode.Line);
                    GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_red);
                    GL.LineWidth(1.0f);
                    GL.Begin(BeginMode.Lines);
                    GL.Vertex3(mw.x[v], mw.y[v], mw.z[v]);
                    GL.Vertex3(mw.x[v] + mw.fx[v] * on_off.multi, mw.y[v] + mw.fy[v] * on_off.multi, mw.z[v] + mw.fz[v] * on_off.multi);
                    GL.End();
                }
            }
            //--------------------------------------------
            if (on_off.Roof)
            {   
                
                // Filled roof polygons in the local roof grey, all with normal +Z.
                GL.PolygonMode(MaterialFace.Front, PolygonMode.Fill);
                GL.PolygonMode(MaterialFace.Back, PolygonMode.Fill);
                GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_roof);

                // Fills run v from 0 to roof_N inclusive, so roof_N + 1 polygons, each with
                // roof_number[v] vertices.
                for (int v = 0; v < mw.roof_N + 1; v++)
                {
                    GL.Begin(BeginMode.Polygon);
                    GL.Normal3(0, 0, 1);
                    for (int c = 0; c < mw.roof_number[v]; c++)
                    {
                        // The test reads entry 0 only: if it is 0, the whole polygon uses its
                        // stored coordinates; otherwise each vertex c is moved by the x − x0, y −
                        // y0, z − z0 difference of the index roof_EleID[v, c].
                        if (mw.roof_EleID[v, 0] == 0)
                        {
                            GL.Vertex3(mw.roof_x[v, c], mw.roof_y[v, c], mw.roof_z[v, c]);
                        }
                        else
                        {
                            GL.Vertex3(mw.roof_x[v, c] + (mw.x[mw.roof_EleID[v, c]] - mw.x0[mw.roof_EleID[v, c]]), mw.roof_y[v, c] + (mw.y[mw.roof_EleID[v, c]] - mw.y0[mw.roof_EleID[v, c]]), mw.roof_z[v, c] + (mw.z[mw.roof_EleID[v, c]] - mw.z0[mw.roof_EleID[v, c]]));
                        }
                            
                    }
                    GL.End();
                }
                // Grey outlines over the fills; this loop stops before roof_N, so it outlines one
                // polygon fewer than it fills.
                GL.PolygonMode(MaterialFace.Front, PolygonMode.Line);
                GL.PolygonMode(MaterialFace.Back, PolygonMode.Line);
                GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_gray);
                GL.LineWidth(1.0f);
                for (int v = 0; v < mw.roof_N; v++)
                {
                    GL.Begin(BeginMode.Polygon);
                    GL.Normal3(0, 0, 1);
                    for (int c = 0; c < mw.roof_number[v]; c++)
                    {
                        if (mw.roof_EleID[v, 0] == 0)
                        {
                            GL.Vertex3(mw.roof_x[v, c], mw.roof_y[v, c], mw.roof_z[v, c]);
                        }
                        else
                        {
                            GL.Vertex3(mw.roof_x[v, c] + (mw.x[mw.roof_EleID[v, c]] - mw.x0[mw.roof_EleID[v, c]]), mw.roof_y[v, c] + (mw.y[mw.roof_EleID[v, c]] - mw.y0[mw.roof_EleID[v, c]]), mw.roof_z[v, c] + (mw.z[mw.roof_EleID[v, c]] - mw.z0[mw.roof_EleID[v, c]]));
                        }
                    }
                    GL.End();
                }
            }
            //--------------------------------------------
            for (int v = 1; v <= mw.er_Inc; v++)
            {
                // Red spheres of radius 0.25 (scale 0.5 on radius 0.5) at each er point from 1 to
                // er_Inc, after all other geometry.
                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_red);
                GL.PushMatrix();
                GL.Translate(mw.er_x[v], mw.er_y[v], mw.er_z[v]);
                GL.Scale(0.5f, 0.5f, 0.5f);
                glSolidSphere(16);
                GL.PopMatrix();
            }

        }
        //--------------
        private void InitGL()
        {
            // The viewport is the fixed w_width × w_height, not the control's size, and the
            // scissor box is set to match it.
            GL.Viewport(0, 0, w_width, w_height);
            GL.Scissor(0, 0, w_width, w_height);
            ////////////////
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            
            
            // The frustum's x extent is ±1 at the near plane and its y extent is ±aspectRatio,
            // ±0.75 with the defaults, between func.nearZ and func.farZ.
            aspectRatio = (double)w_height / w_width;
            
            ///////////////////////////
            //clipping plane position, near clipping plane      far
            GL.Frustum(-1, 1, -1 * aspectRatio, 1 * aspectRatio, func.nearZ, func.farZ);
            
            // In walk mode the eye stays put and the centre is placed func.fov away along the
            // direction set by thetaC and phaiC. Otherwise the centre stays put and the eye orbits
            // it at that distance.
            if (func.walk)
            {
                func.cnt[0] = view[0] - func.fov * Math.Cos(func.thetaC) * Math.Cos(func.phaiC);
                func.cnt[1] = view[1] - func.fov * Math.Sin(func.thetaC) * Math.Cos(func.phaiC);
                func.cnt[2] = view[2] - func.fov * Math.Sin(func.phaiC);
            }
            else
            {
                // Example: cnt = (0, 0, 0), fov = 10, thetaC = 0 and phaiC = 0 put the eye at (10,
                // 0, 0).
                view[0] = func.cnt[0] + func.fov * Math.Cos(func.thetaC) * Math.Cos(func.phaiC);
                view[1] = func.cnt[1] + func.fov * Math.Sin(func.thetaC) * Math.Cos(func.phaiC);
                view[2] = func.cnt[2] + func.fov * Math.Sin(func.phaiC);
            }
            // With d = cnt − view, up = (−dx·dz, −dy·dz, dx² + dy²), whose dot product with d is
            // zero. For d = (−10, 0, 0) this gives (0, 0, 100), normalised to (0, 0, 1). When the
            // eye is straight above or below the centre, dx = dy = 0, norm is 0 and the division
            // gives NaN.
            up[0] = -(func.cnt[0] - view[0]) * (func.cnt[2] - view[2]);
            up[1] = -(func.cnt[1] - view[1]) * (func.cnt[2] - view[2]);
            up[2] = (func.cnt[0] - view[0]) * (func.cnt[0] - view[0]) + (func.cnt[1] - view[1]) * (func.cnt[1] - view[1]);
            norm = Math.Sqrt(up[0] * up[0] + up[1] * up[1] + up[2] * up[2]);

            for (int v = 0; v < 3; v++)
            {
                up[v] = up[v] / norm;
            }
            
            GL.MatrixMode(MatrixMode.Modelview);
            // Identity is loaded into the modelview before the look-at, so the camera transform
            // does not build on the previous frame's matrix.
            GL.LoadIdentity();
            
            //lookat, x y z
            cam.LookAt((float)view[0], (float)view[1], (float)view[2],
                (float)func.cnt[0], (float)func.cnt[1], (float)func.cnt[2],
                (float)up[0], (float)up[1], (float)up[2]);
            
        }
        
        //----------------------
        private void Draw2D()
        {
            // The chart needs more than two samples. It is drawn in normalised device coordinates
            // after loading identity into the projection and modelview matrices; the next frame's
            // InitGL sets the projection again.
            if (mw.Read_Nmax > 2)
            {
                // The viewport is reset to the fixed size before identity is loaded, so the chart
                // coordinates below are normalised device coordinates.
                GL.Viewport(0, 0, w_width, w_height);
                GL.MatrixMode(MatrixMode.Projection);
                GL.LoadIdentity();
                GL.MatrixMode(MatrixMode.Modelview);
                GL.LoadIdentity();
                // Chart frame from (0.2, −0.95) to (0.9, −0.65), drawn with whatever material and
                // line width Draw set last.
                GL.Begin(BeginMode.LineLoop);
                GL.Vertex2(0.2, -0.95);
                GL.Vertex2(0.9, -0.95);
                GL.Vertex2(0.9, -0.65);
                GL.Vertex2(0.2, -0.65);
                GL.End();

                // A two-vertex loop is a single segment: the horizontal midline at y = −0.8.
                GL.Begin(BeginMode.LineLoop);
                GL.Vertex2(0.2, -0.8);
                GL.Vertex2(0.9, -0.8);
                GL.End();

                // Sample v goes to x = 0.2 + v / Read_Nmax × 0.7, and its value maps Gx2 to the
                // bottom (−0.95) and Gx1 to the top (−0.65). Example: Read_Nmax = 100 and v = 50
                // give x = 0.55. Index v + 1 reaches Read_Nmax, so GL_x has to hold that many
                // entries.
                if (result.direction == 1)
                {
                    for (int v = 1; v < mw.Read_Nmax; v++)
                    {
                        GL.Begin(BeginMode.LineLoop);
                        GL.Vertex2(0.2 + (double)v / mw.Read_Nmax * 0.7, -0.95 + (mw.GL_x[v] - result.Gx2) / (result.Gx1 - result.Gx2) * 0.3);
                        GL.Vertex2(0.2 + (double)(v + 1) / mw.Read_Nmax * 0.7, -0.95 + (mw.GL_x[v + 1] - result.Gx2) / (result.Gx1 - result.Gx2) * 0.3);
                        GL.End();
                    }
                }
                else
                {
                    // Any direction other than 1 plots GL_y against Gy1 and Gy2 with the same
                    // mapping.
                    for (int v = 1; v < mw.Read_Nmax; v++)
                    {
                        GL.Begin(BeginMode.LineLoop);
                        GL.Vertex2(0.2 + (double)v / mw.Read_Nmax * 0.7, -0.95 + (mw.GL_y[v] - result.Gy2) / (result.Gy1 - result.Gy2) * 0.3);
                        GL.Vertex2(0.2 + (double)(v + 1) / mw.Read_Nmax * 0.7, -0.95 + (mw.GL_y[v + 1] - result.Gy2) / (result.Gy1 - result.Gy2) * 0.3);
                        GL.End();
                    }
                }
                // The red field colour, with alpha 1, is set only after the curve, so it applies
                // to the frame marker alone.
                GL.Material(MaterialFace.Front, MaterialParameter.AmbientAndDiffuse, mat_diffuse_red);
                GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
                GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
                GL.LineWidth(2.0f);

                GL.Begin(BeginMode.LineLoop);
                // Vertical marker at the current frame: now_j = 50 with Read_Nmax = 100 puts it at
                // x = 0.55, spanning the full chart height.
                GL.Vertex2(0.2 + (double)result.now_j / mw.Read_Nmax * 0.7, -0.95);
                GL.Vertex2(0.2 + (double)result.now_j / mw.Read_Nmax * 0.7, -0.65);
                GL.End();

            }
        }
        
        
        //--------------
        private void glSolidSphere( int Nxy)
        {
            // Builds a sphere of radius 0.5 centred at the origin, so callers pick its size with
            // GL.Scale. It draws each longitude–latitude cell as a line loop, not as filled faces.
            // d has room for 10000 points, far more than the 17 × 17 = 289 used at most.
            int[,] x = new int[17, 17];
            float[,] d = new float[10000, 3];
            float[] temp = new float[3], temp1 = new float[3], temp2 = new float[3], temp3 = new float[3];
            
            int Nz;

            // Capping Nxy at 16 keeps indices within the 17 × 17 table x.
            if (Nxy > 16) Nxy = 16;
            Nz = Nxy;

            int i, j;            /* Counters */
            for (i = 0; i <= Nxy; i++)   /* Horizontal angle, 0 to 2*pi */
            {
                for (j = 0; j <= Nz; j++) /* Vertical angle, 0 to pi */
                {
                    // Maps grid point (i, j) to a flat index; with Nxy = 16, point (3, 2) becomes
                    // 3 + 17 × 2 = 37.
                    x[i, j] = i + (Nxy + 1) * j;
                }
            }

            for (i = 0; i <= Nxy; i++)   /* Horizontal angle, 0 to 2*pi */
            {
                // tt runs from 0 to 2π around the vertical axis; point i = Nxy repeats i = 0 so
                // the last cell closes.
                double tt = 2 * Math.PI * i / Nxy;
                for (j = 0; j <= Nz; j++) /* Vertical angle, 0 to pi */
                {
                    // ff runs from +π/2 at j = 0 to −π/2 at j = Nz; each point is 0.5 × (cos
                    // tt·cos ff, sin tt·cos ff, sin ff).
                    double ff = Math.PI / 2 - Math.PI * j / Nz;
                    d[x[i, j], 0] = (float)(0.5 * (Math.Cos(tt) * Math.Cos(ff)));
                    d[x[i, j], 1] = (float)(0.5 * (Math.Sin(tt) * Math.Cos(ff)));
                    d[x[i, j], 2] = (float)(0.5 * (Math.Sin(ff)));
                }
            }

            // Cells are emitted for i from 0 to Nxy − 1 and j from 0 to Nz − 2; with Nxy = 16 that
            // is 16 × 15 = 240 loops, the row touching the lower pole (j = Nz − 1 to Nz) not
            // included.
            for (i = 0; i < Nxy; i++)   /* Horizontal quads */
            {
                for (j = 0; j < Nz - 1; j++)  /* Vertical quads */
                {
                    temp[0] = d[x[i, j], 0];
                    temp[1] = d[x[i, j], 1];
                    temp[2] = d[x[i, j], 2];
                    temp1[0] = d[x[i, j + 1], 0];
                    temp1[1] = d[x[i, j + 1], 1];
                    temp1[2] = d[x[i, j + 1], 2];

                    temp2[0] = d[x[i + 1, j + 1], 0];
                    temp2[1] = d[x[i + 1, j + 1], 1];
                    temp2[2] = d[x[i + 1, j + 1], 2];

                    temp3[0] = d[x[i + 1, j], 0];
                    temp3[1] = d[x[i + 1, j], 1];
                    temp3[2] = d[x[i + 1, j], 2];

                    GL.Begin(BeginMode.LineLoop);

                    // On a sphere centred at the origin, each point's position vector is its
                    // outward normal, so the same array serves as both.
                    GL.Normal3(temp);
                    GL.Vertex3(temp);

                    GL.Normal3(temp1);
                    GL.Vertex3(temp1);

                    GL.Normal3(temp2);
                    GL.Vertex3(temp2);

                    GL.Normal3(temp3);
                    GL.Vertex3(temp3);

                    GL.End();
                }
            }
        }
        //---------------------------------------
        public override void OnClientSizeChanged()
        {
        }
        //--------------------
        public override void OnMouseDown(MouseEventArgs e)
        {
            // Stores the press position so the first move event measures from it.
            lastPos = e.Location;
        }
        //--------------------
        public override void OnMouseMove(MouseEventArgs e)
        {
            // Pixel deltas since the last event; dy is positive when the pointer moves down.
            float dx = e.X - lastPos.X;
            float dy = -lastPos.Y + e.Y;
            
            switch (e.Button)
            {
                //----
                case MouseButtons.Right:
                       
                    // Right drag in walk mode moves the eye toward the centre by dx/1000 of the
                    // distance, 10% for 100 pixels; otherwise it shifts nearZ by dx/300 and farZ
                    // by dy/300.
                    if (func.walk)
                    {
                        view[0] += (func.cnt[0] - view[0]) * dx / 1000;
                        view[1] += (func.cnt[1] - view[1]) * dx / 1000;
                        view[2] += (func.cnt[2] - view[2]) * dx / 1000;
                    }
                    else
                    {
                        func.nearZ += dx / 300;
                        func.farZ += dy / 300;
                    }
        

                    RenderingControl.Invalidate();
                    break;
                //---
                case MouseButtons.Left:
                    // Left drag turns the view by delta/500 radians, 0.2 rad for 100 pixels; the
                    // signs are reversed between walk and orbit so the drag feels the same in
                    // both.
                    if (func.walk)
                    {
                        func.thetaC += dx / 500;
                        func.phaiC -= dy / 500;

                    }
                    else
                    {

                        func.thetaC -= dx / 500;
                        func.phaiC += dy / 500;

                    }
                    
                    RenderingControl.Invalidate();
                    break;
                //---
                case MouseButtons.Left | MouseButtons.Right:
                    // Both buttons together in walk mode adjust the clip planes; in orbit mode
                    // they turn at half the left-button rate.
                    if (func.walk)
                    {
                        func.nearZ += dx / 300;
                        func.farZ += dy / 300;

                    }
                    else
                    {
                        func.thetaC += dx / 1000;
                        func.phaiC -= dy / 1000;
                        // Recomputing cnt from the fixed eye makes the target swing around the
                        // eye. The next InitGL in orbit mode rebuilds the eye as cnt +
                        // fov·direction, which is the same point, so the eye stays where it is.
                        func.cnt[0] = view[0] - func.fov * Math.Cos(func.thetaC) * Math.Cos(func.phaiC);
                        func.cnt[1] = view[1] - func.fov * Math.Sin(func.thetaC) * Math.Cos(func.phaiC);
                        func.cnt[2] = view[2] - func.fov * Math.Sin(func.phaiC);

                    }
                    RenderingControl.Invalidate();
                    break;
                //---
                case MouseButtons.None :
                   
                    break;
                //---
                case MouseButtons.Middle:
                    break;
                
            }
            // Updated for every button state, so each move measures only its own delta and a move
            // with no button just tracks the pointer.
            lastPos = e.Location;
        }
        //------------------
        public override void OnMouseWheel(MouseEventArgs e)
        {
            
            // The wheel in walk mode moves the eye toward the centre by Delta/1000 of the
            // distance: one 120 notch gives 12%, negative deltas move away.
            if (func.walk)
            {
                view[0] += (func.cnt[0] - view[0]) * e.Delta / 1000;
                view[1] += (func.cnt[1] - view[1]) * e.Delta / 1000;
                view[2] += (func.cnt[2] - view[2]) * e.Delta / 1000;
            }
            else
            {
                // e.Delta / 100 is integer division: a 120 notch shifts both clip distances by 1,
                // and deltas smaller than 100 in magnitude shift them by 0.
                func.nearZ += e.Delta / 100;
                func.farZ += e.Delta / 100;
            }
            
            RenderingControl.Invalidate();
        }
    }
}
