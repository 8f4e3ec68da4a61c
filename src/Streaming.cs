/*
 * Streams a sample file to an instrument, or simulates doing so. Saved settings live in one
 * Settings object, while marker types, marker offset and special-function markers are separate
 * fields; Configure copies both to the instrument when one is set and on each Start. Start
 * snapshots the file, rate and loop settings for a worker thread, which waits for a start, reads
 * the file in blocks, paces them against a stopwatch and counts passes and underflows. Events
 * raised on the worker are posted to the creating thread; Stop sets a flag that the worker polls,
 * then joins it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using Agilent.BasebandStudio.Resources;

namespace Agilent.BasebandStudio.N5110A.Resources
{
	/// <summary>
	/// Run checks these before each pass: XTimes ends after LoopCount passes, UntilTriggered once
	/// the instrument reports a trigger (never while simulated), and AutoRearm waits for a new
	/// start between passes; Stop ends any of them.
	/// </summary>
	public enum TerminationType { Forever = 0, UntilTriggered = 1, XTimes = 2, AutoRearm = 3 }
	public enum LastSample { IdleCurrent = 0, HoldFinal = 1 }
	public enum StartControl { Sw, Hw }
	public enum TriggerPolarity { Positive, Negative }
	/// <summary>Where a marker pulses: at the first sample of the stream, or of every pass.</summary>
	public enum MarkerType { Off, StreamStart, WaveformStart }
	public enum MarkerSpecFunc { AlcHold, AlternatePower, RfBurst }

	public delegate void StatusEventHandler(object sender, StatusArgs e);
	public delegate void ReadyEventHandler(object sender, EventArgs e);
	public delegate void UnderflowEventHandler(object sender, EventArgs e);
	public delegate void CompletedEventHandler(object sender, EventArgs e);

	public class StatusArgs : EventArgs
	{
		public string statusText;

		public StatusArgs(string text)
		{
			this.statusText = text;
		}
	}

	public class MarkerConfiguration
	{
		/// <summary>
		/// One entry per marker 1 to 4, each holding a MarkerType value as an int.
		/// </summary>
		public int[] Mkr = new int[4];
		// 0 carries no markers, 1 and 2 carry markers 1-2, 3 all four.
		public int SFormat;
		public int Offset;
		public int AlcHoldMarker, AlternatePowerMarker, RfBurstMarker;
		public bool IsAlcHold, IsAlternatePower, IsRfBurst;
		public int[] DynamicSrc = new int[4], Less = new int[4], Greater = new int[4];

		public MarkerConfiguration Copy()
		{
			// MemberwiseClone copies the value fields and only Mkr gets a new array, so
			// DynamicSrc, Less and Greater stay shared between the copy and the original.
			MarkerConfiguration c = (MarkerConfiguration)MemberwiseClone();
			c.Mkr = (int[])Mkr.Clone();
			return c;
		}
	}

	/// <summary>
	/// Streams a waveform file of interleaved 16-bit I and Q samples from disk, at the sample rate,
	/// to the configured instrument, or to nothing when the stream is simulated.
	/// </summary>
	public class Streaming
	{
		/// <summary>Every setting that a stream configuration file (*.bss) holds, with its default.</summary>
		public class Settings
		{
			public string WaveformFullName = "";
			public double SampleRate = 1e6, Amplitude = -10, Frequency = 1e9;
			public TerminationType LoopType;
			public int LoopCount = 1;
			public LastSample LastSample;
			public StartControl TriggerStartSource;
			public TriggerPolarity TriggerStartPolarity, TriggerReadyPolarity, TriggerUnderflowPolarity;
			public MarkerConfiguration Markers = new MarkerConfiguration();
		}

		private const int BlockSamples = 4096;
		// Seconds of samples that the instrument buffers ahead of its output.
		private const double Buffered = 0.1;

		public event StatusEventHandler StatusEvent;
		public event ReadyEventHandler ReadyEvent;
		public event UnderflowEventHandler UnderflowEvent;
		public event CompletedEventHandler CompletedEvent;

		private bool m_useHardware;
		private HardDiscStreamerResource m_hw;
		private Settings m_set = new Settings();
		private long m_samples;
		private MarkerType[] m_mkr = new MarkerType[4];
		private int m_mkrOffset;
		private int[] m_specMarker = new int[3];
		private bool[] m_specOn = new bool[3];
		private Thread m_thread = Thread.CurrentThread;
		/// <summary>
		/// Posted handlers run only while the creating thread pumps Windows Forms messages.
		/// </summary>
		private SynchronizationContext m_context = new WindowsFormsSynchronizationContext();
		private Thread m_worker;
		/// <summary>
		/// Written by Stop and polled by the worker; volatile so that the worker reads each change.
		/// </summary>
		private volatile bool m_stop;
		/// <summary>
		/// These are the statistics of the latest run: the worker resets them when it starts, and
		/// ShowStatsDlg reads them, so during a run it shows partial values.
		/// </summary>
		private long m_sent;
		private int m_passes, m_underflows;
		private TimeSpan m_elapsed;
		private string m_end = "No stream has run.";

		/// <summary>useHardware: a configured instrument is driven; false keeps every stream simulated.</summary>
		public Streaming(bool useHardware)
		{
			this.m_useHardware = useHardware;
		}

		public void InitDataMembers()
		{
			Raise(StatusEvent, new StatusArgs("Setting the stream defaults..."));
			NewFile();
			Raise(StatusEvent, new StatusArgs("Stream control ready."));
			Raise(ReadyEvent, EventArgs.Empty);
		}

		public string WaveformFullName
		{
			get { return m_set.WaveformFullName; }
			set
			{
				// FileInfo.Length throws FileNotFoundException for a missing file.
				FileInfo f = new FileInfo(value);
				// A 10-byte file fails (10 % 4 = 2), as does an empty one; a 16384-byte file gives
				// 4096 samples.
				if(0 == f.Length || 0 != f.Length % 4)
					throw new InvalidDataException(f.Name + " does not hold whole 16-bit I/Q sample pairs.");
				m_set.WaveformFullName = f.FullName;
				m_samples = f.Length / 4;
			}
		}

		public string WaveformName { get { return Path.GetFileName(WaveformFullName); } }
		public string WaveformPath
		{
			// Always ends with a separator; until a waveform is loaded, including after OpenFile,
			// it gives the working directory.
			get { return (IsWaveformReady ? Path.GetDirectoryName(WaveformFullName) : Environment.CurrentDirectory) + Path.DirectorySeparatorChar; }
		}
		/// <summary>
		/// A count of samples, not of seconds.
		/// </summary>
		public long WaveformDuration { get { return m_samples; } }
		public bool IsWaveformReady { get { return 0 < m_samples; } }

		public double SampleRate
		{
			get { return m_set.SampleRate; }
			// Out-of-range values are clamped, not refused: 5e8 becomes 1e8 and 10 becomes 1e3;
			// Amplitude and Frequency clamp the same way to their own ranges.
			set { m_set.SampleRate = Math.Max(1e3, Math.Min(1e8, value)); }
		}
		public double Amplitude
		{
			get { return m_set.Amplitude; }
			set { m_set.Amplitude = Math.Max(-136, Math.Min(20, value)); }
		}
		public double Frequency
		{
			get { return m_set.Frequency; }
			set { m_set.Frequency = Math.Max(250e3, Math.Min(6e9, value)); }
		}
		public double GetStoredSampleRate() { return SampleRate; }
		public double GetStoredAmplitude() { return Amplitude; }
		public double GetStoredFrequency() { return Frequency; }

		public TerminationType LoopType { get { return m_set.LoopType; } set { m_set.LoopType = value; } }
		/// <summary>
		/// Not checked here: with XTimes, 0 ends the stream before its first pass, and a negative
		/// count never matches, so only Stop ends the stream.
		/// </summary>
		public int LoopCount { get { return m_set.LoopCount; } set { m_set.LoopCount = value; } }
		public LastSample LastSample { get { return m_set.LastSample; } set { m_set.LastSample = value; } }
		public StartControl TriggerStartSource { get { return m_set.TriggerStartSource; } set { m_set.TriggerStartSource = value; } }
		public TriggerPolarity TriggerStartPolarity { get { return m_set.TriggerStartPolarity; } set { m_set.TriggerStartPolarity = value; } }
		public TriggerPolarity TriggerReadyPolarity { get { return m_set.TriggerReadyPolarity; } set { m_set.TriggerReadyPolarity = value; } }
		public TriggerPolarity TriggerUnderflowPolarity { get { return m_set.TriggerUnderflowPolarity; } set { m_set.TriggerUnderflowPolarity = value; } }
		/// <summary>
		/// Saved with the settings, but Configure sends the instrument the fields set through
		/// SetMarkerType, MarkerOffset and SetMarkerSpecFunc, not this object.
		/// </summary>
		public MarkerConfiguration MarkerConfiguration { get { return m_set.Markers; } set { m_set.Markers = value; } }

		public void SetMarkerType(int marker, MarkerType type)
		{
			// marker is 0 to 3; the type reaches the instrument at the next Configure, which runs
			// on Start or when HwConfig is set.
			m_mkr[marker] = type;
		}

		public int MarkerOffset { get { return m_mkrOffset; } set { m_mkrOffset = value; } }

		public void SetMarkerSpecFunc(int marker, MarkerSpecFunc func, bool on)
		{
			// The array index is the function; the last call for a function wins.
			m_specMarker[(int)func] = marker;
			m_specOn[(int)func] = on;
		}

		public HardDiscStreamerResource HwConfig
		{
			get { return m_hw; }
			set
			{
				m_hw = value;
				// Setting an instrument pushes the current values to it at once.
				Configure();
			}
		}

		public bool IsStreamSimulated { get { return !m_useHardware || null == m_hw; } }

		public void SaveFile(string path)
		{
			// Only m_set is written, so the marker types, offset and special functions set through
			// the methods above are not saved.
			using(StreamWriter w = new StreamWriter(path))
				new XmlSerializer(typeof(Settings)).Serialize(w, m_set);
		}

		public bool OpenFile(string path)
		{
			try
			{
				using(StreamReader r = new StreamReader(path))
					m_set = (Settings)new XmlSerializer(typeof(Settings)).Deserialize(r);
			}
			catch(Exception)
			{
				return false;
			}
			// The form loads the waveform again from its name.
			m_samples = 0;
			return true;
		}

		public void NewFile()
		{
			m_set = new Settings();
			m_samples = 0;
		}

		/// <summary>Arms the stream and begins it on a worker thread; -400 when the instrument's cable is not connected.</summary>
		public int Start()
		{
			// Checked before Configure, so a disconnected cable leaves the instrument's settings
			// unchanged.
			if(!IsStreamSimulated && !m_hw.IsCableConnected)
				return -400;
			Configure();
			ManualResetEvent go = new ManualResetEvent(false);
			// Copied so that the worker uses this start's values even if the properties change
			// during the run.
			string file = WaveformFullName;
			double rate = SampleRate;
			TerminationType loop = LoopType;
			int count = LoopCount;
			m_stop = false;
			m_worker = new Thread(delegate() { Run(go, file, rate, loop, count); });
			m_worker.IsBackground = true;
			m_worker.Start();
			// A software start lets the data flow, a hardware start leaves it to the trigger.
			if(StartControl.Sw == TriggerStartSource)
				go.Set();
			return 0;
		}

		public void Stop()
		{
			if(null == m_worker)
				return;
			m_stop = true;
			// The worker sees the flag within 10 ms while waiting and after each block while
			// streaming; at 1 kHz one 4096-sample block lasts 4.096 s, so a pacing sleep can hold
			// up the join for seconds.
			m_worker.Join();
			m_worker = null;
		}

		public void ShowStatsDlg()
		{
			// Time is measured from the start of streaming, so the first wait for a start is not
			// included.
			MessageBox.Show(String.Format("Samples streamed: {0}\nPasses: {1}\nUnderflows: {2}\nTime: {3}\n{4}",
				m_sent, m_passes, m_underflows, m_elapsed, m_end), "Streaming Statistics");
		}

		private void Configure()
		{
			if(IsStreamSimulated)
				return;
			m_hw.SampleRate = SampleRate;
			m_hw.Amplitude = Amplitude;
			m_hw.Frequency = Frequency;
			m_hw.MarkerOffset = m_mkrOffset;
			for(int i = 0; i < 4; i++)
				m_hw.MarkerTypes[i] = (int)m_mkr[i];
			for(int f = 0; f < 3; f++)
				m_hw.SpecFuncMarkers[f] = m_specOn[f] ? m_specMarker[f] : -1;
		}

		private bool Triggered()
		{
			return !IsStreamSimulated && m_hw.IsTriggered;
		}

		private bool WaitForStart(WaitHandle go)
		{
			// Raised at every wait, so AutoRearm raises it again before each later pass.
			Raise(ReadyEvent, EventArgs.Empty);
			// Polls every 10 ms for go, which Start sets for a software start, or for the
			// instrument's trigger; with a hardware start on a simulated stream neither arrives,
			// so only Stop ends the wait.
			while(!go.WaitOne(10) && !Triggered())
			{
				if(m_stop)
					return false;
			}
			return true;
		}

		private void Run(ManualResetEvent go, string file, double rate, TerminationType loop, int count)
		{
			m_sent = 0;
			m_passes = 0;
			m_underflows = 0;
			m_elapsed = TimeSpan.Zero;
			Stopwatch clock = new Stopwatch();
			// A Stop during the wait skips streaming but still reports the end and raises
			// CompletedEvent.
			if(WaitForStart(go))
			{
				Raise(StatusEvent, new StatusArgs("Streaming " + Path.GetFileName(file) + "..."));
				clock.Start();
				byte[] block = new byte[BlockSamples * 4];
				bool late = false;
				using(FileStream fs = File.OpenRead(file))
				{
					while(!m_stop && !(TerminationType.XTimes == loop && count == m_passes)
						&& !(TerminationType.UntilTriggered == loop && Triggered()))
					{
						// Each pass streams the file from its first sample.
						fs.Position = 0;
						int n;
						while(!m_stop && 0 < (n = fs.Read(block, 0, block.Length)))
						{
							// Seconds that the handed-on samples reach beyond the instrument's output.
							double ahead = m_sent / rate - clock.Elapsed.TotalSeconds;
							if(ahead > Buffered)
								Thread.Sleep((int)((ahead - Buffered) * 1000));
							// One underflow is counted per late stretch: three late blocks in a
							// row count once, and the first block is excluded.
							if(ahead < 0 && !late && 0 < m_sent)
							{
								m_underflows++;
								Raise(UnderflowEvent, EventArgs.Empty);
							}
							late = ahead < 0;
							if(!IsStreamSimulated)
								m_hw.Write(block, n);
							// n counts bytes, so a short last read adds only the samples it holds.
							m_sent += n / 4;
						}
						if(m_stop)
							break;
						m_passes++;
						if(TerminationType.AutoRearm == loop)
						{
							go.Reset();
							// The result is not needed, because a Stop during the wait ends the
							// outer loop; nothing sets go again, so only the instrument's trigger
							// resumes streaming.
							WaitForStart(go);
						}
					}
				}
				// The instrument plays out what it holds.
				while(!m_stop && clock.Elapsed.TotalSeconds < m_sent / rate)
					Thread.Sleep(1);
			}
			m_elapsed = clock.Elapsed;
			m_end = m_stop ? "Stopped." : "Completed.";
			Raise(StatusEvent, new StatusArgs("Stream " + m_end.ToLower()));
			Raise(CompletedEvent, EventArgs.Empty);
		}

		/// <summary>Calls the handlers on the thread that created the stream control.</summary>
		private void Raise(Delegate handler, EventArgs e)
		{
			if(null == handler)
				return;
			// On the creating thread, handlers run before Raise returns; from the worker, they run
			// later, when that thread processes the post.
			if(Thread.CurrentThread == m_thread)
				handler.DynamicInvoke(this, e);
			else
				m_context.Post(delegate { handler.DynamicInvoke(this, e); }, null);
		}
	}
}
