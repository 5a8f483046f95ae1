using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using log4net;

namespace HyperVFileMgr
{
	public enum HyperVLinkStatus
	{
		Valid,
		FileNotFound,
		ProcessingError
	}

	/// <summary>
	/// A virtual machine of the link directory: its link, the configuration the link points at, and
	/// the VHD drives that configuration names.
	/// </summary>
	public class VirtualMachine
	{
		private static log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		// The IDE and SCSI devices of a Hyper-V configuration, with the name their controllers show.
		private static readonly string[,] Devices = { { "IDE", "_83f8638b-8dca-4152-9eda-2ca8b33039b4_" }, { "SCSI", "_d422512d-2bf2-4752-809d-7b82b5fcb1b4_" } };

		public string Name { get; private set; }
		public string Guid { get; private set; }
		public string Path { get; private set; }
		public string LinkFile { get; private set; }
		public HyperVLinkStatus Status { get; private set; }
		public string StatusText { get { return Status.ToString(); } }
		public BindingList<VirtualDrive> VirtualDriveBindingList { get; private set; }

		/// <summary>
		/// Reads the machine from its link file: FileNotFound when the link's target is missing,
		/// ProcessingError when the target is not a readable configuration.
		/// </summary>
		public VirtualMachine(string linkFile)
		{
			LinkFile = linkFile;
			Guid = System.IO.Path.GetFileNameWithoutExtension(linkFile);
			VirtualDriveBindingList = new BindingList<VirtualDrive>();
			try
			{
				Path = SymbolicLink.GetTarget(linkFile);
				if (Path == null)
				{
					Status = HyperVLinkStatus.FileNotFound;
					return;
				}
				XmlDocument config = new XmlDocument();
				config.Load(Path);
				Name = config.SelectSingleNode("configuration/properties/name").InnerText;
				for (int i = 0; i < Devices.GetLength(0); i++)
				{
					foreach (XmlNode drive in config.SelectNodes("configuration/" + Devices[i, 1] + "/*[starts-with(name(), 'controller')]/*[starts-with(name(), 'drive')][type = 'VHD']"))
					{
						VirtualDriveBindingList.Add(new VirtualDrive(this, Devices[i, 0] + " " + drive.ParentNode.Name.Substring("controller".Length), drive));
					}
				}
				Status = HyperVLinkStatus.Valid;
			}
			catch (System.Exception err)
			{
				Log.Error(err);
				Status = HyperVLinkStatus.ProcessingError;
			}
		}

		/// <summary>
		/// Copies the configuration into targetDir and points the machine's link in linkDir at the copy.
		/// </summary>
		public void Move(string linkDir, string targetDir)
		{
			string copy = System.IO.Path.Combine(targetDir, System.IO.Path.GetFileName(Path));
			File.Copy(Path, copy);
			string link = System.IO.Path.Combine(linkDir, System.IO.Path.GetFileName(LinkFile));
			File.Delete(link);
			SymbolicLink.Create(link, copy);
			Path = copy;
		}
	}
}
