/*
 * Builds the main window for streaming a waveform file to a signal source, and passes each user
 * setting to the streaming object held in m_streamControl. Text boxes and unit combo boxes are
 * parsed and scaled by powers of 1000 into plain values (Hz or samples per second), pushed into
 * the streamer, then read back and shown again with an automatically chosen unit, because the
 * streamer may store a different value. Menu items load, save or reset the whole configuration,
 * and each of them then calls the same set of update_ methods to bring the controls back in line
 * with the streamer. Streamer events (underflow, ready, completed, status) update the status bar
 * panels and switch the form between its idle and streaming layouts through update_Streaming. When
 * no hardware configuration is set, the streamer reports itself as simulated and the source
 * controls are disabled and show "NA".
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.IO;

using Agilent.BasebandStudio.N5110A.Resources;
using Agilent.BasebandStudio.Resources;
using Agilent.BasebandStudio.IOConfig.Resources;

using SW = Agilent.BasebandStudio.N5110A.Resources.Streaming;
namespace Agilent.BasebandStudio.N5110A
{
	public partial class mainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox controlGB;
		private System.Windows.Forms.Button play_btn;
		private System.Windows.Forms.Button stop_btn;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox markerGB;
		private System.Windows.Forms.Button markerCnfg_btn;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox samplingGB;
		private System.Windows.Forms.TextBox rate_TB;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.ComboBox rateUnit_CB;
		private System.Windows.Forms.StatusBar mainStatusBar;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuOpen;
		/// <summary>
		/// Static because Main creates it and the instance handler OnStatusUpdate also writes to
		/// it.
		/// </summary>
		private static SplashForm m_splashForm;
		/// <summary>
		/// Remembers the configuration file last chosen, so Save can write to it again without
		/// showing a dialog.
		/// </summary>
		private fInfo m_stateFile;
		/// <summary>
		/// Unit index of the sample rate: 0 none, 1 kilo, 2 mega, 3 giga. The multiplier is
		/// 10^(3*index), so index 2 means 1e6.
		/// </summary>
		private int m_rateUnitIndex;
		/// <summary>
		/// Unit index of the frequency, on the same 0–3 scale. Set_frequency reads its multiplier
		/// from this field and not from the combo box.
		/// </summary>
		private int m_freqUnitIndex;
        private System.Drawing.Icon m_readyIcon;
        private System.Drawing.Icon m_underflowIcon;
		private SW m_streamControl;
		private System.Windows.Forms.MenuItem menuAdvConfig;
		private System.Windows.Forms.Label m1_txt;
		private System.Windows.Forms.Label m2_txt;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label m3_txt;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label m4_txt;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.MenuItem menuSave;
		private System.Windows.Forms.MenuItem menuNew;
		private System.Windows.Forms.MenuItem menuSaveAs;
		private System.Windows.Forms.MenuItem menuExit;
		private StatusBarPanel statusBarPanel1;
		private StatusBarPanel statusBar_ErrPanel;
		private MenuItem menuItem2;
		private MenuItem menuItem4;
		private MenuItem menuItem5;
		private MenuItem HelpAbout_menu;
		private MenuItem menuLicConfig;
		private MenuItem HelpIndex_menu;
		private HelpProvider helpProvider1;
		private ComboBox LastSampleState_CB;
		private Label label4;
		private ComboBox OnWfmEnd_CB;
		private Label label1;
		private Label label3;
		private Button wfmSelect;
		private TextBox wfmFile;
		private MenuItem menuItem16;
		private MenuItem menuSelectWfm;
		private ToolTip MainDlg_toolTip;
		private MenuItem menu_SelectHwConfig;
		private Label label14;
		private Label timeEnd;
		private Label smplEnd;
		private Label label15;
		private StatusBarPanel statusBar_Rdy;
		private StatusBarPanel statusBar_Sim;
		private GroupBox Waveform_GB;
		private RadioButton HW_rb;
		private RadioButton SW_rb;
		private MenuItem FileMenu;
		private MenuItem ConfigMenu;
		private Label label5;
		private TextBox amplitude_TB;
		private Label label7;
		private ComboBox frequencyUnit_CB;
		private TextBox frequency_TB;
		private Label label9;
		private System.Windows.Forms.MenuItem menuESGonWeb;
		private System.Windows.Forms.MenuItem menuBBSonWeb;
		private System.Windows.Forms.MenuItem menuSalesonWeb;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The designer controls must exist before InitializeState, because it reads and writes
		/// their properties.
		/// </summary>
		public mainForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			// Stream settings, event handlers and status icons are set up here, after every
			// control exists.
			InitializeState();
		}

		/// <summary>
		/// The unit indices must be set before the first call to set_SampleRate. That call does
		/// nothing yet, because m_streamControl is still null at that point.
		/// </summary>
		private void InitializeState()
		{
			// Set RateUnitIndex to mega by default
			this.m_rateUnitIndex = 2;
			// Set FrequencyUnitIndex to giga by default
			this.m_freqUnitIndex = 3;
			set_SampleRate();
			
			// Set up the hardware streaming control setting
			this.m_streamControl = new SW(true);
			// The handlers are attached before InitDataMembers, so any event raised while it runs
			// reaches the form.
			this.m_streamControl.UnderflowEvent += new UnderflowEventHandler(this.OnUnderflowEvent);
			this.m_streamControl.StatusEvent += new StatusEventHandler(this.OnStatusUpdate);
			this.m_streamControl.ReadyEvent += new ReadyEventHandler(this.OnReadyEvent);
            this.m_streamControl.CompletedEvent += new CompletedEventHandler(this.OnCompletedEvent);
			this.m_streamControl.InitDataMembers();
           
			// Set up the state file information
			this.m_stateFile = new fInfo();
			this.m_stateFile.Filter = "Stream Config (*.bss)|*.bss|All files (*.*)|*.*";

			// These are code-driven index changes. OnWfmEnd_CB ignores them while it does not have
			// focus, so the loop-count dialog does not open during start-up.
			this.OnWfmEnd_CB.SelectedIndex = 0;
			this.LastSampleState_CB.SelectedIndex = 0;
			// update_Markers pushes the marker setup of the new streamer.
			// update_SimulatedIndicator then turns the source controls on or off and fills them
			// from the streamer.
			update_Markers();
			update_SimulatedIndicator();
			loadReadyIcon();
			loadUnderflowIcon();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Streaming is stopped before the components are released, so the form does not close
			// while a stream is still running.
			if( disposing )
			{
				m_streamControl.Stop();

				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// The splash is shown and painted before the main form is built. Status events raised
			// while the streamer initializes are written to it by OnStatusUpdate.
			try
			{
				// Create splash form
				m_splashForm = new SplashForm();
				// Display splash form
				m_splashForm.Show();
				// Force paint so splash form appears
				m_splashForm.Update();
				Form main = new mainForm();
				// Hook up main form load event
				main.Load += new EventHandler(m_splashForm.HandleMainFormLoaded);
				// Start app
				Application.Run(main);				
			}
			catch(Exception ex)
			{
				// Any exception that reaches this point, including one from the constructor, is
				// shown in full text instead of ending the program silently.
				MessageBox.Show(ex.ToString());
			}
		}

		private void markerCnfg_btn_Click(object sender, System.EventArgs e)
		{
			// The dialog starts from the current marker configuration. The streamer is changed
			// only on OK, and update_Markers then shows the new labels and pushes them out.
			MarkerConfig mConfig = new MarkerConfig(m_streamControl.MarkerConfiguration);

			if(mConfig.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				m_streamControl.MarkerConfiguration = mConfig.getConfig;
				update_Markers();
			}
		}

		private void menuAdvConfig_Click(object sender, System.EventArgs e)
		{
			// The dialog starts from the three trigger polarities. All three are written back only
			// when the dialog returns OK.
			AdvConfig aConfig = new AdvConfig(m_streamControl.TriggerStartPolarity, 
				m_streamControl.TriggerUnderflowPolarity, m_streamControl.TriggerReadyPolarity);

			if(aConfig.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				m_streamControl.TriggerStartPolarity = aConfig.m_start;
				m_streamControl.TriggerReadyPolarity = aConfig.m_ready;
				m_streamControl.TriggerUnderflowPolarity = aConfig.m_under;
			}
		}

		private void wfm_btn_Click(object sender, System.EventArgs e)
		{
			fInfo sFile = new fInfo();
			sFile.SelectFile(false);
			update_wfmFileInfo(sFile.Info.FullName);
		}

		/// <summary>
		/// Returns "0" while no waveform is loaded, which makes update_FileSampleTime show a zero
		/// time. A new NumberFormatInfo is culture-independent, so the text can later be parsed
		/// with InvariantInfo.
		/// </summary>
		private string getFileSampleSize()
		{
			if(!m_streamControl.IsWaveformReady)
			{
				return "0";
			}

			//number of digits to the right of the decimal in the output
			NumberFormatInfo f = new NumberFormatInfo();
			f.NumberDecimalDigits = 0;

			return m_streamControl.WaveformDuration.ToString(f);
		}

		private void update_FileSampleTime()
		{
			// In simulated mode rate_TB holds "NA", which could not be parsed below.
			if (m_streamControl.IsStreamSimulated)          // if it is simulated it will show NA instead.
			   return;

			// The multiplier comes from the combo box's current index: index 2 gives 1e6, so "1.5"
			// in the rate box becomes 1,500,000 samples per second.
			double mult = System.Math.Pow(10, 3 * rateUnit_CB.SelectedIndex);
			double rate = Double.Parse(rate_TB.Text, System.Globalization.NumberFormatInfo.CurrentInfo) * mult;
			// Seconds are converted into TimeSpan ticks of 100 ns. For example, 1,000,000 samples
			// at 1 MHz give 1e7 ticks, which is one second.
			double num = Double.Parse(smplEnd.Text, System.Globalization.NumberFormatInfo.InvariantInfo) * TimeSpan.TicksPerSecond;
			// Despite its name, nSec is a count of 100 ns ticks. A rate of zero or a non-finite
			// result makes Convert.ToInt64 throw, and the catch then shows 00:00:00.
			double nSec = num/rate;

			if(0 == nSec)
			{
				timeEnd.Text = "0:00:00";
				return;
			}
			
			TimeSpan tSpan;
			try
			{
				tSpan = new TimeSpan(Convert.ToInt64(nSec));
			}
			catch
			{
				tSpan = new TimeSpan(0);
			}

			string tString = tSpan.ToString();
			// TimeSpan.ToString gives "d.hh:mm:ss.fffffff". Splitting on '.' drops the fraction.
			// For 1 day 2 h 3 min 4.5 s the parts are "1", "02:03:04" and "5", and the code below
			// builds "1 days 02:03:04".
			string[] formatSec = tString.Split(new char[]{'.'});
			tString = formatSec[0];

			//how to display days correctly
			if(tSpan.TotalDays >= 1)
			{
				tString = tString + " days " + formatSec[1];
			}
			this.timeEnd.Text = tString;
			
		}

		/// <summary>
		/// Either branch calls update_SrcContorls. With hardware present, that call reads the
		/// amplitude, frequency and rate back from the streamer.
		/// </summary>
		private void update_SimulatedIndicator()
		{
			
			if(m_streamControl.IsStreamSimulated)
			{
				statusBar_Sim.Text = "Simulated";
				update_SrcContorls(false);
				return;
			}
			statusBar_Sim.Text = "";
			update_SrcContorls(true);
		}

		/// <summary>
		/// b true turns the source controls on and loads their values from the streamer. b false
		/// shows "NA", selects software start and resets the end-of-waveform choice to Forever.
		/// updateWfmEnd_CB_Index is called directly because the combo's change handler ignores
		/// code-driven changes.
		/// </summary>
		private void update_SrcContorls(bool b)
		{
			
			amplitude_TB.Enabled = b;
			frequency_TB.Enabled = b;
			frequencyUnit_CB.Enabled = b;
			rate_TB.Enabled = b;
			rateUnit_CB.Enabled = b;
			timeEnd.Enabled = b;
			OnWfmEnd_CB.Enabled = b;
			LastSampleState_CB.Enabled = b;
			HW_rb.Enabled = b;

			if(b)
			{
				//Get the parameters from the source
				get_Amplitude();
				Get_frequency();
				get_SampleRate();
				update_FileSampleTime();
				play_btn.Focus();

			}
			else
			{
				timeEnd.Text = "NA";
				frequency_TB.Text = "NA";
				amplitude_TB.Text = "NA";
				rate_TB.Text = "NA";

				SW_rb.Checked = true;
				OnWfmEnd_CB.SelectedIndex = 0;
				updateWfmEnd_CB_Index();
			}
		}

		/// <summary>
		/// b true is the idle layout and b false is the streaming layout. Play and Stop are always
		/// set opposite to each other, and all settings and menus are locked while a stream runs.
		/// </summary>
		private void update_Streaming(bool b)
		{
			play_btn.Enabled = b;
			stop_btn.Enabled = !b;
			this.Waveform_GB.Enabled = b;
			this.markerGB.Enabled = b;
			this.samplingGB.Enabled = b;

			//On Trigger End
			LastSampleState_CB.Enabled = b;

			//Streaming Radio Buttons
			SW_rb.Enabled = b;
			// Hardware start and the end-of-waveform choice stay off in simulated mode even when
			// the form is idle.
			HW_rb.Enabled = b && !m_streamControl.IsStreamSimulated;
			OnWfmEnd_CB.Enabled = b && !m_streamControl.IsStreamSimulated;

			if(!b)
			{
				stop_btn.Focus();
			}
			else
			{
				play_btn.Focus();
				SW_rb.Checked = true;
			}

			this.ConfigMenu.Enabled = b;
			this.FileMenu.Enabled = b;
		}

		/// <summary>
		/// Play is enabled only when a waveform is loaded and the start source is software. Under a
		/// hardware start, the stream is started from HW_rb instead.
		/// </summary>
		private void update_PlayBtn()
		{
			if(m_streamControl.IsWaveformReady && 
				(StartControl.Sw == m_streamControl.TriggerStartSource))
			{
				play_btn.Enabled = true;
			}
			else
			{
				play_btn.Enabled = false;
			}
		}
		
		/// <summary>
		/// An empty name clears the ready indicator. Both cases then recompute the sample count and
		/// time, clear any underflow, and re-evaluate Play and simulated mode. A failure while
		/// loading is reported in a message box and leaves the previous display in place.
		/// </summary>
		private void update_wfmFileInfo(string filename)
		{
			try
			{
				if(filename.Length > 0)
				{
					// The form is repainted before the wait cursor is set, because assigning
					// WaveformFullName may take a while to load the file.
					this.Refresh();
					//Show the wait cursor while loading the file
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					m_streamControl.WaveformFullName = filename;
					// The box shows WaveformName as the streamer reports it, not the full path
					// that was passed in.
					this.wfmFile.Text = m_streamControl.WaveformName;
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				}
				else
				{
					this.wfmFile.Text = String.Empty;
					ClearReadyEvent();
				}
				smplEnd.Text = getFileSampleSize();
				update_FileSampleTime();
				ClearUnderflowEvent();
				update_PlayBtn();
				update_SimulatedIndicator();
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message, "Error opening the file");
			}
		}

		private void rateTxt_TB_Changed(object sender, System.EventArgs e)
		{
			// A multiline box receives "\r\n", or "\n" alone, on Enter. The newline is removed, with its
			// '\r' where there is one, and the value is committed as if the box had been left.
			int index = rate_TB.Text.IndexOf('\n');
			if(-1 != index)
			{
				rate_TB.Text = rate_TB.Text.Replace("\r", "").Replace("\n", "");
				rate_TB_Changed(sender, e);
			}

		}

		private void rate_TB_Changed(object sender, System.EventArgs e)
		{

			// -1 marks "could not parse". If the text is not a number, get_SampleRate writes the
			// streamer's current rate back into the box, which undoes the bad input.
			double tester = -1;
			try
			{
				// The check uses the invariant culture, while set_SampleRate tries the current
				// culture first and falls back to invariant.
				tester = Double.Parse(rate_TB.Text, System.Globalization.NumberFormatInfo.InvariantInfo);
				set_SampleRate();
				
			}
			catch(ArgumentNullException)
			{
				Console.WriteLine("String is null.");
			}
			catch(FormatException)
			{
				Console.WriteLine("String does not consist of an optional sign followed by a series of digits.");
			}
			catch(OverflowException)
			{
				Console.WriteLine("Overflow in string to int conversion.");
			}
			// if value is not double then we need to update TB values
			if(-1 == tester)
			{
				get_SampleRate();
			}
			// The playing time is recomputed after both paths, because either may have changed the
			// rate.
			update_FileSampleTime();

		}

		private void set_SampleRate()
		{
			// This is null only during the first call from InitializeState, which runs before the
			// streamer is created.
			if(!(null == m_streamControl))
			{

				double mult = System.Math.Pow(10, 3 * rateUnit_CB.SelectedIndex);
				double rate;
				try
				{
					rate = Double.Parse(rate_TB.Text, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo) * mult;
				}
				catch(FormatException)
				{
					rate = Double.Parse(rate_TB.Text, System.Globalization.NumberFormatInfo.InvariantInfo) * mult;
				}
				// After the rate is stored, the value the streamer kept is read back, and the box
				// and unit are redrawn from it. The unit index can change as a result: 1500000 is
				// shown as 1.5 with index 2.
				m_streamControl.SampleRate = rate;

				updateTBCBpair(m_streamControl.GetStoredSampleRate().ToString(), ref rate_TB, ref rateUnit_CB);
			}
		}

		/// <summary>
		/// The streamer's rate is converted to a short number plus a unit index. For example,
		/// 100000000 has nine digits, so it is shown as 100 with index 2.
		/// </summary>
		private void get_SampleRate()
		{
			this.rateUnit_CB.SelectedIndex = m_rateUnitIndex;
			string prop = m_streamControl.SampleRate.ToString();
			int idx = updateUnits(ref prop);
			this.rate_TB.Text = prop;
			this.rateUnit_CB.SelectedIndex = idx;
			this.rate_TB.Update();

		}
  
		private void amplitudeTxt_TB_Changed(object sender, System.EventArgs e)
		{
			// Enter in the amplitude box commits the value the same way it does for the rate box.
			int index = amplitude_TB.Text.IndexOf('\n');
			if(-1 != index)
			{
				amplitude_TB.Text = amplitude_TB.Text.Replace("\r", "").Replace("\n", "");
				amplitude_TB_Changed(sender, e);
			}

		}

		private void amplitude_TB_Changed(object sender, System.EventArgs e)
		{
			// The -1 sentinel works as in rate_TB_Changed: text that cannot be parsed is replaced
			// by the streamer's current amplitude.
			double tester = -1;
			try
			{
				tester = Double.Parse(amplitude_TB.Text, System.Globalization.NumberFormatInfo.InvariantInfo);
				set_Amplitude();
				
			}
			catch(ArgumentNullException)
			{
				Console.WriteLine("String is null.");
			}
			catch(FormatException)
			{
				Console.WriteLine("String does not consist of an optional sign followed by a series of digits.");
			}
			catch(OverflowException)
			{
				Console.WriteLine("Overflow in string to int conversion.");
			}
			if(tester == -1)
			{
				get_Amplitude();
			}
		}

		/// <summary>
		/// Amplitude has no unit combo box. The value is passed through unscaled, and the box then
		/// shows the value the streamer actually stored.
		/// </summary>
		private void set_Amplitude()
		{
			if(!(null == m_streamControl))
			{

				double amp;
				try
				{
					amp = Double.Parse(amplitude_TB.Text, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo);
				}
				catch(FormatException)
				{
					amp = Double.Parse(amplitude_TB.Text, System.Globalization.NumberFormatInfo.InvariantInfo);
				}
				m_streamControl.Amplitude = amp;

				amplitude_TB.Text = m_streamControl.GetStoredAmplitude().ToString();
			}
		}

		private void get_Amplitude()
		{
			this.amplitude_TB.Text = m_streamControl.Amplitude.ToString();
			this.amplitude_TB.Update();
		}

		private void frequencyTxt_TB_Changed(object sender, System.EventArgs e)
		{
			// Enter in the frequency box commits the value the same way it does for the rate box.
			int index = frequency_TB.Text.IndexOf('\n');
			if(-1 != index)
			{
				frequency_TB.Text = frequency_TB.Text.Replace("\r", "").Replace("\n", "");
				frequency_TB_Changed(sender, e);
			}

		}

		private void frequency_TB_Changed(object sender, System.EventArgs e)
		{
			// The -1 sentinel works as in rate_TB_Changed: text that cannot be parsed is replaced
			// by the streamer's current frequency.
			double tester = -1;
			try
			{
				tester = Double.Parse(frequency_TB.Text, System.Globalization.NumberFormatInfo.InvariantInfo);
				Set_frequency();
				
			}
			catch(ArgumentNullException)
			{
				Console.WriteLine("String is null.");
			}
			catch(FormatException)
			{
				Console.WriteLine("String does not consist of an optional sign followed by a series of digits.");
			}
			catch(OverflowException)
			{
				Console.WriteLine("Overflow in string to int conversion.");
			}
			// if value is not double then we need to update TB values
			if(tester == -1)
			{
				Get_frequency();
			}
		}

		private void Set_frequency()
		{
			if(!(null == m_streamControl))
			{

				// With m_freqUnitIndex 3, "2.4" becomes 2.4e9 Hz.
				// frequencyUnit_CB_SelectedIndexChanged keeps this index in step with the combo
				// box.
				double mult = System.Math.Pow(10, 3 * m_freqUnitIndex);
				double freq;
				try
				{
					freq = Double.Parse(frequency_TB.Text, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo) * mult;
				}
				catch(FormatException)
				{
					freq = Double.Parse(frequency_TB.Text, System.Globalization.NumberFormatInfo.InvariantInfo) * mult;
				}
				m_streamControl.Frequency = freq;

				// Showing the stored frequency lets a value the streamer changed become visible at
				// once.
				updateTBCBpair(m_streamControl.GetStoredFrequency().ToString(), ref frequency_TB, ref frequencyUnit_CB);
			}
		}

		private void Get_frequency()
		{
			// The combo box is set to the remembered unit first. updateTBCBpair then picks the
			// unit that fits the value: 2400000000 Hz gives "2.4" and index 3.
			this.frequencyUnit_CB.SelectedIndex = m_freqUnitIndex;
			string prop = m_streamControl.Frequency.ToString();

			updateTBCBpair(prop, ref frequency_TB, ref frequencyUnit_CB);
		}

		/// <summary>
		///  This function is used to update the Text Box/Combo box pairs in this form after sweep
		///   is changed silently due to spec issues, such as exceeding max frequency, etc.
		/// </summary>
		/// <param name="newVal">String containing new value</param>
		/// <param name="tb">A reference to the Text Box</param>
		/// <param name="cb">A reference to the Combo Box</param>
		private void updateTBCBpair(string newVal, ref TextBox tb, ref ComboBox cb)
		{
			// The text must hold an unscaled value. It is rewritten scaled, and its unit index is
			// selected.
			int idx = updateUnits(ref newVal);
			tb.Text = newVal;
			cb.SelectedIndex = idx;
			tb.Update();
		}

		/// <summary>
		/// Update the text/index of the text box/combo box pair for given properties:
		///   frequency, sample rate, or pulse period
		/// </summary>
		/// <param name="text">Current text string</param>
		/// <returns>index of Units from Combo Box 
		///  0 = none, 1 = kilo, 2 = Mega, 3 = Giga</returns>
		private int updateUnits(ref string text)
		{
			// First check the length of the text box string
			//   will indicate the units if greater than 6... etc
			double newValLengthDec = Math.Ceiling(Convert.ToDouble(text, System.Globalization.NumberFormatInfo.CurrentInfo));
			// The unit is chosen from the number of characters in the rounded-up value.
			// Log(n)/Log(k) > 1 holds exactly when n > k.
			int newValLength = newValLengthDec.ToString().Length;

			// test for G-Hz
			if((Math.Log(newValLength) / Math.Log(9)) > 1)
			{
				double val = ((Convert.ToDouble(text, System.Globalization.NumberFormatInfo.CurrentInfo))/(System.Math.Pow(10, 9)));
				text = val.ToString();
				return 3;       // Giga
			}

			// if not G-Hz, test for M-Hz
			if((Math.Log(newValLength) / Math.Log(6)) > 1)
			{
				double val = ((Convert.ToDouble(text, System.Globalization.NumberFormatInfo.CurrentInfo))/(System.Math.Pow(10, 6)));
				text = val.ToString();
                return 2;       // Mega
			}

			// if not M-Hz, test for K-Hz
            if((Math.Log(newValLength) / Math.Log(3)) > 1)
			{
				double val = ((Convert.ToDouble(text, System.Globalization.NumberFormatInfo.CurrentInfo))/(System.Math.Pow(10, 3)));
				text = val.ToString();
				return 1;      // Kilo
			}

			// if not any above, its Hz
			return 0;
		}

		private void frequencyUnit_CB_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This returns when a code-driven change leaves the index as it was. In that case
			// Set_frequency is not run again on a value that is already scaled.
			if(m_freqUnitIndex == this.frequencyUnit_CB.SelectedIndex)
			{
			// if no change in resolution do nothing
				return;
			}
			// needed to use for conversion in get set ...
			m_freqUnitIndex = this.frequencyUnit_CB.SelectedIndex;

			// The displayed number is kept and read in the new unit. Changing "2.4" from Giga to
			// Mega gives 2.4 MHz, not 2400.
			Set_frequency();
		}

		/// <summary>
		/// Gets the formatted text for a marker type
		/// </summary>
		/// <param name="index">Which marker to get string for</param>
		/// <returns>The marker type text</returns>
		private string formatMarkerText(int index)
		{
			// The marker's enum name is made readable: '_' becomes a space, and the last capital
			// 'S' and the last capital 'D' each get a space and become lowercase. A name written
			// BurstDelay would read "Burst delay".
			string s = ((MarkerType)m_streamControl.MarkerConfiguration.Mkr[index]).ToString().Replace('_',' ');
			int i = s.LastIndexOf('S');
			if(-1 != i)
			{
				s = s.Remove(i, 1);
				s = s.Insert(i, " s");
			}
			i = s.LastIndexOf('D');
			if(-1 != i)
			{
				s = s.Remove(i, 1);
				s = s.Insert(i, " d");
			}
			return s;
		}

		/// <summary>
		/// The streamer's start source, end-of-loop type and last-sample state are copied into the
		/// controls. The combo box indices must follow the numeric order of TerminationType and
		/// LastSample.
		/// </summary>
		private void update_Control()
		{
			if(StartControl.Sw == m_streamControl.TriggerStartSource)
			{
				this.SW_rb.Checked = true;
			}
			else
			{
				this.HW_rb.Checked = true;
				// A hardware start always runs with UntilTriggered, and this line overwrites any
				// loop type that was loaded.
				m_streamControl.LoopType = TerminationType.UntilTriggered;
			}
			this.OnWfmEnd_CB.SelectedIndex = Convert.ToInt32(m_streamControl.LoopType);
			this.OnWfmEnd_CB.Update();

			this.LastSampleState_CB.SelectedIndex = Convert.ToInt32(m_streamControl.LastSample);
			this.LastSampleState_CB.Update();
		}

		/// <summary>
		/// All four labels are first reset to Off. With SFormat 0 only marker 0's type is pushed.
		/// With SFormat above 0, markers 1 and 2 are shown and pushed, and above 2 all four are.
		/// The offset and the three special functions are pushed in every case.
		/// </summary>
		private void update_Markers()
		{
			if(null == m_streamControl)
			{
				return;
			}
			this.m1_txt.Text = "Off";
			this.m2_txt.Text = "Off";
			this.m3_txt.Text = "Off";
			this.m4_txt.Text = "Off";

			if(0 == m_streamControl.MarkerConfiguration.SFormat)
			{
				m_streamControl.SetMarkerType(0, (MarkerType)m_streamControl.MarkerConfiguration.Mkr[0]);
			}

			if(m_streamControl.MarkerConfiguration.SFormat > 0)
			{
				this.m1_txt.Text = formatMarkerText(0);
				this.m2_txt.Text = formatMarkerText(1);
				m_streamControl.SetMarkerType(0, (MarkerType)m_streamControl.MarkerConfiguration.Mkr[0]);
				m_streamControl.SetMarkerType(1, (MarkerType)m_streamControl.MarkerConfiguration.Mkr[1]);
			}
			if(m_streamControl.MarkerConfiguration.SFormat > 2)
			{
				this.m3_txt.Text = formatMarkerText(2);
				this.m4_txt.Text = formatMarkerText(3);
				m_streamControl.SetMarkerType(2, (MarkerType)m_streamControl.MarkerConfiguration.Mkr[2]);
				m_streamControl.SetMarkerType(3, (MarkerType)m_streamControl.MarkerConfiguration.Mkr[3]);
			}
			m_streamControl.MarkerOffset = m_streamControl.MarkerConfiguration.Offset;
			m_streamControl.SetMarkerSpecFunc(m_streamControl.MarkerConfiguration.AlcHoldMarker, 
				MarkerSpecFunc.AlcHold, m_streamControl.MarkerConfiguration.IsAlcHold);
			m_streamControl.SetMarkerSpecFunc(m_streamControl.MarkerConfiguration.AlternatePowerMarker, 
				MarkerSpecFunc.AlternatePower, m_streamControl.MarkerConfiguration.IsAlternatePower);
			m_streamControl.SetMarkerSpecFunc(m_streamControl.MarkerConfiguration.RfBurstMarker, 
				MarkerSpecFunc.RfBurst, m_streamControl.MarkerConfiguration.IsRfBurst);
		}

		private void rateUnit_CB_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// As with frequency, an unchanged index does nothing. This stops a second rescale when
			// set_SampleRate picks a unit by itself.
			if(m_rateUnitIndex == this.rateUnit_CB.SelectedIndex)
			{
				// if no change in resolution do nothing
				return;
			}

			this.m_rateUnitIndex = this.rateUnit_CB.SelectedIndex;

			// The box keeps its number, which is reread in the new unit. The playing time follows
			// the new rate.
			set_SampleRate();
			update_FileSampleTime();

		}

		#region Play/Menu Controls
		private void menuOpen_Click(object sender, System.EventArgs e)
		{
			// The configuration is loaded first. Only after it loads do the controls get refreshed
			// from it: start settings, then markers, waveform, and rate.
			if(this.m_stateFile.SelectFile(false))
			{
				if(false == m_streamControl.OpenFile(this.m_stateFile.Info.FullName))
				{
					MessageBox.Show("Unable to open selected file.", "Error", 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				update_Control();
				update_Markers();
				// Reloading the waveform named in the file also updates the sample count, the Play
				// button and simulated mode.
				update_wfmFileInfo(m_streamControl.WaveformFullName);
				get_SampleRate();

				if(m_streamControl.IsStreamSimulated)
				{
					update_SrcContorls(false);
				}
			}
		}

		private void menuSave_Click(object sender, System.EventArgs e)
		{
			// Once a configuration file is known, it is saved again without a dialog. Otherwise a
			// Save dialog is shown, and if it is cancelled nothing is written.
			if( (null != m_stateFile.Info) || (this.m_stateFile.SelectFile(true)))
			{
				m_streamControl.SaveFile(this.m_stateFile.Info.FullName);
			}
		}

		private void menuSaveAs_Click(object sender, System.EventArgs e)
		{
			// Save As always asks for a name. A chosen name replaces the remembered one, and later
			// plain saves use it.
			if(this.m_stateFile.SelectFile(true))
			{
				m_streamControl.SaveFile(this.m_stateFile.Info.FullName);
			}
		}

		private void menuNew_Click(object sender, System.EventArgs e)
		{
			// The streamer is reset to its default settings, and then every control is refreshed
			// in the same order as in menuOpen_Click.
			m_streamControl.NewFile();

			update_Control();
			update_Markers();
			update_wfmFileInfo(m_streamControl.WaveformFullName);
			get_SampleRate();

			if(m_streamControl.IsStreamSimulated)
			{
				update_SrcContorls(false);
			}
		}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void HelpAbout_menu_Click(object sender, System.EventArgs e)
		{
			AboutDlg about = new AboutDlg();
			about.ShowDialog(this);
		}

		private void menuLicConfig_Click(object sender, System.EventArgs e)
		{
			Licensing lic = new Licensing(m_streamControl);
			lic.ShowDialog(this);
		}

		private void updateStatusBar(string s)
		{
			this.statusBarPanel1.Text = s;
			// The status bar is redrawn at once, so the text appears even while the UI thread
			// stays busy, such as during Start.
			this.statusBarPanel1.Parent.Update();
		}

		private void play_btn_Click(object sender, System.EventArgs e)
		{
			//Is it's still in the right state?
			if(!IsWaveformFileSelected() || 0 == m_streamControl.WaveformDuration)
			{
				return;
			}

			updateStatusBar("Begin Streaming...");
			ClearUnderflowEvent();
			// The streaming layout is set before Start, so settings are locked while the stream
			// starts.
			update_Streaming(false);

			int err = m_streamControl.Start();

			// -400 means the digital bus cable is not connected (see the message).
			// OnCompletedEvent is then used to restore the idle layout, which also shows the
			// statistics dialog.
			if(-400 == err)
			{
				MessageBox.Show("The digital bus cable is not connected to a configured source.\n\nPossible solutions:\nConnect the cable.\nRe-select the hardware configuration, to reset the source.", "Error Beginning Stream");
				OnCompletedEvent(null, EventArgs.Empty);
				updateStatusBar("");
				return;
			}
			
			// The ready indicator is cleared only after a successful start.
			ClearReadyEvent();
			
		}

        private void HelpIndex_menu_Click(object sender, System.EventArgs e)
        {
            Help.ShowHelpIndex(this, helpProvider1.HelpNamespace);
        }

		private void stop_btn_Click(object sender, System.EventArgs e)
		{
			//Show the wait cursor while stopping
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			//prompt stop streaming
			m_streamControl.Stop();
			// Stop is expected to finish before the idle layout returns, so the wait cursor covers
			// that time.
			update_Streaming(true);

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
		#endregion

		#region Check Sate Variables
		/// <summary>
		/// Returns true when a waveform is loaded. Otherwise it warns the user in a message box and
		/// returns false.
		/// </summary>
		private bool IsWaveformFileSelected()
		{
			//Streamer is empty while the last file was not selected
			if(!m_streamControl.IsWaveformReady)
			{
				MessageBox.Show("You have not selected a file.", "Parameter Selection Error",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		private bool IsIoConfigSelected()
		{
			if(null == m_streamControl.HwConfig)
			{
				MessageBox.Show("You have not selected a hardware configuration.", 
					"Parameter Selection Error",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			return true;
		}
		#endregion

		private void menuLoadWfm_Click(object sender, System.EventArgs e)
		{
		
		}

		private void menuItem11_Click(object sender, System.EventArgs e)
		{
			// The range marker dialog starts from marker 0's dynamic source and its less/greater
			// limits.
			RangeMarker2 r = new RangeMarker2(
				m_streamControl.MarkerConfiguration.DynamicSrc[0],
					m_streamControl.MarkerConfiguration.Less[0],
					m_streamControl.MarkerConfiguration.Greater[0]);

			r.ShowDialog();
		}

		private void menuItem12_Click(object sender, System.EventArgs e)
		{
			PeriodicMarker p = new PeriodicMarker(10, 4, 6);
			p.ShowDialog();
	
		}

		private void wfmSelect_Click(object sender, System.EventArgs e)
		{
			fInfo sFile = new fInfo();

			if(sFile.SelectFile(false))
			{
				update_wfmFileInfo(sFile.Info.FullName);
			}
		}

		/// <summary>
		/// Only a change made by the user counts. The code sets this index in several places, and
		/// those changes must not open the loop-count dialog or change the loop type.
		/// </summary>
		private void OnWfmEnd_CB_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//if the actual message was sent
			if(!this.OnWfmEnd_CB.Focused)
				return;

			updateWfmEnd_CB_Index();

		}

		/// <summary>
		/// Index 0 is Forever, 1 UntilTriggered, 2 a set number of loops and 3 AutoRearm. Any other
		/// index, including -1 for no selection, throws.
		/// </summary>
		private void updateWfmEnd_CB_Index()
		{
			switch(this.OnWfmEnd_CB.SelectedIndex)
			{
				case 0:
					this.m_streamControl.LoopType = TerminationType.Forever;
					break;

				case 1:
					this.m_streamControl.LoopType = TerminationType.UntilTriggered;
					break;

				case 2:
					// The dialog starts from the current loop count. On OK, both the loop type and
					// the count are stored.
					nLoopsDlg nLoops = new nLoopsDlg(m_streamControl.LoopCount);
					if(System.Windows.Forms.DialogResult.OK == nLoops.ShowDialog())
					{
						m_streamControl.LoopType = TerminationType.XTimes;
						m_streamControl.LoopCount = nLoops.nLoops;
					}
					else
					{
						// Cancelling falls back to Forever, both in the combo box and in the
						// streamer. The dialog's result text is shown in the status bar.
						this.OnWfmEnd_CB.SelectedIndex = 0;
						this.m_streamControl.LoopType = TerminationType.Forever;
						updateStatusBar(nLoops.ResultString);
					}

					break;

				case 3:
					this.m_streamControl.LoopType = TerminationType.AutoRearm;
					break;

				default:
					throw(new Exception("Not a selectabel choice for OnWfmEnd_CB_SelectedIndexChanged."));
			}
		}

		private void LastSampleState_CB_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The selected index is echoed to the console before it is applied.
			Console.WriteLine("The selected index is {0:G}.", LastSampleState_CB.SelectedIndex);
			int idx = LastSampleState_CB.SelectedIndex;

			//Idle is set when last sample is selected
			//Hold is set when final sample is selected
			if(0 == idx)
			{
				// Index 0 makes the output idle after the last sample. Every other index holds the
				// final sample.
				this.m_streamControl.LastSample = LastSample.IdleCurrent;
			}
			else
			{
				this.m_streamControl.LastSample = LastSample.HoldFinal;
			}
		}

		private void wfmFile_TextChanged(object sender, System.EventArgs e)
		{
			// Enter in the waveform name box loads the typed name, with the newline and any '\r'
			// removed.
			int index = wfmFile.Text.IndexOf('\n');
			if(-1 != index)
			{
				wfmFile.Text = wfmFile.Text.Replace("\r", "").Replace("\n", "");

				// A name that is not rooted is taken as relative to the current waveform folder.
				if(!Path.IsPathRooted(wfmFile.Text))
				{
					// The folder is joined by plain string concatenation, with no separator added.
					wfmFile.Text = m_streamControl.WaveformPath + wfmFile.Text;
				}
				
				this.update_wfmFileInfo(this.wfmFile.Text);
			}
		}

		private void menuSelectWfm_Click(object sender, System.EventArgs e)
		{
			fInfo sFile = new fInfo();

			if(sFile.SelectFile(false))
			{
				update_wfmFileInfo(sFile.Info.FullName);
			}
		}

        private void loadReadyIcon()
        {
            // Load Ready indicator Icon
            System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();

            // A manifest resource name is the namespace followed by the file name. If the icon is
            // not embedded, the stream is null and loading stops with an exception.
            string readyIconPath = "Agilent.BasebandStudio.N5110A.lighton.ico";
            Stream readyIconStream = assem.GetManifestResourceStream(readyIconPath);

            if (readyIconStream == null)
                throw new Exception("failed to load ready icon.");

            try
            {
                // If the data is not a valid icon, a message is shown and m_readyIcon stays null.
                // Ready is then shown as text with no icon.
                this.m_readyIcon = new System.Drawing.Icon(readyIconStream);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            // The stream is closed after both outcomes, because the catch does not rethrow.
            readyIconStream.Close();
        }

        private void loadUnderflowIcon()
        {
            // Load Underflow indicator Icon
            System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();

            // A missing underflow icon throws, just as a missing ready icon does.
            string underflowIconPath = "Agilent.BasebandStudio.N5110A.ledon.ico";
            Stream underflowIconStream = assem.GetManifestResourceStream(underflowIconPath);

            if (underflowIconStream == null)
                throw new Exception("failed to load underflow icon.");

            try
            {
                // If the icon cannot be built, only the message is shown and m_underflowIcon stays
                // null.
                this.m_underflowIcon = new System.Drawing.Icon(underflowIconStream);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            underflowIconStream.Close();
        }

        /// <summary>
        /// The first underflow of a stream sets the text and icon. Later underflows find
        /// "Underflow!" already shown and return early. The indicator is cleared by
        /// ClearUnderflowEvent before a new start or a file change.
        /// </summary>
        private void OnUnderflowEvent(object source, System.EventArgs e)
        {
            // Underflow occurred, update status bar
            if (statusBar_ErrPanel.Text.Equals("Underflow!"))
                return;

            try
            {
                // Change Status Text
                statusBar_ErrPanel.Text = "Underflow!";

                // Change Status Icon
                statusBar_ErrPanel.Icon = this.m_underflowIcon;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// This also runs directly from the start-failure paths with a null source. The statistics
        /// dialog appears in those cases too.
        /// </summary>
        private void OnCompletedEvent(object source, System.EventArgs e)
        {
            // Make the stop button disabled, we are done now, sir.
            this.stop_btn.Enabled = false;

            // Show the streaming statistics.
            m_streamControl.ShowStatsDlg();
           
            // The idle layout comes back and the ready indicator is set. OnReadyEvent also checks
            // simulated mode again.
            update_Streaming(true);
            OnReadyEvent(source, e);

            if (m_streamControl.IsStreamSimulated)
            { 
                // In simulated mode SW_rb is already checked, so setting it again would raise no
                // CheckedChanged. The handler is called directly so that the start source is reset
                // to software.
                SW_rb_CheckedChanged(null, EventArgs.Empty); //need sw == true for next simulation.
            }
        }

        private void ClearUnderflowEvent()
        {
            statusBar_ErrPanel.Text = "";

            statusBar_ErrPanel.Icon = null;
        }

        /// <summary>
        /// Simulated mode is rechecked on every ready event, even when Ready is already shown. In
        /// hardware mode this also reloads the source settings.
        /// </summary>
        private void OnReadyEvent(object source, System.EventArgs e)
        {
			update_SimulatedIndicator();
            // User ready occurred, update status bar
            if (statusBar_Rdy.Text.Equals("Ready!"))
                return;

            // Change Status Text
            statusBar_Rdy.Text = "Ready!";

            // Change Status Icon
            statusBar_Rdy.Icon = this.m_readyIcon;
        }

        private void ClearReadyEvent()
        {
            statusBar_Rdy.Text = "";

            statusBar_Rdy.Icon = null;
        }

        // This is an asynchronous call from the API.
        private void OnStatusUpdate(object source, StatusArgs e)
        {
            // The same status text goes to the main status bar and to the splash, which is
            // refreshed so the text appears at once.
            updateStatusBar(e.statusText);

            // Update splash with status.
            m_splashForm.OnStatusUpdate(e.statusText);
            m_splashForm.Refresh();
        }

        /// <summary>
        /// Sources are discovered first so the dialog can list them. The current pair is selected
        /// in advance when a hardware configuration exists.
        /// </summary>
        private void menu_SelectHwConfig_Click(object sender, System.EventArgs e)
        {
            // To discover sources...
            MercurySourcePairExplorer.Discover();

            // Bring up config dialog...
            MercurySourcePairResourceDialog resourceDialog = new MercurySourcePairResourceDialog();
            if (null != m_streamControl.HwConfig)
            {
                resourceDialog.CurrentMercurySourcePairResource = m_streamControl.HwConfig.MercurySourcePair;
            }
            else
            {
                resourceDialog.CurrentMercurySourcePairResource = null;
            }
            resourceDialog.Text = "Hardware Configuration";

            DialogResult dialogResult = resourceDialog.ShowDialog();

            // Must be sure to hit okay button, not cancel...
            if (dialogResult == DialogResult.OK)
            {
                // Change cursor to let user know resource is being configured...
                // This can take a long time!
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                // OK with no selection removes the hardware configuration. This leads to simulated
                // mode, and update_SimulatedIndicator then disables the source controls.
                if (resourceDialog.SelectedMercurySourcePairResource == null)
                {
                    m_streamControl.HwConfig = null;
                }
                else
                {
                    // copy the discovered address...
                    HardDiscStreamerAddress addrCopy = new
                        HardDiscStreamerAddress(resourceDialog.SelectedMercurySourcePairResource.Address);

                    // Allocate and configure the streamer...
                    HardDiscStreamerResource hardResource = new
                        HardDiscStreamerResource(addrCopy);

                    m_streamControl.HwConfig = hardResource;
                }
                // The controls are re-evaluated for the new configuration, and when hardware is
                // present they are read back from the source.
                this.update_SimulatedIndicator();
                // Restore default cursor...
                Cursor.Current = Cursors.Default;
            }
        }

        private void HW_rb_CheckedChanged(object sender, System.EventArgs e)
        {
            // Checking Hardware is what starts the stream. Unchecking it does nothing here.
            if (this.HW_rb.Checked)
            {
                if (!IsWaveformFileSelected() || 0 == m_streamControl.WaveformDuration)
                {
                    // Without a usable waveform, the selection goes back to Software and no stream
                    // is started.
                    this.SW_rb.Checked = true;
                    return;
                }

                ClearUnderflowEvent();
                update_Streaming(false);

                // Set before Start, so that the stream waits for the hardware trigger and a failed
                // start returns to a software start with the idle UI.
                m_streamControl.TriggerStartSource = StartControl.Hw;
                int err = m_streamControl.Start();

                if (-400 == err)
                {
                    MessageBox.Show("The digital bus cable is not connected to a configured source.\n\nPossible solutions:\nConnect the cable.\nRe-select the hardware configuration, to reset the source.", "Error Beginning Stream");
                    // As in play_btn_Click, a -400 result restores the idle layout through
                    // OnCompletedEvent.
                    OnCompletedEvent(null, EventArgs.Empty);
                    updateStatusBar("");
                    return;
                }

                ClearReadyEvent();
            }
        }

        private void SW_rb_CheckedChanged(object sender, System.EventArgs e)
        {
			// Only the radio button that becomes checked acts. Switching to Software makes Play
			// available again.
			if(this.SW_rb.Checked)
			{
				m_streamControl.TriggerStartSource = StartControl.Sw;
				play_btn.Enabled = true;
			}
        }

        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            // The help topic is opened from the same help file that HelpIndex_menu uses.
            Help.ShowHelp(this, helpProvider1.HelpNamespace, "Using_Help.htm");
        }

        private void menuESGonWeb_Click(object sender, System.EventArgs e)
        {
            // These three menu items open web pages through Help.ShowHelp.
            Help.ShowHelp(this, "http://www.instruments.example/find/esg");
        }

        private void menuBBSonWeb_Click(object sender, System.EventArgs e)
        {
            Help.ShowHelp(this, "http://www.instruments.example/find/basebandstudio");
        }

        private void menuSalesonWeb_Click(object sender, System.EventArgs e)
        {
            Help.ShowHelp(this, "http://www.instruments.example/find/contactus");
        }
	}
}
