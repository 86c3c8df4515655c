using System;

internal sealed class VolumeEventArgs : EventArgs
{
	private DiskVolume volume;

	private string devicePath;

	private int diskNumber;

	private int partitionNumber;

	private long startingOffset;

	private long extentLength;

	private string fileSystemName;

	private short majorVersion;

	private short minorVersion;

	private long totalBytes;

	private long freeBytes;

	private long clusterSize;

	private long sectorSize;

	public VolumeEventArgs(DiskVolume volume, string devicePath, int diskNumber, int partitionNumber, long startingOffset, long extentLength, string fileSystemName, int majorVersion, int minorVersion, long totalBytes, long freeBytes, long clusterSize, long sectorSize)
	{
		this.volume = volume;
		this.devicePath = devicePath;
		this.diskNumber = diskNumber;
		this.partitionNumber = partitionNumber;
		this.startingOffset = startingOffset;
		this.extentLength = extentLength;
		this.fileSystemName = fileSystemName;
		this.majorVersion = checked((short)majorVersion);
		this.minorVersion = checked((short)minorVersion);
		this.totalBytes = totalBytes;
		this.freeBytes = freeBytes;
		this.clusterSize = clusterSize;
		this.sectorSize = sectorSize;
	}
}
