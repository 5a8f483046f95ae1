using System;
using System.ComponentModel;
using System.IO;
using log4net;

namespace HyperVFileMgr
{
	/// <summary>
	/// Keeps the list of virtual machines of the link directory, and adds and removes their links.
	/// </summary>
	public class VirtualMachineFactory
	{
		private log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private string _Directory;

		public event System.EventHandler VirtualMachineListChanged;
		public BindingList<VirtualMachine> VirtualMachineBindingList { get; private set; }
		public string Status { get; private set; }
		public bool IsValid { get; private set; }

		public VirtualMachineFactory()
		{
			VirtualMachineBindingList = new BindingList<VirtualMachine>();
		}

		/// <summary>
		/// Lists one virtual machine per *.xml entry of the directory, then raises
		/// VirtualMachineListChanged, whether or not the directory was found.
		/// </summary>
		public void ScanDirectory(string directory)
		{
			_Directory = directory;
			IsValid = false;
			VirtualMachineBindingList.Clear();
			try
			{
				if (System.IO.Directory.Exists(directory))
				{
					foreach (string link in System.IO.Directory.GetFiles(directory, "*.xml"))
					{
						VirtualMachineBindingList.Add(new VirtualMachine(link));
					}
					Status = VirtualMachineBindingList.Count + " Virtual Machines found";
					IsValid = true;
				}
				else
				{
					Status = "Directory not found: " + directory;
				}
			}
			catch (System.Exception err)
			{
				Log.Error(err);
				Status = err.Message;
			}
			finally
			{
				if (VirtualMachineListChanged != null)
				{
					VirtualMachineListChanged(this, System.EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Links a Hyper-V configuration file into linkDir under its own name, then rescans linkDir.
		/// </summary>
		public void CreateLink(string linkDir, string configFile)
		{
			VirtualMachine vm = new VirtualMachine(configFile);
			System.Guid guid;
			if (vm.Status != HyperVLinkStatus.Valid || !System.Guid.TryParse(vm.Guid, out guid))
			{
				throw new InvalidDataException(configFile + " is not a Hyper-V virtual machine configuration");
			}
			SymbolicLink.Create(Path.Combine(linkDir, Path.GetFileName(configFile)), configFile);
			ScanDirectory(linkDir);
		}

		/// <summary>
		/// Deletes the machine's link, not its configuration, then rescans.
		/// </summary>
		public void RemoveLink(VirtualMachine vm)
		{
			File.Delete(vm.LinkFile);
			ScanDirectory(_Directory);
		}
	}
}
