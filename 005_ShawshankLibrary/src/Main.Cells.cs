/*
 * Provides small helpers for the library form's grid and menus: a SourceGrid click controller that
 * just calls the base handler, paired handlers that switch a menu item's text colour as its
 * drop-down opens and closes, an I-beam cell cursor, and a record pairing a column number with a
 * show flag.
 */
using System;
using System.IO.Ports;
using System.Drawing;
using System.Data.SQLite;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Drawing.Drawing2D;
using System.Net.Mail;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using System.Windows.Forms.DataVisualization.Charting;
namespace ShawshankLibrary
{
	public partial class Main : Form
	{
		public class CellClickEvent : SourceGrid.Cells.Controllers.ControllerBase
		{
			public override void OnClick(CellContext sender, System.EventArgs e)
			{
				base.OnClick(sender, e);
			}
		}

		private static void MenuDropDownOpened(object o, System.EventArgs args)
		{
			// The test is for the exact type, so a subclass of ToolStripMenuItem is ignored as
			// well as any other sender.
			if (o.GetType() != typeof(System.Windows.Forms.ToolStripMenuItem)) return;
			((System.Windows.Forms.ToolStripMenuItem)o).ForeColor =
				System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlText);
		}
		private static void MenuDropDownClosed(object o, System.EventArgs args)
		{
			// Sets the light grey fixed colour; MenuDropDownOpened restores the system ControlText colour, so the
			// pair toggles between them.
			if (o.GetType() != typeof(System.Windows.Forms.ToolStripMenuItem)) return;
			((System.Windows.Forms.ToolStripMenuItem)o).ForeColor =
				System.Drawing.Color.FromArgb(226, 226, 225);
		}
	  }

	public class CellCursor : MouseCursor
	{
		public CellCursor() : base(System.Windows.Forms.Cursors.IBeam, true)
		{
		}
	}

	public class ColumnShowColumnNumber
	{
		public bool Show { get; set; }
		public int ColumnNumber { get; set; }
		public string Definition { get; set; }
		public ColumnShowColumnNumber(bool show, int columnNumber)
		{
			Show = show;
			ColumnNumber = columnNumber;
			// Definition starts empty rather than null, so callers can read it before they set it.
			Definition = "";
		}	
	}
}
