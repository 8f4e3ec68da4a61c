/*
 * Drives the main streaming window through reflection: it reads its private controls, calls its
 * private handlers and types text into its boxes. Modal windows are answered by a UI timer queued
 * before the action that opens them. A `Pump` loop then runs the message loop until the expected
 * state appears. Each test builds a fresh form over its own temporary folder of zero-filled
 * waveform files, and can attach a local streamer resource to leave simulation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Agilent.BasebandStudio.N5110A;
using Agilent.BasebandStudio.N5110A.Resources;
using Agilent.BasebandStudio.Resources;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainFormTests : IDisposable
{
	private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
	private mainForm form;
	private string stats;
	/// <summary>
	/// A unique folder per test instance; `Dispose` deletes it with everything in it.
	/// </summary>
	private string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

	public MainFormTests()
	{
		Directory.CreateDirectory(dir);
		// The field is set with a null target, so it is static and shared by every form; each test
		// puts in a new splash window before building its form.
		typeof(mainForm).GetField("m_splashForm", Any).SetValue(null, new SplashForm());
		form = new mainForm();
	}

	public void Dispose()
	{
		form.Dispose();
		Directory.Delete(dir, true);
	}

	/// <summary>
	/// Reads a private field of the form by name; a wrong name makes `GetField` return null and the
	/// call throw.
	/// </summary>
	private T Get<T>(string name) { return (T)typeof(mainForm).GetField(name, Any).GetValue(form); }
	private Streaming Stream { get { return Get<Streaming>("m_streamControl"); } }
	private string Text(string control) { return Get<Control>(control).Text; }
	private void Click(string handler) { Call(handler, null, EventArgs.Empty); }
	private void Call(string method, params object[] args) { typeof(mainForm).GetMethod(method, Any).Invoke(form, args); }
	/// <summary>
	/// The appended newline stands for pressing Enter; the assertions right after each call expect
	/// the form to have applied the text already.
	/// </summary>
	private void Type(string box, string text) { Get<TextBox>(box).Text = text + "\n"; }

	/// <summary>
	/// Writes a file of zeros; the tests expect four bytes per sample, so 4000 bytes load as 1000
	/// samples.
	/// </summary>
	private string Waveform(string name, int bytes)
	{
		string path = Path.Combine(dir, name);
		File.WriteAllBytes(path, new byte[bytes]);
		return path;
	}

	private HardDiscStreamerResource Hardware()
	{
		// Attaching a resource and refreshing the indicator takes the form out of simulation,
		// which clears the "Simulated" status text.
		HardDiscStreamerResource hw = new HardDiscStreamerResource(new HardDiscStreamerAddress("localhost"));
		Stream.HwConfig = hw;
		Call("update_SimulatedIndicator");
		return hw;
	}

	/// <summary>Answers the modal windows that come up, in order: each answer gets the newest one.</summary>
	private static void Answer(params Action<Form>[] answers)
	{
		Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
		// A Windows Forms timer ticks on the UI thread, so it keeps running while a modal window
		// pumps messages and the caller is blocked inside `ShowDialog`.
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		timer.Interval = 100;
		timer.Tick += delegate
		{
			Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
			// With no modal window open yet, the tick passes without using up an answer.
			if(null == top)
				return;
			// Stops once the last answer is about to be used, so each answer is handed to exactly
			// one window.
			if(1 == queue.Count)
				timer.Stop();
			// Invoked, not called: a window that the answer opens must not hold up this timer.
			top.BeginInvoke(queue.Dequeue(), top);
		};
		timer.Start();
	}

	/// <summary>The text of a message box, as Mono's message box form holds it.</summary>
	private static string Said(Form f) { return (string)f.GetType().GetField("msgbox_text", Any).GetValue(f); }

	/// <summary>Keeps the text of the statistics that a stream shows when it ends.</summary>
	private void AnswerStats() { Answer(f => { stats = Said(f); f.Close(); }); }
	private void WaitStats() { Pump(() => null != stats); }

	private static void Accept(Form f) { ((Button)f.AcceptButton).PerformClick(); }

	/// <summary>
	/// Runs the message loop for up to ten seconds; the final assert fails the test if the
	/// condition never became true.
	/// </summary>
	private static void Pump(Func<bool> done)
	{
		DateTime end = DateTime.Now.AddSeconds(10);
		while(!done() && DateTime.Now < end)
		{
			Application.DoEvents();
			Thread.Sleep(10);
		}
		Assert.True(done());
	}

	/// <summary>
	/// With no hardware attached, the form starts in simulation, showing NA for rate and end time.
	/// </summary>
	[Fact]
	public void StartShowsTheSimulatedWindow()
	{
		Assert.Equal("Simulated", Get<StatusBarPanel>("statusBar_Sim").Text);
		Assert.Equal("Ready!", Get<StatusBarPanel>("statusBar_Rdy").Text);
		Assert.Equal("NA", Text("rate_TB"));
		Assert.Equal("NA", Text("timeEnd"));
		Assert.Equal("Off", Text("m1_txt"));
		Assert.Equal("Stream control ready.", Get<StatusBarPanel>("statusBarPanel1").Text);
	}

	[Fact]
	public void TypedWaveformNamesLoadAbsoluteOrBesideTheCurrentOne()
	{
		Type("wfmFile", Waveform("a.iq", 4000));
		Assert.Equal("a.iq", Text("wfmFile"));
		Assert.Equal("1000", Text("smplEnd"));
		Waveform("b.iq", 8000);
		// A bare name is resolved beside the file loaded before it: b.iq is 8000 bytes, so 2000
		// samples.
		Type("wfmFile", "b.iq");
		Assert.Equal("2000", Text("smplEnd"));
		Assert.True(Get<Button>("play_btn").Enabled);
	}

	[Fact]
	public void BadWaveformsAreReportedAndTheLoadedOneStays()
	{
		Type("wfmFile", Waveform("a.iq", 4000));
		List<string> captions = new List<string>();
		Answer(f => { captions.Add(f.Text); f.Close(); }, f => { captions.Add(f.Text); f.Close(); });
		// 4002 bytes is not a whole number of samples, and the next file does not exist; each
		// raises one error box, answered in order.
		Type("wfmFile", Waveform("odd.iq", 4002));
		Type("wfmFile", Path.Combine(dir, "missing.iq"));
		Assert.Equal(new[] { "Error opening the file", "Error opening the file" }, captions);
		Assert.Equal("1000", Text("smplEnd"));
	}

	[Fact]
	public void HardwareSourceSettingsComeBackAsStored()
	{
		Hardware();
		Type("wfmFile", Waveform("a.iq", 16000));
		// 16000 bytes is 4000 samples; "0.001" is shown as 1 with unit index 1, and 4000 samples
		// at that rate give 00:00:04.
		Assert.Equal("1", Text("rate_TB"));
		Assert.Equal(2, Get<ComboBox>("rateUnit_CB").SelectedIndex);
		Assert.Equal("00:00:00", Text("timeEnd"));
		Type("rate_TB", "0.001");
		Assert.Equal("1", Text("rate_TB"));
		Assert.Equal(1, Get<ComboBox>("rateUnit_CB").SelectedIndex);
		Assert.Equal("00:00:04", Text("timeEnd"));
		// A rate above the range comes back as 100 in unit index 2, and an amplitude of 50 as 20;
		// text that is not a number leaves the last value.
		Type("rate_TB", "500000");
		Assert.Equal("100", Text("rate_TB"));
		Assert.Equal(2, Get<ComboBox>("rateUnit_CB").SelectedIndex);
		Type("amplitude_TB", "50");
		Assert.Equal("20", Text("amplitude_TB"));
		Type("amplitude_TB", "loud");
		Assert.Equal("20", Text("amplitude_TB"));
		Type("frequency_TB", "0.0005");
		Assert.Equal("500", Text("frequency_TB"));
		Assert.Equal(1, Get<ComboBox>("frequencyUnit_CB").SelectedIndex);
		Assert.Equal(500e3, Stream.Frequency);
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		// Under a comma culture the box shows "1,2345" while the stream holds 1234.5; 4000 samples
		// then last about 3.24 s, shown as 00:00:03.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Type("rate_TB", "0.0012345");
			Assert.Equal(1234.5, Stream.SampleRate);
			Assert.Equal("1,2345", Text("rate_TB"));
			Assert.Equal(1, Get<ComboBox>("rateUnit_CB").SelectedIndex);
			Assert.Equal("00:00:03", Text("timeEnd"));
			Type("amplitude_TB", "-1.5");
			Assert.Equal(-1.5, Stream.Amplitude);
		}
		finally
		{
			Thread.CurrentThread.CurrentCulture = culture;
		}
	}

	[Fact]
	public void XTimesStreamEndsByItselfWithEverySample()
	{
		HardDiscStreamerResource hw = Hardware();
		// 40000 bytes is 10000 samples; three passes write 30000.
		Type("wfmFile", Waveform("a.iq", 40000));
		Stream.LoopType = TerminationType.XTimes;
		Stream.LoopCount = 3;
		AnswerStats();
		Click("play_btn_Click");
		Assert.False(Get<GroupBox>("Waveform_GB").Enabled);
		Assert.True(Get<Button>("stop_btn").Enabled);
		WaitStats();
		Assert.Equal(30000, hw.SamplesWritten);
		Assert.Contains("Samples streamed: 30000", stats);
		Assert.Contains("Passes: 3", stats);
		Assert.True(Get<Button>("play_btn").Enabled);
		Assert.False(Get<Button>("stop_btn").Enabled);
		Assert.Equal("Ready!", Get<StatusBarPanel>("statusBar_Rdy").Text);
	}

	[Fact]
	public void ForeverStreamRunsUntilStop()
	{
		Type("wfmFile", Waveform("a.iq", 4000));
		Click("play_btn_Click");
		// Waits until streaming has really begun before stopping, so the stop interrupts a running
		// stream.
		Pump(() => Get<StatusBarPanel>("statusBarPanel1").Text.StartsWith("Streaming a.iq"));
		AnswerStats();
		Click("stop_btn_Click");
		Assert.True(Get<GroupBox>("Waveform_GB").Enabled);
		WaitStats();
		Assert.Contains("Stopped.", stats);
		Assert.Equal("Stream stopped.", Get<StatusBarPanel>("statusBarPanel1").Text);
	}

	[Fact]
	public void HardwareTriggerStartWaitsForTheTriggerUntilStop()
	{
		HardDiscStreamerResource hw = Hardware();
		Type("wfmFile", Waveform("a.iq", 4000));
		Get<RadioButton>("HW_rb").Checked = true;
		Pump(() => "Ready!" == Get<StatusBarPanel>("statusBar_Rdy").Text);
		// Gives the worker time to write; no samples may appear while the start waits for a
		// hardware trigger.
		Thread.Sleep(200);
		Application.DoEvents();
		Assert.Equal(0, hw.SamplesWritten);
		Assert.False(Get<Button>("play_btn").Enabled);
		AnswerStats();
		Click("stop_btn_Click");
		// Stopping switches the start back to software.
		Assert.True(Get<RadioButton>("SW_rb").Checked);
		Assert.Equal(StartControl.Sw, Stream.TriggerStartSource);
		WaitStats();
		Assert.Contains("Samples streamed: 0", stats);
	}

	[Fact]
	public void ExitStopsARunningStream()
	{
		Type("wfmFile", Waveform("a.iq", 4000));
		Click("play_btn_Click");
		Streaming stream = Stream;
		AnswerStats();
		form.Dispose();
		// Disposing the form ends the worker at once; the statistics box still comes up
		// afterwards.
		Assert.Null(typeof(Streaming).GetField("m_worker", Any).GetValue(stream));
		WaitStats();
		Assert.Contains("Stopped.", stats);
	}

	[Fact]
	public void OpenRefusesAGarbledFileAndChangesNothing()
	{
		Stream.LoopCount = 7;
		string path = Waveform("bad.bss", 10);
		// A ten-byte file and a missing path are both refused without touching the loop count.
		Assert.False(Stream.OpenFile(path));
		Assert.False(Stream.OpenFile(Path.Combine(dir, "missing.bss")));
		Assert.Equal(7, Stream.LoopCount);
	}

	[Fact]
	public void MarkerSetupShowsItsLabelsAndCancelChangesNothing()
	{
		HardDiscStreamerResource hw = Hardware();
		MarkerConfiguration before = Stream.MarkerConfiguration;
		// Closing the marker window without accepting keeps the very same configuration object.
		Answer(f => { f.Controls.OfType<ComboBox>().First().SelectedIndex = 3; f.Close(); });
		Click("markerCnfg_btn_Click");
		Assert.Same(before, Stream.MarkerConfiguration);
		Assert.Equal(0, before.SFormat);
		Answer(f => { ComboBox[] c = f.Controls.OfType<ComboBox>().ToArray(); c[0].SelectedIndex = 1; c[1].SelectedIndex = 2; c[2].SelectedIndex = 1; c[3].SelectedIndex = 2; Accept(f); });
		Click("markerCnfg_btn_Click");
		Assert.Equal("Waveform start", Text("m1_txt"));
		Assert.Equal("Stream start", Text("m2_txt"));
		Assert.Equal("Off", Text("m3_txt"));
		// Assigning the resource again makes the stream's marker settings show up in the
		// resource's marker types.
		Stream.HwConfig = hw;
		Assert.Equal(new[] { 2, 1, 0, 0 }, hw.MarkerTypes);
	}

	[Fact]
	public void XTimesAsksACountAboveZeroAndCancelFallsBackToForever()
	{
		Hardware();
		ComboBox end = Get<ComboBox>("OnWfmEnd_CB");
		end.SelectedIndex = 2;
		// The count prompt given 0 is followed by a second window, which is just closed, then the
		// prompt again given 4.
		Answer(f => { f.Controls.OfType<TextBox>().First().Text = "0"; Accept(f); }, f => f.Close(),
			f => { f.Controls.OfType<TextBox>().First().Text = "4"; Accept(f); });
		Call("updateWfmEnd_CB_Index");
		Assert.Equal(TerminationType.XTimes, Stream.LoopType);
		Assert.Equal(4, Stream.LoopCount);
		end.SelectedIndex = 2;
		// Cancelling the prompt returns the end choice to index 0 and the stream to looping
		// forever.
		Answer(f => f.Close());
		Call("updateWfmEnd_CB_Index");
		Assert.Equal(0, end.SelectedIndex);
		Assert.Equal(TerminationType.Forever, Stream.LoopType);
		Assert.Equal("Loop count canceled; looping forever.", Get<StatusBarPanel>("statusBarPanel1").Text);
	}

	[Fact]
	public void SaveNewAndOpenBringTheSettingsBack()
	{
		Hardware();
		Type("wfmFile", Waveform("a.iq", 4000));
		Type("rate_TB", "2");
		Answer(f => { ComboBox[] c = f.Controls.OfType<ComboBox>().ToArray(); c[0].SelectedIndex = 1; c[2].SelectedIndex = 1; Accept(f); });
		Click("menuAdvConfig_Click");
		Get<ComboBox>("LastSampleState_CB").SelectedIndex = 1;
		string path = Path.Combine(dir, "s.bss");
		// A set state file lets Save write straight to s.bss without asking for a path.
		Get<fInfo>("m_stateFile").Info = new FileInfo(path);
		Click("menuSave_Click");
		Click("menuNew_Click");
		Assert.Equal("", Text("wfmFile"));
		Assert.Equal("0", Text("smplEnd"));
		Assert.Equal("1", Text("rate_TB"));
		Assert.Equal(TriggerPolarity.Positive, Stream.TriggerStartPolarity);
		Assert.Equal(0, Get<ComboBox>("LastSampleState_CB").SelectedIndex);
		// The open dialog takes the path in its editable combo box.
		Answer(f => { f.Controls.OfType<ComboBox>().First(c => ComboBoxStyle.DropDown == c.DropDownStyle).Text = path; Accept(f); });
		Click("menuOpen_Click");
		Assert.Equal("a.iq", Text("wfmFile"));
		Assert.Equal("1000", Text("smplEnd"));
		Assert.Equal("2", Text("rate_TB"));
		Assert.Equal(TriggerPolarity.Negative, Stream.TriggerStartPolarity);
		Assert.Equal(TriggerPolarity.Positive, Stream.TriggerUnderflowPolarity);
		Assert.Equal(TriggerPolarity.Negative, Stream.TriggerReadyPolarity);
		Assert.Equal(1, Get<ComboBox>("LastSampleState_CB").SelectedIndex);
	}

	[Fact]
	public void HardwareConfigurationLeavesSimulationAndNoneBringsItBack()
	{
		int preselected = -1;
		Answer(f => { f.Controls.OfType<ListBox>().First().SelectedIndex = 1; Accept(f); });
		Click("menu_SelectHwConfig_Click");
		Assert.Equal("", Get<StatusBarPanel>("statusBar_Sim").Text);
		Assert.Equal("-10", Text("amplitude_TB"));
		Assert.True(Get<TextBox>("rate_TB").Enabled);
		// The list comes up on the entry chosen before; entry 0 brings simulation back.
		Answer(f => { ListBox l = f.Controls.OfType<ListBox>().First(); preselected = l.SelectedIndex; l.SelectedIndex = 0; Accept(f); });
		Click("menu_SelectHwConfig_Click");
		Assert.Equal(1, preselected);
		Assert.Equal("Simulated", Get<StatusBarPanel>("statusBar_Sim").Text);
		Assert.Equal("NA", Text("amplitude_TB"));
	}
}
