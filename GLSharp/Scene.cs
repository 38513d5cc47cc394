/*
 * Abstract base for a scene drawn into an IGLSControl and paired with one frame controller.
 * Scene.UpdateFrame passes through the controller's RequestRenderingFrame to its
 * OnFrameRenderingRequested. Subclasses then call the protected UpdateFrame, which makes the
 * control's context current and calls RenderScene, and SwapBuffers. The controller's TargetScene
 * setter keeps the pairing one-to-one on both sides. Input, focus, drag and joystick hooks do
 * nothing unless overridden.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GLSharp
{
    /// <summary>
    /// 이 클래스는 3D 씬의 기초입니다.
    /// 씬의 그리기의 방법과 상호작용의 방법을 정의하며, 씬의 프레임 진행 방식을 결정합니다.
    /// </summary>
    [ComVisibleAttribute( false )]
    public abstract class Scene
    {
        /// <summary>
        /// Volatile because the FpsController loop reads it from a worker thread; readers copy it
        /// into a local before the null check so it cannot change between the check and its use.
        /// </summary>
        private volatile IGLSControl renderingTarget;
        private SceneFrameController frameController;

        protected abstract void RenderScene();
        public abstract void OnClientSizeChanged();
        protected abstract void OnSetToRenderingControl( EventArgs e );
        protected abstract void OnPreRemovedFromRenderingControl( EventArgs e );

        /// <summary>
        /// Goes through the FrameController setter, which links this scene and the controller in
        /// both directions.
        /// </summary>
        public Scene( SceneFrameController frameController )
        {
            FrameController = frameController;
        }

        /// <summary>
        /// Without an explicit controller, frames are drawn immediately on request.
        /// </summary>
        public Scene()
            : this( new ImmediateFrameController() )
        {
        }

        public IGLSControl RenderingGLSControl
        {
            get
            {
                return renderingTarget;
            }
            // The detach callback runs while the old target is still assigned, and the attach
            // callback runs after the new one is set. Switching directly from one control to
            // another calls only OnSetToRenderingControl.
            internal set
            {
                if ( renderingTarget != value )
                {
                    if ( value == null )
                    {
                        OnPreRemovedFromRenderingControl( EventArgs.Empty );
                    }
                    renderingTarget = value;
                    if ( value != null )
                    {
                        OnSetToRenderingControl( EventArgs.Empty );
                    }
                }
            }
        }

        public Control RenderingControl
        {
            get
            {
                IGLSControl target = renderingTarget;
                if ( target == null )
                {
                    return null;
                }
                else
                {
                    return target.RenderingControl;
                }
            }
        }

        public RenderingContext Context
        {
            get
            {
                IGLSControl target = renderingTarget;
                if ( target == null )
                {
                    return null;
                }
                else
                {
                    return target.Context;
                }
            }
        }

        public SceneFrameController FrameController
        {
            get
            {
                return frameController;
            }
            // Does not store the field itself: assigning value.TargetScene sets
            // this.frameController through the controller's setter.
            set
            {
                if ( frameController == value )
                {
                    return;
                }
                value.TargetScene = this;
            }
        }

        /// <summary>
        /// What happens next depends on the controller: an FpsController whose loop is running
        /// ignores the request.
        /// </summary>
        public void UpdateFrame()
        {
            if ( FrameController == null )
            {
                return;
            }
            FrameController.RequestRenderingFrame();
        }

        public virtual void OnPreRenderingContextDestruction( EventArgs e ) { }

        // 마우스 Event처리
        public virtual void OnMouseClick( MouseEventArgs e ) { }

        public virtual void OnMouseDoubleClick( MouseEventArgs e ) { }

        public virtual void OnMouseMove( MouseEventArgs e ) { }

        public virtual void OnMouseDown( MouseEventArgs e ) { }

        public virtual void OnMouseUp( MouseEventArgs e ) { }

        public virtual void OnMouseWheel( MouseEventArgs e ) { }

        public virtual void OnMouseEnter( EventArgs e ) { }

        public virtual void OnMouseLeave( EventArgs e ) { }

        public virtual void OnMouseHover( EventArgs e ) { }

        public virtual void OnMouseCaptureChanged( EventArgs e ) { }

        // keyboard Event 처리
        public virtual void OnKeyDown( KeyEventArgs e ) { }

        public virtual void OnKeyUp( KeyEventArgs e ) { }

        public virtual void OnKeyPress( KeyPressEventArgs e ) { }

        // focus Event 처리

        public virtual void OnGotFocus( EventArgs e )
        {
        }

        public virtual void OnLostFocus( EventArgs e )
        {
        }

        // Drag Event 처리
        public virtual void OnDragEnter( DragEventArgs drgevent )
        {
        }

        public virtual void OnDragOver( DragEventArgs drgevent )
        {
        }

        public virtual void OnDragDrop( DragEventArgs drgevent )
        {
        }

        public virtual void OnDragLeave( EventArgs e )
        {
        }

        // 조이스틱 이벤트 처리
        public virtual void OnJoysticXYMoved( JoysticEventArgs e )
        {
        }

        public virtual void OnJoysticZMoved( JoysticEventArgs e )
        {
        }

        public virtual void OnJoysticButtonDown( JoysticEventArgs e )
        {
        }

        public virtual void OnJoysticButtonUp( JoysticEventArgs e )
        {
        }

        /// <summary>
        /// 이 클래스는 씬이 프레임을 그리는 방법과 프레임 사이의 간격을 제어합니다.
        /// 동기화, 비동기화 제어 등을 지원합니다.
        /// </summary>
        public abstract class SceneFrameController
        {
            private Scene scene;
            protected abstract void OnFrameRenderingRequested();

            /// <summary>
            /// Setting a scene first clears the old scene's link to this controller. It then clears
            /// the link from any controller the new scene already had, so each side points at
            /// exactly one partner. For example, binding controller C1 of scene S1 to scene S2
            /// owned by C2 leaves S1 and C2 unpaired and links S2 with C1.
            /// </summary>
            public Scene TargetScene
            {
                get
                {
                    return this.scene;
                }
                set
                {
                    if ( scene == value )
                    {
                        return;
                    }
                    else
                    {
                        Scene prevScene = scene;
                        if ( prevScene != null )
                        {
                            if ( prevScene.frameController != null )
                            {
                                prevScene.frameController.scene = null;
                            }
                            prevScene.frameController = null;
                        }
                        scene = value;
                        if ( value != null )
                        {
                            if ( value.frameController != null )
                            {
                                value.frameController.scene = null;
                            }
                            value.frameController = this;
                        }
                    }
                }
            }

            /// <summary>
            /// 프레임을 그리도록 요청합니다.
            /// </summary>
            public void RequestRenderingFrame()
            {
                OnFrameRenderingRequested();
            }

            /// <summary>
            /// Returns silently when there is no scene or context; MakeCurrent must come first so
            /// that the GL calls in RenderScene go to this control's context on the calling thread.
            /// </summary>
            protected void UpdateFrame()
            {
                if ( TargetScene == null )
                {
                    return;
                }
                RenderingContext context = TargetScene.Context;
                if ( context == null )
                {
                    return;
                }
                context.MakeCurrent();
                TargetScene.RenderScene();
            }

            /// <summary>
            /// Like UpdateFrame, it does nothing without a scene or context.
            /// </summary>
            protected void SwapBuffers()
            {
                if ( TargetScene == null )
                {
                    return;
                }
                RenderingContext context = TargetScene.Context;
                if ( context == null )
                {
                    return;
                }
                context.SwapBuffers();
            }

            /// <summary>
            /// Base controllers report 0 for both timings; FpsController overrides them with its
            /// measured values.
            /// </summary>
            public virtual double ElapsedTimeFromLastFrame
            {
                get
                {
                    return 0;
                }
            }

            public virtual double CurrentFrameTime
            {
                get
                {
                    return 0;
                }
            }
        }
    }
}
