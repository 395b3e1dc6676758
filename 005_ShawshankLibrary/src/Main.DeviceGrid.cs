/*
 * Keeps a SourceGrid table of connected devices in step with the Device objects reported by a
 * background detection loop. StartDeviceChecker wires the loop's callbacks. New devices are queued
 * in _devicesToAddToGrid. Devices that reach the third callback are added to _devices under
 * _deviceLock and get their checkbox refreshed on the UI thread. Errors mark a device as not
 * functioning and pass it to a problem window. CheckDevices drains that queue through
 * AddDeviceToGrid, drops rows whose device stopped functioning, refreshes rows through
 * UpdateDeviceGridFromDevice or direct status and progress writes, handles any filename left in
 * Operators.PipeFilename, and tunes tmrCheckDevices.Interval. Each row carries its Device in the
 * row tag and its progress bar in the column 4 cell tag, and row 0 is a header that every row loop
 * skips.
 */
using Newtonsoft.Json;
using Shawshank;
using ShawshankLibrary.Controls;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ShawshankLibrary
{
    public partial class Main : Form
    {
        /// <summary>
        /// Adds a new device to the grid.
        /// </summary>
        /// <param name="device">Device object to add to the grid.</param>
        /// <returns>The row index in the grid where the device was added.</returns>
        private Int32 AddDeviceToGrid(Device device)
        {
            // Appends an empty row at the end, so the new row is always the last one and its index
            // is the row count minus one.
            gridDevices.Rows.Insert(gridDevices.Rows.Count);
            Int32 rowIndex = gridDevices.Rows.Count - 1;

            // to prevent attempted deletion of non-functioning devices above, tag each row with its device
            gridDevices.Rows[rowIndex].Tag = device;
            // The select checkbox copies the value of the header cell at row 0, column 0, so a new
            // device starts ticked only if that cell is ticked. A device that does not allow
            // interaction always starts unticked and, by the next line, cannot be edited.
            gridDevices[rowIndex, 0] = new SourceGrid.Cells.CheckBox(null, device.AllowInteraction ? (Boolean)gridDevices[0, 0].Value : false);
            gridDevices[rowIndex, 0].Editor.EnableEdit = device.AllowInteraction;

            // Create an eventhandler for the checkbox.
            CustomEvents ce = new CustomEvents();
            ce.Click += ClickDevice;
            gridDevices[rowIndex, 0].Controller.AddController(ce);
            // Row height and the checkbox column width are set through this cell, so every added
            // row sets column 0 back to 24 pixels.
            gridDevices[rowIndex, 0].Row.Height = 27;
            gridDevices[rowIndex, 0].Column.Width = 24;

            // Add the mouse click event for the select checkbox so we can propagate to the rest of the selected rows
            CellClickEvent ccECheckBox = new CellClickEvent();
            gridDevices[rowIndex, 0].AddController(ccECheckBox);

            // Column 1 stays blank here; UpdateDeviceGridFromDevice later replaces it with a cell
            // holding the device type.
            gridDevices[rowIndex, 1] = new SourceGrid.Cells.Cell("", typeof(String));

            gridDevices[rowIndex, 2] = new SourceGrid.Cells.Cell(device.SerialNumber, typeof(String));

            // Column 3 holds the status text; CheckDevices may later swap this cell for a Link
            // once a download completes.
            gridDevices[rowIndex, 3] = new SourceGrid.Cells.Cell(device.Status, typeof(String));

            // Create Progress Bar
            gridDevices[rowIndex, 4] = new SourceGrid.Cells.Cell("");
            // The progress bar is a real control rather than cell drawing: the cell stays empty
            // and the control is placed over it through a LinkedControlValue.
            ColoredProgressBar pBar = new ColoredProgressBar();

            pBar.Margin = pBar.Padding = new Padding(0, 5, 0, 5);
            // ProgressColorForDevice sets the bar's colours before the bar is linked to the cell.
            ProgressColorForDevice(pBar);

            // The bar is kept in the cell tag so CheckDevices can copy progress into it and find
            // its LinkedControlValue when the row is removed.
            gridDevices[rowIndex, 4].Tag = pBar;

            // tie in the progress bar
            LinkedControlValue pLink = new LinkedControlValue(pBar, new Position(rowIndex, 4));
            gridDevices.LinkedControls.Add(pLink);
            // deviceProgressBarControl keeps its own list of the links, appended together with
            // each appended row. CheckDevices uses this list to renumber positions after a row is
            // removed.
            deviceProgressBarControl.Add(pLink);

            gridDevices[rowIndex, 5] = new SourceGrid.Cells.Cell(device.FirmwareDisplay, typeof(String));

            gridDevices[rowIndex, 6] = new SourceGrid.Cells.Cell("", typeof(string));
            // Column 6 gets a TextBox editor whose converter formats doubles with the pattern
            // #.00. The editor is made non-editable here, which is why the loop below skips column
            // 6.
            SourceGrid.Cells.Editors.TextBox btb = new SourceGrid.Cells.Editors.TextBox(typeof(double));
            DevAge.ComponentModel.Converter.NumberTypeConverter myConvert = new DevAge.ComponentModel.Converter.NumberTypeConverter(typeof(double));
            myConvert.Format = "#.00";
            btb.TypeConverter = myConvert;
            btb.EnableEdit = false;
            gridDevices[rowIndex, 6].Editor = btb;

            gridDevices[rowIndex, 7] = new SourceGrid.Cells.Cell("", typeof(String));

            gridDevices[rowIndex, 8] = new SourceGrid.Cells.Cell("", typeof(String));

            gridDevices[rowIndex, 9] = new SourceGrid.Cells.Cell("", typeof(String));

            gridDevices[rowIndex, 10] = new SourceGrid.Cells.Cell(device.Name, typeof(String));

            gridDevices[rowIndex, 11] = new SourceGrid.Cells.Cell("", typeof(String));
            gridDevices[rowIndex, 12] = new SourceGrid.Cells.Cell("", typeof(String));
            gridDevices[rowIndex, 13] = new SourceGrid.Cells.Cell("", typeof(String));
            // Column 14 is typed Int32 and starts at 0; UpdateDeviceGridFromDevice writes the axis
            // count here.
            gridDevices[rowIndex, 14] = new SourceGrid.Cells.Cell(0, typeof(Int32));
            gridDevices[rowIndex, 15] = new SourceGrid.Cells.Cell("");
            // Column 15 shows the mode icons. The balloon tooltip controller shows the text
            // UpdateDeviceGridFromDevice puts in ToolTipText, and the cell tag later caches the
            // ModeWord on display.
            ToolTipText ttt = new ToolTipText();
            ttt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
            ttt.IsBalloon = true;
            gridDevices[rowIndex, 15].AddController(ttt);
            gridDevices[rowIndex, 15].ToolTipText = "";

            // Column 16 is a button cell whose Executed event runs btnMoreInfo_Click.
            gridDevices[rowIndex, 16] = new SourceGrid.Cells.Button("More Info...");
            var eButton = new SourceGrid.Cells.Controllers.Button();
            eButton.Executed += btnMoreInfo_Click;
            gridDevices[rowIndex, 16].Controller.AddController(eButton);

            // Makes columns 1 up to ColumnsInDeviceGrid - 1 read-only, apart from the cases below.
            // Column 0 is outside the loop, so the checkbox keeps the edit state set above.
            for (Int32 c = 1; c < ColumnsInDeviceGrid; c++)
            {
                switch (c)
                {
                    // Columns 4, 6 and 15 are left exactly as configured above.
                    case 4:
                    case 6:
                    case 15:
                        continue;
                    // Column 16 exits the switch with break, so its editor stays as the button
                    // cell created it.
                    case 16:
                        break;
                    default:
                        gridDevices[rowIndex, c].Editor.EnableEdit = false;
                        break;
                }
            }
            // Sizes and repaints only the new row, from column 0 to the last column.
            gridDevices.AutoSizeCells(new SourceGrid.Range(rowIndex, 0, rowIndex, gridDevices.ColumnsCount - 1));
            gridDevices.InvalidateRange(new SourceGrid.Range(rowIndex, 0, rowIndex, gridDevices.ColumnsCount - 1));
            // CheckDevices ignores this return value.
            return rowIndex;
        }

        private void HandleGridDevicesBeforeSort(object sender, SortRangeRowsEventArgs e)
        {
        }

        private void HandleGridDevicesAfterSort(object sender, SortRangeRowsEventArgs e)
        {
        }

        /// <summary>
        /// Checks the mode to determine the type of display icon (steps, lux, inclinometer) to show for that Mode.
        /// </summary>
        /// <param name="mode">ModeWord object for the set being displayed in a grid cell.</param>
        /// <returns></returns>
        private MultiImages GenerateImageBasedOnMode(ModeWord mode)
        {
            // imageCounter indexes SubImages. At most one composite image is added, so it is 0
            // when used.
            Int32 imageCounter = 0;
            List<Bitmap> images = new List<Bitmap>();
            Bitmap bitmap = null;
            Int32 width = 0, height = 0;

            MultiImages multiImage = new MultiImages();

            // Each enabled mode flag adds its icon. Width is the sum of icon widths and height is
            // the tallest icon, so the icons sit side by side. For example, Steps, HeartRate and
            // Lux with icons 16 pixels square give a 48 by 16 bitmap.
            if (mode.Steps)
            {
                width += Properties.Resources.walk_16px.Width;
                height = Properties.Resources.walk_16px.Height > height ? Properties.Resources.walk_16px.Height : height;
                images.Add(Properties.Resources.walk_16px);
            }
            if (mode.HeartRate)
            {
                width += Properties.Resources.heart_16px.Width;
                height = Properties.Resources.heart_16px.Height > height ? Properties.Resources.heart_16px.Height : height;
                images.Add(Properties.Resources.heart_16px);
            }
            if (mode.Lux)
            {
                width += Properties.Resources.lightbulb_16px.Width;
                height = Properties.Resources.lightbulb_16px.Height > height ? Properties.Resources.lightbulb_16px.Height : height;
                images.Add(Properties.Resources.lightbulb_16px);
            }
            if (mode.Inclinometer)
            {
                width += Properties.Resources.measure_16px.Width;
                height = Properties.Resources.measure_16px.Height > height ? Properties.Resources.measure_16px.Height : height;
                images.Add(Properties.Resources.measure_16px);
            }
            if (mode.DisplayEnabled)
            {
                width += Properties.Resources.display.Width;
                height = Properties.Resources.display.Height > height ? Properties.Resources.display.Height : height;
                images.Add(Properties.Resources.display);
            }
            if (mode.FlashWhileInActiveMode)
            {
                width += Properties.Resources.flashlight_shine_16px.Width;
                height = Properties.Resources.flashlight_shine_16px.Height > height ? Properties.Resources.flashlight_shine_16px.Height : height;
                images.Add(Properties.Resources.flashlight_shine_16px);
            }
            Int32 widthCalc = 0;
            // With no flag set, width stays 0, no bitmap is made and the returned view has no sub
            // image. The cell then shows only its centred text.
            if (width > 0 && height > 0)
            {
                bitmap = new Bitmap(width, height);

                // draw the images on the bitmap just created and pass it back to the device grid for display
                using (var gfx = Graphics.FromImage(bitmap))
                {
                    // The new bitmap is filled white before drawing, so transparent icon pixels
                    // show white instead of the bitmap's transparent fill.
                    gfx.Clear(Color.White);
                    foreach (Bitmap bit in images)
                    {
                        // Icons are drawn top-aligned, left to right in the flag order above, with
                        // widthCalc as the running x offset.
                        gfx.DrawImage(bit, new Rectangle(widthCalc, 0, bit.Width, bit.Height));
                        widthCalc += bit.Width;
                    }
                }
                multiImage.SubImages.Add(new DevAge.Drawing.VisualElements.Image(bitmap));
                // The composite is anchored middle-left in the cell.
                multiImage.SubImages[imageCounter++].AnchorArea = new DevAge.Drawing.AnchorArea(DevAge.Drawing.ContentAlignment.MiddleLeft, false);
            }

            multiImage.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            return multiImage;
        }

        /// <summary>
        /// Returns the grid row where a device with a matching serial number resides.
        /// </summary>
        /// <param name="serialNumber">Serial number of the device a user wants information for.</param>
        /// <returns></returns>
        private Int32 GetDeviceGridRowFromSerialNumber(string serialNumber)
        {
            // Starts at row 1 to skip the header and compares the text of column 2, the serial
            // number, using exact case-sensitive string equality. The first matching row wins, and
            // -1 means no row matched.
            for (Int32 gridRow = 1; gridRow < gridDevices.RowsCount; gridRow++)
            {
                if (gridDevices[gridRow, 2].Value.ToString().Equals(serialNumber))
                {
                    return gridRow;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the grid row where this matching Shawshank device is in.
        /// </summary>
        /// <param name="d">Shawshank device</param>
        /// <returns></returns>
        private Int32 GetDeviceGridRowIndex(Device d)
        {
             // Finds the row whose tag is this Device, comparing the cast tag with == and skipping
             // the header row. It returns -1 when the device has no row yet, for example while it
             // still waits in _devicesToAddToGrid.
             for (Int32 i = 1; i < gridDevices.Rows.Count; i++)
                {
                     if ((Device)gridDevices.Rows[i].Tag == d)
                    {
                        return i;
                    }
                }
             return -1;
        }

        /// <summary>
        /// Updates the Mode #. DisplayPage #, Modes, Battery, Epoch, Filter, and Period for the device grid with the values in the last obtained report from the device.
        /// </summary>
        /// <param name="device">Shawshank device with new information updated from the device.</param>
        private void UpdateDeviceGridFromDevice(Device device)
        {
            // The row is looked up through the row tag, so it follows the device even after rows
            // above it were removed.
            Int32 rowIndex = GetDeviceGridRowIndex(device);

            // changing the enabled/disabled state causes the control to update; do not want
            // that to happen unless there is a change (even if the change is the same as the current)
            if (!device.SetCheckBox)
            {
                // The value is set on the cell that AddDeviceToGrid made, keeping its click controllers.
                gridDevices[rowIndex, 0].Value = device.AllowInteraction;
                // SetCheckBox makes this a one-shot step: while the flag stays true, later updates
                // leave the checkbox value and edit state alone.
                gridDevices[rowIndex, 0].Editor.EnableEdit = device.AllowInteraction;
                device.SetCheckBox = true;
            }

            // Column 1 is rebuilt as a new read-only cell on every update. The two plus models get
            // fixed labels, and other types show the enum value.
            if (device.deviceType == DeviceType.GT3XPlus)
            {
                gridDevices[rowIndex, 1] = new SourceGrid.Cells.Cell("GT3X+", typeof(String));
            }
            else if (device.deviceType == DeviceType.ActiSleepPlus)
            {
                gridDevices[rowIndex, 1] = new SourceGrid.Cells.Cell("ActiSleep+", typeof(String));
            }
            else
            {
                gridDevices[rowIndex, 1] = new SourceGrid.Cells.Cell(device.deviceType, typeof(String));
            }
           
            gridDevices[rowIndex, 1].Editor.EnableEdit = false;

            gridDevices[rowIndex, 2].Value = device.SerialNumber;
            // Don't reset the link once the download has completed
           if (device.LastOperation != DeviceLastOperation.DownloadCompleted)
            {
                // Unless the last operation is a completed download, the link click controller is
                // detached and a status Link made by CheckDevices is turned back into a plain
                // cell.
                if(gridDevices[rowIndex, 3].Controller != null)
                { 
                    gridDevices[rowIndex, 3].Controller.RemoveController(linkClickEvent);
                }

                if(gridDevices[rowIndex, 3].GetType() == typeof(Link))
                {
                    gridDevices[rowIndex, 3] = new SourceGrid.Cells.Cell(device.Status);
                }
            }

            // The status is written after any swap, so it lands on whichever cell now sits in
            // column 3.
            gridDevices[rowIndex, 3].Value = device.Status;
            gridDevices[rowIndex, 5].Value = device.FirmwareDisplay;
            // The battery cell is text: the level, V, then the percent string from
            // MiscOperators.GetBatteryPercentString in brackets with a % sign.
            gridDevices[rowIndex, 6].Value = device.BatteryLevel + "V (" + MiscOperators.GetBatteryPercentString(device.BatteryLevel) + "%)";

            // secPerEpoch becomes the seconds per recorded sample, so EpochCount times it gives
            // the recording length. eplength is the label shown in column 9.
            var secPerEpoch = (double)device.EpochLengthInSeconds;
            var eplength = device.EpochLengthInSeconds.ToString();
            // For the two plus models, EpochLengthInSeconds is read as a rate and inverted. For
            // example, 30 gives 1/30 s per sample and the label 30 Hz.
            if (device.deviceType == DeviceType.GT3XPlus || device.deviceType == DeviceType.ActiSleepPlus)
            {
                secPerEpoch = 1f / secPerEpoch;
                eplength = device.EpochLengthInSeconds + " Hz";
            }
            else if (secPerEpoch == 254d)
            {
                // A stored value of 254 maps to 5/60 s, one twelfth of a second, labelled 12 Hz.
                secPerEpoch = 5d / 60;
                eplength = "12 Hz";
            }
            else if (secPerEpoch == 255d || secPerEpoch == 0.0)
            {
                // Both 255 and 0 map to 1/30 s, labelled 30 Hz.
                secPerEpoch = 1d / 30;
                eplength = "30 Hz";
            }
            else
            {
                // Any other value is used as seconds as it stands; for example, 60 gives 60 sec
                // and secPerEpoch 60.
                eplength = device.EpochLengthInSeconds + " sec";
            }


            gridDevices[rowIndex, 7].Value = device.MemorySize + " MB";
			// The product is truncated to whole seconds. For example, 90,000 samples at 1/30 s
			// give 3,000 s, a 50-minute span.
			var timeSpan = new TimeSpan(0, 0, (Int32)(device.EpochCount * secPerEpoch));
			gridDevices[rowIndex, 8].Value = MiscOperators.TimeSpanIntoString(timeSpan);
            gridDevices[rowIndex, 9].Value = eplength;

            gridDevices[rowIndex, 10].Value = device.Name;
            // DateTime.MinValue marks an unset start or stop time and shows as an empty cell. Set
            // times are shown as short date and short time in the current culture.
            if(device.StartDateTime == DateTime.MinValue)
            {
                gridDevices[rowIndex, 11].Value = "";
            }
            else
            {
                gridDevices[rowIndex, 11].Value = device.StartDateTime.ToShortDateString() + " " + device.StartDateTime.ToShortTimeString();
            }
            if( device.StopDateTime == DateTime.MinValue)
            {
                gridDevices[rowIndex, 12].Value = "";
            }
            else
            {
                gridDevices[rowIndex, 12].Value = device.StopDateTime.ToShortDateString() + " " + device.StopDateTime.ToShortTimeString();
            }

            // The filter label starts as normal and becomes N/A for the two plus models. Low
            // Frequency Extension overrides both whenever FilterType says so, those models
            // included.
            String filt = "normal";
            if(device.deviceType == DeviceType.GT3XPlus || device.deviceType == DeviceType.ActiSleepPlus)
            {
                filt = "N/A";
            }
            if(device.FilterType == Filter.LowFrequencyExtension)
            {
                filt = "Low Frequency Extension";
            }
            gridDevices[rowIndex, 13].Value = filt;
            Int32 axisCount;
            // The plus models always show 3 axes; other devices use the axis count of their mode.
            if(device.deviceType == DeviceType.GT3XPlus || device.deviceType == DeviceType.ActiSleepPlus)
            {
                axisCount = 3;
            }
            else
            {
                axisCount = device.Mode.NumberAxis;
            }

            gridDevices[rowIndex, 14].Value = axisCount;

            // The column 15 tag caches the last ModeWord rendered, so the icon bitmap and tooltip
            // are rebuilt only when the mode changes. The tag is cast, so it may only hold a
            // ModeWord.
            if (gridDevices[rowIndex, 15].Tag == null || !((ModeWord)gridDevices[rowIndex, 15].Tag).Equals(device.Mode))
            {
                String tipToolString = GetModeInformation(device.Mode);

                // Even when the mode changed, the view is regenerated only if the mode description
                // differs from the tooltip already shown.
                if (!gridDevices[rowIndex, 15].ToolTipText.Equals(tipToolString))
                {
                    gridDevices[rowIndex, 15].View = GenerateImageBasedOnMode(device.Mode);

                    gridDevices[rowIndex, 15].ToolTipText = GetModeInformation(device.Mode);
                    var tipC = gridDevices[rowIndex, 15].FindController<ToolTipText>();
                    // FindController returns the ToolTipText controller added in AddDeviceToGrid;
                    // the tooltip title carries the mode number.
                    tipC.ToolTipTitle = "Mode #" + device.Mode.ModeNumber + " definition";
                }

                // The tag is updated whether or not the text differed, so the same mode is not
                // compared again next time.
                gridDevices[rowIndex, 15].Tag = device.Mode;
            }

            // Every cell except those in columns 0, 4, 6, 15 and 16 gets goodView or badView, so
            // rows of devices that do not allow interaction look different.
            for (Int32 c = 1; c < ColumnsInDeviceGrid; c++)
            {
                switch (c)
                {
                    case 4:
                    case 6:
                    case 15:
                        continue;
                    case 16:
                        break;
                    default:
                        gridDevices[rowIndex, c].View = device.AllowInteraction ? this.goodView : this.badView;
                        break;

                }
            }

            // Sizes the whole row, but repaints only columns 0 to 3 and 5 to the end, leaving out
            // column 4 where the linked progress bar control sits.
            gridDevices.AutoSizeCells(new SourceGrid.Range(rowIndex, 0, rowIndex, gridDevices.ColumnsCount - 1));
            gridDevices.InvalidateRange(new SourceGrid.Range(rowIndex, 0, rowIndex, 3));
            gridDevices.InvalidateRange(new SourceGrid.Range(rowIndex, 5, rowIndex, gridDevices.ColumnsCount-1));
        }

        /// <summary>
        /// Starts device detection with four callbacks, each of which changes state that
        /// CheckDevices, the UI thread or the problem window later uses.
        /// </summary>
        private void StartDeviceChecker()
        {
            // The problem window lives on this window's thread, the one thread that runs a message
            // loop. Its handle is made here, so the status handler below can marshal to it.
            DeviceProblemView deviceProblem = new DeviceProblemView();
            IntPtr deviceProblemHandle = deviceProblem.Handle;

            // _deviceDetection is kept in a field, so the loop object outlives this method.
            _deviceDetection = new DeviceDetection();
            _deviceDetection.StartDeviceLoop(
               // Create device and add to the list
                new DeviceDelegate(
                    delegate (Device d)
                    {
                        // Newly found devices are only queued here; CheckDevices adds them to the
                        // grid on a later pass and removes them from _devicesToAddToGrid.
                        Operators.DeviceActionLog(d, DeviceActionsLog.AddedToQueue);
                        _devicesToAddToGrid.Add(d);
                        // Message box requests from the device are answered with a modal box that
                        // shows OK and Cancel for a question and only OK otherwise; the box's
                        // result is returned to the device.
                        d.DeviceMessageBox += (String description, String header, Boolean question) =>
                        {
                            return MessageBoxActiLife.Show(description, header, null, question ? MessageBoxActiLife.MBButtons.OKCancel : MessageBoxActiLife.MBButtons.OK);
                        };
                    }
                ),
                // Remove the device from the list
                new DeviceDelegate(
                    delegate(Device d)
                    {
                        // _devices is changed only while holding _deviceLock, here and in the next
                        // callback, and the lock is released in finally even if the list operation
                        // throws.
                        Monitor.Enter(_deviceLock);
                        try
                        {
                            _devices.Remove(d);
                        }
                        finally
                        {
                            Monitor.Exit(_deviceLock);
                        }
                    }
                ),
                // Add the device to the list to be checked on the timer
                new DeviceDelegate(
                    delegate(Device d)
                    {
                        // Lifetime counters count each device reaching this callback, split into
                        // HID and the other interface.
                        World.Metrics.DeviceCountLifeTime++;
                        if (d.HID == true) World.Metrics.DeviceCountHIDLifeTime++;
                        else World.Metrics.DeviceCountUSBXpressLifeTime++;
                        Monitor.Enter(_deviceLock);
                        try
                        {
                            _devices.Add(d);
                        }
                        finally
                        {
                            Monitor.Exit(_deviceLock);
                        }

                        // The UI update is queued to a thread pool thread, which calls Invoke to
                        // run it on the form's thread. Invoke waits there until the UI method
                        // finishes, so the detection thread itself does not wait on the UI.
                        ThreadPool.QueueUserWorkItem(
                            o =>
                            {
                                MethodInvoker method = null;
                                try
                                {
                                    if (method == null)
                                    {
                                        method = delegate ()
                                        {
                                            // A blacklisted device gets a warning box and a new
                                            // status. A GT3XPlus at or below 2.5 V gets a battery
                                            // warning but keeps its status.
                                            if (d.BlackListed)
                                            {
                                                MessageBoxActiLife.Show("Device " + d.SerialNumber + " Blacklisted\r\n\r\nThe device listed above has been blacklisted and cannot be used at this time\r\n\r\nReason: " + d.BlackListedReason + "\r\n\r\nPlease contact BranoRen customer support at 1-555-010-0199", "Warning!");
                                                d.Status = "Blacklisted Device!";
                                            }
                                            else if( d.deviceType == DeviceType.GT3XPlus && d.BatteryLevel <= 2.5)
                                            {
                                                MessageBoxActiLife.Show("The low battery voltage " + d.BatteryLevel + " for " + d.SerialNumber+" indicates that this device could have a faulty battery.\r\n\r\nPlease return to BranoRen.", "Warning!");
                                            }

                                            // The device may still be waiting in the add queue, so
                                            // no row is found and the checkbox step is skipped.
                                            // AddDeviceToGrid then sets the checkbox from the
                                            // header cell.
                                            Int32 rowIndex = GetDeviceGridRowIndex(d);
                                            if (rowIndex == -1)
                                            {
                                                return;
                                            }

                                            gridDevices[rowIndex, 0].Value = d.AllowInteraction && checkAllDevices; // note, this can trigger another SetValue to be called (the UI change events) so it CANNOT be in the lock
                                            // The checkbox is ticked only if the device allows
                                            // interaction and checkAllDevices is set, and it can
                                            // be edited only when interaction is allowed.
                                            gridDevices[rowIndex, 0].Editor.EnableEdit = d.AllowInteraction;
                                            // Runs after the checkbox change, still on the UI
                                            // thread.
                                            CheckChangedSetDeviceToolItems();
                                        };
                                    }
                                    // An InvalidOperationException from Invoke, such as when the
                                    // form's handle no longer exists, is swallowed so the worker
                                    // thread ends quietly.
                                    Invoke(method);
                                }
                                catch (InvalidOperationException)
                                {

                                }
                            }
                        );
                        // When the device reports its AGD file, the status says so. If a clinical
                        // report is requested, CreateClinicalReport builds it from
                        // _downloadFilename, and a non-empty result replaces the download
                        // filename.
                        d.DeviceAGDCreated += (Device device) =>
                        {
                            if (device.CreateClinicalReport)
                            {
                                d.Status = "creating clinical report...";
                                String clinicalReportFilename = CreateClinicalReport(device._downloadFilename, true);
                                // An empty name leaves the status at creating clinical report and
                                // the download filename unchanged.
                                if (clinicalReportFilename.Length > 0)
                                {
                                    d._downloadFilename = clinicalReportFilename;
                                    d.Status = "finished creating clinical report";
                                }
                            }
                            else
                            {
                                d.Status = "finished downloading AGD file";
                            }
                        };
                    }
                ),
                // Device Status Handler
                new DeviceStatusDelegate(
                    delegate (Device d, String s, Exception ex)
                    {
                        // Any reported error marks the device not functioning, so CheckDevices
                        // drops its row on a later pass. The device is listed in the problem
                        // window as Communication once a first report arrived, and as Detection
                        // otherwise.
                        World.Metrics.DeviceErrors++;

                        d.Functioning = false;

                        deviceProblem.AddDevice(d, ex, d.GotFirstReportStatus ? "Communication" : "Detection");
                    }
                )
            );
        }

        /// <summary>
        /// This function will check all devices for their latest information, remove old devices that have been disconnected from the system
        /// and call other necessary methods to account for state changes for error codes.
        /// </summary>
        private void CheckDevices()
        {
            // When the blacklist check has finished with errors, they are shown once, the buffer
            // is replaced so they are not shown again, and the application is asked to exit.
            if (World.Blacklist.BlackListFinished && World.Blacklist.bErrors.Length > 0)
            {
                String output = World.Blacklist.bErrors.ToString();
                World.Blacklist.bErrors = new StringBuilder();
                MessageBoxActiLife.Show(output, "ActiLife Security Warning!");
                Application.Exit();
            }

            if(Operators.PipeFilename.Length > 0)
            {
                // Get this first since it will get wiped out later
                String filename = Operators.PipeFilename;
                // PipeFilename is cleared before the file is handled, so each name is processed
                // once even if opening it fails.
                Operators.PipeFilename = "";

                // A name whose file does not exist is dropped without a message.
                if (File.Exists(filename))
                {
                    var ext = Path.GetExtension(filename);

                    // Extensions are matched after ToLower. .gt3 is matched with Contains, so an
                    // extension such as .gt3x also opens the export viewer.
                    if (ext.ToLower().Equals(".agd"))
                    {
                        // The AGD viewer and the export viewer are skipped when the lite flag is
                        // set; templates and blacklist files are handled either way.
                        if (!MiscOperators.ActiLifeLite)
                        {
                            // Turning TopMost on and straight off raises the form above other
                            // windows without leaving it always on top, and Activate then gives it
                            // focus.
                            this.TopMost = true;
                            this.TopMost = false;
                            this.Activate();

                            MiscOperators.OpenAGDViewerByFilename(filename, this.Top, this.Left);
                        }
                    }
                    else if (ext.ToLower().Contains(".gt3"))
                    {
                        if (!MiscOperators.ActiLifeLite)
                        {
                            this.TopMost = true;
                            this.TopMost = false;
                            this.Activate();
                            var viewer = new ExportGT3XPlus(filename);
                            viewer.Show();
                            viewer.BringToFront();
                        }
                    }
                    else if (ext.ToLower().Equals(".agt"))
                    {
                        this.TopMost = true;
                        this.TopMost = false;
                        this.Activate();

                        // The template's folder becomes the last data directory even if the file
                        // then fails to parse.
                        Properties.Settings.Default.LastDataDirectory = Path.GetDirectoryName(filename);
                        var step = File.ReadAllText(filename);

                        try
                        {
                            // The file is deserialized first, so an invalid file leaves the
                            // current template and saved settings untouched. Only on success is
                            // the raw JSON saved as the template setting.
                            MiscOperators.currentTemplate = JsonConvert.DeserializeObject<InitializeTemplate>(step);
                            Properties.Settings.Default.InitializationTemplate = step;
                            Properties.Settings.Default.Save();
                            SetTemplateText();
                            removeTemplateToolStripMenuItem.Enabled = true;
                            panelTemplateDisplay.Visible = true;
                            MessageBoxActiLife.Show("Loaded template: " + MiscOperators.currentTemplate.name, "Success!");
                        }
                        catch (Exception ex)
                        {
                            // Any exception in this block, not only a JSON error, is logged and
                            // reported as an invalid template.
                            Operators.AddErrorToLogFile(ex);
                            MessageBoxActiLife.Show("Unable to load template because the template file is invalid", "Warning!");
                        }

                    }

                    else if (ext.ToLower().Equals(".abl"))
                    {
                        // A blacklist file replaces the current blacklist file through a new
                        // Blacklist created with false.
                        Blacklist blacklist = new Blacklist(false);
                        blacklist.ReplaceBlacklistFile(filename);
                    }

                }

            }

            // Row count minus one excludes the header, so this branch means no device is shown or
            // pending: the placeholder picture appears, device tools are disabled and the interval
            // becomes 2000 ms.
            if (_devicesToAddToGrid.Count == 0 && gridDevices.Rows.Count - 1 == 0)
            {
                pictureBox1.Visible = true;
                updateFirmwareFromFileToolStripMenuItem.Enabled = false;
                toolStripDevices.Enabled = false;
                this.Text = _titleOnLoad + " - No Devices Connected";
                tmrCheckDevices.Interval = 2000;
            }
            else if(_devicesToAddToGrid.Count > 0 || (gridDevices.Rows.Count - 1) >= 1)
            {
                // This condition is the exact complement of the first, so one of the two branches
                // always runs; with any device shown or pending, the interval becomes 500 ms.
                tmrCheckDevices.Interval = 500;
                toolStripDevices.Enabled = true;
                pictureBox1.Visible = false;
                updateFirmwareFromFileToolStripMenuItem.Enabled = true;

                // The list is created only when a non-functioning device is found, with capacity
                // for the rows left from there.
                List<Int32> toRemoveList = null;

                // remove all of the devices that are not functioning
                for (Int32 i = 1; i < gridDevices.RowsCount; i++)
                {
                    // Collects the rows of devices that are no longer functioning, in ascending
                    // row order.
                    if (!((Device)gridDevices.Rows[i].Tag).Functioning)
                    {
                        if (toRemoveList == null)
                            toRemoveList = new List<Int32>(gridDevices.RowsCount - i);

                        toRemoveList.Add(i);
                    }
                }
                if (toRemoveList != null)
                {
                    // Each removal shifts later rows up by one, so each stored index is reduced by
                    // the number already removed. For example, rows 2 and 5 are removed as row 2
                    // and then row 4.
                    for (int i = 0, row = 0; i < toRemoveList.Count; i++, row++)
                    {
                        int index = toRemoveList[i] - row;

                        // foundItem is the list position of the link for this row, while the link
                        // object itself is found through the bar in the row's column 4 tag.
                        int foundItem = deviceProgressBarControl.FindIndex(x => x.Position.Row == index);
                        
                        LinkedControlValue eitem = gridDevices.LinkedControls.GetByControl((ColoredProgressBar)gridDevices[index, 4].Tag);
                        gridDevices.LinkedControls.Remove(eitem);

                        this.deviceProgressBarControl.RemoveAt(foundItem);
                        // The link is detached from the grid and from the list before its control
                        // is disposed and the row is removed.
                        eitem.Control.Dispose();

                        gridDevices.Rows.Remove(index);

                        // Links after the removed one point at rows that moved up, so their row is
                        // reduced by one. This depends on the list being in row order, as
                        // AddDeviceToGrid appends rows and links together.
                        for (Int32 c = foundItem; c < this.deviceProgressBarControl.Count; c++)
                        {
                            this.deviceProgressBarControl[c].Position = new Position(deviceProgressBarControl[c].Position.Row - 1, deviceProgressBarControl[c].Position.Column);

                            this.deviceProgressBarControl[c].Control.Invalidate();
                        }   
                        // ArrangeLinkedControls moves each bar over the new position of its cell.
                        gridDevices.ArrangeLinkedControls();

                    }
                    if (toRemoveList.Count > 0)
                    {
                        gridDevices.AutoSizeCells();
                        gridDevices.Update();
                    }
                }

                //Update devices
                Boolean changedSomething = false;
                // Refreshes each remaining row; devices added further down in this pass are first
                // visited on the next call.
                for (Int32 i = 1; i < gridDevices.Rows.Count; i++)
                {
                    GridRow row = gridDevices.Rows[i];
                    Device d = (Device)row.Tag;
                    // The bar value is copied from Device.Progress only when it differs, and then
                    // the bar and its cell are repainted.
                    var progressBar = gridDevices[i, 4].Tag as ColoredProgressBar;
                    if (progressBar != null && progressBar.Value != d.Progress)
                    {
                            progressBar.Value = d.Progress;
                            progressBar.Invalidate();
                            gridDevices.InvalidateCell(new Position(i, 4));
                    }

                    // The branches are exclusive and checked in this order: a requested grid
                    // update, then a newly completed download whose status is not yet a Link, then
                    // a changed status text.
                    if (d.UpdateDeviceGrid)
                    {
                        // The flag is cleared first, so each request produces one update.
                        d.UpdateDeviceGrid = false;
                        UpdateDeviceGridFromDevice(d);
                        changedSomething = true;
                    }
                    else if (d.LastOperation == DeviceLastOperation.DownloadCompleted && !(gridDevices[i, 3].GetType() == typeof(Link)) )
                    {
                        // Light up the launch button and run the post download code
                        if (!MiscOperators.ActiLifeLite)
                        {
                            // The status cell becomes a Link with linkClickEvent attached, which
                            // also makes this branch false for the row on later passes.
                            gridDevices[i, 3] = new Link(d.Status);
                            gridDevices[i, 3].Controller.AddController(linkClickEvent);
                            gridDevices.InvalidateCell(new Position(i, 4));
                        }
                        // Marks the download grid for an update and cancels any pending device
                        // grid update for this device.
                        d.UpdateDownloadGrid = true;
                        d.UpdateDeviceGrid = false;
                        // && binds tighter than ||, so this passes for devices other than the two
                        // plus models, or for any device whose GT3XPlusDownloadAxis is above 0.
                        if (d.deviceType != DeviceType.ActiSleepPlus && d.deviceType != DeviceType.GT3XPlus || d.GT3XPlusDownloadAxis > 0)
                        {
                            if (!MiscOperators.ActiLifeLite)
                            {
                                // Only downloads with an epoch of 1 to 240 seconds and no clinical
                                // report are read with AGDdata. If valid, they are added to the
                                // wear time validation grid, which is saved to settings and
                                // resized.
                                if (d.EpochLengthInSeconds > 0 && d.EpochLengthInSeconds <= 240)
                                {
                                    if (!d.CreateClinicalReport)
                                    {
                                        AGDdata wtvInformation = new AGDdata(d._downloadFilename);
                                        if (wtvInformation.ValidFile)
                                        {
                                            AddFileToGrid(gridWearTimeValidation, wearTimeValidationFilenames, wtvInformation);
                                            SaveWTVFilesToSettings();
                                            gridWearTimeValidation.AutoSizeCells();
                                            gridWearTimeValidation.AutoStretchColumnsToFitWidth = true;
                                            gridWearTimeValidation.Columns.StretchToFit();
                                            cmdWearTimeValidationResults.Enabled = true;
                                        }
                                    }
                                }
                            }
                        }
                        changedSomething = true;
                    }
                    else if ((String)gridDevices[i, 3].Value != d.Status)
                    {
                        // As in UpdateDeviceGridFromDevice, a Link is turned back into a plain
                        // cell unless the last operation is a completed download.
                        if (d.LastOperation != DeviceLastOperation.DownloadCompleted)
                        {
                            if (gridDevices[i, 3].Controller != null)
                            {
                                gridDevices[i, 3].Controller.RemoveController(linkClickEvent);
                            }

                            if (gridDevices[i, 3].GetType() == typeof(Link))
                            {
                                gridDevices[i, 3] = new SourceGrid.Cells.Cell(d.Status);
                            }
                        }
                        // The status is written after any swap, so it lands on the cell now in
                        // column 3.
                        gridDevices[i, 3].Value = d.Status;
                        changedSomething = true;
                    }
                }

                // Pending devices count as a change, so the grid is resized after they are added.
                if (!changedSomething)
                {
                    changedSomething = _devicesToAddToGrid.Count > 0;
                }

                // RemoveAt(i--) deletes the item just added and steps i back, so the loop always
                // works on index 0 until the queue is empty.
                for (Int32 i = 0; i < _devicesToAddToGrid.Count; i++)
                {
                    AddDeviceToGrid(_devicesToAddToGrid[i]);
                    _devicesToAddToGrid.RemoveAt(i--);
                }

                // The title shows the row count without the header, including the rows just added.
                this.Text = _titleOnLoad + " - " + (gridDevices.RowsCount - 1) + " Devices Connected";

                if (changedSomething)
                {
                    gridDevices.Columns.StretchToFit();
                    gridDevices.AutoSizeCells();
                }

                // Update repaints invalid areas now, on every pass, whether or not anything
                // changed.
                gridDevices.Update();
                CheckChangedSetDeviceToolItems();
            }
        }

    }
}
