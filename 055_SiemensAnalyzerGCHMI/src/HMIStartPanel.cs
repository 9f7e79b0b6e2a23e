/*
 * Paints a splash panel with a title line, a product line, the HMI version and, when set, a
 * connection status and retry count, each drawn from the panel's horizontal midpoint on stacked
 * rows. The two status values are set through properties that invalidate the panel, so the next
 * OnPaint redraws them. An empty status hides both the status line and the retry line.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Siemens.MelveTra.GC.ChartControl;


namespace Siemens.Analyzer.GC.HMI
{
    public class HMIStartPanel : Panel
    {
	    private string _connectionStatus = "";
	    private int _connectionRetryAttempt = 0;
	
	    protected override void OnPaint( PaintEventArgs e )
	    {
		    base.OnPaint( e );
		
		    // Rows are placed in tenths of the height: with Height 300, dy is 30 and the lines sit
		    // at y 60, 120, 165, 207 and 240.
		    int dy = this.Height / 10;
		    float linerotation = 0;
		
		    // Width / 320 is integer division done before the float conversion, so a 640-wide
		    // panel gives 2 and any width from 320 to 639 gives 1; every font height below is
		    // multiplied by this.
		    float sf = this.Width / 320;

            string fontName = "Siemens Sans";
		    float fontHeight = 48 * sf;
		    Win32.LOGFONT logFont = Win32.CreateLogFont( e.Graphics, fontName, fontHeight, Win32.FontWeight.FW_BOLD, linerotation );		
		
		    string text = "SIEMENS";
		    Size s = Win32.GetTextSize( e.Graphics, logFont, text );
		
		    Point p = new Point( this.Width / 2, dy * 2 );
		    Color color = Color.FromArgb( 2, 158, 158 );
		    Win32.DrawText( e.Graphics, text, p, logFont, color );

		    text = "Maxum II";
		    fontHeight = 20 * sf;
		    logFont = Win32.CreateLogFont( e.Graphics, fontName, fontHeight, Win32.FontWeight.FW_BOLD, linerotation );
		    s = Win32.GetTextSize( e.Graphics, logFont, text );
		    p.Y = dy * 4;
		    color = Color.Black;
		    Win32.DrawText( e.Graphics, text, p, logFont, color );
		
		    text = "HMI " + LocalHMIForm.GetHMIVersion();
		    fontHeight = 14 * sf;
		    logFont = Win32.CreateLogFont( e.Graphics, fontName, fontHeight, Win32.FontWeight.FW_BOLD, linerotation );
		    s = Win32.GetTextSize( e.Graphics, logFont, text );
		    p.Y = (int)(dy * 5.5);
		    Win32.DrawText( e.Graphics, text, p, logFont, color );
		
		    if( _connectionStatus.Length > 0 )
		    {
			    fontHeight = 10 * sf;
			    logFont = Win32.CreateLogFont( e.Graphics, fontName, fontHeight, Win32.FontWeight.FW_BOLD, linerotation );
			    s = Win32.GetTextSize( e.Graphics, logFont, _connectionStatus );
			    p.Y = (int)(dy * 6.9);
			    Win32.DrawText( e.Graphics, _connectionStatus, p, logFont, color );
			
			    // The retry line is nested inside the status check, so it only shows while a
			    // status is present and the count is above zero.
			    if( _connectionRetryAttempt > 0 )
			    {
				    string retryText = "Connection retry attempt #" + _connectionRetryAttempt.ToString();
				    fontHeight = 8 * sf;
				    logFont = Win32.CreateLogFont( e.Graphics, fontName, fontHeight, Win32.FontWeight.FW_BOLD, linerotation );
				    s = Win32.GetTextSize( e.Graphics, logFont, retryText );
				    p.Y = dy * 8;
				    Win32.DrawText( e.Graphics, retryText, p, logFont, color );
			    }
		    }

	    }

	
	    public string ConnectionStatus
	    {
		    get { return _connectionStatus; }
		    set 
		    {
			    _connectionStatus = value;
			    // Invalidate queues a repaint, so the new status appears on the next OnPaint
			    // without the caller redrawing.
			    this.Invalidate();
		    }
	    }

	    public int ConnectionRetryAttempt
	    {
		    get { return _connectionRetryAttempt; }
		    set 
		    {
			    _connectionRetryAttempt = value;
			    this.Invalidate();
		    }
	    }

	
	    private void debugbutton_Click(object sender, EventArgs e)
	    {
	
	    }

    }
}
