// Stand-in for the host program's watch on a library container's file while it is open.
using System;
using System.IO;
using QuataTro.Automation;
using QuataTro.Util;

namespace QuataTro.Host
{
	public partial class LibraryContainer
	{
		private FileSystemWatcher m_Watcher;

		/// <summary>
		/// Starts watching Library.xml: a write time other than the one last known raises DocumentOnDiskChanged
		/// with that previous time.
		/// </summary>
		internal void WatchFile()
		{
			m_Watcher = new FileSystemWatcher(Path.GetDirectoryName(FilePath), Path.GetFileName(FilePath));
			m_Watcher.Changed += OnFileChanged;
			m_Watcher.Created += OnFileChanged;
			m_Watcher.Renamed += OnFileChanged;
			m_Watcher.EnableRaisingEvents = true;
		}

		internal void StopWatching()
		{
			if (m_Watcher != null)
				m_Watcher.Dispose();
			m_Watcher = null;
		}

		private void OnFileChanged(object sender, FileSystemEventArgs e)
		{
			DateTime previous = m_ModificationTime;
			m_ModificationTime = File.GetLastWriteTimeUtc(FilePath);
			if (m_ModificationTime != previous && DocumentOnDiskChanged != null)
				DocumentOnDiskChanged(this, e, previous);
		}

		/// <summary>
		/// The container's own save raises nothing: the watch pauses while it writes, then takes the new time.
		/// </summary>
		private void PauseWatching(bool pause)
		{
			if (!pause)
				m_ModificationTime = File.GetLastWriteTimeUtc(FilePath);
			if (m_Watcher != null)
				m_Watcher.EnableRaisingEvents = !pause;
		}
	}
}
