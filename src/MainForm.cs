/*
 * Lists networked products whose software does not fit the update definition files found under the
 * working directory, and lets the user choose which ones to update. At start-up and on each scan
 * it asks the native library for product data, writes the records to a temporary binary file, and
 * reads them back. For each record it matches definition files by name or alias and compares
 * versions against a wildcard pattern, adding grid rows for matches that need an update. A splash
 * form runs on its own thread meanwhile; clicking the flag column toggles rows and refreshes the
 * summed update time, and confirming Start writes every row to a text list, shuts the library down
 * and ends the process.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Resources;
using System.Runtime.InteropServices;

namespace DllController
{
	/// <summary>
	///  Main form Class of the in this application  It handles GUI display and User's input.
	///		For Data Binding, Use the DataTable Class and the BindingContext Class.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		#region Define
		///<summary>Byte size of Product Name Memory</summary>
		private const byte SIZEOF_NAME		= 32;
		///<summary>Byte size of Software version Memory</summary>
		private const byte SIZEOF_SOFT_VER	= 32;

		///<summary>String which is displayed in the panel("Product name")</summary>
		private const string str_ProductName	= "Product name";
		///<summary>String which is displayed in the panel("Nickname")</summary>
		private const string str_NickName		= "Nickname";
		///<summary>String which is displayed in the panel("Current prog#")</summary>
		private const string str_CurrentProgNo	= "Current prog#";
		///<summary>String which is displayed in the panel("Unique ID")</summary>
		private const string str_UniqueID		= "Unique ID";
		///<summary>String which is displayed in the panel("Update item")</summary>
		private const string str_ItemToBeUpdated= "Update item";
		///<summary>String which is displayed in the panel("Prog# in Storage Device")</summary>
		private const string str_ProgNoInSD		= "Prog# in Storage Device";
		///<summary>String which is displayed in the panel("[sec]")</summary>
		private const string str_Sec			= "[sec]";
		///<summary>String which is displayed in the panel("Path")</summary>
		private const string str_Path			= "Path";
		///<summary>String which is displayed in the panel("Argument")</summary>
		private const string str_Argument		= "Argument";
		///<summary>String which is displayed in the panel("Update")</summary>
		private const string str_Update			= "Update";
		///<summary>String which is displayed in the panel("Result")</summary>
		private const string str_Result			= "Result";
		///<summary>String which is displayed in the panel("Wait")</summary>
		private const string str_Wait			= "Wait";
		///<summary>String which is displayed in the panel("Dummy")</summary>
		private const string str_Dummy			= "Dummy";

		///<summary>Symbol displayed when pass updateing judgment</summary>
		private const string UPDATE_YES	= "_checked";
		///<summary>Symbol displayed when not pass updateing judgment</summary>
		private const string UPDATE_NO	= "_unchecked";
		///<summary>Symbol that the update judged to be succeeded</summary>
		private const string RESULT_OK	= "resultOK";
		///<summary>Symbol that the update judged to be failed</summary>
		private const string RESULT_NG	= "resultNG";
		///<summary>Symbol that the update judged to be none</summary>
		private const string RESULT_NULL	= "resultNull";
		#endregion

		#region Variable
		/// <summary>
		/// Splash thread created by StartInitializeWindow and stopped by EndInitializeWindow; the
		/// two are called as a pair around each slow load, in the constructor and in Scan_Click.
		/// </summary>
		private System.Threading.Thread initformThread;
		/// <summary>
		/// Only ShowInitForm uses this field, so the splash form is created and disposed on the
		/// splash thread and never on the UI thread.
		/// </summary>
		private InitializeForm form;
		///<summary>Value of Product List</summary>
		private string plistpath = ".\\plist.bin";
		///<summary>Store Information of FUI</summary>
		private ArrayList FuiList = new ArrayList();
		///<summary>DataSet</summary>
		private System.Data.DataSet dataSet1;
		///<summary>DataTable</summary>
		private System.Data.DataTable dataTable1;
		///<summary>The setting of table has completed? (for initialization)</summary>
		private bool initTable = false;
		///<summary>Column number of Application Name</summary>
		private int NameColumn;
		///<summary>Column number of Nick Name</summary>
		private int NickNameColumn;
		///<summary>Column number of Items to be Updated</summary>
		private int ItemColumn;
		///<summary>Column number of Update Time</summary>
		private int TimeColumn;
		///<summary>Column number of Path</summary>
		private int PathColumn;
		///<summary>Column number of Argument</summary>
		private int ArgColumn;
		///<summary>Column number of Update</summary>
		private int UpdateColumn;
		///<summary>Column number of Update Result</summary>
		private int ResultColumn;
		///<summary>Column number of Product Unique ID</summary>
		private int UniqueIDColumn;
		///<summary>Column number of Interval Time</summary>
		private int WaitColumn;
		/// <summary>
		/// Rows are added as positional arrays, so the 'own' byte (1 or 0) from EntryProduct lands
		/// in the Dummy column; it is hidden with width 0 but is the first of the 13 values per row
		/// that _MakeAppList writes.
		/// </summary>
		private int DummyColumn;
		///<summary>Product information structure</summary>
		private struct PRODUCT
		{
			/// <summary>
			/// These sizes (8, 33, 33, 33, one byte for the enum, 4) are exactly what
			/// _EntryProductToList reads per record, 112 bytes in all, in the order
			/// _OutputProductInfo writes them; a change to one size must be made in all three
			/// places.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]				public byte[] UniqueID;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = SIZEOF_NAME + 1)]	public byte[] ProductName;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = SIZEOF_NAME + 1)]	public byte[] Nickname;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = SIZEOF_NAME + 1)]	public byte[] PresentVersion;
			/// <summary>
			/// Read back as a single byte and cast; EntryProduct treats only PRODUCT_IS_OWN as own
			/// and picks the relay time only for PRODUCT_IS_RELAY.
			/// </summary>
			public PRODUCT_IS IsMyProduct;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]				public byte[] IpAddress;
		};
		///<summary>FUI configuration structure</summary>
		private struct FUI_CONTENTS
		{
			/// <summary>
			/// ReadFUI fills these from successive lines of a definition file: Name, Comment,
			/// Version, direct time, other wait, other command line, other options, own time, own
			/// wait, own command line, own options.
			/// </summary>
			public string Name;
			public string Comment;
			public string Version;
			/// <summary>
			/// A line that is present but not a number sets this and TimeRelay to 0; a missing line
			/// leaves both at their default of 0.
			/// </summary>
			public int TimeDirect;
			/// <summary>
			/// Has no line of its own: ReadFUI sets it to twice TimeDirect, e.g. 30 gives 60.
			/// </summary>
			public int TimeRelay;
			public int TimeOwn;
			/// <summary>
			/// The first space-separated token of the other command line, with ./ or ../ rewritten
			/// against the definition file's directory.
			/// </summary>
			public string PathOther;
			public string PathOwn;
			/// <summary>
			/// The remaining tokens of that command line, each followed by a space; OptionCheck
			/// later appends the expanded options to a copy of it.
			/// </summary>
			public string ArgumentOther;
			public string ArgumentOwn;
			/// <summary>
			/// Raw option tokens such as -I, -D or -N, expanded per product by OptionCheck.
			/// </summary>
			public string OptionOther;
			public string OptionOwn;
			/// <summary>
			/// Goes into the Wait column for non-own products; WaitOwn is used for own products.
			/// </summary>
			public int WaitOther;
			public int WaitOwn;
		};
		///<summary>Product line flag</summary>
		private enum PRODUCT_IS : byte
		{
			///<summary>on the same segment</summary>
			PRODUCT_IS_DIRECT = 0,
			///<summary>Relay machine's product</summary>
			PRODUCT_IS_RELAY,
			///<summary>Own product</summary>
			PRODUCT_IS_OWN
		}
		/// <summary>
		///  Key count for secret function display
		/// </summary>
		private int keyStaff = 0;
		#endregion
		#region ComponentDesignerVariable
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion
		#region Control
		private System.Windows.Forms.Button Start;
		private System.Windows.Forms.Button Exit;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Shows the total computed by _CheckTimeLeft, which also sets the progress bar's maximum.
		/// </summary>
		private System.Windows.Forms.Label TimeLeft;
		private System.Windows.Forms.ProgressBar progressBar1;
		/// <summary>
		/// Clears the table and definition list and repeats the whole load; see Scan_Click.
		/// </summary>
		private System.Windows.Forms.Button Scan;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label3;
		#endregion

		#region Constructor
		/// <summary>Constructor</summary>
		public MainForm()
		{
			// In the case of Windows Form Designer to support the required Constructor 
			InitializeComponent();
			// InitializeGUI needs the controls made by InitializeComponent, and it builds the
			// table and sets initTable; EntryProduct ignores products until then.
			InitializeGUI();
			// Start and Scan stay disabled during loading; the catch in _EntryProductToList also
			// re-enables them once the grid is filled.
			buttonControl(false);
			// The splash runs on its own thread so it stays on screen while the calls below block
			// this thread, including the fixed 3000 ms wait in _OutputProductInfo.
			StartInitializeWindow();

			///<summary>Execute DLL</summary>
			DllAccess.InitializeNN3Dll();
			///<summary>Receive Product Information</summary>
			_OutputProductInfo();
			///<summary>Displayed on Products List</summary>
			_EntryProductToList();

			// Runs only after the grid is filled, and returns once the splash thread has finished.
			EndInitializeWindow();
			buttonControl(true);
		}
		#endregion

		#region Window Thread
		/// <summary>
		/// A new thread is created on every call, so a later scan can start a fresh splash after
		/// the previous thread was joined.
		/// </summary>
		private void StartInitializeWindow()
		{
			initformThread = new Thread(new ThreadStart(ShowInitForm));
			initformThread.Start();
		}
		private void EndInitializeWindow()
		{
			// Abort ends the splash thread and its message loop; the thread disposes the form on its
			// way out, and Join waits for that.
			initformThread.Abort();
			initformThread.Join();
		}
		/// <summary>
		/// Body of the splash thread; Application.Run gives the splash a message loop separate from
		/// the main form's.
		/// </summary>
		private void ShowInitForm()
		{
			form = new InitializeForm();
			// Run, not ShowDialog: under Mono a dialog disables the forms of every thread, and
			// Abort skips its clean-up, which left the main window disabled.
			try
			{
				Application.Run(form);
			}
			finally
			{
				// Reached when Abort ends the loop, and takes the splash off the screen.
				form.Dispose();
			}
		}
		/// <summary>
		/// Only Start and Scan are toggled; Exit and the version button stay usable while loading.
		/// </summary>
		private void buttonControl(bool enable)
		{
			Start.Enabled	= enable;
			Scan.Enabled	= enable;
		}
		#endregion

		#region GUI
		/// <summary>Initialize GUI Class</summary>
		private void InitializeGUI()
		{
			// The table is built first; InitializeTable tests the same screen sizes to set column
			// widths, and has a fallback width set that this method's layout chain lacks.
			InitializeTable();

			#region Select layout based on resolution
			// Cases are tried in order and the first match wins: any screen 600, 768 or 1024
			// pixels high takes one of the first three branches whatever its width, and only the
			// later cases test width as well. A screen that matches none keeps the designer
			// layout, which is made for a 640x480 client area.
			Rectangle screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
			if(screen.Height == 600)
			{
				// Provisional only: after the branches the form is resized to the full primary
				// screen.
				this.Size =new Size(800, 600);
				this.Start.Font = new Font("Arial",12,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Start.Location = new Point(1, 565);
				this.Start.Size = new Size(260, 29);
				this.Exit.Font = new Font("Arial",12,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Exit.Location = new Point(540, 565);
				this.Exit.Size = new Size(260, 29);

				// Most branches give the grid fonts charset 128; the 800x480 branch and the
				// designer use 0.
				this.dataGrid1.CaptionFont = new Font("ＭＳ ゴシック",12,FontStyle.Bold,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.Font = new Font("ＭＳ ゴシック",12,FontStyle.Regular,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.HeaderFont = new Font("ＭＳ ゴシック",12,FontStyle.Regular,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.Location = new Point(0, 0);
				this.dataGrid1.Size = new Size(800, 490);
				this.label1.Font = new Font("Arial",12,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label1.Location = new Point(606, 500);
				this.label1.Size = new Size(75, 18);
				this.label2.Font = new Font("Arial",12,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label2.Location = new Point(747, 500);
				this.label2.Size = new Size(41, 18);
				this.TimeLeft.Font = new Font("Arial",12,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.TimeLeft.Location = new Point(687, 500);
				this.TimeLeft.Size = new Size(54, 18);
				this.progressBar1.Location = new Point(0, 531);
				this.progressBar1.Size = new Size(800, 29);
				this.Scan.Font = new Font("Arial",12,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Scan.Location = new Point(271, 565);
				this.Scan.Size = new Size(260, 29);
				this.button1.Font = new Font("Arial",12,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.button1.Location = new Point(1, 496);
				this.button1.Size = new System.Drawing.Size(75,29);
				this.label3.Font = new Font("Arial",12,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label3.Location = new Point(157, 500);
				this.label3.Size = new Size(343, 18);
			}
			else if(screen.Height == 768)
			{
				this.Size =new Size(1024, 768);
				this.Start.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Start.Location = new Point(1, 722);
				this.Start.Size = new Size(320, 40);
				this.Exit.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Exit.Location = new Point(704, 722);
				this.Exit.Size = new Size(320, 40);

				this.dataGrid1.CaptionFont = new Font("ＭＳ ゴシック",14.25f,FontStyle.Bold,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.Font = new Font("ＭＳ ゴシック",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.HeaderFont = new Font("ＭＳ ゴシック",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.Location = new Point(0, 0);
				this.dataGrid1.Size = new Size(1024, 633);
				this.label1.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label1.Location = new Point(761, 642);
				this.label1.Size = new Size(94, 22);
				this.label2.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label2.Location = new Point(962, 642);
				this.label2.Size = new Size(50, 22);
				this.TimeLeft.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.TimeLeft.Location = new Point(861, 642);
				this.TimeLeft.Size = new Size(95, 22);
				this.progressBar1.Location = new Point(0, 677);
				this.progressBar1.Size = new Size(1024, 40);
				this.Scan.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Scan.Location = new Point(354, 722);
				this.Scan.Size = new Size(320, 40);
				this.button1.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.button1.Location = new Point(1, 639);
				this.button1.Size = new System.Drawing.Size(98,32);
				this.label3.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label3.Location = new Point(200, 642);
				this.label3.Size = new Size(420, 22);
			}
			else if(screen.Height == 1024)
			{
				this.Size =new Size(1280, 1024);
				this.Start.Font = new Font("Arial",21.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Start.Location = new System.Drawing.Point(1, 973);
				this.Start.Size = new Size(410, 40);
				this.Exit.Font = new Font("Arial",21.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Exit.Location = new Point(870, 973);
				this.Exit.Size = new Size(410, 40);

				this.dataGrid1.CaptionFont = new Font("ＭＳ ゴシック",18,FontStyle.Bold,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.Font = new Font("ＭＳ ゴシック",18,FontStyle.Regular,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.HeaderFont = new Font("ＭＳ ゴシック",18,FontStyle.Regular,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.Location = new Point(0, 0);
				this.dataGrid1.Size = new Size(1280, 880);
				this.label1.Font = new Font("Arial",21.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label1.Location = new Point(906, 887);
				this.label1.Size = new Size(145, 33);
				this.label2.Font = new Font("Arial",21.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label2.Location = new Point(1189, 886);
				this.label2.Size = new Size(79, 33);
				this.TimeLeft.Font = new Font("Arial",21.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.TimeLeft.Location = new Point(1057, 886);
				this.TimeLeft.Size = new Size(126, 33);
				this.progressBar1.Location = new Point(0, 928);
				this.progressBar1.Size = new Size(1280, 40);
				this.Scan.Font = new Font("Arial",21.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Scan.Location = new Point(436, 973);
				this.Scan.Size = new Size(410, 40);
				this.button1.Font = new Font("Arial",20.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.button1.Location = new Point(1, 886);
				this.button1.Size = new System.Drawing.Size(131,36);
				this.label3.Font = new Font("Arial",21.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label3.Location = new Point(233, 887);
				this.label3.Size = new Size(644, 33);
			}
			else if(screen.Width == 800 && screen.Height == 480)
			{
				this.Size =new Size(800, 480);
				this.Start.Font = new Font("Arial",9.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Start.Location = new Point(1, 423);
				this.Start.Size = new System.Drawing.Size(260, 51);
				this.Exit.Font = new Font("Arial",9.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Exit.Location = new Point(540, 423);
				this.Exit.Size = new System.Drawing.Size(260, 51);

				this.dataGrid1.CaptionFont = new Font("ＭＳ ゴシック",8.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.dataGrid1.Font = new Font("ＭＳ ゴシック",8.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.dataGrid1.HeaderFont = new Font("ＭＳ ゴシック",8.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.dataGrid1.Location = new Point(0, 0);
				this.dataGrid1.Size = new Size(800, 370);
				this.label1.Font = new Font("Arial",9.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label1.Location = new Point(606, 373);
				this.label1.Size = new Size(75, 16);
				this.label2.Font = new Font("Arial",9.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label2.Location = new Point(747, 373);
				this.label2.Size = new Size(41, 16);
				this.TimeLeft.Font = new Font("Arial",9.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.TimeLeft.Location = new Point(687, 373);
				this.TimeLeft.Size = new Size(54, 13);
				this.progressBar1.Location = new Point(0, 394);
				this.progressBar1.Size = new Size(800, 23);
				this.Scan.Font = new Font("Arial",9.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Scan.Location = new Point(271, 423);
				this.Scan.Size = new Size(260, 51);
				this.button1.Font = new Font("Arial",9f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.button1.Location = new Point(1, 370);
				this.button1.Size = new System.Drawing.Size(75,23);
				this.label3.Font = new Font("Arial",9.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label3.Location = new Point(157, 373);
				this.label3.Size = new Size(343, 16);
			}
			else if(screen.Width == 1280 && screen.Height == 800)
			{
				this.Size =new Size(1280, 800);
				this.Start.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Start.Location = new Point(1, 700);
				this.Start.Size = new System.Drawing.Size(410, 90);
				this.Exit.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Exit.Location = new Point(870, 700);
				this.Exit.Size = new System.Drawing.Size(410, 90);

				this.dataGrid1.CaptionFont = new Font("ＭＳ ゴシック",14.25f,FontStyle.Bold,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.Font = new Font("ＭＳ ゴシック",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.HeaderFont = new Font("ＭＳ ゴシック",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.Location = new Point(0, 0);
				this.dataGrid1.Size = new Size(1280, 608);
				this.label1.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label1.Location = new Point(906, 617);
				this.label1.Size = new Size(145, 22);
				this.label2.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label2.Location = new Point(1189, 617);
				this.label2.Size = new Size(79, 22);
				this.TimeLeft.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.TimeLeft.Location = new Point(1057, 617);
				this.TimeLeft.Size = new Size(126, 22);
				this.progressBar1.Location = new Point(0, 652);
				this.progressBar1.Size = new Size(1280, 40);
				this.Scan.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Scan.Location = new Point(436, 700);
				this.Scan.Size = new Size(410, 90);
				this.button1.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.button1.Location = new Point(1, 614);
				this.button1.Size = new System.Drawing.Size(131,32);
				this.label3.Font = new Font("Arial",14.25f,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label3.Location = new Point(233, 617);
				this.label3.Size = new Size(644, 22);
			}
			else if(screen.Width == 1600 && screen.Height == 1200)
			{
				this.Size =new Size(1600, 1200);
				this.Start.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Start.Location = new Point(1, 1130);
				this.Start.Size = new System.Drawing.Size(520, 58);
				this.Exit.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Exit.Location = new Point(1080, 1130);
				this.Exit.Size = new System.Drawing.Size(520, 58);

				this.dataGrid1.CaptionFont = new Font("ＭＳ ゴシック",21.75f,FontStyle.Bold,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.Font = new Font("ＭＳ ゴシック",21.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.HeaderFont = new Font("ＭＳ ゴシック",21.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.Location = new Point(0, 0);
				this.dataGrid1.Size = new Size(1600, 980);
				this.label1.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label1.Location = new Point(1212, 1000);
				this.label1.Size = new Size(150, 36);
				this.label2.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label2.Location = new Point(1494, 1000);
				this.label2.Size = new Size(82, 36);
				this.TimeLeft.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.TimeLeft.Location = new Point(1374, 1000);
				this.TimeLeft.Size = new Size(108, 36);
				this.progressBar1.Location = new Point(0, 1062);
				this.progressBar1.Size = new Size(1600, 58);
				this.Scan.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Scan.Location = new Point(542, 1130);
				this.Scan.Size = new Size(520, 58);
				this.button1.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.button1.Location = new Point(1, 992);
				this.button1.Size = new System.Drawing.Size(150,58);
				this.label3.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label3.Location = new Point(314, 1000);
				this.label3.Size = new Size(686, 36);
			}
			else if(screen.Width == 1920 && screen.Height == 1200)
			{
				this.Size =new Size(1920, 1200);
				this.Start.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Start.Location = new Point(1, 1050);
				this.Start.Size = new System.Drawing.Size(624, 135);
				this.Exit.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Exit.Location = new Point(1296, 1050);
				this.Exit.Size = new System.Drawing.Size(624, 135);

				this.dataGrid1.CaptionFont = new Font("ＭＳ ゴシック",21.75f,FontStyle.Bold,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.Font = new Font("ＭＳ ゴシック",21.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.HeaderFont = new Font("ＭＳ ゴシック",21.75f,FontStyle.Regular,GraphicsUnit.Point,((byte)(128)));
				this.dataGrid1.Location = new Point(0, 0);
				this.dataGrid1.Size = new Size(1920, 912);
				this.label1.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label1.Location = new Point(1454, 925);
				this.label1.Size = new Size(180, 33);
				this.label2.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label2.Location = new Point(1793, 925);
				this.label2.Size = new Size(98, 33);
				this.TimeLeft.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.TimeLeft.Location = new Point(1649, 925);
				this.TimeLeft.Size = new Size(130, 33);
				this.progressBar1.Location = new Point(0, 978);
				this.progressBar1.Size = new Size(1920, 60);
				this.Scan.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.Scan.Location = new Point(650, 1050);
				this.Scan.Size = new Size(624, 135);
				this.button1.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.button1.Location = new Point(1, 921);
				this.button1.Size = new System.Drawing.Size(180,50);
				this.label3.Font = new Font("Arial",24,FontStyle.Regular,GraphicsUnit.Point,((byte)(0)));
				this.label3.Location = new Point(377, 925);
				this.label3.Size = new Size(823, 33);
			}

				//フォーム分割表示
				this.Location = new Point(0,0);
				// Replaces whatever Size a branch set, so the form always covers the whole primary
				// screen from its top-left corner.
				this.Size = new Size(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
				// A screen at least twice as wide as it is high is treated as two halves, e.g.
				// 3840x1080 gives 3840 >= 2160, so the form takes 1920x1080 and a SpanOnlyForm is
				// shown; only the local variable refers to that form.
				if(screen.Width >= System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height * 2)
				{
					Size = new Size(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 2, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
					SpanOnlyForm form = new SpanOnlyForm();
					form.Show();
				}

				#endregion

		}
		#endregion

		#region FUI
		/// <summary>Receive information of FUI</summary>
		private void _EntryProductToList()
		{
			///<summary>Makes  the list of FUI</summary>
			GetAllFUI();

			// Reads back the file written by _OutputProductInfo in 112-byte records and passes
			// each to EntryProduct; GetAllFUI has to run first because EntryProduct matches
			// products against FuiList.
			using(BinaryReader br = new BinaryReader(File.OpenRead(plistpath),System.Text.Encoding.ASCII))
			{
				PRODUCT product;
				// Unbound while the rows are added: under Mono the grid loses track of the first row
				// added to its empty table, and then neither paints the rows nor takes clicks.
				dataGrid1.SetDataBinding(null, "");
				try
				{
					// The loop has no exit test. At end of file ReadBytes returns short arrays but
					// ReadByte throws, and that exception is the normal way out.
					while(true)
					{
						product.UniqueID = br.ReadBytes(8);
						product.ProductName = br.ReadBytes(SIZEOF_NAME+1);
						product.Nickname = br.ReadBytes(SIZEOF_NAME+1);
						product.PresentVersion = br.ReadBytes(SIZEOF_SOFT_VER+1);
						product.IsMyProduct = (PRODUCT_IS)br.ReadByte();
						product.IpAddress = br.ReadBytes(4);
						EntryProduct(ref product);
					}
				}
				catch
				{
					// Reached at end of file and also on any exception from EntryProduct, which
					// stops reading early. This is the only place the grid is rebound after the
					// unbinding above, and the total time and buttons are refreshed with it.
					dataGrid1.SetDataBinding(dataSet1, dataTable1.TableName);
					_CheckTimeLeft();
					buttonControl(true);
				}
			}

			// Runs after the using block has closed the reader; each scan writes the file again
			// from scratch.
			File.Delete(plistpath);
		}

		/// <summary>Displayed on Products List</summary>
		private void GetAllFUI()
		{
			// Covers the working directory and every subdirectory; GetFUIs only appends, so a
			// rescan has to clear FuiList first, as Scan_Click does.
			GetFUIs(Directory.GetCurrentDirectory());
		}
		#endregion

		#region Action
		/// <summary>Exit button process</summary>
		private void Exit_Click(object sender, System.EventArgs e)
		{
			// Shows AppExitForm modally; this handler itself neither closes the main form nor ends
			// the process.
			AppExitForm form = new AppExitForm();
			form.StartPosition = FormStartPosition.CenterScreen;
			form.ShowDialog();

		}

		/// <summary>Make Products List</summary>
		private void EntryProduct(ref PRODUCT product)
		{
			//初期化がまだ終わっていないときに検知したプロダクトは表示しない
			if(!initTable)
			{
				// initTable is set at the end of InitializeTable, and before that the binding and
				// column indexes do not exist.
				return;
			}

			///<summary>String type Product Name (Display)</summary>
			string proName = GetStringFromByte(product.ProductName);
			///<summary>String type Product Name (Nick Name)</summary>
			string nickName = GetStringFromByte(product.Nickname);
			///<summary>String type Version</summary>
			string proVer = GetStringFromByte(product.PresentVersion);
			///<summary>String type Unique ID</summary>
			string uniqueID = product.UniqueID[0].ToString("X2") + product.UniqueID[1].ToString("X2")
				+ product.UniqueID[2].ToString("X2") + product.UniqueID[3].ToString("X2")
				+ product.UniqueID[4].ToString("X2") + product.UniqueID[5].ToString("X2")
				+ product.UniqueID[6].ToString("X2") + product.UniqueID[7].ToString("X2");

			///<summary>String type Iddress Of Ip</summary>
			string ipAddress = product.IpAddress[0].ToString() + "." + product.IpAddress[1].ToString()
				+ "." + product.IpAddress[2].ToString() + "." + product.IpAddress[3].ToString();

			///<summary>Duplication Error flag</summary>
			///<remarks>
			/// When "UIP" is detected, it output in the case of 2 units without this variable.
			///		It is factor that displays it doubly because "GD-700 UIP UNIT" is also detected.
			///		You can display "UIP" only once by use of this variable.
			///</remarks>
			bool dupErr = false;

			// Each definition that matches the product, by name or through GetFui's aliases, can
			// give a row built from that definition's name, time, wait, command and options. One
			// product can therefore produce several rows, in FuiList order.
			FUI_CONTENTS fui = new FUI_CONTENTS();
			for(int i = 0; i < FuiList.Count; i++)
			{
				if(GetFui(i, ref product, ref fui))
				{
					//Use the FUI name for display
					if(!proName.Equals(fui.Name))
					{
						// The definition's name is shown, so a product matched through an alias
						// appears under the name of the definition it matched.
						proName = fui.Name;
					}

					// Own products use the *Own fields; relay and direct products use the *Other
					// fields.
					if(product.IsMyProduct == PRODUCT_IS.PRODUCT_IS_OWN)
					{
						///<summary>Renewal time (directly connected PC:else)</summary>
						int time = fui.TimeOwn;
						///<summary>Interval time until update of the next product</summary>
						int wait = fui.WaitOwn;
						///<summary>Renewal program execute path</summary>
						string path = fui.PathOwn;
						///<summary>Renewal the argument of the program</summary>
						string arg = fui.ArgumentOwn;
						// arg comes back with the expanded option tokens appended, each followed
						// by a space.
						OptionCheck(ref arg, false, ref product, ref fui);
						///<summary>flag of own</summary>
						byte own = 1;

						// A row is added only when the current version does not fit the
						// definition's version pattern, or when either version is null.
						if(_CheckUpdateOrNot(GetStringFromByte(product.PresentVersion), fui.Version))
						{
							// own is fixed at 1 in this branch, so rows appear only for
							// definitions whose Comment is "Application". dupErr then allows one
							// such row per product, except for the four alias product names, which
							// can take a row for each matching definition.
							if(own != 0)
							{
								if(fui.Comment.CompareTo("Application") == 0)
								{
									if (!dupErr)	//二重表示防止
									{
										dataTable1.Rows.Add(new object[]{proName, nickName, proVer, uniqueID, fui.Comment, fui.Version, time, wait, path, arg, own, UPDATE_YES, RESULT_NULL});

										if(!GetStringFromByte(product.ProductName).Equals("UIP") &&
											!GetStringFromByte(product.ProductName).Equals("GD300_INUPPG") &&
											!GetStringFromByte(product.ProductName).Equals("FSS1210_INUPPG") &&
											!GetStringFromByte(product.ProductName).Equals("FCV2100_INUPPG"))
										{
											// After the first row, any further matching
											// Application definitions for the same product add
											// nothing.
											dupErr = true;
										}
									}
								}
							}
							else
							{
								dataTable1.Rows.Add(new object[]{proName, nickName, proVer, uniqueID, fui.Comment, fui.Version, time, wait, path, arg, own, UPDATE_YES, RESULT_NULL});
							}
						}
					}
					else
					{
						int time;
						// A product whose first ID byte is 0 takes the direct time even when it is
						// marked as relay; otherwise relay products take TimeRelay, which is twice
						// the direct time.
						if (product.UniqueID[0] == 0x00)
						{
							time = fui.TimeDirect;
						}
						else if (product.IsMyProduct == PRODUCT_IS.PRODUCT_IS_RELAY)
						{
							time = fui.TimeRelay;
						}
						else
						{
							time = fui.TimeDirect;
						}
						int wait = fui.WaitOther;
						string path = fui.PathOther;
						string arg = fui.ArgumentOther;
						OptionCheck(ref arg , true, ref product, ref fui);
						byte own = 0;

						if(_CheckUpdateOrNot(GetStringFromByte(product.PresentVersion), fui.Version))
						{
							// own is 0 here, so the else branch runs: every matching definition
							// with a version difference adds a row whatever its Comment, and
							// dupErr plays no part.
							if(own != 0)
							{
								if(fui.Comment.CompareTo("Application") == 0)
								{
									if (!dupErr)	//二重表示防止
									{
										dataTable1.Rows.Add(new object[]{proName, nickName, proVer, uniqueID, fui.Comment, fui.Version, time, wait, path, arg, own, UPDATE_YES, RESULT_NULL});

										if(!GetStringFromByte(product.ProductName).Equals("UIP") &&
											!GetStringFromByte(product.ProductName).Equals("GD300_INUPPG") &&
											!GetStringFromByte(product.ProductName).Equals("FSS1210_INUPPG") &&
											!GetStringFromByte(product.ProductName).Equals("FCV2100_INUPPG"))
										{
											dupErr = true;
										}
									}
								}
							}
							else
							{
								//上に表示
								dataTable1.Rows.Add(new object[]{proName, nickName, proVer, uniqueID, fui.Comment, fui.Version, time, wait, path, arg, own, UPDATE_YES, RESULT_NULL});
							}
						}
					}
				}
			}
		}
		#endregion

		#region Sub-function
		/// <summary>Replaces the ASCII and the termination</summary>
		private string GetStringFromByte(byte[] text)
		{
			// Returns null when the first byte is 0 or the array is null (the Length access throws
			// and the catch returns null); e.g. {'A','B',0,'C'} gives "AB".
			try
			{
				int length = GetByteLength(text, text.Length);
				if(length > 0)
				{
					return System.Text.Encoding.ASCII.GetString(text, 0, length);
				}
				else
				{
					return null;
				}
			}
			catch
			{
				return null;
			}
		}
		/// <summary>Acquisition of Length</summary>
		private int GetByteLength(byte[] text, int max)
		{
			// Returns the index of the first zero byte, or max when there is none, e.g. 33 bytes
			// with no zero give 33.
			for(int i = 0; i < max; i++)
			{
				if(text[i] == 0x00)
				{
					return i;
				}
			}
			return max;
		}
		#endregion

		#region Table
		/// <summary>Set Table</summary>
		private void InitializeTable()
		{
			// Create PopulationDataTable
			dataSet1 = new DataSet();
			// The table name is also the style's MappingName and the binding member, which ties
			// the table, the style and the grid together.
			dataTable1 = dataSet1.Tables.Add("Product List");

			// Define DataTable's structure
			// dataTable.columns.Add(Name String),(ValueType)
			// 列ヘッダを作成
			DataColumn proName = dataTable1.Columns.Add(str_ProductName);
			DataColumn nickName = dataTable1.Columns.Add(str_NickName);
			DataColumn proVer = dataTable1.Columns.Add(str_CurrentProgNo);
			DataColumn uniqueID = dataTable1.Columns.Add(str_UniqueID);
			DataColumn itemName = dataTable1.Columns.Add(str_ItemToBeUpdated);
			DataColumn storageVer = dataTable1.Columns.Add(str_ProgNoInSD);
			DataColumn updateTime = dataTable1.Columns.Add(str_Sec);
			DataColumn waitTime = dataTable1.Columns.Add(str_Wait);
			DataColumn pathName = dataTable1.Columns.Add(str_Path);
			DataColumn argName = dataTable1.Columns.Add(str_Argument);
			DataColumn dummy = dataTable1.Columns.Add(str_Dummy);
			DataColumn Flag = dataTable1.Columns.Add(str_Update);
			// 13 columns in this order; EntryProduct adds rows as positional arrays, so inserting
			// or reordering a column here shifts every value into a different column.
			DataColumn Result = dataTable1.Columns.Add(str_Result);

			//Create Table's Style
			DataGridTableStyle tableStyle = new DataGridTableStyle();
			tableStyle.MappingName = dataTable1.TableName;
			//テーブルの装飾
			tableStyle.AlternatingBackColor = Color.Black;
			tableStyle.BackColor = Color.Black;
			tableStyle.ForeColor = Color.White;
			tableStyle.GridLineColor = Color.Black;
			// Without row headers the grid starts directly with the first column style, the hidden
			// Dummy column.
			tableStyle.RowHeadersVisible = false;
			// 列見出しのクリックによる列の並び替え無効
			tableStyle.AllowSorting = false;
			// DataGrid に TableStyle を適用
			dataGrid1.TableStyles.Add(tableStyle);

			// 列スタイルの作成
			DataGridTextBoxColumnEx proNameColumn = new DataGridTextBoxColumnEx();
			DataGridTextBoxColumnEx nickNameColumn = new DataGridTextBoxColumnEx();
			DataGridTextBoxColumnEx proVerColumn = new DataGridTextBoxColumnEx();
			DataGridTextBoxColumnEx uniqueIDColumn = new DataGridTextBoxColumnEx();
			DataGridTextBoxColumnEx itemColumn = new DataGridTextBoxColumnEx();
			DataGridTextBoxColumnEx storageVerColumn = new DataGridTextBoxColumnEx();
			DataGridTextBoxColumnEx updateTimeColumn = new DataGridTextBoxColumnEx();
			DataGridTextBoxColumnEx waitTimeColumn = new DataGridTextBoxColumnEx();
			DataGridTextBoxColumnEx pathColumn = new DataGridTextBoxColumnEx();
			DataGridTextBoxColumnEx argColumn = new DataGridTextBoxColumnEx();
			DataGridTextBoxColumnEx dummyColumn = new DataGridTextBoxColumnEx();
			// The Update and Result columns draw an image named by the cell text instead of the
			// text itself.
			DataGridImageTextBoxColumn updateColumn = new DataGridImageTextBoxColumn();
			DataGridImageTextBoxColumn resultColumn = new DataGridImageTextBoxColumn();

			proNameColumn.MappingName = proName.ColumnName;
			nickNameColumn.MappingName = nickName.ColumnName;
			proVerColumn.MappingName = proVer.ColumnName;
			uniqueIDColumn.MappingName = uniqueID.ColumnName;
			itemColumn.MappingName = itemName.ColumnName;
			storageVerColumn.MappingName = storageVer.ColumnName;
			updateTimeColumn.MappingName = updateTime.ColumnName;
			waitTimeColumn.MappingName = waitTime.ColumnName;
			pathColumn.MappingName = pathName.ColumnName;
			argColumn.MappingName = argName.ColumnName;
			dummyColumn.MappingName = dummy.ColumnName;
			updateColumn.MappingName = Flag.ColumnName;
			resultColumn.MappingName = Result.ColumnName;

			proNameColumn.HeaderText = proName.ColumnName;
			nickNameColumn.HeaderText = nickName.ColumnName;
			proVerColumn.HeaderText = proVer.ColumnName;
			uniqueIDColumn.HeaderText = uniqueID.ColumnName;
			itemColumn.HeaderText = itemName.ColumnName;
			storageVerColumn.HeaderText = storageVer.ColumnName;
			updateTimeColumn.HeaderText = updateTime.ColumnName;
			waitTimeColumn.HeaderText = waitTime.ColumnName;
			pathColumn.HeaderText = pathName.ColumnName;
			argColumn.HeaderText = argName.ColumnName;
			dummyColumn.HeaderText = dummy.ColumnName;
			updateColumn.HeaderText = Flag.ColumnName;
			resultColumn.HeaderText = Result.ColumnName;

			///<summary>Width of the hidden columns</summary>
			int NWIDE = 0;

			//解像度で判別
			Rectangle screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
			if(screen.Height == 600)
			{
				// Width 0 hides a column. On screen only the product name, item, both versions,
				// the update flag and the result are visible; the nickname, ID, time, wait, path,
				// argument and own flag stay in the data for _CheckTimeLeft and _MakeAppList.
				proNameColumn.Width = 146;
				nickNameColumn.Width = 0;
				proVerColumn.Width = 200;
				uniqueIDColumn.Width = NWIDE;
				itemColumn.Width = 130;
				storageVerColumn.Width = 200;
				updateTimeColumn.Width = NWIDE;
				waitTimeColumn.Width = NWIDE;
				pathColumn.Width = NWIDE;
				argColumn.Width = NWIDE;
				dummyColumn.Width = 0;
				updateColumn.Width = 60;
				resultColumn.Width = 60;
			}
			else if(screen.Height == 768)
			{
				proNameColumn.Width = 197;
				nickNameColumn.Width = 0;
				proVerColumn.Width = 259;
				uniqueIDColumn.Width = NWIDE;
				itemColumn.Width = 167;
				storageVerColumn.Width = 263;
				updateTimeColumn.Width = NWIDE;
				waitTimeColumn.Width = NWIDE;
				pathColumn.Width = NWIDE;
				argColumn.Width = NWIDE;
				dummyColumn.Width = 0;
				updateColumn.Width = 67;
				resultColumn.Width = 67;
			}
			else if(screen.Height == 1024)
			{
				proNameColumn.Width = 252;
				nickNameColumn.Width = 0;
				proVerColumn.Width = 322;
				uniqueIDColumn.Width = NWIDE;
				itemColumn.Width = 192;
				storageVerColumn.Width = 330;
				updateTimeColumn.Width = NWIDE;
				waitTimeColumn.Width = NWIDE;
				pathColumn.Width = NWIDE;
				argColumn.Width = NWIDE;
				dummyColumn.Width = 0;
				updateColumn.Width = 90;
				resultColumn.Width = 90;
			}
			else if(screen.Width == 800 && screen.Height == 480)
			{
				proNameColumn.Width = 146;
				nickNameColumn.Width = 0;
				proVerColumn.Width = 200;
				uniqueIDColumn.Width = NWIDE;
				itemColumn.Width = 130;
				storageVerColumn.Width = 200;
				updateTimeColumn.Width = NWIDE;
				waitTimeColumn.Width = NWIDE;
				pathColumn.Width = NWIDE;
				argColumn.Width = NWIDE;
				dummyColumn.Width = 0;
				updateColumn.Width = 60;
				resultColumn.Width = 60;
			}
			else if(screen.Width == 1280 && screen.Height == 800)
			{
				proNameColumn.Width = 252;
				nickNameColumn.Width = 0;
				proVerColumn.Width = 322;
				uniqueIDColumn.Width = NWIDE;
				itemColumn.Width = 192;
				storageVerColumn.Width = 330;
				updateTimeColumn.Width = NWIDE;
				waitTimeColumn.Width = NWIDE;
				pathColumn.Width = NWIDE;
				argColumn.Width = NWIDE;
				dummyColumn.Width = 0;
				updateColumn.Width = 90;
				resultColumn.Width = 90;
			}
			else if(screen.Width == 1600 && screen.Height == 1200)
			{
				proNameColumn.Width = 292;
				nickNameColumn.Width = 0;
				proVerColumn.Width = 400;
				uniqueIDColumn.Width = NWIDE;
				itemColumn.Width = 260;
				storageVerColumn.Width = 400;
				updateTimeColumn.Width = NWIDE;
				waitTimeColumn.Width = NWIDE;
				pathColumn.Width = NWIDE;
				argColumn.Width = NWIDE;
				dummyColumn.Width = 0;
				updateColumn.Width = 120;
				resultColumn.Width = 120;
			}
			else if(screen.Width == 1920 && screen.Height == 1200)
			{
				proNameColumn.Width = 350;
				nickNameColumn.Width = 0;
				proVerColumn.Width = 480;
				uniqueIDColumn.Width = NWIDE;
				itemColumn.Width = 312;
				storageVerColumn.Width = 480;
				updateTimeColumn.Width = NWIDE;
				waitTimeColumn.Width = NWIDE;
				pathColumn.Width = NWIDE;
				argColumn.Width = NWIDE;
				dummyColumn.Width = 0;
				updateColumn.Width = 144;
				resultColumn.Width = 144;
			}
			else
			{
				// Fallback for screens that match none of the cases, including the designer's
				// 640x480.
				proNameColumn.Width = 110;
				nickNameColumn.Width = 0;
				proVerColumn.Width = 160;
				uniqueIDColumn.Width = NWIDE;
				itemColumn.Width = 110;
				storageVerColumn.Width = 160;
				updateTimeColumn.Width = NWIDE;
				waitTimeColumn.Width = NWIDE;
				pathColumn.Width = NWIDE;
				argColumn.Width = NWIDE;
				dummyColumn.Width = 0;
				updateColumn.Width = 45;
				resultColumn.Width = 43;
			}

			//各列に読み込み限定の装飾を行う
			proNameColumn.ReadOnly = true;
			nickNameColumn.ReadOnly = true;
			proVerColumn.ReadOnly = true;
			uniqueIDColumn.ReadOnly = true;
			itemColumn.ReadOnly = true;
			storageVerColumn.ReadOnly = true;
			updateTimeColumn.ReadOnly = true;
			waitTimeColumn.ReadOnly = true;
			pathColumn.ReadOnly = true;
			argColumn.ReadOnly = true;
			dummyColumn.ReadOnly = true;
			// The Edit overrides also stop editing; the flag can only change through
			// dataGrid1_Click.
			updateColumn.ReadOnly = true;
			resultColumn.ReadOnly = true;

			// Empty cells show nothing; for the image columns this text is never drawn, because
			// their Paint skips null values.
			proNameColumn.NullText = "";
			nickNameColumn.NullText = "";
			proVerColumn.NullText = "";
			uniqueIDColumn.NullText = "";
			itemColumn.NullText = "";
			storageVerColumn.NullText = "";
			updateTimeColumn.NullText = "";
			waitTimeColumn.NullText = "";
			pathColumn.NullText = "";
			argColumn.NullText = "";
			dummyColumn.NullText = "";
			updateColumn.NullText = "";
			resultColumn.NullText = "";

			///<summary>Configuration a display format of each column</summary>
			tableStyle.GridColumnStyles.Add(dummyColumn);
			// The order of the styles sets both the on-screen order and the indexes used with
			// dataGrid1[row, col]: Dummy 0, Update 1, Name 2, Nickname 3, Item 4, current version
			// 5, storage version 6, Result 7, time 8, wait 9, path 10, argument 11, ID 12.
			tableStyle.GridColumnStyles.Add(updateColumn);
			tableStyle.GridColumnStyles.Add(proNameColumn);
			tableStyle.GridColumnStyles.Add(nickNameColumn);
			tableStyle.GridColumnStyles.Add(itemColumn);
			tableStyle.GridColumnStyles.Add(proVerColumn);
			tableStyle.GridColumnStyles.Add(storageVerColumn);
			tableStyle.GridColumnStyles.Add(resultColumn);
			tableStyle.GridColumnStyles.Add(updateTimeColumn);
			tableStyle.GridColumnStyles.Add(waitTimeColumn);
			tableStyle.GridColumnStyles.Add(pathColumn);
			tableStyle.GridColumnStyles.Add(argColumn);
			tableStyle.GridColumnStyles.Add(uniqueIDColumn);
			// Bound after the styles are added, so the style whose MappingName is the table name
			// applies to this table.
			dataGrid1.SetDataBinding(dataSet1, dataTable1.TableName);

			///<summary>Save each column#</summary>
			NameColumn		= tableStyle.GridColumnStyles.IndexOf(proNameColumn);
			// The indexes are looked up rather than hard-coded, so they follow any change in the
			// order above.
			NickNameColumn	= tableStyle.GridColumnStyles.IndexOf(nickNameColumn);
			ItemColumn		= tableStyle.GridColumnStyles.IndexOf(itemColumn);
			TimeColumn		= tableStyle.GridColumnStyles.IndexOf(updateTimeColumn);
			PathColumn		= tableStyle.GridColumnStyles.IndexOf(pathColumn);
			ArgColumn		= tableStyle.GridColumnStyles.IndexOf(argColumn);
			UpdateColumn	= tableStyle.GridColumnStyles.IndexOf(updateColumn);
			ResultColumn	= tableStyle.GridColumnStyles.IndexOf(resultColumn);
			UniqueIDColumn	= tableStyle.GridColumnStyles.IndexOf(uniqueIDColumn);
			WaitColumn		= tableStyle.GridColumnStyles.IndexOf(waitTimeColumn);
			DummyColumn		= tableStyle.GridColumnStyles.IndexOf(dummyColumn);

			///<summary>Display value update prohibition</summary>
			CurrencyManager myCurrencyManager = (CurrencyManager)dataGrid1.BindingContext[dataGrid1.DataSource, dataGrid1.DataMember];
			// For a DataTable binding, the CurrencyManager's list is a DataView; turning off
			// AllowNew removes the blank new-row line, and AllowDelete blocks deleting rows from
			// the grid.
			DataView myDataView = (DataView)myCurrencyManager.List;
			myDataView.AllowNew = false;
			myDataView.AllowDelete = false;

			// Set last, so EntryProduct adds rows only after the styles, binding and indexes
			// exist.
			initTable = true;
		}

		///<summary>Column renewal OK?/Column renewal NG?</summary>
		public class DataGridImageTextBoxColumn : System.Windows.Forms.DataGridTextBoxColumn
		{
			protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
			{
				// The cell text, e.g. _checked or resultNull, is used as a resource name, and the
				// image found under it is stretched to the cell bounds.
				object val = GetColumnValueAtRow(source, rowNum);
				// Null cells draw nothing, not even a background.
				if (val != null && val != DBNull.Value)
				{
					// A new ResourceManager is built for every painted cell, and the image it
					// returns is disposed once it has been drawn.
					ResourceManager rm = new ResourceManager(DllController.Properties.Resources.ResourceManager.BaseName, this.GetType().Assembly);
					using(System.Drawing.Image image = (System.Drawing.Image)rm.GetObject(val.ToString()))
					{
						g.DrawImage(image, bounds);
					}
				}
			}
			/// <summary>
			/// Left empty so a click never opens a text box over an image cell.
			/// </summary>
			protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
			{
				//何もしない…
			}
		}

		///<summary>Is it the renewal line?</summary>
		public class DataGridTextBoxColumnEx : System.Windows.Forms.DataGridTextBoxColumn
		{
			/// <summary>
			/// Draws exactly as the base text column does.
			/// </summary>
			protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
			{
				base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
			}
			protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
			{
				// The base Edit is not called, so no editing box is placed over the cell, and the
				// shared text box is disabled as well.
				this.TextBox.Enabled = false;
			}
		}

		/// <summary>
		///  Click line function
		/// </summary>
		private void dataGrid1_Click(object sender, System.EventArgs e)
		{
			//マウスカーソルクリック
			try
			{
				//現在の列
				int colLocation = ((DataGrid)sender).CurrentCell.ColumnNumber;
				// Only a click in the Update column (index 1) toggles the flag; CurrentCell is the
				// cell that was clicked.
				if(UpdateColumn == colLocation)
				{
					//現在の行
					int rowLocation = ((DataGrid)sender).CurrentCell.RowNumber;
					//フラグ表示を反転
					if(((DataGrid)sender)[rowLocation, UpdateColumn].ToString() == UPDATE_YES)
					{
						((DataGrid)sender)[rowLocation, UpdateColumn] = UPDATE_NO;
					}
					else
					{
						((DataGrid)sender)[rowLocation, UpdateColumn] = UPDATE_YES;
					}
					// Recomputes the total so the time label and progress bar follow the new
					// selection.
					_CheckTimeLeft();
				}
				// The current cell goes back to the top-left after every click, whether or not a
				// flag changed; any exception, e.g. on an empty grid, is swallowed below.
				dataGrid1.CurrentCell = new DataGridCell(0,0);
			}
			catch
			{
			}
		}

		/// <summary>
		///  Start button process
		/// </summary>
		private void Start_Click(object sender, System.EventArgs e)
		{
			// The same total appears in the confirmation text, e.g. flagged rows of 120 and 60
			// give "Total Update time = 180[min]".
			string leftTime = _CheckTimeLeft();
			StartUpdateForm startform = new StartUpdateForm();
			startform.StartPosition = FormStartPosition.CenterScreen;
			startform.leftTimelabel = "Start Update OK?  (Total Update time = " + leftTime + "[min])";
			startform.ShowDialog();
			// Only OK continues; any other result leaves the list and the process as they are.
			if(startform.DialogResult == DialogResult.OK)
			{
				buttonControl(false);
				//Renewal Product List Text File Output
				_MakeAppList();

				// The library is shut down before the exit, and exit code 0 marks the normal path;
				// if writing the list fails, _MakeAppList exits with code 1 and these lines are
				// not reached.
				DllAccess.EndNN3Dlls();
				System.Environment.Exit(0);
			}
		}
		#endregion

		#region Inside function
		/// <summary>Display time left(min) (If you mean according to to the following description ...)</summary>
		private string _CheckTimeLeft()
		{
			int nowTime = 0;

			// Walks every bound row; the count comes from the grid's CurrencyManager, the same
			// count _MakeAppList uses.
			for(int i = 0; i < this.dataGrid1.BindingContext[dataGrid1.DataSource, dataGrid1.DataMember].Count; i++)
			{
				// Only rows flagged _checked add to the total.
				if(dataGrid1[i, UpdateColumn].ToString() == UPDATE_YES)
				{
					///<summary>Renewal Time</summary>
					string text = dataGrid1[i, TimeColumn].ToString();
					try
					{
						// Convert only checks the text: a non-number, e.g. an empty cell, counts
						// as 0 instead of throwing. Flagged rows of 120 and "x" plus an unflagged
						// 60 give 120.
						Convert.ToInt32(text);
					}
					catch
					{
						text = "0";
					}
					nowTime = nowTime + int.Parse(text);
				}
			}
			TimeLeft.Text = nowTime.ToString();
			// The progress bar is reset to 0 with the new total as its maximum; a total of 0 gives
			// a maximum of 0.
			progressBar1.Maximum = nowTime;
			progressBar1.Value = 0;
			return nowTime.ToString();
		}
		#endregion

		#region Read File
		///<summary>Read FUI File</summary>
		private bool ReadFUI(string filePath, string dir, ref FUI_CONTENTS contents)
		{
			// Reads a definition file line by line in a fixed order. The first three lines are
			// required and limited to 32 characters each; a missing later line leaves its field at
			// the default, 0 or null.
			StreamReader fuiFile = new StreamReader(filePath);

			if(fuiFile == null)
			{
				return false;
			}

			///<summary>Application name</summary>
		    string fuiRecord = fuiFile.ReadLine();
			if((fuiRecord == null) || (fuiRecord.Length > SIZEOF_NAME))
			{
				fuiFile.Close();
				return false;
			}
			///<summary>データコピー</summary>
			contents.Name = fuiRecord;
			// The Name line is accepted; the Comment line goes through the same checks.
			fuiRecord = fuiFile.ReadLine();

			///<summary>comment</summary>
			if(fuiRecord == null || fuiRecord.Length > SIZEOF_NAME)
			{
				fuiFile.Close();
				return false;
			}
			///<summary>データコピー</summary>
			contents.Comment = fuiRecord;
			fuiRecord = fuiFile.ReadLine();

			///<summary>nextnumber</summary>
			fuiRecord = (fuiRecord == null) ? null : fuiRecord.Replace(",", ":");
			// Commas in the version pattern have become colons before this length check, e.g.
			// "1,2*" is stored as "1:2*".
			if(fuiRecord == null || fuiRecord.Length > SIZEOF_SOFT_VER)
			{
				fuiFile.Close();
				return false;
			}
			///<summary>データコピー</summary>
			contents.Version = fuiRecord;
			fuiRecord = fuiFile.ReadLine();

			///<summary>renewal time</summary>
			if(fuiRecord != null)
			{
				try
				{
					// Convert.ToInt32 only validates; text it rejects sets both times to 0.
					Convert.ToInt32(fuiRecord, 10);
					contents.TimeDirect = int.Parse(fuiRecord);
					// There is no separate relay line: relay time is always twice the direct time,
					// e.g. 30 gives 60.
					contents.TimeRelay = contents.TimeDirect * 2;
				}
				catch
				{
					contents.TimeDirect = 0;
					contents.TimeRelay = 0;
				}
			}
			fuiRecord = fuiFile.ReadLine();

			///<summary>Interval time until update of the next product</summary>
			if(fuiRecord != null)
			{
				try
				{
					Convert.ToInt32(fuiRecord, 10);
					contents.WaitOther = int.Parse(fuiRecord);
				}
				catch
				{
					contents.WaitOther = 0;
				}
			}
			fuiRecord = fuiFile.ReadLine();

			///<summary>Renewal program execute path</summary>
			if(fuiRecord != null)
			{
				// Split on single spaces: the first token is the program path and the rest are
				// arguments. Two spaces in a row give an empty token, which adds a lone space to
				// the arguments.
				string[] strArray = fuiRecord.Split(new char[]{' '});
				for(int i=0; i < strArray.Length; i++)
				{
					if(strArray[i].StartsWith("./") || strArray[i].StartsWith(@".\"))
					{
						if(i == 0)
						{
							// ./ or .\ at the start is replaced by the definition file's
							// directory, e.g. dir A\B and "./run.exe" give A\B\run.exe.
							contents.PathOther = contents.PathOther + dir + "\\" + strArray[i].Substring(2);
						}
						else
						{
							// An argument rewritten this way is wrapped in double quotes and
							// followed by a space, e.g. "./d.bin" gives "A\B\d.bin" and a space.
							contents.ArgumentOther = contents.ArgumentOther + @"""" + dir + "\\" + strArray[i].Substring(2) + @""" ";
						}
					}
					else if(strArray[i].StartsWith("../") || strArray[i].StartsWith(@"..\"))
					{
						if(i == 0)
						{
							// ../ keeps the .. inside the path, e.g. "../run.exe" with dir A\B
							// gives A\B\..\run.exe.
							contents.PathOther = contents.PathOther + dir + "\\..\\" + strArray[i].Substring(3);
						}
						else
						{
							contents.ArgumentOther = contents.ArgumentOther + @"""" + dir + "\\..\\" + strArray[i].Substring(3) + @""" ";
						}
					}
					else if(i == 0)
					{
						contents.PathOther = contents.PathOther + strArray[i];
					}
					else
					{
						// Plain tokens are copied with a trailing space, so whenever arguments
						// exist, ArgumentOther ends in a space and the options appended later
						// start cleanly.
						contents.ArgumentOther = contents.ArgumentOther + strArray[i] + " ";
					}
				}
			}
			fuiRecord = fuiFile.ReadLine();

			///<summary>Renewal the argument of the program</summary>
			if(fuiRecord != null)
			{
				// Kept raw here; OptionCheck expands it for each product.
				contents.OptionOther = fuiRecord;
			}
			fuiRecord = fuiFile.ReadLine();

			///<summary>renewal time</summary>
			if(fuiRecord != null)
			{
				try
				{
					Convert.ToInt32(fuiRecord, 10);
					contents.TimeOwn = int.Parse(fuiRecord);
				}
				catch
				{
					contents.TimeOwn = 0;
				}
			}
			fuiRecord = fuiFile.ReadLine();
			
			///<summary>Interval time until update of the next product</summary>
			if(fuiRecord != null)
			{
				try
				{
					Convert.ToInt32(fuiRecord, 10);
					contents.WaitOwn = int.Parse(fuiRecord);
				}
				catch
				{
					contents.WaitOwn = 0;
				}
			}
			fuiRecord = fuiFile.ReadLine();

			///<summary>Renewal program execute path</summary>
			if(fuiRecord != null)
			{
				// Parsed the same way as the other command line, into PathOwn and ArgumentOwn.
				string[] strArray = fuiRecord.Split(new char[]{' '});
				for(int i=0; i < strArray.Length; i++)
				{
					if(strArray[i].StartsWith("./") || strArray[i].StartsWith(@".\"))
					{
						if(i == 0)
						{
							contents.PathOwn = contents.PathOwn + dir + "\\" + strArray[i].Substring(2);
						}
						else
						{
							contents.ArgumentOwn = contents.ArgumentOwn + @"""" + dir + "\\" + strArray[i].Substring(2) + @""" ";
						}
					}
					else if(strArray[i].StartsWith("../") || strArray[i].StartsWith(@"..\"))
					{
						if(i == 0)
						{
							contents.PathOwn = contents.PathOwn + dir + "\\..\\" + strArray[i].Substring(3);
						}
						else
						{
							contents.ArgumentOwn = contents.ArgumentOwn + @"""" + dir + "\\..\\" + strArray[i].Substring(3) + @""" ";
						}
					}
					else if(i == 0)
					{
						contents.PathOwn = contents.PathOwn + strArray[i];
					}
					else
					{
						contents.ArgumentOwn = contents.ArgumentOwn + strArray[i] + " ";
					}
				}
			}
			fuiRecord = fuiFile.ReadLine();
			
			///<summary>Renewal the argument of the program</summary>
			if(fuiRecord != null)
			{
				contents.OptionOwn = fuiRecord;
			}

			fuiFile.Close();
			// Returns true even when only the first three lines exist.
			return true;

		}
		#endregion

		#region Wrap
		///<summary>Option judgment</summary>
		///<remarks>
		///"-I" The IP address of the immediate predecessor is entered.
		///"-I" 直前のＩＰアドレスを入れる
		///"-D" Youself iIP address is entered.
		///"-D" 自分のＩＰアドレスを入れる
		///"-N" The left is modified in order to insert that Unique ID is entered is 0 padding.
		///"-N" Unique ID が入っているので0パディングしてくっつけるように修正した．
		///</remarks>
		private void OptionCheck(ref string arg, bool other, ref PRODUCT product, ref FUI_CONTENTS fui)
		{
			// When the chosen option field is null, as when the file has no options line, ToString
			// throws and the catch returns with arg unchanged.
			string option;
			try
			{
				if(other)
				{
					option = fui.OptionOther.ToString();
				}
				else
				{
					option = fui.OptionOwn.ToString();
				}
			}
			catch
			{
				return;
			}

			///<summary>String type IP Address</summary>
			string ipAddress = product.IpAddress[0].ToString() + "." + product.IpAddress[1].ToString()
				+ "." + product.IpAddress[2].ToString() + "." + product.IpAddress[3].ToString();
			// Every token, known or not, adds one trailing space, so unknown tokens are dropped
			// but still leave a space. For example, options "-I -N" with IP a.b.c.d and ID bytes
			// 01 to 08 append "-Ia.b.c.d -N0102030405060708 ".
			string[] strArray = option.Split(new char[]{' '});
			foreach(string opt in strArray)
			{
				if(opt.Equals("-I"))
				{
					arg = arg + "-I" +ipAddress;
				}
				else if(opt.Equals("-D"))
				{
					// -D appends the same product IpAddress as -I.
					arg = arg + "-D" + ipAddress;
				}
				else if(opt.Equals("-N"))
				{
					arg = arg + "-N";

					// Each of the 8 ID bytes becomes two uppercase hex digits, 16 in all, with no
					// separators.
					for (int j = 0; j < 8; j++)
					{
						arg = arg + product.UniqueID[j].ToString("X2");
					}
				}
				arg = arg + " ";
			}
		}
		#endregion

		#region FUI
		///<summary>FUI Get</summary>
		private bool GetFui(int index, ref PRODUCT product, ref FUI_CONTENTS fui)
		{
			// fui is overwritten with the entry at index before any test, so it holds that entry
			// even when false is returned; EntryProduct uses it only on true.
			fui = (FUI_CONTENTS)FuiList[index];
			// An exact, case-sensitive name match comes first.
			if(fui.Name.Equals(GetStringFromByte(product.ProductName)))
			{
				return true;
			}
			else
			{
				///<summary>Duplication eliminate</summary>
				//サポート機器の更新を行う場合
				if("UIP".Equals(GetStringFromByte(product.ProductName)))
				{
					if(fui.Name.Equals("FAR-14x7 UIP UNIT") || fui.Name.Equals("GD-700 UIP UNIT") ||
						fui.Name.Equals("RCU-021") || fui.Name.Equals("PCU-001") || fui.Name.Equals("TCU-001"))
					{
						return true;
					}
				}
				else if("GD300_INUPPG".Equals(GetStringFromByte(product.ProductName)))
				{
					if(fui.Name.Equals("GD300") ||
						fui.Name.Equals("RCU-021") || fui.Name.Equals("PCU-001") || fui.Name.Equals("TCU-001"))
					{
						return true;
					}
				}
				else if("FSS1210_INUPPG".Equals(GetStringFromByte(product.ProductName)))
				{
					if(fui.Name.Equals("FSS1211") ||
						fui.Name.Equals("FSS1212"))
					{
						return true;
					}
				}
				else if("FCV2100_INUPPG".Equals(GetStringFromByte(product.ProductName)))
				{
					if(fui.Name.Equals("FCV2101") ||
						fui.Name.Equals("TCU-001"))
					{
						return true;
					}
				}
			}
			return false;
		}

		///<summary>Make list from FUI file</summary>
		private void GetFUIs(string dir)
		{
			// Only files whose names end in xp.fui are read, in the order the file system returns
			// them; files that ReadFUI rejects are skipped without notice.
			string[] fui = Directory.GetFiles(dir, "*xp.fui");
			foreach(string name in fui)
			{
				FUI_CONTENTS contents = new FUI_CONTENTS();
				if(ReadFUI(name, dir, ref contents))
				{
					FuiList.Add(contents);
				}
			}

			// Recurses depth-first into every subdirectory after this directory's own files, so
			// FuiList follows the walk order, which also sets the row order for a product.
			string[] subdir = Directory.GetDirectories(dir);
			foreach(string sub in subdir)
			{
				GetFUIs(sub);
			}
		}
		#endregion

		/// <summary>
		///  Update list is renewed when Scan button processes.
		/// </summary>
		private void Scan_Click(object sender, System.EventArgs e)
		{
			///<summary>The operation of the button is prohibited</summary>
			buttonControl(false);
			// The main form stays hidden while the splash shows and the list is rebuilt.
			this.Visible = false;

			///<summary>Fui→Direct→Product / Relay→Product</summary>
			dataTable1.Clear();
			// Both the rows and the definitions are cleared, since _EntryProductToList and GetFUIs
			// only append.
			FuiList.Clear();
			// Same sequence as the constructor, without the library start-up, which happens only
			// once.
			StartInitializeWindow();
			_OutputProductInfo();
			_EntryProductToList();
			EndInitializeWindow();
			this.Visible = true;
			buttonControl(true);
		}

		///<summary>Product information acquisition and you assume it</summary>
		private void _OutputProductInfo()
		{
			///<summary>Request product information</summary>
			DllAccess.RequestProductInfo();

			///<summary>Wait until it becomes product information</summary>
			System.Threading.Thread.Sleep(3000);

			///<summary>Memory of product information acquisition</summary>
			FileStream fs = new FileStream(plistpath, FileMode.Create);
			// FileMode.Create truncates any earlier file; the product count is read only after the
			// fixed 3000 ms sleep above.
			BinaryWriter bw = new BinaryWriter(fs);

			// GetNumOfProduct is called again on every iteration.
			for(int i=0; i<DllAccess.GetNumOfProduct(); i++)
			{
				DllAccess.PRODUCT product = new DllAccess.PRODUCT();
				DllAccess.GetProduct(i, ref product);
				// Raw bytes with no length prefix, so the reader relies on each array having
				// exactly the PRODUCT lengths: 8, 33, 33, 33, then one byte, then 4.
				bw.Write(product.UniqueID);
				bw.Write(product.ProductName);
				bw.Write(product.Nickname);
				bw.Write(product.PresentVersion);
				bw.Write((byte)product.IsMyProduct);
				bw.Write(product.IpAddress);
			}
			// Closing the writer also closes the file stream, so _EntryProductToList can open the
			// file afterwards.
			bw.Close();
		}

		/// <summary>Examine what the renewal was chosen while you saw it</summary>
		private bool _CheckUpdateOrNot(string nowVer, string newVer)
		{
			// Either version being null, e.g. a product that reports an empty version, counts as
			// needing an update.
			if(nowVer == null || newVer == null)
			{
				return true;
			}

			///<summary>Need the renewal? (false:not necessary / true:necessary)</summary>
			bool flg = false;

			///<summary>ASCII code of the present generation version which is peculiar to the product</summary>
			byte[] nowCode = Encoding.ASCII.GetBytes(nowVer);
			///<summary>ASCII code the next-generation version</summary>
			byte[] newCode = Encoding.ASCII.GetBytes(newVer);
			///<summary>Work area</summary>
			byte[] workCode = new byte[newCode.Length]; 
			///<summary>* The flag which comes out</summary>
			bool star = false;
			///<summary>Work area subscript: ++ is counting of the appearance of* of the version of a new generation.</summary>
			int count = 0;
			// Copies the pattern while collapsing runs of '*' into one, e.g. "1.**" becomes "1.*";
			// the work array keeps the original length, so its unused tail is zero bytes.
			for(int k = 0; k < newVer.Length; k++)
			{
				//**のときに、２つ目以降の*を転送しない
				if(star && newCode[k] == '*')
				{
				}
				else
				{
					///<summary>* -> Work area COPY</summary>
					workCode[count++] = newCode[k];
				}
				///<summary>*flag creation</summary>
				star = newCode[k] == '*';
			}

			///<summary>Substitution of work region</summary>
			newCode = workCode;

			///<summary>Position of the array element of the present generation version of ASCII code</summary>
			int nowPoint = 0;
			/// <summary>* Checking the character (the mark of omission) until</summary>
			byte starBegin = 0;
			///<summary>Presence of * of the version of a new generation: *flag</summary>
			star = false;
			///<summary>Size of the next-generation version of ASCII code</summary>
			int newLen = 0;

			///<summary>To examine the length of the next-generation version of ASCII code</summary>
			for(int k = 0; k < newCode.Length; k++)
			{
				///<summary>It loops in the case of the end of the character string to end for.</summary>
				if(newCode[k] == 0)
				{
					// newLen stops at the first zero byte, so it is the collapsed length, 3 in the
					// example.
					break;
				}
				newLen++;
			}

			///<summary>The confirmation of the pattern match of the actual image of both according to each character at all and comparing it with it</summary>
			for(int i = 0; i < newLen; i++)
			{
				///<summary>* Presences</summary>
				if(newCode[i] == '*')
				{
					///<summary>*flag</summary>
					star = true;
					///<summary>When it is the newCode.Length length first, it is used.</summary>
					if(i + 1 < newLen)
					{
						///<summary>* Next character or later mark</summary>
						starBegin = newCode[i + 1];
					}
					else
					{
						// A trailing '*' has no following character, and since nowVer comes from
						// GetStringFromByte it holds no 0 byte, so the scan below runs off the end
						// of the current version.
						starBegin = 0;
					}
				}

				///<summary>In the case of renewal version Chinese character codes</summary>
				if(star)
				{
					///<summary>When it doesn't have above-mentioned omission this time, it checks it repeatedly und returns.</summary>
					try
					{
						// The pre-increment skips the current byte, so '*' matches one or more
						// characters up to the next occurrence of the pattern's following byte. If
						// that byte never appears, the index runs past the end, the exception is
						// swallowed and star stays true, so each later pattern character pushes
						// nowPoint further past the end.
						while(nowCode[++nowPoint] != starBegin)
						{
						}
						// Found: on the next pass the found byte is compared with the pattern
						// character after '*', and it matches.
						star = false;
					}
					catch
					{
					}
				}
				else
				{
					///<summary>Not in the case of the asterisk</summary>
					try
					{
						// Any literal mismatch means an update is needed.
						if(nowCode[nowPoint] != newCode[i])
						{
							flg = true;
							break;
						}
						nowPoint++;
					}
					catch
					{
						// An index out of range means the current version is shorter than the
						// pattern.
						flg = true;
						break;
					}
				}
			}
			///<summary>In the case of the incompatible length (equal length isn't equal) at the end</summary>
			if(nowPoint != nowCode.Length)
			{
				// Characters left over or overrun also mean an update is needed. Traces: "1.23"
				// against "1.*" ends with nowPoint 4, equal to the length, so false; "1.2" against
				// "1.2*" ends at 4 against 3, so true; "1.23" against "1.*9" overruns to 5 against
				// 4, so true.
				flg = true;
			}
			// false means the product already fits the pattern and gets no row.
			return flg;
		}

		///<summary>When  a key is pushed secretly</summary>
		private void ShowStaffForm()
		{
			// Opened modally by the key sequence in MainForm_KeyDown.
			StaffForm form = new StaffForm();
			form.ShowDialog();
		}

		///<summary>secret function display</summary>
		private void MainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// keyStaff counts how many keys of a fixed five-key sequence have been typed in a row;
			// KeyPreview lets the form see the keys before its controls do.
			Keys[] Secret = new Keys[]{Keys.S, Keys.T, Keys.A, Keys.F, Keys.F};

			if(e.KeyCode == Secret[keyStaff])
			{
				keyStaff++;
			}
			else
			{
				// A wrong key resets the count, and that key is not tried again as a new first
				// key.
				keyStaff = 0;
			}

			if(keyStaff == Secret.Length)
			{
				// Reset before the form opens, so the next sequence starts from the first key.
				keyStaff = 0;
				ShowStaffForm();
			}
		}

		///<summary>Update file end product for output</summary>
		private void _MakeAppList()
		{
			// A relative path, so the file goes to the current directory. When writing fails, the
			// DLLs are shut down and the process exits with code 1, so the update step does not run
			// on a missing or partial list.
			String filename = ".\\applist.txt";

			if(File.Exists(filename) == false)
			{
				File.Delete(filename);
				using(FileStream file = File.Create(filename))
				{
					if(file != null)
					{
						//ファイルのﾛｯｸを解除して閉じる
						file.Close();
					}
				}
			}

			try
			{
				// append is false, so any earlier contents are replaced.
				using(StreamWriter sw = new StreamWriter(filename, false))
				{
					// Format: the row count on the first line, then 13 lines per row in grid
					// column order: own flag, update flag, name, nickname, item, current version,
					// new version, result, time, wait, path, argument, unique ID.
					int row = this.dataGrid1.BindingContext[dataGrid1.DataSource, dataGrid1.DataMember].Count;
					sw.WriteLine(row);
					for(int i = 0; i < row; i++)
					{
						// 13 is the column count. Every row is written, _unchecked ones too, with
						// the flag as the row's second value.
						for(int j = 0; j < 13; j++)
						{
							sw.WriteLine(dataGrid1[i,j].ToString());
						}
					}
				}
			}
			catch
			{
				DllAccess.EndNN3Dlls();
				System.Environment.Exit(1);
			}
		}

		///<summary>Version information display</summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			// Shown modally; the main form waits until it closes.
			VersionForm form = new VersionForm();
			form.ShowDialog();
		}

		private void _FirewallPortClose()
		{
			// Runs netsh from a fixed system path with its window hidden.
			String strFwPath = "C:\\Windows\\System32\\netsh.exe";
			Process hProcess = new Process();
			hProcess.StartInfo.FileName = strFwPath;
			hProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			// Five rule base names, each with the four drive letters E to H, and each of those
			// with four protocol and direction suffixes: 80 netsh processes in all.
			_FirewallPortCloseMain(hProcess, "IUploader", "E");
			_FirewallPortCloseMain(hProcess, "IUploader", "F");
			_FirewallPortCloseMain(hProcess, "IUploader", "G");
			_FirewallPortCloseMain(hProcess, "IUploader", "H");

			_FirewallPortCloseMain(hProcess, "DllController", "E");
			_FirewallPortCloseMain(hProcess, "DllController", "F");
			_FirewallPortCloseMain(hProcess, "DllController", "G");
			_FirewallPortCloseMain(hProcess, "DllController", "H");

			_FirewallPortCloseMain(hProcess, "N2KUploader", "E");
			_FirewallPortCloseMain(hProcess, "N2KUploader", "F");
			_FirewallPortCloseMain(hProcess, "N2KUploader", "G");

			_FirewallPortCloseMain(hProcess, "N2KUploader", "H");

			_FirewallPortCloseMain(hProcess, "nwuppg_windowsxp", "E");
			_FirewallPortCloseMain(hProcess, "nwuppg_windowsxp", "F");
			_FirewallPortCloseMain(hProcess, "nwuppg_windowsxp", "G");
			_FirewallPortCloseMain(hProcess, "nwuppg_windowsxp", "H");
			
			_FirewallPortCloseMain(hProcess, "sDHCPServer", "E");
			_FirewallPortCloseMain(hProcess, "sDHCPServer", "F");
			_FirewallPortCloseMain(hProcess, "sDHCPServer", "G");
			_FirewallPortCloseMain(hProcess, "sDHCPServer", "H");

			// Nothing waits for the processes to finish; this one-second sleep is the only pause
			// after starting them.
			System.Threading.Thread.Sleep(1000);
		}

		private void _FirewallPortCloseMain(Process portProcess, String name, String drive)
		{
			// The rule name is base name plus drive letter plus suffix, e.g. base X and drive E
			// give XE(UDP-In).
			portProcess.StartInfo.Arguments = "advfirewall firewall delete rule name=" + name + drive + "(UDP-In)";
			// One Process object is started again with new arguments each time; Start launches a
			// new process and does not wait for the one before.
			portProcess.Start();
			portProcess.StartInfo.Arguments = "advfirewall firewall delete rule name=" + name + drive + "(UDP-Out)";
			portProcess.Start();
			portProcess.StartInfo.Arguments = "advfirewall firewall delete rule name=" + name + drive + "(TCP-In)";
			portProcess.Start();
			portProcess.StartInfo.Arguments = "advfirewall firewall delete rule name=" + name + drive + "(TCP-Out)";
			portProcess.Start();
		}

		/// <summary>
		///  Cleaning of all resource which is used is carried out.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are disposed here, and only when called from Dispose rather
			// than the finalizer.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Differences Automatic generation code from the designer
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.Start = new System.Windows.Forms.Button();
			this.Exit = new System.Windows.Forms.Button();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.TimeLeft = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.Scan = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// Control Description
			// Start
			this.Start.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.Start.BackColor = System.Drawing.Color.DimGray;
			this.Start.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Start.ForeColor = System.Drawing.Color.White;
			this.Start.Location = new System.Drawing.Point(1, 453);
			this.Start.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.Start.Name = "Start";
			this.Start.Size = new System.Drawing.Size(200, 21);
			this.Start.TabIndex = 0;
			this.Start.Text = "Start";
			this.Start.UseVisualStyleBackColor = false;
			this.Start.Click += new System.EventHandler(this.Start_Click);
			// Exit
			this.Exit.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.Exit.BackColor = System.Drawing.Color.DimGray;
			this.Exit.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Exit.ForeColor = System.Drawing.Color.White;
			this.Exit.Location = new System.Drawing.Point(438, 453);
			this.Exit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.Exit.Name = "Exit";
			this.Exit.Size = new System.Drawing.Size(200, 21);
			this.Exit.TabIndex = 2;
			this.Exit.Text = "Exit";
			this.Exit.UseVisualStyleBackColor = false;
			this.Exit.Click += new System.EventHandler(this.Exit_Click);
			// dataGrid1
			this.dataGrid1.AllowNavigation = false;
			this.dataGrid1.AllowSorting = false;
			this.dataGrid1.AlternatingBackColor = System.Drawing.Color.Gainsboro;
			this.dataGrid1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom);
			this.dataGrid1.BackColor = System.Drawing.Color.White;
			this.dataGrid1.BackgroundColor = System.Drawing.Color.Black;
			this.dataGrid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dataGrid1.CaptionForeColor = System.Drawing.Color.White;
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.Font = new System.Drawing.Font("ＭＳ ゴシック", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dataGrid1.GridLineColor = System.Drawing.Color.Black;
			this.dataGrid1.HeaderBackColor = System.Drawing.Color.DimGray;
			this.dataGrid1.HeaderForeColor = System.Drawing.Color.DimGray;
			this.dataGrid1.Location = new System.Drawing.Point(0, 0);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ParentRowsBackColor = System.Drawing.Color.DimGray;
			this.dataGrid1.SelectionForeColor = System.Drawing.Color.White;
			this.dataGrid1.Size = new System.Drawing.Size(640, 400);
			this.dataGrid1.TabIndex = 3;
			this.dataGrid1.TabStop = false;
			this.dataGrid1.Click += new System.EventHandler(this.dataGrid1_Click);
			// label1
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.SystemColors.Window;
			this.label1.Location = new System.Drawing.Point(449, 403);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(65, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "Time left :";
			// label2
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.ForeColor = System.Drawing.SystemColors.Window;
			this.label2.Location = new System.Drawing.Point(596, 403);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(37, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "[min]";
			// TimeLeft
			this.TimeLeft.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.TimeLeft.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.TimeLeft.ForeColor = System.Drawing.SystemColors.Window;
			this.TimeLeft.Location = new System.Drawing.Point(541, 403);
			this.TimeLeft.Name = "TimeLeft";
			this.TimeLeft.Size = new System.Drawing.Size(54, 13);
			this.TimeLeft.TabIndex = 7;
			this.TimeLeft.Text = "0";
			this.TimeLeft.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// progressBar1
			this.progressBar1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.progressBar1.BackColor = System.Drawing.Color.White;
			this.progressBar1.Location = new System.Drawing.Point(0, 424);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(640, 23);
			this.progressBar1.TabIndex = 8;
			// Scan
			this.Scan.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.Scan.BackColor = System.Drawing.Color.DimGray;
			this.Scan.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Scan.ForeColor = System.Drawing.Color.White;
			this.Scan.Location = new System.Drawing.Point(221, 453);
			this.Scan.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.Scan.Name = "Scan";
			this.Scan.Size = new System.Drawing.Size(200, 21);
			this.Scan.TabIndex = 1;
			this.Scan.Text = "Scan";
			this.Scan.UseVisualStyleBackColor = false;
			this.Scan.Click += new System.EventHandler(this.Scan_Click);
			// button1
			this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.button1.BackColor = System.Drawing.Color.DimGray;
			this.button1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button1.Location = new System.Drawing.Point(2, 400);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 9;
			this.button1.Text = "Version";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// label3
			this.label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.ForeColor = System.Drawing.SystemColors.Window;
			this.label3.Location = new System.Drawing.Point(130, 403);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(291, 16);
			this.label3.TabIndex = 10;
			this.label3.Text = "Please click \"START\" with use of the cursor pad.";
			// MainForm
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.Scan);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.TimeLeft);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this.Exit);
			this.Controls.Add(this.Start);
			this.Font = new System.Drawing.Font("ＭＳ ゴシック", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;	//form view key push
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.Name = "MainForm";
			this.Opacity = (0.90000000000000002);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "IUploader";
			this.TransparencyKey = System.Drawing.Color.Red;

			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);	//short-cut
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
