/*
 * Runs the link directory, machines and drives against real files in a fresh temp folder per test.
 * Links are made with libc symlink, so these tests run on a Unix-like system. A window test drives
 * the form through reflection into its private controls and its protected key handling. The other
 * tests call the machine, drive and factory classes directly and read the configuration back from
 * disk to check what was written.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace HyperVFileMgr.Tests
{
	/// <summary>
	/// Each test gets a folder with a link directory (links), configurations (vms) and VHD files (vhd).
	/// </summary>
	public class HyperVFileMgrTests : IDisposable
	{
		/// <summary>
		/// File names taken from these GUIDs become the machines' Guid values. Good sorts after
		/// Other.
		/// </summary>
		private const string Good = "6A1E0F2C-3B4D-4E5F-8A9B-0C1D2E3F4A5B";
		private const string Other = "11111111-2222-3333-4444-555555555555";

		/// <summary>
		/// Takes the target first and then the link, and returns 0 on success.
		/// </summary>
		[DllImport("libc")]
		private static extern int symlink(string target, string link);

		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own root, which Dispose
		/// removes.
		/// </summary>
		private string _Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

		/// <summary>
		/// Creating a directory that already exists is harmless, so helpers can call this
		/// repeatedly for the same name.
		/// </summary>
		private string Dir(string name)
		{
			return Directory.CreateDirectory(Path.Combine(_Root, name)).FullName;
		}

		/// <summary>
		/// The file's content is its own name, so a copy of it can be recognised.
		/// </summary>
		private string Vhd(string name)
		{
			string path = Path.Combine(Dir("vhd"), name);
			File.WriteAllText(path, name);
			return path;
		}

		/// <summary>
		/// A UTF-16 configuration with VHD drives IDE 0/0 and SCSI 0/1 and a DVD drive between them.
		/// </summary>
		private string Config(string fileName, string ide0, string scsi1)
		{
			string path = Path.Combine(Dir("vms"), fileName);
			// Encoding.Unicode writes a FF FE byte-order mark, which a later test checks survives
			// a rewrite. The IDE drive1 is ISO, so the type filter keeps only two drives.
			File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"UTF-16\"?>\n<configuration>\n" +
				"  <properties><name type=\"string\">Web Server</name></properties>\n" +
				"  <_83f8638b-8dca-4152-9eda-2ca8b33039b4_><controller0>\n" +
				"    <drive0><pathname type=\"string\">" + ide0 + "</pathname><type type=\"string\">VHD</type></drive0>\n" +
				"    <drive1><pathname type=\"string\">" + ide0 + "</pathname><type type=\"string\">ISO</type></drive1>\n" +
				"  </controller0></_83f8638b-8dca-4152-9eda-2ca8b33039b4_>\n" +
				"  <_d422512d-2bf2-4752-809d-7b82b5fcb1b4_><controller0>\n" +
				"    <drive1><pathname type=\"string\">" + scsi1 + "</pathname><type type=\"string\">VHD</type></drive1>\n" +
				"  </controller0></_d422512d-2bf2-4752-809d-7b82b5fcb1b4_>\n</configuration>\n", System.Text.Encoding.Unicode);
			return path;
		}

		private string Link(string guid, string target)
		{
			// Naming the link after the GUID is what gives VirtualMachine its Guid column.
			string link = Path.Combine(Dir("links"), guid + ".xml");
			Assert.Equal(0, symlink(target, link));
			return link;
		}

		/// <summary>
		/// Opening a plain file rather than a link still works, because GetTarget returns the
		/// file's own path. This reads back what was saved.
		/// </summary>
		private static string[] Paths(string config)
		{
			return new VirtualMachine(config).VirtualDriveBindingList.Select(d => d.Path).ToArray();
		}

		private static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static string[][] Rows(DataGridView grid)
		{
			return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue.ToString()).ToArray()).ToArray();
		}

		public void Dispose()
		{
			Directory.Delete(_Root, true);
		}

		[Fact]
		public void WindowListsMachinesAndDrivesOfLinkDirectoryOnF5()
		{
			string present = Vhd("present.vhd");
			string missing = Path.Combine(_Root, "missing.vhd");
			// One link resolves to a configuration, while the other dangles, which makes two
			// machines with different statuses.
			Link(Good, Config(Good + ".xml", present, missing));
			Link(Other, Path.Combine(_Root, "gone.xml"));
			using (HyperV window = new HyperV())
			{
				window.Show();
				((TextBox)Field(window, "uiHyperVDirectory")).Text = Dir("links");
				// 0x100 is WM_KEYDOWN. Calling ProcessCmdKey stands in for pressing F5, and the
				// status asserted below shows that it started a scan.
				Message f5 = Message.Create(window.Handle, 0x100, (IntPtr)Keys.F5, IntPtr.Zero);
				typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { f5, Keys.F5 });

				Assert.Equal("2 Virtual Machines found", ((Label)Field(window, "lblHyperVManifestStatus")).Text);
				DataGridView machines = (DataGridView)Field(window, "uiVirtualMachinesGrid");
				// Ordering by the GUID column puts Other ("1…") before Good ("6…") whatever the
				// directory order was.
				string[][] rows = Rows(machines).OrderBy(r => r[1]).ToArray();
				// The dangling link never reaches a configuration, so its name cell is empty.
				Assert.Equal(new[] { "", Other, "FileNotFound" }, rows[0]);
				Assert.Equal(new[] { "Web Server", Good, "Valid" }, rows[1]);

				machines.CurrentCell = machines.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[1].Value.Equals(Good)).Cells[0];
				string[][] drives = Rows((DataGridView)Field(window, "uiVirtualDriveGrid"));
				// "IDE 0" and "0" come from controller0 and drive0. The ISO drive between the two
				// VHDs is absent, so there are only two rows.
				Assert.Equal(new[] { "IDE 0", "0", present, "Valid" }, drives[0]);
				Assert.Equal(new[] { "SCSI 0", "1", missing, "FileNotFound" }, drives[1]);
				Assert.Equal(2, drives.Length);
				Assert.True(((Button)Field(window, "uiMoveVirtualMachine")).Enabled);

				About about = null;
				// PerformClick blocks in the modal dialog, so the dialog is closed from Idle. The
				// null check makes it close only once.
				EventHandler close = (s, e) => { if (about == null && (about = Application.OpenForms.OfType<About>().FirstOrDefault()) != null) about.Close(); };
				Application.Idle += close;
				((ToolStripMenuItem)Field(window, "aboutToolStripMenuItem")).PerformClick();
				Application.Idle -= close;
				// Passing requires that the dialog was found, and that it was disposed by the time
				// the click returned.
				Assert.True(about.IsDisposed);
			}
		}

		[Fact]
		public void StatusFollowsLinkTargetConfigurationAndDriveFile()
		{
			VirtualMachine broken = new VirtualMachine(Link(Other, Path.Combine(_Root, "gone.xml")));
			Assert.Equal(HyperVLinkStatus.FileNotFound, broken.Status);

			File.WriteAllText(Path.Combine(_Root, "plain.xml"), "<?xml version=\"1.0\"?><root/>");
			// This file has no configuration/properties/name, so reading the name throws and the
			// machine becomes ProcessingError.
			VirtualMachine unreadable = new VirtualMachine(Link(Good, Path.Combine(_Root, "plain.xml")));
			Assert.Equal(HyperVLinkStatus.ProcessingError, unreadable.Status);

			// A drive whose pathname is empty can't be checked.
			VirtualMachine vm = new VirtualMachine(Config(Good + ".xml", Vhd("present.vhd"), ""));
			Assert.Equal(HyperVLinkStatus.Valid, vm.Status);
			// IDE drives come before SCSI drives. An empty path makes FileInfo throw, which gives
			// ProcessingError rather than FileNotFound.
			Assert.Equal(new[] { VHDLinkStatus.Valid, VHDLinkStatus.ProcessingError }, vm.VirtualDriveBindingList.Select(d => d.Status).ToArray());
		}

		[Fact]
		public void ScanOfMissingDirectoryClearsListAndStillRaisesChange()
		{
			// The drive files need not exist, because only the machine count is checked.
			Link(Good, Config(Good + ".xml", "a.vhd", "b.vhd"));
			VirtualMachineFactory factory = new VirtualMachineFactory();
			int changes = 0;
			factory.VirtualMachineListChanged += delegate { changes++; };
			factory.ScanDirectory(Dir("links"));
			Assert.True(factory.IsValid);
			Assert.Single(factory.VirtualMachineBindingList);

			factory.ScanDirectory(Path.Combine(_Root, "absent"));
			Assert.False(factory.IsValid);
			Assert.Contains("not found", factory.Status);
			Assert.Empty(factory.VirtualMachineBindingList);
			// The failed scan still raised the change event, so two scans give two events.
			Assert.Equal(2, changes);
		}

		[Fact]
		public void CreateLinkLinksConfigurationAndRescans()
		{
			string config = Config(Good + ".xml", "a.vhd", "b.vhd");
			VirtualMachineFactory factory = new VirtualMachineFactory();
			// CreateLink first reads the configuration itself as a machine, then links it under
			// the same file name.
			factory.CreateLink(Dir("links"), config);
			VirtualMachine vm = factory.VirtualMachineBindingList.Single();
			Assert.Equal(HyperVLinkStatus.Valid, vm.Status);
			// Scanned from the link directory, the machine's path is the link's target.
			Assert.Equal(config, vm.Path);
		}

		[Fact]
		public void CreateLinkRefusesWhatIsNotAHyperVConfiguration()
		{
			VirtualMachineFactory factory = new VirtualMachineFactory();
			// This file has a valid configuration but a name that is not a GUID. The next file has
			// a GUID name but is not a configuration.
			string notGuid = Config("server.xml", "a.vhd", "b.vhd");
			string notConfig = Path.Combine(_Root, Good + ".xml");
			File.WriteAllText(notConfig, "<?xml version=\"1.0\"?><root/>");
			Assert.Throws<InvalidDataException>(() => factory.CreateLink(Dir("links"), notGuid));
			Assert.Throws<InvalidDataException>(() => factory.CreateLink(Dir("links"), notConfig));
			// Both were refused before any link was made.
			Assert.Empty(Directory.GetFiles(Dir("links")));
		}

		[Fact]
		public void RemoveLinkDeletesOnlyTheLink()
		{
			string config = Config(Good + ".xml", "a.vhd", "b.vhd");
			string link = Link(Good, config);
			VirtualMachineFactory factory = new VirtualMachineFactory();
			factory.ScanDirectory(Dir("links"));
			factory.RemoveLink(factory.VirtualMachineBindingList.Single());
			Assert.False(File.Exists(link));
			Assert.True(File.Exists(config));
			Assert.Empty(factory.VirtualMachineBindingList);
		}

		[Fact]
		public void MoveCopiesConfigurationAndRepointsLink()
		{
			string config = Config(Good + ".xml", "a.vhd", "b.vhd");
			string link = Link(Good, config);
			VirtualMachine vm = new VirtualMachine(link);
			// Move deletes the link in the links directory and recreates it pointing at the copy.
			vm.Move(Dir("links"), Dir("copy"));
			string copy = Path.Combine(Dir("copy"), Good + ".xml");
			Assert.Equal(copy, vm.Path);
			// Reading the link again resolves to the copy, while the original configuration stays.
			Assert.Equal(copy, new VirtualMachine(link).Path);
			Assert.True(File.Exists(config));
		}

		[Fact]
		public void ResetPathWritesPathIntoConfigurationAndShowsIt()
		{
			string config = Config(Good + ".xml", "/absent/a.vhd", "/absent/b.vhd");
			VirtualMachine vm = new VirtualMachine(Link(Good, config));
			VirtualDrive drive = vm.VirtualDriveBindingList[0];
			int changed = -1;
			// BindingList turns the drive's PropertyChanged into an ItemChanged at the drive's
			// index, so 0 is expected here.
			vm.VirtualDriveBindingList.ListChanged += (s, e) => changed = e.ListChangedType == ListChangedType.ItemChanged ? e.NewIndex : changed;
			string vhd = Vhd("new.vhd");
			drive.ResetPath(vhd);
			Assert.Equal(VHDLinkStatus.Valid, drive.Status);
			Assert.Equal(0, changed);
			Assert.Equal(new[] { vhd, "/absent/b.vhd" }, Paths(config));
			// The rewritten file keeps UTF-16 and its FF FE mark, because saving follows the XML
			// declaration.
			Assert.Equal(new byte[] { 0xFF, 0xFE }, File.ReadAllBytes(config).Take(2));
		}

		[Fact]
		public void MoveCopiesVhdAndRepointsDrive()
		{
			string vhd = Vhd("disk.vhd");
			string config = Config(Good + ".xml", vhd, "/absent/b.vhd");
			VirtualDrive drive = new VirtualMachine(Link(Good, config)).VirtualDriveBindingList[0];
			drive.Move(Dir("copy"));
			string copy = Path.Combine(Dir("copy"), "disk.vhd");
			Assert.Equal(copy, drive.Path);
			Assert.Equal(new[] { copy, "/absent/b.vhd" }, Paths(config));
			// The VHD is copied, not moved, so the original file remains.
			Assert.True(File.Exists(vhd));
		}

		[Fact]
		public void ResetPathAfterMachineCopyWritesIntoTheCopy()
		{
			string config = Config(Good + ".xml", "/absent/a.vhd", "/absent/b.vhd");
			VirtualMachine vm = new VirtualMachine(Link(Good, config));
			vm.Move(Dir("links"), Dir("copy"));
			// ResetPath loads the machine's Path, which Move changed to the copy. So the copy
			// changes and the original keeps b.vhd.
			vm.VirtualDriveBindingList[1].ResetPath("/absent/c.vhd");
			Assert.Equal(new[] { "/absent/a.vhd", "/absent/c.vhd" }, Paths(vm.Path));
			Assert.Equal(new[] { "/absent/a.vhd", "/absent/b.vhd" }, Paths(config));
		}
	}
}
