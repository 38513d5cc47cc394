/*
 * Draws the target scene either on request or from a background loop that holds a target frame
 * rate. The loop runs in a BackgroundWorker's DoWork and works out frame times on the worker
 * thread. It hands three steps to the UI thread through ReportProgress: pumping messages, running
 * foreground tasks, and rendering with a buffer swap. After each step it blocks on
 * reportProgressEvent until the UI-side handler sets it. Background tasks run on the worker
 * between those steps. swapBuffersEvent stops a new render request until the last swap is
 * signalled, and loopSuspendEvent pauses the loop at the top of each iteration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace GLSharp
{
    /// <summary>
    /// 프레임들 사이의 시간 간격을 제어하기 위한 컨트롤러입니다.
    /// 스스로 루프를 시작하여 일정한 FPS로 프레임을 그려내거나,
    /// 프레임을 그리도록 요청하면 즉시 그리는 방식으로 프레임을 출력합니다.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute( false )]
    public class FpsController : Scene.SceneFrameController
    {
        private const String DebugTimeFormat = "g6";
        /// <summary>
        /// Supplies the elapsed time, frame pacing through WaitFrame, skip decisions and the
        /// statistics exposed below; DoWork starts it and stops it.
        /// </summary>
        private FpsTimer fpsTimer = new FpsTimer();
        private BackgroundWorker bgwLoop = new BackgroundWorker();
        private List<IFrameTask> foregroundTasks = new List<IFrameTask>();
        private List<IFrameTask> backgroundTasks = new List<IFrameTask>();
        /// <summary>
        /// Holds the CurrentFrameTime of the previous loop iteration; it is written on the worker
        /// thread.
        /// </summary>
        private double lastFrameTime;

        public double ElapsedMillisecond
        {
            get
            {
                return fpsTimer.ElapsedMilliseconds;
            }
        }

        public Single Fps
        {
            get
            {
                return fpsTimer.Fps;
            }
            set
            {
                fpsTimer.Fps = value;
            }
        }

        public Single RealFps
        {
            get
            {
                return this.fpsTimer.RealFps;
            }
        }

        public Single CpuPower
        {
            get
            {
                return this.fpsTimer.CpuPower;
            }
        }

        public Single SikppedFrameCount
        {
            get
            {
                return fpsTimer.SkippedFrames;
            }
        }

        public Boolean IsNextFrameRenderingSkipped
        {
            get
            {
                return fpsTimer.ToBeSkip;
            }
        }

        /// <summary>
        /// BackgroundWorker.IsBusy stays true until the worker has finished, so this also reads
        /// true while a cancelled loop is still winding down.
        /// </summary>
        public bool AnimationLoopRunning
        {
            get
            {
                return bgwLoop.IsBusy;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy; InvokeTasks locks on this same list object, so code
        /// that changes it while the loop runs should lock the list too.
        /// </summary>
        public IList<IFrameTask> ForegroundTasks
        {
            get
            {
                return this.foregroundTasks;
            }
        }

        public IList<IFrameTask> BackgroundTasks
        {
            get
            {
                return this.backgroundTasks;
            }
        }

        /// <summary>
        /// Runs each task that is neither finished nor marked to skip, then removes any task that
        /// reports Finished, including one that was already finished and was never run. After
        /// RemoveAt the index is stepped back: with [A, B], if A finishes at i = 0, B shifts to
        /// index 0 and --i makes the loop visit it next. Foreground tasks go through here on the UI
        /// thread and background tasks on the worker thread.
        /// </summary>
        private void InvokeTasks( List<IFrameTask> taskList )
        {
            lock ( taskList )
            {
                for ( Int32 i = 0; i < taskList.Count; ++i )
                {
                    IFrameTask task = taskList[ i ];
                    if ( !task.Finished && !task.ToBeSkipped )
                    {
                        // Both arguments are the frame values DoWork computed in the current
                        // iteration.
                        task.Execute( currentFrameTime, elapsedTimeFromLastFrame );
                    }
                    if ( task.Finished )
                    {
                        taskList.RemoveAt( i );
                        --i;
                    }
                }
            }
        }

        public double LastFrameTime
        {
            get
            {
                return this.lastFrameTime;
            }
        }

        #region Report Progress를 위해 추가된 멤버 (private)

        /// <summary>
        /// Tells the UI-side handler which step to perform for each ReportProgress call.
        /// </summary>
        private enum ReportProgressMode
        {
            DoEvents,
            RenderFrame,
            ExecuteForegroundTasks
        }

        #endregion

        #region Frame 정보 (private)

        /// <summary>
        /// Milliseconds between the timestamps of two consecutive loop iterations.
        /// </summary>
        private double elapsedTimeFromLastFrame;
        private double currentFrameTime;

        #endregion

        #region Frame 정보 (public)

        public override double ElapsedTimeFromLastFrame
        {
            get
            {
                return this.elapsedTimeFromLastFrame;
            }
        }

        public override double CurrentFrameTime
        {
            get
            {
                return this.currentFrameTime;
            }
        }

        #endregion

        #region Event (public)

        public event EventHandler LoopStarting;
        /// <summary>
        /// Raised by StartAsync on the caller's thread before the worker begins.
        /// </summary>
        public void OnLoopStarting()
        {
            if ( LoopStarting != null )
            {
                LoopStarting( this, new EventArgs() );
            }
        }

        /// <summary>
        /// Raised from RunWorkerCompleted once DoWork has returned.
        /// </summary>
        public event EventHandler LoopStoped;
        public void OnLoopStoped()
        {
            if ( LoopStoped != null )
            {
                LoopStoped( this, new EventArgs() );
            }
        }

        public event EventHandler FrameSkipped;
        /// <summary>
        /// Raised from DoWork, so handlers run on the worker thread and must marshal any access to
        /// controls.
        /// </summary>
        public void OnFrameSkipped()
        {
            EventHandler ev = FrameSkipped;
            if ( ev != null )
            {
                ev( this, EventArgs.Empty );
            }
        }

        #endregion

        #region Background Rendering용 도구들 (private)

        /// <summary>
        /// Set by the UI-side handler after each step; being auto-reset, each WaitOne in DoWork
        /// consumes exactly one signal.
        /// </summary>
        private AutoResetEvent reportProgressEvent = new AutoResetEvent( false );
        /// <summary>
        /// Set when a swap completes or a render is abandoned; DoWork waits on it before requesting
        /// the next render.
        /// </summary>
        private AutoResetEvent swapBuffersEvent = new AutoResetEvent( false );
        /// <summary>
        /// Manual-reset and initially signalled; SuspendAsync resets it so the loop blocks at its
        /// next WaitOne.
        /// </summary>
        private ManualResetEvent loopSuspendEvent = new ManualResetEvent( true );

        #endregion

        public FpsController()
        {
            // Both features are turned on because the loop depends on ReportProgress for UI-thread
            // work and on CancelAsync for stopping.
            bgwLoop.WorkerReportsProgress = true;
            bgwLoop.WorkerSupportsCancellation = true;
            bgwLoop.DoWork += new DoWorkEventHandler( bgWorker_DoWork );
            bgwLoop.ProgressChanged += new ProgressChangedEventHandler( bgWorker_ProgressChanged );
            bgwLoop.RunWorkerCompleted += new RunWorkerCompletedEventHandler( bgWorker_RunWorkerCompleted );
        }

        #region fpsTimer 관련 속성 (public)

        public FpstAccuracy Accuracy
        {
            get
            {
                return fpsTimer.Accuracy;
            }
            set
            {
                fpsTimer.Accuracy = value;
            }
        }

        #endregion

        #region BackgroundWorker 이벤트 처리 메소드
        /// <summary>
        /// Runs on a thread-pool thread at raised priority, and loops until cancellation or until
        /// the scene, control or context is missing.
        /// </summary>
        private void bgWorker_DoWork( Object sender, DoWorkEventArgs e )
        {
            System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.AboveNormal;

            // Setting it first means the first render request does not wait; the Reset discards a
            // signal left over from an earlier run.
            swapBuffersEvent.Set();
            reportProgressEvent.Reset();

            fpsTimer.Start();
            // Seeds the frame time so the first elapsed value is measured from the timer start.
            currentFrameTime = fpsTimer.ElapsedMilliseconds;
            while ( !bgwLoop.CancellationPending )
            {
                // 루프에서 TargetScene이나 Context가 Null 이면 바로 bgwLoop를 종료시킨다.
                // 그 외에는 Context가 null이 아니라면 (TargetScene에서 Context가 반환하는 값)
                // Inner OpenGL rendering context를 메인 스레드에서 현재 컨텍스트로 사용하도록 요청한다.
                // 그리고 진행률을 보고한다.
                if ( TargetScene == null )
                {
                    break;
                }
                // Blocks while the loop is suspended; StopAsync resumes after cancelling, so
                // cancellation is checked again right after waking.
                loopSuspendEvent.WaitOne();
                if ( bgwLoop.CancellationPending )
                {
                    break;
                }
                // For example, if the previous stamp was 100.0 and the timer now reads 116.7, the
                // elapsed time is 16.7 ms.
                lastFrameTime = currentFrameTime;
                currentFrameTime = fpsTimer.ElapsedMilliseconds;
                elapsedTimeFromLastFrame = currentFrameTime - lastFrameTime;
                if ( elapsedTimeFromLastFrame < 0.0 )
                {
                    // A negative difference is treated as the timer having wrapped at
                    // Int64.MaxValue ticks: the span from the last stamp up to that limit,
                    // converted to milliseconds, is added to the new stamp.
                    elapsedTimeFromLastFrame = 9223372036854775807.0 * FpsTimer.MillisecondsPerTick - lastFrameTime + currentFrameTime;
                }
                // Every exit from the loop is a break, so fpsTimer.Stop still runs and
                // RunWorkerCompleted then raises LoopStoped.
                if ( TargetScene == null || TargetScene.RenderingGLSControl == null )
                {
                    break;
                }

                // Asks the UI thread to pump pending Windows messages and waits until that is
                // finished before going on.
                bgwLoop.ReportProgress( 0, ReportProgressMode.DoEvents );
                reportProgressEvent.WaitOne();
                if ( bgwLoop.CancellationPending || bgwLoop.CancellationPending )
                {
                    break;
                }
                // Foreground tasks run on the UI thread while background tasks run here at the
                // same time; the wait that follows makes sure both are done before pacing.
                bgwLoop.ReportProgress( 0, ReportProgressMode.ExecuteForegroundTasks );
                InvokeTasks( backgroundTasks );
                reportProgressEvent.WaitOne();

                // Frame rate 제어
                fpsTimer.WaitFrame();
                // A frame the timer decides to skip gets no render request at all in this
                // iteration; only FrameSkipped is raised.
                if ( fpsTimer.ToBeSkip )
                {
                    OnFrameSkipped();
                }
                else
                {
                    if ( TargetScene == null || TargetScene.Context == null )
                    {
                        break;
                    }
                    // Waits until the previous frame's swap, or its abandonment, has been
                    // signalled.
                    swapBuffersEvent.WaitOne();
                    bgwLoop.ReportProgress( 0, ReportProgressMode.RenderFrame );
                    reportProgressEvent.WaitOne();
                    if ( bgwLoop.CancellationPending )
                    {
                        break;
                    }
                }
            }
            fpsTimer.Stop();
        }

        /// <summary>
        /// Runs on the synchronization context that started the worker, normally the UI thread. In
        /// every mode, each path sets reportProgressEvent so the waiting worker is released.
        /// </summary>
        private void bgWorker_ProgressChanged( Object sender, ProgressChangedEventArgs e )
        {
            ReportProgressMode rMode = (ReportProgressMode)e.UserState;
            switch ( rMode )
            {
                case ReportProgressMode.DoEvents:
                    try
                    {
                        Application.DoEvents();
                    }
                    catch ( Exception ex )
                    {
                        throw ex;
                    }
                    finally
                    {
                        reportProgressEvent.Set();
                    }
                    break;

                case ReportProgressMode.ExecuteForegroundTasks:
                    try
                    {
                        InvokeTasks( foregroundTasks );
                    }
                    catch ( Exception ex )
                    {
                        throw ex;
                    }
                    finally
                    {
                        reportProgressEvent.Set();
                    }
                    break;

                case ReportProgressMode.RenderFrame:
                    // When a stop is pending, both events are released so the worker can reach its
                    // cancellation check without rendering.
                    if ( bgwLoop.CancellationPending )
                    {
                        reportProgressEvent.Set();
                        swapBuffersEvent.Set();
                        return;
                    }

                    // A missing scene, control or context, or a control that is disposed or
                    // disposing, cancels the loop and releases both waits.
                    if ( TargetScene == null )
                    {
                        bgwLoop.CancelAsync();
                        swapBuffersEvent.Set();
                        reportProgressEvent.Set();
                        return;
                    }

                    if ( TargetScene.RenderingGLSControl == null )
                    {
                        bgwLoop.CancelAsync();
                        swapBuffersEvent.Set();
                        reportProgressEvent.Set();
                        return;
                    }

                    if ( TargetScene.RenderingControl.IsDisposed || TargetScene.RenderingControl.Disposing )
                    {
                        bgwLoop.CancelAsync();
                        swapBuffersEvent.Set();
                        reportProgressEvent.Set();
                        return;
                    }

                    RenderingContext context = TargetScene.Context;
                    if ( context == null )
                    {
                        bgwLoop.CancelAsync();
                        swapBuffersEvent.Set();
                        reportProgressEvent.Set();
                        return;
                    }

                    // A positive swap interval lets the buffer swap pace frames, so the timer's
                    // own wait is turned off; it is turned back on when the interval drops to
                    // zero. The flag is only written when it differs.
                    bool swapInterval = context.SwapInterval > 0;
                    if ( swapInterval && !fpsTimer.DisableWaitFrame )
                    {
                        fpsTimer.DisableWaitFrame = true;
                    }
                    else if ( !swapInterval && fpsTimer.DisableWaitFrame )
                    {
                        fpsTimer.DisableWaitFrame = false;
                    }

                    try
                    {
                        TargetScene.Context.MakeCurrent();
                    }
                    catch ( Exception ex )
                    {
                        bgwLoop.CancelAsync();
                        swapBuffersEvent.Set();
                        reportProgressEvent.Set();
                        // Cancels the loop and releases both waits before wrapping the failure, so
                        // the worker does not stay blocked.
                        throw new Exception( "OepnGL rendering context MakeCurrent() failed.", ex );
                    }

                    try
                    {
                        // Makes the context current again and calls the scene's RenderScene.
                        UpdateFrame();
                    }
                    catch ( Exception ex )
                    {
                        bgwLoop.CancelAsync();
                        swapBuffersEvent.Set();
                        throw new Exception( "Rendering to target control failed.", ex );
                    }
                    finally
                    {
                        reportProgressEvent.Set();
                    }

                    // The worker has already been released by the finally block; its next render
                    // request still waits on the swapBuffersEvent set after this swap.
                    SwapBuffers();
                    swapBuffersEvent.Set();
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// Raised on the same context as ProgressChanged once DoWork has returned.
        /// </summary>
        private void bgWorker_RunWorkerCompleted( Object sender, RunWorkerCompletedEventArgs e )
        {
            OnLoopStoped();
        }

        #endregion

        #region Render Loop 컨트롤 (public)

        /// <summary>
        /// Does nothing while a loop is already running; otherwise it raises LoopStarting before
        /// the worker starts.
        /// </summary>
        public void StartAsync()
        {
            if ( !bgwLoop.IsBusy )
            {
                OnLoopStarting();
                bgwLoop.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Resume follows CancelAsync so that a suspended loop wakes and sees the pending
        /// cancellation.
        /// </summary>
        public void StopAsync()
        {
            if ( bgwLoop.IsBusy )
            {
                bgwLoop.CancelAsync();
                Resume();
            }
        }

        /// <summary>
        /// The timer is reset right after the stop is requested, while the worker may still be
        /// finishing its last iteration.
        /// </summary>
        public void ResetAsync()
        {
            StopAsync();
            fpsTimer.Reset();
        }

        /// <summary>
        /// Takes effect only when the loop next reaches loopSuspendEvent.WaitOne at the top of an
        /// iteration.
        /// </summary>
        public void SuspendAsync()
        {
            loopSuspendEvent.Reset();
            isAnimationLoopSuspended = true;
        }

        public void Resume()
        {
            loopSuspendEvent.Set();
            isAnimationLoopSuspended = false;
        }

        private Boolean isAnimationLoopSuspended = false;
        public Boolean IsSuspended
        {
            get
            {
                return isAnimationLoopSuspended;
            }
        }

        #endregion

        #region FrameRenderingRequest 컨트롤 (protected)

        /// <summary>
        /// While the loop runs it renders by itself, so on-demand requests are ignored; otherwise
        /// the frame is drawn and swapped at once on the caller's thread.
        /// </summary>
        protected override void OnFrameRenderingRequested()
        {
            if ( AnimationLoopRunning )
            {
                return;
            }
            UpdateFrame();
            SwapBuffers();
        }

        #endregion
    }
}
