using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DllController;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DllController.Tests
{
    /// <summary>
    /// A folder of FUI files and a device list for the stand-in, made the current folder, as the
    /// program is started from the folder that holds the update files.
    /// </summary>
    public sealed class Bench
    {
        public readonly string Folder;
        public readonly string Products;
        public readonly string Log;

        public Bench()
        {
            Folder = Path.Combine(Path.GetTempPath(), "iuploader-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Products = Path.Combine(Folder, "products.txt");
            Log = Path.Combine(Folder, "nn3.log");
            File.WriteAllText(Products, "");
            Environment.SetEnvironmentVariable("NN3_PRODUCTS", Products);
            Environment.SetEnvironmentVariable("NN3_LOG", Log);
            Directory.SetCurrentDirectory(Folder);
        }

        /// <summary>Writes an FUI file in the 11-line order that ReadFUI reads.</summary>
        public Bench Fui(string file, string name, string comment, string version, string time = "60",
            string commandLine = "./update.exe", string options = "", string ownTime = "100",
            string ownCommandLine = "./own.exe", string ownOptions = "")
        {
            string path = Path.Combine(Folder, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, new[] { name, comment, version, time, "10", commandLine, options,
                ownTime, "20", ownCommandLine, ownOptions });
            return this;
        }

        /// <summary>Adds a device to the list: IsMyProduct 0 direct, 1 relay, 2 own.</summary>
        public Bench Device(string uniqueId, string name, string version, int isMyProduct = 0, string ip = "10.0.0.1")
        {
            File.AppendAllText(Products, string.Join("\t", uniqueId, name, "nick", version, isMyProduct, ip) + "\n");
            return this;
        }

        public string[] Calls()
        {
            return File.Exists(Log) ? File.ReadAllLines(Log) : new string[0];
        }

        /// <summary>Builds and shows the main window as Program.Main does.</summary>
        public static MainForm Show()
        {
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static DataGrid Grid(Form form)
        {
            return (DataGrid)form.Controls["dataGrid1"];
        }

        public static DataTable Table(Form form)
        {
            return ((DataSet)Grid(form).DataSource).Tables[0];
        }

        public static DataRow[] Rows(Form form, string uniqueId)
        {
            return Table(form).Rows.Cast<DataRow>().Where(r => (string)r["Unique ID"] == uniqueId).ToArray();
        }

        /// <summary>A click on a grid cell: the mouse selects the cell, then the grid's Click.</summary>
        public static void ClickCell(DataGrid grid, int row, int column)
        {
            System.Drawing.Rectangle cell = grid.GetCellBounds(row, column);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            Invoke(grid, "OnMouseDown", e);
            Invoke(grid, "OnMouseUp", e);
            Invoke(grid, "OnClick", EventArgs.Empty);
        }

        public static void Invoke(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Runs act on the dialog of type T once the modal loop that is about to start shows it.
        /// </summary>
        public static Timer WhenShown<T>(Action<T> act) where T : Form
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog != null)
                {
                    timer.Stop();
                    act(dialog);
                }
            };
            timer.Start();
            return timer;
        }

        public static void Press(Form dialog, string button)
        {
            ((Button)dialog.Controls[button]).PerformClick();
        }
    }
}
