/*
 * A Windows Forms window lists the virtual machine entries found by scanning a link directory, and
 * shows the virtual drives of whichever machine is selected. From it the user can add, remove or
 * copy a machine's configuration, and copy or repoint a drive's VHD file. One
 * VirtualMachineFactory holds the machine list: its binding list feeds the upper grid, and the
 * selected machine's drive binding list feeds the lower grid. Scans run on load, on Refresh and
 * after a new directory is chosen, and the factory's list-changed event then refreshes the status
 * label and the buttons. The handlers that change links or files catch exceptions and log them
 * through log4net instead of letting them propagate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace HyperVFileMgr 
{
	public class HyperV : System.Windows.Forms.Form
	{

		//Global Variables:
		private log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Shared by every handler: its binding list is the machine grid's data source, and its
		/// list-changed event drives the form's refresh logic.
		/// </summary>
		private VirtualMachineFactory _VirtualMachineFactory = new VirtualMachineFactory();

		private System.Windows.Forms.MenuStrip uiMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button uiSelectHyperVDirectory;
		private System.Windows.Forms.TextBox uiHyperVDirectory;
		private System.Windows.Forms.Label lblHyperVDirectory;
		private System.Windows.Forms.Button uiAddVirtualMachine;
		private System.Windows.Forms.DataGridView uiVirtualMachinesGrid;
		private System.Windows.Forms.Label lblHyperVManifestStatus;
		private System.Windows.Forms.Button uiMoveVirtualMachine;
		private System.Windows.Forms.DataGridViewTextBoxColumn uiDGVManifestName;
		private System.Windows.Forms.DataGridViewTextBoxColumn uiDGVManifestGuid;
		private System.Windows.Forms.DataGridViewTextBoxColumn uiDGVManifestStatus;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.DataGridView uiVirtualDriveGrid;
		private System.Windows.Forms.DataGridViewTextBoxColumn uiDGVDriveController;
		private System.Windows.Forms.DataGridViewTextBoxColumn uiDGVDriveDrive;
		private System.Windows.Forms.DataGridViewTextBoxColumn uiDGVDrivePath;
		private System.Windows.Forms.DataGridViewTextBoxColumn uiDGVDriveStatus;
		private System.Windows.Forms.Button uiMoveVHD;
		private System.Windows.Forms.Button uiChangeVHDPath;
		private System.Windows.Forms.Button uiExit;
		private System.Windows.Forms.Button uiDeleteVirtualMachineLink;
		private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// HyperV Constructor 
		/// </summary>
		public HyperV()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//
			// Add any constructor code after InitializeComponent call
			//
			uiHyperVDirectory.Text = @"C:\ProgramData\Microsoft\Windows\Hyper-V\Virtual Machines";
			// Subscribed before the Load handler's first scan, so any list-changed notification
			// from that scan already reaches the label and buttons.
			_VirtualMachineFactory.VirtualMachineListChanged += new System.EventHandler(VirtualMachineFactory_VirtualMachineListChanged);
			// With generation off, only the designer columns appear, bound by DataPropertyName
			// (Name, Guid, StatusText for machines; Controller, Drive, Path, StatusText for
			// drives).
			uiVirtualDriveGrid.AutoGenerateColumns = false;
			uiVirtualMachinesGrid.AutoGenerateColumns = false;
			uiVirtualMachinesGrid.DataSource = _VirtualMachineFactory.VirtualMachineBindingList;
			// There is no current machine row yet, so this hides the drive grid and both drive
			// buttons until a machine is selected.
			UpdateVirtualDriveSection();
		}


		/// <summary>
		/// Enables move and remove only when the current row's machine has Valid status. With no
		/// row, or when reading the row throws, both stay disabled, and finally applies the result
		/// in every case. Visibility of these buttons is set separately from the factory's IsValid.
		/// </summary>
		private void UpdateVirtualMachineStatus()
		{
			bool isValid = false;
			try
			{
				if (uiVirtualMachinesGrid.CurrentRow != null)
				{
					VirtualMachine v = (VirtualMachine)uiVirtualMachinesGrid.CurrentRow.DataBoundItem;
					isValid = (v.Status == HyperVLinkStatus.Valid);
				}
			}
			catch (System.Exception err)
			{
				Log.Error(err);
				isValid = false;
			}
			finally
			{
				uiMoveVirtualMachine.Enabled = isValid;
				uiDeleteVirtualMachineLink.Enabled = isValid;
			}
		}

		/// <summary>
		/// Rebinds the drive grid to the selected machine's drive list and shows it with its two
		/// buttons. With no current row they are hidden, though the grid keeps its previous
		/// DataSource.
		/// </summary>
		private void UpdateVirtualDriveSection()
		{
			bool isValid = false;
			try
			{
				if (uiVirtualMachinesGrid.CurrentRow != null)
				{
					VirtualMachine v = (VirtualMachine)uiVirtualMachinesGrid.CurrentRow.DataBoundItem;
					uiVirtualDriveGrid.DataSource = v.VirtualDriveBindingList;
					isValid = true;
				}
			}
			catch (System.Exception err)
			{
				Log.Error(err);
				isValid = false;
			}
			finally
			{
				uiMoveVHD.Visible = isValid;
				uiChangeVHDPath.Visible = isValid;
				uiVirtualDriveGrid.Visible = isValid;
			}
		}

		/// <summary>
		/// Maps the selected drive's status to the two buttons: Valid enables both, FileNotFound
		/// enables only repointing, and ProcessingError or any other value leaves both disabled
		/// because the flags start false. No row also disables both.
		/// </summary>
		private void UpdateVirtualDriveStatus()
		{
			bool canMove = false;
			bool canChange = false;
			try
			{
				if (uiVirtualDriveGrid.CurrentRow != null)
				{
					VirtualDrive d = (VirtualDrive)uiVirtualDriveGrid.CurrentRow.DataBoundItem;
					switch (d.Status)
					{
						case VHDLinkStatus.Valid :
							canMove = true;
							canChange = true;
							break;
						case VHDLinkStatus.FileNotFound :
							canMove = false;
							canChange = true;
							break;
						case VHDLinkStatus.ProcessingError :
							canMove = false;
							canChange = false;
							break;
					}
				}
			}
			catch (System.Exception err)
			{
				Log.Error(err);
				canMove = false;
				canChange = false;
			}

			finally
			{
				uiMoveVHD.Enabled = canMove;
				uiChangeVHDPath.Enabled = canChange;
			}
		}

		private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// ShowDialog does not dispose the form on close, so it is disposed explicitly
			// afterwards.
			About a = new About();
			a.ShowDialog(this);
			a.Dispose();
		}

		private void uiSelectHyperVDirectory_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Windows.Forms.FolderBrowserDialog f = new FolderBrowserDialog();
				f.Description = "Select the Hyper-V system directory";
				f.ShowNewFolderButton = false;
				if (f.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					uiHyperVDirectory.Text = f.SelectedPath;
					// Cancelling the dialog keeps the old directory and skips the rescan.
					_VirtualMachineFactory.ScanDirectory(uiHyperVDirectory.Text);
					UpdateVirtualMachineStatus();
				}
			}
			catch(System.Exception err)
			{ 
				Log.Error(err);
			}
		}

		/// <summary>
		/// Copies the factory's Status text to the label, then shows add, move and remove only
		/// while the factory reports IsValid. The drive section is rebound before the drive status
		/// is computed, because that status reads the drive grid's current row.
		/// </summary>
		private void VirtualMachineFactory_VirtualMachineListChanged(object sender, System.EventArgs e)
		{
			lblHyperVManifestStatus.Text = _VirtualMachineFactory.Status;
			uiAddVirtualMachine.Visible = _VirtualMachineFactory.IsValid;
			uiMoveVirtualMachine.Visible = _VirtualMachineFactory.IsValid;
			uiDeleteVirtualMachineLink.Visible = _VirtualMachineFactory.IsValid;
			UpdateVirtualMachineStatus();
			UpdateVirtualDriveSection();
			UpdateVirtualDriveStatus();
		}

		private void HyperV_Load(object sender, System.EventArgs e)
		{
			// Scans the default directory set in the constructor.
			_VirtualMachineFactory.ScanDirectory(uiHyperVDirectory.Text);
		}

		/// <summary>
		/// Machine enablement and the drive grid binding both follow the selected machine row.
		/// </summary>
		private void uiVirtualMachinesGrid_SelectionChanged(object sender, System.EventArgs e)
		{
			UpdateVirtualMachineStatus();
			UpdateVirtualDriveSection();
		}

		private void uiVirtualDriveGrid_SelectionChanged(object sender, System.EventArgs e)
		{
			UpdateVirtualDriveStatus();
		}

		private void uiAddVirtualMachine_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Windows.Forms.OpenFileDialog f = new OpenFileDialog();
				f.AddExtension = false;
				f.DefaultExt = ".XML";
				f.Filter = "Virtual Machines|*.xml";
				f.Multiselect = false;
				f.Title = "Select the VM configuration file";
				f.ValidateNames = true;
				if (f.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					// Receives the link directory and the chosen XML configuration file.
					_VirtualMachineFactory.CreateLink(uiHyperVDirectory.Text, f.FileName);
				}
			}
			catch(System.Exception err)
			{ 
				Log.Error(err);
			}
		}

		private void uiDeleteVirtualMachineLink_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (uiVirtualMachinesGrid.CurrentRow != null)
				{
					VirtualMachine vm = (VirtualMachine)uiVirtualMachinesGrid.CurrentRow.DataBoundItem;
					// Status is checked again here, so the link is removed only for a Valid
					// machine whatever the button state.
					if (vm.Status == HyperVLinkStatus.Valid)
					{
						string message = "This command will remove the Virtual Machine symbolic link only " +
							"\n\rNo configuration files will be deleted unless the path points directly to the file" +
							"\n\rAre you sure?";
						if (System.Windows.Forms.MessageBox.Show(this, message, "Remove " + vm.Name, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
						{
							_VirtualMachineFactory.RemoveLink(vm);
						}
					}
				}
			}
			catch(System.Exception err)
			{ 
				Log.Error(err);
			}
		}

		private void refreshToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			_VirtualMachineFactory.ScanDirectory(uiHyperVDirectory.Text);
			UpdateVirtualMachineStatus();
		}

		/// <summary>
		/// The file dialog opens before the row is checked, so a selection made with no current
		/// drive row is ignored. Reachable for Valid and FileNotFound drives.
		/// </summary>
		private void uiChangeVHDPath_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Windows.Forms.OpenFileDialog f = new OpenFileDialog();
				f.AddExtension = false;
				f.DefaultExt = ".vhd";
				f.Filter = "Virtual Drives|*.vhd";
				f.Multiselect = false;
				f.Title = "Select the Virtual Machine VHD file";
				f.ValidateNames = true;
				if (f.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					if (uiVirtualDriveGrid.CurrentRow != null)
					{
						VirtualDrive d = (VirtualDrive)uiVirtualDriveGrid.CurrentRow.DataBoundItem;
						d.ResetPath(f.FileName);
					}
				}
			}
			catch(System.Exception err)
			{ 
				Log.Error(err);
			}
		}

		private void uiMoveVHD_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (uiVirtualDriveGrid.CurrentRow != null)
				{
					VirtualDrive d = (VirtualDrive)uiVirtualDriveGrid.CurrentRow.DataBoundItem;
					// Only Valid drives are copied, and only after a Yes confirmation and a chosen
					// destination.
					if (d.Status == VHDLinkStatus.Valid)
					{
						string message = "This command will copy the Virtual drive VHD datafile " +
							"\n\rThis could take awhile. " +
							"\n\rAre you sure?";
						if (System.Windows.Forms.MessageBox.Show(this, message, "Copy VHD" + d.Controller +" " + d.Drive, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
						{
							System.Windows.Forms.FolderBrowserDialog f = new FolderBrowserDialog();
							f.Description = "Please select the destination directory";
							f.ShowNewFolderButton = true;

							if (f.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
							{
								// Copying into the file's own directory is skipped: for d.Path
								// C:\VMs\disk.vhd and a chosen C:\VMs, nothing happens. The test
								// is a plain string comparison, so letter case counts.
								if (f.SelectedPath != Path.GetDirectoryName(d.Path))
								{
									d.Move(f.SelectedPath);
								}
							}
						}
					}
				}
			}
			catch(System.Exception err)
			{ 
				Log.Error(err);
			}
		}

		/// <summary>
		/// Same confirmation, destination and same-directory rules as the VHD copy; Move also gets
		/// the link directory so the links can be reset to the copied configuration.
		/// </summary>
		private void uiMoveVirtualMachine_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (uiVirtualMachinesGrid.CurrentRow != null)
				{
					VirtualMachine vm = (VirtualMachine)uiVirtualMachinesGrid.CurrentRow.DataBoundItem;
					if (vm.Status == HyperVLinkStatus.Valid)
					{
						string message = "This command will copy the Virtual Machine configuration file " +
							"\n\rand reset the Hyper-V system links to the new file " +
							"\n\rAre you sure?";
						if (System.Windows.Forms.MessageBox.Show(this, message, "Copy VM Config", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
						{
							System.Windows.Forms.FolderBrowserDialog f = new FolderBrowserDialog();
							f.Description = "Please select the destination directory";
							f.ShowNewFolderButton = true;

							if (f.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
							{
								if (f.SelectedPath != Path.GetDirectoryName(vm.Path))
								{
									vm.Move(uiHyperVDirectory.Text, f.SelectedPath);
								}
							}
						}
					}
				}
			}
			catch(System.Exception err)
			{ 
				Log.Error(err);
			}
		}

		private void uiExit_Click(object sender, System.EventArgs e)
		{
			// The button and the Exit menu item both end the application the same way.
			System.Windows.Forms.Application.Exit();
		}

		private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Application.Exit();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose, not during finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the layout: both grids are read-only with single full-row selection and no user
		/// row editing, columns bind by DataPropertyName, and every click, selection and load
		/// handler above is wired here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HyperV));
			this.uiMenuStrip = new System.Windows.Forms.MenuStrip();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			// Set before the item joins the menu strip: Mono registers a shortcut only then.
			this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.uiDeleteVirtualMachineLink = new System.Windows.Forms.Button();
			this.uiMoveVirtualMachine = new System.Windows.Forms.Button();
			this.lblHyperVManifestStatus = new System.Windows.Forms.Label();
			this.uiAddVirtualMachine = new System.Windows.Forms.Button();
			this.uiVirtualMachinesGrid = new System.Windows.Forms.DataGridView();
			this.uiDGVManifestName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.uiDGVManifestGuid = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.uiDGVManifestStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.uiSelectHyperVDirectory = new System.Windows.Forms.Button();
			this.uiHyperVDirectory = new System.Windows.Forms.TextBox();
			this.lblHyperVDirectory = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.uiMoveVHD = new System.Windows.Forms.Button();
			this.uiChangeVHDPath = new System.Windows.Forms.Button();
			this.uiVirtualDriveGrid = new System.Windows.Forms.DataGridView();
			this.uiDGVDriveController = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.uiDGVDriveDrive = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.uiDGVDrivePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.uiDGVDriveStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.uiExit = new System.Windows.Forms.Button();
			this.uiMenuStrip.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiVirtualMachinesGrid)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiVirtualDriveGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// uiMenuStrip
			// 
			this.uiMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem,
            this.refreshToolStripMenuItem,
            this.aboutToolStripMenuItem});
			this.uiMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.uiMenuStrip.Name = "uiMenuStrip";
			this.uiMenuStrip.Size = new System.Drawing.Size(757, 24);
			this.uiMenuStrip.TabIndex = 0;
			this.uiMenuStrip.Text = "menuStrip1";
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.exitToolStripMenuItem.Text = "Exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// refreshToolStripMenuItem
			// 
			this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
			this.refreshToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
			this.refreshToolStripMenuItem.Text = "Refresh";
			this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
			this.aboutToolStripMenuItem.Text = "About";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.uiDeleteVirtualMachineLink);
			this.groupBox1.Controls.Add(this.uiMoveVirtualMachine);
			this.groupBox1.Controls.Add(this.lblHyperVManifestStatus);
			this.groupBox1.Controls.Add(this.uiAddVirtualMachine);
			this.groupBox1.Controls.Add(this.uiVirtualMachinesGrid);
			this.groupBox1.Controls.Add(this.uiSelectHyperVDirectory);
			this.groupBox1.Controls.Add(this.uiHyperVDirectory);
			this.groupBox1.Controls.Add(this.lblHyperVDirectory);
			this.groupBox1.Location = new System.Drawing.Point(12, 27);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(733, 162);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Virtual Machines";
			// 
			// uiDeleteVirtualMachineLink
			// 
			this.uiDeleteVirtualMachineLink.Location = new System.Drawing.Point(249, 132);
			this.uiDeleteVirtualMachineLink.Name = "uiDeleteVirtualMachineLink";
			this.uiDeleteVirtualMachineLink.Size = new System.Drawing.Size(151, 23);
			this.uiDeleteVirtualMachineLink.TabIndex = 7;
			this.uiDeleteVirtualMachineLink.Text = "Remove Virtual Machine";
			this.uiDeleteVirtualMachineLink.UseVisualStyleBackColor = true;
			this.uiDeleteVirtualMachineLink.Click += new System.EventHandler(this.uiDeleteVirtualMachineLink_Click);
			// 
			// uiMoveVirtualMachine
			// 
			this.uiMoveVirtualMachine.Location = new System.Drawing.Point(406, 133);
			this.uiMoveVirtualMachine.Name = "uiMoveVirtualMachine";
			this.uiMoveVirtualMachine.Size = new System.Drawing.Size(151, 23);
			this.uiMoveVirtualMachine.TabIndex = 6;
			this.uiMoveVirtualMachine.Text = "Copy to New Location";
			this.uiMoveVirtualMachine.UseVisualStyleBackColor = true;
			this.uiMoveVirtualMachine.Click += new System.EventHandler(this.uiMoveVirtualMachine_Click);
			// 
			// lblHyperVManifestStatus
			// 
			this.lblHyperVManifestStatus.AutoSize = true;
			this.lblHyperVManifestStatus.Location = new System.Drawing.Point(6, 137);
			this.lblHyperVManifestStatus.Name = "lblHyperVManifestStatus";
			this.lblHyperVManifestStatus.Size = new System.Drawing.Size(35, 13);
			this.lblHyperVManifestStatus.TabIndex = 5;
			this.lblHyperVManifestStatus.Text = "label1";
			// 
			// uiAddVirtualMachine
			// 
			this.uiAddVirtualMachine.Location = new System.Drawing.Point(563, 132);
			this.uiAddVirtualMachine.Name = "uiAddVirtualMachine";
			this.uiAddVirtualMachine.Size = new System.Drawing.Size(151, 23);
			this.uiAddVirtualMachine.TabIndex = 4;
			this.uiAddVirtualMachine.Text = "Add Virtual Machine";
			this.uiAddVirtualMachine.UseVisualStyleBackColor = true;
			this.uiAddVirtualMachine.Click += new System.EventHandler(this.uiAddVirtualMachine_Click);
			// 
			// uiVirtualMachinesGrid
			// 
			this.uiVirtualMachinesGrid.AllowUserToAddRows = false;
			this.uiVirtualMachinesGrid.AllowUserToDeleteRows = false;
			this.uiVirtualMachinesGrid.AllowUserToResizeRows = false;
			this.uiVirtualMachinesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.uiDGVManifestName,
            this.uiDGVManifestGuid,
            this.uiDGVManifestStatus});
			this.uiVirtualMachinesGrid.Location = new System.Drawing.Point(9, 39);
			this.uiVirtualMachinesGrid.MultiSelect = false;
			this.uiVirtualMachinesGrid.Name = "uiVirtualMachinesGrid";
			this.uiVirtualMachinesGrid.ReadOnly = true;
			this.uiVirtualMachinesGrid.RowHeadersVisible = false;
			this.uiVirtualMachinesGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.uiVirtualMachinesGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.uiVirtualMachinesGrid.Size = new System.Drawing.Size(705, 87);
			this.uiVirtualMachinesGrid.TabIndex = 3;
			this.uiVirtualMachinesGrid.SelectionChanged += new System.EventHandler(this.uiVirtualMachinesGrid_SelectionChanged);
			// 
			// uiDGVManifestName
			// 
			this.uiDGVManifestName.DataPropertyName = "Name";
			this.uiDGVManifestName.HeaderText = "Name";
			this.uiDGVManifestName.Name = "uiDGVManifestName";
			this.uiDGVManifestName.ReadOnly = true;
			this.uiDGVManifestName.Width = 325;
			// 
			// uiDGVManifestGuid
			// 
			this.uiDGVManifestGuid.DataPropertyName = "Guid";
			this.uiDGVManifestGuid.HeaderText = "Guid";
			this.uiDGVManifestGuid.Name = "uiDGVManifestGuid";
			this.uiDGVManifestGuid.ReadOnly = true;
			this.uiDGVManifestGuid.Width = 225;
			// 
			// uiDGVManifestStatus
			// 
			this.uiDGVManifestStatus.DataPropertyName = "StatusText";
			this.uiDGVManifestStatus.HeaderText = "Status";
			this.uiDGVManifestStatus.Name = "uiDGVManifestStatus";
			this.uiDGVManifestStatus.ReadOnly = true;
			this.uiDGVManifestStatus.Width = 150;
			// 
			// uiSelectHyperVDirectory
			// 
			this.uiSelectHyperVDirectory.Location = new System.Drawing.Point(680, 13);
			this.uiSelectHyperVDirectory.Name = "uiSelectHyperVDirectory";
			this.uiSelectHyperVDirectory.Size = new System.Drawing.Size(34, 20);
			this.uiSelectHyperVDirectory.TabIndex = 2;
			this.uiSelectHyperVDirectory.Text = "...";
			this.uiSelectHyperVDirectory.UseVisualStyleBackColor = true;
			this.uiSelectHyperVDirectory.Click += new System.EventHandler(this.uiSelectHyperVDirectory_Click);
			// 
			// uiHyperVDirectory
			// 
			this.uiHyperVDirectory.Location = new System.Drawing.Point(131, 13);
			this.uiHyperVDirectory.Name = "uiHyperVDirectory";
			this.uiHyperVDirectory.ReadOnly = true;
			this.uiHyperVDirectory.Size = new System.Drawing.Size(543, 20);
			this.uiHyperVDirectory.TabIndex = 1;
			// 
			// lblHyperVDirectory
			// 
			this.lblHyperVDirectory.AutoSize = true;
			this.lblHyperVDirectory.Location = new System.Drawing.Point(6, 16);
			this.lblHyperVDirectory.Name = "lblHyperVDirectory";
			this.lblHyperVDirectory.Size = new System.Drawing.Size(119, 13);
			this.lblHyperVDirectory.TabIndex = 0;
			this.lblHyperVDirectory.Text = "Hyper V Link Directory :";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.uiMoveVHD);
			this.groupBox2.Controls.Add(this.uiChangeVHDPath);
			this.groupBox2.Controls.Add(this.uiVirtualDriveGrid);
			this.groupBox2.Location = new System.Drawing.Point(12, 195);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(733, 174);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Virtual Drives";
			// 
			// uiMoveVHD
			// 
			this.uiMoveVHD.Location = new System.Drawing.Point(563, 145);
			this.uiMoveVHD.Name = "uiMoveVHD";
			this.uiMoveVHD.Size = new System.Drawing.Size(151, 23);
			this.uiMoveVHD.TabIndex = 2;
			this.uiMoveVHD.Text = "Copy to New Location";
			this.uiMoveVHD.UseVisualStyleBackColor = true;
			this.uiMoveVHD.Click += new System.EventHandler(this.uiMoveVHD_Click);
			// 
			// uiChangeVHDPath
			// 
			this.uiChangeVHDPath.Location = new System.Drawing.Point(406, 145);
			this.uiChangeVHDPath.Name = "uiChangeVHDPath";
			this.uiChangeVHDPath.Size = new System.Drawing.Size(151, 23);
			this.uiChangeVHDPath.TabIndex = 1;
			this.uiChangeVHDPath.Text = "Point to New Location";
			this.uiChangeVHDPath.UseVisualStyleBackColor = true;
			this.uiChangeVHDPath.Click += new System.EventHandler(this.uiChangeVHDPath_Click);
			// 
			// uiVirtualDriveGrid
			// 
			this.uiVirtualDriveGrid.AllowUserToAddRows = false;
			this.uiVirtualDriveGrid.AllowUserToDeleteRows = false;
			this.uiVirtualDriveGrid.AllowUserToResizeRows = false;
			this.uiVirtualDriveGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.uiVirtualDriveGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.uiDGVDriveController,
            this.uiDGVDriveDrive,
            this.uiDGVDrivePath,
            this.uiDGVDriveStatus});
			this.uiVirtualDriveGrid.Location = new System.Drawing.Point(9, 19);
			this.uiVirtualDriveGrid.MultiSelect = false;
			this.uiVirtualDriveGrid.Name = "uiVirtualDriveGrid";
			this.uiVirtualDriveGrid.ReadOnly = true;
			this.uiVirtualDriveGrid.RowHeadersVisible = false;
			this.uiVirtualDriveGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.uiVirtualDriveGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.uiVirtualDriveGrid.Size = new System.Drawing.Size(705, 120);
			this.uiVirtualDriveGrid.TabIndex = 0;
			this.uiVirtualDriveGrid.SelectionChanged += new System.EventHandler(this.uiVirtualDriveGrid_SelectionChanged);
			// 
			// uiDGVDriveController
			// 
			this.uiDGVDriveController.DataPropertyName = "Controller";
			this.uiDGVDriveController.HeaderText = "Controller";
			this.uiDGVDriveController.Name = "uiDGVDriveController";
			this.uiDGVDriveController.ReadOnly = true;
			// 
			// uiDGVDriveDrive
			// 
			this.uiDGVDriveDrive.DataPropertyName = "Drive";
			this.uiDGVDriveDrive.HeaderText = "Drive";
			this.uiDGVDriveDrive.Name = "uiDGVDriveDrive";
			this.uiDGVDriveDrive.ReadOnly = true;
			// 
			// uiDGVDrivePath
			// 
			this.uiDGVDrivePath.DataPropertyName = "Path";
			this.uiDGVDrivePath.HeaderText = "Path";
			this.uiDGVDrivePath.Name = "uiDGVDrivePath";
			this.uiDGVDrivePath.ReadOnly = true;
			this.uiDGVDrivePath.Width = 400;
			// 
			// uiDGVDriveStatus
			// 
			this.uiDGVDriveStatus.DataPropertyName = "StatusText";
			this.uiDGVDriveStatus.HeaderText = "Status";
			this.uiDGVDriveStatus.Name = "uiDGVDriveStatus";
			this.uiDGVDriveStatus.ReadOnly = true;
			// 
			// uiExit
			// 
			this.uiExit.Location = new System.Drawing.Point(670, 398);
			this.uiExit.Name = "uiExit";
			this.uiExit.Size = new System.Drawing.Size(75, 23);
			this.uiExit.TabIndex = 3;
			this.uiExit.Text = "Exit";
			this.uiExit.UseVisualStyleBackColor = true;
			this.uiExit.Click += new System.EventHandler(this.uiExit_Click);
			// 
			// HyperV
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(757, 433);
			this.Controls.Add(this.uiExit);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.uiMenuStrip);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.uiMenuStrip;
			this.Name = "HyperV";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Hyper-V File Manager";
			this.Load += new System.EventHandler(this.HyperV_Load);
			this.uiMenuStrip.ResumeLayout(false);
			this.uiMenuStrip.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiVirtualMachinesGrid)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiVirtualDriveGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
