/*
 * Two SourceGrid cell controllers pass user actions to the static InitializeDevicesNames class.
 * PopupMenu shows a context menu on right-button release and sends the clicked cell plus a choice
 * code to UpdateName. InitCellExit sets that class's changesMade flag on any value change.
 */
using System;

using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using System.Windows.Forms;
using System.Management;


namespace ShawshankLibrary
{
	public class PopupMenu : SourceGrid.Cells.Controllers.ControllerBase
	{
		/// <summary>
		/// Saved at right-click because the menu handlers get no cell context; each new right-click
		/// overwrites them.
		/// </summary>
		private int row;
		private int column;
		private ContextMenu menu = new ContextMenu();

		public PopupMenu()
		{
			menu.MenuItems.Add("Use Serial Number", UseSerialNumber_Click);
			menu.MenuItems.Add("Use Device Info", UseDeviceInfo_Click);
            menu.MenuItems.Add("Clear", Clear_Click);
		}

		public override void OnMouseUp(CellContext sender, MouseEventArgs e)
		{
			base.OnMouseUp(sender, e);

			if (e.Button == MouseButtons.Right)
			{
				row = sender.Position.Row;
				column = sender.Position.Column;

				// Show takes a point relative to the control passed, here the grid.
				menu.Show(sender.Grid, new System.Drawing.Point(e.X, e.Y));
			}
		}

		private void UseSerialNumber_Click(object sender, System.EventArgs e)
		{
			// Codes 0, 1 and 2 match the menu items in the order the constructor adds them.
			InitializeDevicesNames.UpdateName(row, column, 0);
		}

		private void UseDeviceInfo_Click(object sender, System.EventArgs e)
		{
            InitializeDevicesNames.UpdateName(row, column, 1);
		}

		private void Clear_Click(object sender, System.EventArgs e)
		{
            InitializeDevicesNames.UpdateName(row, column, 2);
		}		
	}
	
	public class InitCellExit : SourceGrid.Cells.Controllers.ControllerBase
	{
		public override void OnValueChanged(CellContext sender, EventArgs e)
		{
			base.OnValueChanged(sender, e);
            InitializeDevicesNames.changesMade = true;
		}
	}
}
