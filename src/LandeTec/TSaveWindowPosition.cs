/*
 * Remembers a form's normal bounds and window state for each monitor setup, stored as text records
 * in DisplayPosition and keyed by the summed size of all screens. SetForm restores the record that
 * matches the current setup, then hooks FormClosing so that SaveWindowPosition writes the record
 * back when the form closes. A record is added the first time a setup is seen and overwritten
 * after that. Each record reads "WxH,state,left,top,width,height".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace LandeTec
{
  public class TSaveWindowPosition
  {
    public void SaveWindowPosition(Form frm)
    {
      Size totalDim = GetTotalScreensDimension();
      // The key adds up every screen's width and height, so screens of 1920x1080 and 1280x1024
      // give "3200x2104".
      String tdim = totalDim.Width + "x"+totalDim.Height;
      int resId = GetWindowPositionId(tdim);

      //save value to restore it after we retrieved the form dimension
      FormWindowState wState = frm.WindowState;

      //Init form position
      frm.SuspendLayout();
      // A maximized or minimized form does not report its normal size in Bounds, so it is switched
      // to Normal before reading them and switched back afterwards.
      if (wState != FormWindowState.Normal)
      {
        frm.WindowState = FormWindowState.Normal;   
      }
      Rectangle fPos = frm.Bounds;

      // A minimized state is stored as Normal, so the form never reopens minimized.
      if (wState == FormWindowState.Minimized)
        tdim += "," + (int)FormWindowState.Normal;
      else
        tdim += "," + (int)wState;

      tdim += "," + fPos.Left + "," + fPos.Top + "," + fPos.Width + "," + fPos.Height;

      frm.WindowState = wState;
      frm.ResumeLayout();

      //save values
      if (resId < 0)
        DisplayPosition.Add(tdim);
      else
        DisplayPosition[resId] = tdim;
    } 

    public bool RestoreWindowPosition(Form frm)
    {
      Size totalDim = GetTotalScreensDimension();
      String tdim = totalDim.Width + "x" + totalDim.Height;
      int resId = GetWindowPositionId(tdim);

      if (resId >= 0)
      {
        // A malformed record is ignored, but the method still returns true because a record was
        // found.
        try
        {
          String[] values = DisplayPosition[resId].Split(new char[] { ',' });
          // Fields 2 to 5 are left, top, width and height, and field 0 is the screen key.
          Rectangle fPos = new Rectangle(int.Parse(values[2]), int.Parse(values[3]), int.Parse(values[4]), int.Parse(values[5]));
          FormWindowState wState = (FormWindowState)int.Parse(values[1]);

          if (wState != FormWindowState.Maximized)
           ValidateScreenPosition(ref fPos);

          frm.SuspendLayout();
          frm.Bounds = fPos;
          frm.WindowState = wState;
          frm.ResumeLayout();
        }
        catch { }
        return true;
      }
      return false;
    }

    /*Making sure we are within a screen. No matter what the dimension of the screen are. */
    private void ValidateScreenPosition(ref Rectangle Pos)
    {
      foreach (Screen s in Screen.AllScreens)
      {
        // Only the top-left corner is tested. When that corner lies on no screen, the window is
        // moved to fill the primary screen.
        bool correctX = (Pos.X >= s.Bounds.X) && (Pos.X < s.Bounds.X + s.Bounds.Width);
        bool correctY = (Pos.Y >= s.Bounds.Y) && (Pos.Y < s.Bounds.Y + s.Bounds.Height);

        if (correctX && correctY)
          return;
      }

      Pos = Screen.PrimaryScreen.Bounds;
    }

    /*Check if there is already a window position saved for the current screen setting. */
    private int GetWindowPositionId(String res)
    {
      // The trailing comma keeps the key "1920x108" from matching a record keyed "1920x1080".
      res += ",";
      for (int i = 0; i < DisplayPosition.Count; i++)
      {
        if (DisplayPosition[i].StartsWith(res))
          return i;
      }
      return -1;
    }
    private Size GetTotalScreensDimension()
    {
      Size res = new Size();  //initial res (0,0) 
      foreach (Screen s in Screen.AllScreens)
      {
        res.Width += s.Bounds.Width;
        res.Height += s.Bounds.Height;
      }
      return res;
    }

    /*KEEP A TAB ON THE POSITION OF THE FORM */
    public List<String> DisplayPosition = new List<string>();

    public void SetForm(Form frm)
    {
      RestoreWindowPosition(frm);
      frm.FormClosing += new FormClosingEventHandler(frm_FormClosing);
    }

    void frm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (sender is Form)
      {
        SaveWindowPosition(sender as Form);
      }
    }
  }
}
