// Stand-in for the streaming instrument of a source pair, which this machine has not: it takes the
// settings, the marker setup and the samples that the stream control hands it, reports its cable
// connected, never asserts a trigger, holds no licence and refuses every key.
using Agilent.BasebandStudio.IOConfig.Resources;

namespace Agilent.BasebandStudio.Resources
{
	public class HardDiscStreamerAddress
	{
		public string Address;

		public HardDiscStreamerAddress(string address)
		{
			this.Address = address;
		}
	}

	public class HardDiscStreamerResource
	{
		public MercurySourcePairResource MercurySourcePair;
		public double SampleRate, Amplitude, Frequency;
		public int MarkerOffset;
		public int[] MarkerTypes = new int[4];
		// The marker that each special function uses, -1 while it is off.
		public int[] SpecFuncMarkers = new int[3];
		public long SamplesWritten;

		public HardDiscStreamerResource(HardDiscStreamerAddress address)
		{
			this.MercurySourcePair = new MercurySourcePairResource(address.Address);
		}

		public bool IsCableConnected { get { return true; } }
		public bool IsTriggered { get { return false; } }
		public bool HasLicense { get { return false; } }

		public void Write(byte[] samples, int count)
		{
			SamplesWritten += count / 4;
		}

		public bool InstallLicense(string key)
		{
			return false;
		}
	}
}
