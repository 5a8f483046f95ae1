using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using log4net;

namespace HyperVFileMgr
{
	public enum VHDLinkStatus
	{
		Valid,
		FileNotFound,
		ProcessingError
	}

	/// <summary>
	/// A VHD drive named in a virtual machine's configuration.
	/// </summary>
	public class VirtualDrive : INotifyPropertyChanged
	{
		private static log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private VirtualMachine _VirtualMachine;
		// Where the drive's pathname element stands in the configuration.
		private string _PathnameXPath;

		public event PropertyChangedEventHandler PropertyChanged;
		public string Controller { get; private set; }
		public string Drive { get; private set; }
		public string Path { get; private set; }
		public VHDLinkStatus Status { get; private set; }
		public string StatusText { get { return Status.ToString(); } }

		public VirtualDrive(VirtualMachine virtualMachine, string controller, XmlNode drive)
		{
			_VirtualMachine = virtualMachine;
			_PathnameXPath = "configuration/" + drive.ParentNode.ParentNode.Name + "/" + drive.ParentNode.Name + "/" + drive.Name + "/pathname";
			Controller = controller;
			Drive = drive.Name.Substring("drive".Length);
			Path = drive["pathname"].InnerText;
			Status = GetStatus(Path);
		}

		/// <summary>
		/// Valid when the file exists, FileNotFound when not, ProcessingError when it can't be checked.
		/// </summary>
		private static VHDLinkStatus GetStatus(string path)
		{
			try
			{
				return new FileInfo(path).Exists ? VHDLinkStatus.Valid : VHDLinkStatus.FileNotFound;
			}
			catch (System.Exception err)
			{
				Log.Error(err);
				return VHDLinkStatus.ProcessingError;
			}
		}

		/// <summary>
		/// Writes newPath into the drive's pathname in the machine's current configuration file.
		/// </summary>
		public void ResetPath(string newPath)
		{
			XmlDocument config = new XmlDocument();
			config.PreserveWhitespace = true;
			config.Load(_VirtualMachine.Path);
			config.SelectSingleNode(_PathnameXPath).InnerText = newPath;
			// Save writes the encoding named in the file's XML declaration.
			config.Save(_VirtualMachine.Path);
			Path = newPath;
			Status = GetStatus(newPath);
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs("Path"));
				PropertyChanged(this, new PropertyChangedEventArgs("StatusText"));
			}
		}

		/// <summary>
		/// Copies the VHD file into targetDir and points the drive at the copy.
		/// </summary>
		public void Move(string targetDir)
		{
			string copy = System.IO.Path.Combine(targetDir, System.IO.Path.GetFileName(Path));
			File.Copy(Path, copy);
			ResetPath(copy);
		}
	}
}
