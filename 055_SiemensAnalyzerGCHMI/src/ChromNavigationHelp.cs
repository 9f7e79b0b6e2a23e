/*
 * Loads a bitmap embedded as a manifest resource when the window handle is created, sizes the
 * control to match it, and draws it at the top-left corner on every paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace Siemens.Analyzer.GC.HMI
{
    public class ChromNavigationHelp : Control
    {
        private Bitmap _bitmap;

         protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            Assembly assembly = Assembly.GetExecutingAssembly();
            System.IO.Stream imageStream = assembly.GetManifestResourceStream("Siemens.Analyzer.GC.HMI.ChromNavigationHelp.bmp");

            _bitmap = new Bitmap(imageStream);
            Height = _bitmap.Height;
            Width = _bitmap.Width;
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(_bitmap, 0, 0);
        }
    }
}
