/*
 * Reads one depth value from the previous frame's depth texture near a given pixel.
 * TryReadPreviousDepthAtPixel clamps the pixel into the viewport, tries the center and up to eight
 * neighbors nearest first, and keeps the closest usable sample. Each sample goes through
 * TryReadDepthTexel. It attaches the texture to a temporary framebuffer, reads one float with
 * glReadPixels, then deletes the framebuffer and rebinds the one bound before. EnsureFboApi
 * resolves the framebuffer entry points once through wglGetProcAddress, and every read is refused
 * if that failed.
 */
using System;
using System.Runtime.InteropServices;
using Rhino.Runtime;
using ghgl.PlatformGL;

namespace ghgl
{
  internal static class DepthReadbackHelper
  {
    private const uint GL_FRAMEBUFFER = 0x8D40;
    private const uint GL_FRAMEBUFFER_BINDING = 0x8CA6;
    private const uint GL_DEPTH_ATTACHMENT = 0x8D00;
    private const uint GL_TEXTURE_2D = 0x0DE1;
    private const uint GL_FRAMEBUFFER_COMPLETE = 0x8CD5;
    private const uint GL_DEPTH_COMPONENT = 0x1902;
    private const uint GL_FLOAT = 0x1406;
    private const uint GL_NONE = 0x0;

    // We can't DllImport glFramebuffer* on Windows reliably (they are extension-loaded), so load via wglGetProcAddress.
    private static bool _fboLoaded = false;
    /// <summary>
    /// Static, so a failed lookup is remembered and never retried while the process runs.
    /// </summary>
    private static bool _fboLoadTried = false;
    /// <summary>
    /// These stay null until EnsureFboApi succeeds; TryReadDepthTexel invokes them without checks,
    /// so it is only reached after that check passes.
    /// </summary>
    private static glGenFramebuffersProc _glGenFramebuffers;
    private static glDeleteFramebuffersProc _glDeleteFramebuffers;
    private static glBindFramebufferProc _glBindFramebuffer;
    private static glFramebufferTexture2DProc _glFramebufferTexture2D;
    private static glCheckFramebufferStatusProc _glCheckFramebufferStatus;

    [DllImport("opengl32.dll", EntryPoint="glGetIntegerv")]
    private static extern void glGetIntegerv(uint pname, out int data);

    [DllImport("opengl32.dll", EntryPoint="glReadPixels")]
    private static extern void glReadPixels(int x, int y, int width, int height, uint format, uint type, IntPtr data);

    [DllImport("opengl32.dll", EntryPoint="glReadBuffer")]
    private static extern void glReadBuffer(uint mode);

    [DllImport("opengl32.dll", EntryPoint="glDrawBuffer")]
    private static extern void glDrawBuffer(uint mode);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void glGenFramebuffersProc(int n, out uint framebuffers);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void glDeleteFramebuffersProc(int n, ref uint framebuffers);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void glBindFramebufferProc(uint target, uint framebuffer);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void glFramebufferTexture2DProc(uint target, uint attachment, uint textarget, uint texture, int level);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate uint glCheckFramebufferStatusProc(uint target);

    private static bool EnsureFboApi()
    {
      if (_fboLoaded) return true;
      if (_fboLoadTried) return false;
      _fboLoadTried = true;

      _glGenFramebuffers = LoadProc<glGenFramebuffersProc>("glGenFramebuffers") ?? LoadProc<glGenFramebuffersProc>("glGenFramebuffersEXT");
      _glDeleteFramebuffers = LoadProc<glDeleteFramebuffersProc>("glDeleteFramebuffers") ?? LoadProc<glDeleteFramebuffersProc>("glDeleteFramebuffersEXT");
      _glBindFramebuffer = LoadProc<glBindFramebufferProc>("glBindFramebuffer") ?? LoadProc<glBindFramebufferProc>("glBindFramebufferEXT");
      _glFramebufferTexture2D = LoadProc<glFramebufferTexture2DProc>("glFramebufferTexture2D") ?? LoadProc<glFramebufferTexture2DProc>("glFramebufferTexture2DEXT");
      _glCheckFramebufferStatus = LoadProc<glCheckFramebufferStatusProc>("glCheckFramebufferStatus") ?? LoadProc<glCheckFramebufferStatusProc>("glCheckFramebufferStatusEXT");

      // Each function may come from its core or its EXT name independently, but all five must
      // resolve or the API counts as unavailable.
      _fboLoaded = (_glGenFramebuffers != null) && (_glDeleteFramebuffers != null) && (_glBindFramebuffer != null)
                   && (_glFramebufferTexture2D != null) && (_glCheckFramebufferStatus != null);
      return _fboLoaded;
    }

    private static T LoadProc<T>(string name) where T : class
    {
      var ptr = IntPtr.Zero;
      // Off Windows the pointer stays zero, so every lookup returns null and depth reads always
      // fail.
      if (HostUtils.RunningOnWindows)
        ptr = WindowsGL.wglGetProcAddress(name);
      // Per MSDN, 0, 1, 2, 3, or -1 indicates failure.
      if (ptr == IntPtr.Zero || ptr == new IntPtr(1) || ptr == new IntPtr(2) || ptr == new IntPtr(3) || ptr == new IntPtr(-1))
        return null;

      try
      {
        return Marshal.GetDelegateForFunctionPointer(ptr, typeof(T)) as T;
      }
      catch
      {
        return null;
      }
    }

    // Offsets: 0,0 -> 1,0 -> -1,0 -> 0,1 -> 0,-1 -> diagonals.
    private static readonly (int dx, int dy)[] _sampleOffsetsRadius1 = new (int, int)[]
    {
      (0,0),
      (1,0), (-1,0), (0,1), (0,-1),
      (1,1), (1,-1), (-1,1), (-1,-1)
    };

    /// <summary>
    /// Reads the previous frame's depth texture and returns the valid depth sample
    /// closest to (x,y). Leaves 1.0 on failure.
    /// Depth is assumed to be in [0,1].
    /// </summary>
    public static bool TryReadPreviousDepthAtPixel(GLShaderComponentBase component, int x, int y, int viewportWidth, int viewportHeight, out float depth01, int searchRadiusPx = 1)
    {
      // Preset to 1 so that every false return leaves that value.
      depth01 = 1f;
      if (component == null) return false;
      if (viewportWidth <= 0 || viewportHeight <= 0) return false;

      if (!EnsureFboApi())
        return false;

      var ptrDepth = PerFrameCache.GetPreviousDepthPtr(component);
      // A zero pointer or a zero texture handle means there is no previous depth texture to read.
      if (ptrDepth == IntPtr.Zero)
        return false;
      uint depthTexHandle = Rhino7NativeMethods.RhTexture2dHandle(ptrDepth);
      if (depthTexHandle == 0)
        return false;
      // Clamps into the viewport, e.g. x = -3 becomes 0 and x = width becomes width - 1.
      if (x < 0) x = 0;
      if (y < 0) y = 0;
      if (x >= viewportWidth) x = viewportWidth - 1;
      if (y >= viewportHeight) y = viewportHeight - 1;

      // Any positive radius uses the same fixed 3x3 set, so larger radii search no further; zero
      // or less reads only the center.
      var offsets = (searchRadiusPx > 0) ? _sampleOffsetsRadius1 : new[] { (0, 0) };

      // The valid sample closest to the center pixel wins; samples at the far plane are skipped.
      float bestD = 1f;
      bool found = false;
      int bestDist = int.MaxValue;
      foreach (var (dx, dy) in offsets)
      {
        int sx = x + dx;
        int sy = y + dy;
        // Neighbors outside the viewport are skipped, so edge and corner pixels test fewer
        // samples.
        if (sx < 0 || sx >= viewportWidth || sy < 0 || sy >= viewportHeight) continue;

        // A failed read, a negative value, or a value of 0.999999 or more does not count as a hit.
        if (!TryReadDepthTexel(depthTexHandle, sx, sy, out float d) || d < 0.0f || d >= 0.999999f)
          continue;

        // Squared distance is 0 for the center, 1 for axis neighbors and 2 for diagonals. The
        // offsets run in that order and a tie needs strictly less to replace, so the first valid
        // sample of the nearest ring wins.
        int dist = dx * dx + dy * dy;
        if (!found || dist < bestDist)
        {
          found = true;
          bestD = d;
          bestDist = dist;
          if (dist == 0) break;
        }
      }
      if (!found) return false;

      depth01 = bestD;
      return true;
    }

    /// <summary>
    /// Creates and destroys a framebuffer on every call, so one pixel lookup may do this up to nine
    /// times.
    /// </summary>
    private static bool TryReadDepthTexel(uint depthTextureHandle, int x, int y, out float depth01)
    {
      depth01 = 1f;
      uint fbo = 0;
      int previousFramebuffer = 0;
      try
      {
        // Save current binding.
        glGetIntegerv(GL_FRAMEBUFFER_BINDING, out previousFramebuffer);

        // Create and bind a temp FBO with depth attachment = submitted depth texture.
        _glGenFramebuffers(1, out fbo);
        // Early returns still pass through the outer finally block, which rebinds the saved
        // framebuffer.
        if (fbo == 0) return false;

        _glBindFramebuffer(GL_FRAMEBUFFER, fbo);
        _glFramebufferTexture2D(GL_FRAMEBUFFER, GL_DEPTH_ATTACHMENT, GL_TEXTURE_2D, depthTextureHandle, 0);

        // The framebuffer has only a depth attachment, so draw and read buffers are set to none to
        // let it be complete. These settings belong to the temporary framebuffer, not the saved
        // one.
        glDrawBuffer(GL_NONE);
        glReadBuffer(GL_NONE);

        uint status = _glCheckFramebufferStatus(GL_FRAMEBUFFER);
        if (status != GL_FRAMEBUFFER_COMPLETE) return false;

        float[] pixel = new float[1];
        // Pinned so the native call can write into the managed array; the inner finally frees it
        // even if the read throws.
        GCHandle pinned = GCHandle.Alloc(pixel, GCHandleType.Pinned);
        try
        {
          // Coordinates go to GL unchanged, so y must already count from the bottom row, as GL
          // window coordinates do.
          glReadPixels(x, y, 1, 1, GL_DEPTH_COMPONENT, GL_FLOAT, pinned.AddrOfPinnedObject());
        }
        finally
        {
          pinned.Free();
        }

        depth01 = pixel[0];
        return true;
      }
      catch
      {
        return false;
      }
      finally
      {
        try
        {
          if (fbo != 0)
          {
            uint fboToDelete = fbo;
            // Copied into a local because the delegate takes the framebuffer name by ref.
            _glDeleteFramebuffers(1, ref fboToDelete);
          }
        }
        catch
        {
          // ignore
        }

        // Rebinds whatever framebuffer was bound before, or 0 if none was; a negative value from
        // the query is treated as 0.
        try
        {
          // Restore binding (best-effort).
          _glBindFramebuffer(GL_FRAMEBUFFER, (uint)Math.Max(0, previousFramebuffer));
        }
        catch
        {
          // ignore
        }
      }
    }
  }
}
