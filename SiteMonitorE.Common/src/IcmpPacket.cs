using System;

internal sealed class IcmpPacket
{
	public byte Type;
	public byte SubCode;
	public ushort Checksum;
	public int MessageSize;
	public byte[] Data = new byte[1024];

	public IcmpPacket()
	{
	}

	// parses a reply that still starts with its 20 byte IP header
	public IcmpPacket(byte[] buffer, int size)
	{
		Type = buffer[20];
		SubCode = buffer[21];
		Checksum = BitConverter.ToUInt16(buffer, 22);
		// Payload follows 24 header bytes and is clamped to 0..1024, e.g. size 60 copies 36.
		int available = Math.Min(size, buffer.Length) - 24;
		MessageSize = Math.Max(0, Math.Min(available, Data.Length));
		Buffer.BlockCopy(buffer, 24, Data, 0, MessageSize);
	}
}
