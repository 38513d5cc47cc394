namespace GLSharp
{
    /// <summary>
    /// 프레임을 그리도록 요청하면 그 즉시 그리는 컨트롤러 입니다.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute( false )]
    public class ImmediateFrameController : Scene.SceneFrameController
    {
        /// <summary>
        /// Rendering and the swap happen on the calling thread, in that order, so the new frame
        /// appears right away.
        /// </summary>
        protected override void OnFrameRenderingRequested()
        {
            UpdateFrame();
            SwapBuffers();
        }
    }
}
