// Stand-in for the avifil32-based AviWriter (Windows' AVIFile API) that Movie uses to export
// the animation: it writes an uncompressed RIFF AVI (24-bit DIB frames) with plain file I/O.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace wallstat1
{
    public class AviWriter
    {
        private BinaryWriter bw;
        private Bitmap bitmap;
        private int width, height, stride;
        private long moviStart;
        private List<int> offsets = new List<int>();

        /// <summary>
        /// Creates the file and returns the bitmap the caller fills (24bpp, BGR rows bottom-up as
        /// a DIB stores them) before each AddFrame.
        /// </summary>
        public Bitmap Open(string fileName, uint fps, int w, int h)
        {
            width = w;
            height = h;
            stride = (w * 3 + 3) & ~3;
            bitmap = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            bw = new BinaryWriter(File.Create(fileName));

            Fourcc("RIFF"); bw.Write(0); Fourcc("AVI ");
            Fourcc("LIST"); bw.Write(4 + 64 + 12 + 64 + 48); Fourcc("hdrl");
            // MainAVIHeader: frame time, rate, flags (has index), frames, streams, buffer, size
            Fourcc("avih"); bw.Write(56);
            bw.Write((int)(1000000 / fps)); bw.Write((int)(stride * h * fps)); bw.Write(0);
            bw.Write(0x10); bw.Write(0); bw.Write(0); bw.Write(1); bw.Write(stride * h);
            bw.Write(w); bw.Write(h); bw.Write(new byte[16]);
            Fourcc("LIST"); bw.Write(4 + 64 + 48); Fourcc("strl");
            // AVIStreamHeader: video, uncompressed, rate fps/1, length, buffer, frame rectangle
            Fourcc("strh"); bw.Write(56);
            Fourcc("vids"); Fourcc("DIB "); bw.Write(0); bw.Write(0); bw.Write(0);
            bw.Write(1); bw.Write((int)fps); bw.Write(0); bw.Write(0); bw.Write(stride * h);
            bw.Write(-1); bw.Write(0);
            bw.Write((short)0); bw.Write((short)0); bw.Write((short)w); bw.Write((short)h);
            // BITMAPINFOHEADER: positive height = bottom-up rows
            Fourcc("strf"); bw.Write(40);
            bw.Write(40); bw.Write(w); bw.Write(h); bw.Write((short)1); bw.Write((short)24);
            bw.Write(0); bw.Write(stride * h); bw.Write(0); bw.Write(0); bw.Write(0); bw.Write(0);
            Fourcc("LIST"); bw.Write(0);
            moviStart = bw.BaseStream.Position;
            Fourcc("movi");
            return bitmap;
        }

        /// <summary>
        /// Appends the bitmap's current pixels as the next frame.
        /// </summary>
        public void AddFrame()
        {
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            byte[] frame = new byte[stride * height];
            for (int r = 0; r < height; r++)
                Marshal.Copy(data.Scan0 + r * data.Stride, frame, r * stride, width * 3);
            bitmap.UnlockBits(data);
            offsets.Add((int)(bw.BaseStream.Position - moviStart));
            Fourcc("00db"); bw.Write(frame.Length); bw.Write(frame);
        }

        /// <summary>
        /// Writes the index and the sizes and frame counts left open, and closes the file.
        /// </summary>
        public void Close()
        {
            long moviEnd = bw.BaseStream.Position;
            Fourcc("idx1"); bw.Write(offsets.Count * 16);
            foreach (int offset in offsets)
            {
                Fourcc("00db"); bw.Write(0x10); bw.Write(offset); bw.Write(stride * height);
            }
            long end = bw.BaseStream.Position;
            Patch(4, (int)(end - 8));
            Patch(12 + 12 + 8 + 16, offsets.Count);           // avih frames
            Patch(12 + 12 + 64 + 12 + 8 + 32, offsets.Count); // strh length
            Patch(moviStart - 4, (int)(moviEnd - moviStart));
            bw.Close();
        }

        private void Fourcc(string code)
        {
            bw.Write(Encoding.ASCII.GetBytes(code));
        }

        private void Patch(long position, int value)
        {
            bw.BaseStream.Position = position;
            bw.Write(value);
            bw.BaseStream.Position = bw.BaseStream.Length;
        }
    }
}
