/*
 * Drives a shown main window through its jobs: the first listing, the version, exit and staff
 * dialogs, toggling update marks, scanning, and starting an update. Each test makes a new Bench,
 * so its files, device list and call log start empty. Devices are written before Bench.Show,
 * except in the Scan test. Dialogs open modally, so WhenShown arms a timer before the click that
 * opens one, and the timer presses its button from inside the modal loop. The assembly turns off
 * parallel test runs, which the shared current folder and environment variables need.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DllController;
using Xunit;

namespace DllController.Tests
{
    /// <summary>
    /// The jobs of the main window. Columns of the grid in display order: Dummy 0, Update 1,
    /// Name 2, Nickname 3, Item 4, current version 5, storage version 6, Result 7, Time 8, Wait 9,
    /// Path 10, Argument 11, Unique ID 12.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// Draws the whole grid to a bitmap and reads the pixel at the cell's centre, so the test
        /// checks the painted mark and not just the cell value.
        /// </summary>
        static Color CellColor(DataGrid grid, int row, int column)
        {
            using (Bitmap bitmap = new Bitmap(grid.Width, grid.Height))
            {
                grid.DrawToBitmap(bitmap, new Rectangle(0, 0, grid.Width, grid.Height));
                Rectangle cell = grid.GetCellBounds(row, column);
                return bitmap.GetPixel(cell.X + cell.Width / 2, cell.Y + cell.Height / 2);
            }
        }

        /// <summary>
        /// The colours expected at the centre of a checked and of an unchecked Update cell.
        /// </summary>
        static readonly Color Checked = Color.FromArgb(0x00, 0xC0, 0x00);
        static readonly Color Unchecked = Color.FromArgb(0x80, 0x80, 0x80);

        /// <summary>
        /// Two FUIs with times 120 and 30; with both devices marked, the total is 150.
        /// </summary>
        static Bench TwoFuis()
        {
            return new Bench()
                .Fui("alphaxp.fui", "ALPHA", "Application", "2.0", time: "120")
                .Fui("betaxp.fui", "BETA", "Application", "2.0", time: "30");
        }

        static Bench TwoDevices(Bench bench)
        {
            // One out-of-date device per FUI, each at 1.0 against the FUI's 2.0, so both are
            // listed with their marks set.
            return bench.Device("1000000000000001", "ALPHA", "1.0").Device("1000000000000002", "BETA", "1.0");
        }

        [Fact]
        public void StartListsTheDevicesWhoseVersionDiffersFromTheirFui()
        {
            // RADAR-100 is at 1.02 against 1.03 and is listed. SONAR-200 matches its 2.00 FUI in a
            // subfolder, so exactly one row appears.
            new Bench()
                .Fui("radarxp.fui", "RADAR-100", "Application", "1.03", time: "120")
                .Fui("sub/sonarxp.fui", "SONAR-200", "Application", "2.00")
                .Device("1000000000000001", "RADAR-100", "1.02")
                .Device("1000000000000002", "SONAR-200", "2.00");
            using (MainForm form = Bench.Show())
            {
                DataGrid grid = Bench.Grid(form);
                Assert.Equal(1, Bench.Table(form).Rows.Count);
                Assert.Equal(new object[] { "RADAR-100", "Application", "1.02", "1.03" },
                    new[] { grid[0, 2], grid[0, 4], grid[0, 5], grid[0, 6] });
                // TimeLeft starts at the sum of the marked rows' times, here the single row's 120.
                Assert.Equal("120", form.Controls["TimeLeft"].Text);
                Assert.Empty(Application.OpenForms.OfType<InitializeForm>());
                Assert.Equal(Checked, CellColor(grid, 0, 1));
                // Column 7 is Result; its centre is dark grey before any update has run.
                Assert.Equal(Color.FromArgb(0x40, 0x40, 0x40), CellColor(grid, 0, 7));
                Assert.Equal(Screen.PrimaryScreen.Bounds.Size, form.Size);

                // A click outside the Update column must not hide or close the window.
                Bench.ClickCell(grid, 0, 2);
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void VersionShowsTheProgramAndTheOsProgramNumber()
        {
            new Bench();
            // The value set here is expected to appear in OSPGNumberLabel.
            Environment.SetEnvironmentVariable("NN3_OSPG_NUMBER", "OS-5071");
            using (MainForm form = Bench.Show())
            {
                string shown = null;
                // The timer is armed before the click because PerformClick returns only after the
                // modal dialog has closed.
                Bench.WhenShown<VersionForm>(dialog =>
                {
                    shown = dialog.Controls["VersionLabel"].Text + " " + dialog.Controls["OSPGNumberLabel"].Text;
                    Bench.Press(dialog, "VersionOKBtn");
                });
                ((Button)form.Controls["button1"]).PerformClick();
                Assert.Contains("DllController  Ver. " + typeof(MainForm).Assembly.GetName().Version, shown);
                Assert.Contains("OS-5071", shown);
            }
        }

        [Fact]
        public void ExitCancelKeepsTheProgram()
        {
            Bench bench = new Bench();
            using (MainForm form = Bench.Show())
            {
                // Cancel must close the dialog without EndNN3Dlls being logged.
                Bench.WhenShown<AppExitForm>(dialog => Bench.Press(dialog, "ExitCancelBtn"));
                ((Button)form.Controls["Exit"]).PerformClick();
                Assert.Empty(Application.OpenForms.OfType<AppExitForm>());
                Assert.True(form.Visible);
                Assert.DoesNotContain("EndNN3Dlls", bench.Calls());
            }
        }

        [Fact]
        public void StaffKeysOpenTheStaffDialog()
        {
            Bench bench = new Bench();
            using (MainForm form = Bench.Show())
            {
                // Each pass types S, T, A, F, F to open the dialog, and the timer then presses one
                // button. Skip(1) drops the first logged call, which starts the DLLs.
                foreach (string button in new[] { "RebootBtn", "SleepBtn" })
                {
                    Bench.WhenShown<StaffForm>(dialog => Bench.Press(dialog, button));
                    foreach (Keys key in new[] { Keys.S, Keys.T, Keys.A, Keys.F, Keys.F })
                    {
                        Bench.Invoke(form, "OnKeyDown", new KeyEventArgs(key));
                    }
                }
                Assert.Equal(new[] { "RebootSystem", "SleepSystem" }, bench.Calls().Skip(1));
            }
        }

        [Fact]
        public void ClickOnTheUpdateCellTogglesTheMarkAndTheTimeLeft()
        {
            TwoDevices(TwoFuis());
            using (MainForm form = Bench.Show())
            {
                DataGrid grid = Bench.Grid(form);
                ProgressBar progress = (ProgressBar)form.Controls["progressBar1"];
                // Both devices are marked: 120 + 30 = 150.
                Assert.Equal("150", form.Controls["TimeLeft"].Text);

                // Unmarking ALPHA leaves BETA's 30 as both the time left and the progress bar's
                // maximum.
                Bench.ClickCell(grid, 0, 1);
                Assert.Equal("_unchecked", grid[0, 1]);
                Assert.Equal(Unchecked, CellColor(grid, 0, 1));
                Assert.Equal("30", form.Controls["TimeLeft"].Text);
                Assert.Equal(30, progress.Maximum);

                // A click on BETA's Name cell leaves its mark and the total unchanged.
                Bench.ClickCell(grid, 1, 2);
                Assert.Equal("_checked", grid[1, 1]);
                Assert.Equal("30", form.Controls["TimeLeft"].Text);

                // Marking ALPHA again restores the total of 150 and the progress bar's maximum.
                Bench.ClickCell(grid, 0, 1);
                Assert.Equal("_checked", grid[0, 1]);
                Assert.Equal(150, progress.Maximum);
            }
        }

        [Fact]
        public void ScanListsTheDevicesFoundSinceTheStart()
        {
            // The FUIs exist from the start, but the devices are written only after Show, so the
            // first listing is empty.
            Bench bench = TwoFuis();
            using (MainForm form = Bench.Show())
            {
                Assert.Equal(0, Bench.Table(form).Rows.Count);
                TwoDevices(bench);
                ((Button)form.Controls["Scan"]).PerformClick();
                // DoEvents handles the messages still queued after the Scan click before the grid
                // is read.
                Application.DoEvents();

                DataGrid grid = Bench.Grid(form);
                Assert.Equal(new object[] { "ALPHA", "BETA" }, new[] { grid[0, 2], grid[1, 2] });
                Assert.Equal(2, Bench.Table(form).Rows.Count);
                // After the scan, the splash form is gone and the window and both buttons are
                // enabled again.
                Assert.Empty(Application.OpenForms.OfType<InitializeForm>());
                Assert.True(form.Visible && form.Enabled);
                Assert.True(form.Controls["Start"].Enabled && form.Controls["Scan"].Enabled);

                // Unmarking the second row changes only that cell; the first row keeps the checked
                // colour.
                Bench.ClickCell(grid, 1, 1);
                Assert.Equal("_unchecked", grid[1, 1]);
                Assert.Equal(Checked, CellColor(grid, 0, 1));
            }
        }

        [Fact]
        public void StartAsksWithTheTotalTimeAndWritesTheUpdateList()
        {
            Bench bench = TwoDevices(TwoFuis());
            using (MainForm form = Bench.Show())
            {
                // Unmarking BETA leaves only ALPHA's 120, the total the question shows.
                Bench.ClickCell(Bench.Grid(form), 1, 1);
                string question = null;
                Bench.WhenShown<StartUpdateForm>(dialog =>
                {
                    question = dialog.Controls["StartUpdateLabel"].Text;
                    Bench.Press(dialog, "StartUpdateCancelBtn");
                });
                ((Button)form.Controls["Start"]).PerformClick();
                Assert.Equal("Start Update OK?  (Total Update time = 120[min])", question);
                // Cancel writes no applist.txt and does not shut the DLLs down.
                Assert.False(File.Exists("applist.txt"));
                Assert.DoesNotContain("EndNN3Dlls", bench.Calls());

                // OK ends the process after this call.
                typeof(MainForm).GetMethod("_MakeAppList", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                // _MakeAppList is called directly because OK would end the process; the file lands
                // in the Bench folder.
                string[] lines = File.ReadAllLines(Path.Combine(bench.Folder, "applist.txt"));
                // Two rows give 27 lines: the row count, then 13 fields per row in column order.
                // So BETA's row starts at index 14, and its mark is at index 15.
                Assert.Equal(27, lines.Length);
                Assert.Equal("2", lines[0]);
                // The wait of 10 is the FUI's fifth line. The argument is a single space because
                // the FUI has no options.
                Assert.Equal(new[] { "0", "_checked", "ALPHA", "nick", "Application", "1.0", "2.0", "resultNull", "120", "10",
                    bench.Folder + "\\update.exe", " ", "1000000000000001" }, lines.Skip(1).Take(13));
                Assert.Equal(new[] { "_unchecked", "BETA" }, lines.Skip(15).Take(2));
            }
        }
    }
}
