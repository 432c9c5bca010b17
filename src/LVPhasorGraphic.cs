/*
 * Shows up to eight phasors, four voltage (E1–E4, indices 0–3) and four current (I1–I4, indices
 * 4–7), as a diagram in a docked window with a table of amplitude, phase and frequency labels
 * below it. UpdateData takes the measured triples, rebases every angle on the reference phasor
 * chosen in the module settings, then rebuilds the diagram drawable, lays out and fills the
 * labels, and repaints. Initialize must be called once to subscribe to the module's phasor, scale
 * and color settings. After that, OnSettingsChanged resizes the diagram, shows or hides table
 * rows, switches inputs off and updates the volt and amp scales, while ChangeColors recolors the
 * traces, labels and background. The arrays amplitudes, angles, frequencies, divisions and
 * couleurs are the state shared by the drawing, labeling and printing paths, and PrintData draws
 * the same table onto a print surface from the current label texts.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.Localization;
using System.Runtime.Remoting;
using System.Reflection;
using System.Resources;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.Instruments.LVPhasor
{
	/// <summary>
	/// This a classe that handle the Phasor graphic control.
	/// </summary>
	public class LVPhasorGraphic:WeifenLuo.WinFormsUI.Docking.DockContent, ITranslatableContainer
	{
		// Number of phasors
		private const int nbphaseur=8;	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;


		// Components
		LVGraphicPanel graphicPanel=new LVGraphicPanel();

		/// <summary>
		/// Created inside InitializeComponent with components as its container, so it is still null
		/// until that call has run; the constructor registers it against this window afterwards.
		/// </summary>
		private LVLanguagePropertyProvider	languageProvider;
		/// <summary>
		/// Help display is switched on for this window in InitializeComponent through SetShowHelp.
		/// </summary>
		private HelpProvider mHelpProvider=new HelpProvider();

		// Data: amplitude (V or A), angle (deg), frequency (Hz) associated with the phasors
		private double[] amplitudes = new double[nbphaseur];
		/// <summary>
		/// Degrees. After UpdateData each entry is relative to the reference phasor, which itself
		/// becomes 0.
		/// </summary>
		private double[] angles = new double[nbphaseur];
		/// <summary>
		/// Scale per phasor handed to the diagram. DrawPhasors refills it on every draw, indices
		/// 0–3 with Vdivision and 4–7 with Adivision, so writes to it elsewhere are overwritten.
		/// </summary>
		private double[] divisions = new double[nbphaseur];
		private double[] frequencies = new double[nbphaseur];
		
		/// <summary>
		/// Volt and amp scales start at 2000 and 100 in InitializeGraphic. They change only when
		/// the VoltDiv or CurrentDiv setting holds one of the values listed in OnSettingsChanged.
		/// </summary>
		private double Vdivision;
		private double Adivision;
		/// <summary>
		/// Trace color per phasor, in the same index order as the data arrays. RefreshLabels copies
		/// entry i to the text color of every label in row i.
		/// </summary>
		private Color[] couleurs = new Color[nbphaseur];
		/// <summary>
		/// Label color taken from the LabelPhasor setting, passed to the diagram and used for the
		/// title labels. It stays Color.Empty until ChangeColors first runs.
		/// </summary>
		private Color graph;

		private LVLabel labelPhasorTitle=new LVLabel();
		private LVLabel labelACTitle=new LVLabel();
		private LVLabel labelPhaseTitle=new LVLabel();
		private LVLabel labelFrequencyTitle=new LVLabel();
		private LVLabel labelPhasorE1=new LVLabel();
		private LVLabel labelPhasorE2=new LVLabel();
		private LVLabel labelPhasorE3=new LVLabel();
		private LVLabel labelPhasorE4=new LVLabel();
		private LVLabel labelPhasorI1=new LVLabel();
		private LVLabel labelPhasorI2=new LVLabel();
		private LVLabel labelPhasorI3=new LVLabel();
		private LVLabel labelPhasorI4=new LVLabel();
		private LVLabel labelACE1=new LVLabel();
		private LVLabel labelACE2=new LVLabel();
		private LVLabel labelACE3=new LVLabel();
		private LVLabel labelACE4=new LVLabel();
		private LVLabel labelACI1=new LVLabel();
		private LVLabel labelACI2=new LVLabel();
		private LVLabel labelACI3=new LVLabel();
		private LVLabel labelACI4=new LVLabel();
		private LVLabel labelPhaseE1=new LVLabel();
		private LVLabel labelPhaseE2=new LVLabel();
		private LVLabel labelPhaseE3=new LVLabel();
		private LVLabel labelPhaseE4=new LVLabel();
		private LVLabel labelPhaseI1=new LVLabel();
		private LVLabel labelPhaseI2=new LVLabel();
		private LVLabel labelPhaseI3=new LVLabel();
		private LVLabel labelPhaseI4=new LVLabel();
		private LVLabel labelFrequencyE1=new LVLabel();
		private LVLabel labelFrequencyE2=new LVLabel();
		private LVLabel labelFrequencyE3=new LVLabel();
		private LVLabel labelFrequencyE4=new LVLabel();
		private LVLabel labelFrequencyI1=new LVLabel();
		private LVLabel labelFrequencyI2=new LVLabel();
		private LVLabel labelFrequencyI3=new LVLabel();
		private LVLabel labelFrequencyI4=new LVLabel();

		/// <summary>
		/// Guard that lets only one OnSettingsChanged run do the full update at a time. A
		/// SettingChanged arriving while it is false only resizes the panel and returns.
		/// </summary>
		bool doSettingChanged=true;
		/// <summary>
		/// Selects which controller instance OnSettingsChanged asks the factory for. It stays 0
		/// unless SetModule9063Index is called first.
		/// </summary>
		int module9063Index;
		
		/// <summary>
		/// Initializes a new instance of LVPhasorGraphic.
		/// </summary>
		public LVPhasorGraphic():base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();			
			// Must follow InitializeComponent, which creates languageProvider; adding it earlier
			// would put null into the shared hashtable.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
			// Runs after InitializeComponent so that its zero border widths and default scales
			// replace the designer values.
			InitializeGraphic();			
		}

		/// <summary>
		/// Gets the ressource manager
		/// </summary>
		/// <returns>System.Resources.ResourceManager</returns>
		public System.Resources.ResourceManager GetRessMgr()
		{
			// Looks up translations through the assembly this code runs from, so the resource keys
			// used here must live in that assembly.
			return LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
		}

		#region Class Methods
		/// <summary>
		/// Initializes the current instance of the device.
		/// </summary>
		/// <returns>
		/// None.
		/// </returns>
		public void Initialize()
		{
			// The module comes from the application object returned by LVPhasor.GetApp().
			// Initialize is meant to run once, since each call attaches every handler below again.
			LVPhasorModule modPhasor=LVPhasor.GetApp().Module;

			// All eight phasor switches, both scales and the reference choice funnel into one
			// handler, which tells them apart by the sender's Id.
			modPhasor.Settings[(int)LVPhasorModuleSettings.Setting.Phasor1].SettingChanged +=new EventHandler (OnSettingsChanged);
			modPhasor.Settings[(int)LVPhasorModuleSettings.Setting.Phasor2].SettingChanged +=new EventHandler (OnSettingsChanged);
			modPhasor.Settings[(int)LVPhasorModuleSettings.Setting.Phasor3].SettingChanged +=new EventHandler (OnSettingsChanged);
			modPhasor.Settings[(int)LVPhasorModuleSettings.Setting.Phasor4].SettingChanged +=new EventHandler (OnSettingsChanged);
			modPhasor.Settings[(int)LVPhasorModuleSettings.Setting.Phasor5].SettingChanged +=new EventHandler (OnSettingsChanged);
			modPhasor.Settings[(int)LVPhasorModuleSettings.Setting.Phasor6].SettingChanged +=new EventHandler (OnSettingsChanged);
			modPhasor.Settings[(int)LVPhasorModuleSettings.Setting.Phasor7].SettingChanged +=new EventHandler (OnSettingsChanged);
			modPhasor.Settings[(int)LVPhasorModuleSettings.Setting.Phasor8].SettingChanged +=new EventHandler (OnSettingsChanged);
			modPhasor.Settings[(int)LVPhasorModuleSettings.Setting.VoltDiv].SettingChanged +=new EventHandler (OnSettingsChanged);
			modPhasor.Settings[(int)LVPhasorModuleSettings.Setting.CurrentDiv].SettingChanged +=new EventHandler (OnSettingsChanged);
			modPhasor.Settings[(int)LVPhasorModuleSettings.Setting.RefPhasor].SettingChanged +=new EventHandler (OnSettingsChanged);

			// Each trace color, plus the label and background colors, goes to ChangeColors. The
			// handlers are attached before the defaults below are written, so any change
			// notification raised by those writes already reaches it.
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.E1].SettingChanged +=new EventHandler(ChangeColors);
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.E2].SettingChanged +=new EventHandler(ChangeColors);
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.E3].SettingChanged +=new EventHandler(ChangeColors);
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.E4].SettingChanged +=new EventHandler(ChangeColors);
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.I1].SettingChanged +=new EventHandler(ChangeColors);
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.I2].SettingChanged +=new EventHandler(ChangeColors);
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.I3].SettingChanged +=new EventHandler(ChangeColors);
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.I4].SettingChanged +=new EventHandler(ChangeColors);
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.BackgroundPhasor].SettingChanged +=new EventHandler(ChangeColors);
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.LabelPhasor].SettingChanged +=new EventHandler(ChangeColors);

			// Local defaults are set first so that couleurs holds usable colors even if no
			// notification follows the writes below.
			couleurs[0]=Color.Crimson;
			couleurs[1]=Color.Blue;
			couleurs[2]=Color.Silver;
			couleurs[3]=Color.DarkGoldenrod;
			couleurs[4]=Color.Red;
			couleurs[5]=Color.DodgerBlue;
			couleurs[6]=Color.Lime;
			couleurs[7]=Color.Goldenrod;

			// Writes the defaults back into the color settings, indices 0–3 to E1–E4 and 4–7 to
			// I1–I4, replacing whatever the settings held before.
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.E1].Value=couleurs[0];
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.E2].Value=couleurs[1];
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.E3].Value=couleurs[2];
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.E4].Value=couleurs[3];
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.I1].Value=couleurs[4];
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.I2].Value=couleurs[5];
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.I3].Value=couleurs[6];
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.I4].Value=couleurs[7];
			// Label and background colors keep no local copy here; ChangeColors reads them into
			// graph and into the panel colors.
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.LabelPhasor].Value=Color.ForestGreen;
			modPhasor.ColorSettings[LVPhasorColorModuleSettings.Setting.BackgroundPhasor].Value=Color.Black;
		}

			/// <summary>
			///Function to update the data of the graphic
			/// </summary>
			public void UpdateData(ArrayList data)
			{
				// data must hold at least eight float[] entries, each with amplitude, angle and
				// frequency at positions 0, 1 and 2. Fewer entries or another element type make
				// the casts or indexing below throw.
				LVPhasorModule modPhasor=LVPhasor.GetApp().Module;
				LVCommonSettings settings=LVPhasor.GetApp().Module.Settings;

				// This is the slot number of the reference setting, not the chosen phasor; the
				// phasor index is read from that setting's Value further down.
				int refPhasor=(int)LVPhasorModuleSettings.Setting.RefPhasor;

				float[] phasorData;
				
				//Data catched from ems phasor module
				for (int index=0; index<nbphaseur;index++)
				{
					// Raw values overwrite the fields before any adjustment, so the previous
					// update's rebased angles are replaced on each call.
					phasorData=(float [])data[index];
					amplitudes[index]=phasorData[0];
					angles[index]=phasorData[1];
					frequencies[index]=phasorData[2];
				}

				// Maps a phasor index 0–7 to the slot of its on/off setting, so that the reference
				// phasor's switch can be looked up.
				int[] module9063Setting=new int[nbphaseur];
				module9063Setting[0]=(int)LVPhasorModuleSettings.Setting.Phasor1;
				module9063Setting[1]=(int)LVPhasorModuleSettings.Setting.Phasor2;
				module9063Setting[2]=(int)LVPhasorModuleSettings.Setting.Phasor3;
				module9063Setting[3]=(int)LVPhasorModuleSettings.Setting.Phasor4;
				module9063Setting[4]=(int)LVPhasorModuleSettings.Setting.Phasor5;
				module9063Setting[5]=(int)LVPhasorModuleSettings.Setting.Phasor6;
				module9063Setting[6]=(int)LVPhasorModuleSettings.Setting.Phasor7;
				module9063Setting[7]=(int)LVPhasorModuleSettings.Setting.Phasor8;


				// The reference setting's value is used directly as a phasor index, so it must lie
				// in 0–7 or the array accesses below throw.
				int reference=(int)modPhasor.Settings[refPhasor].Value;

				// Only the reference phasor is zeroed when switched off; the other phasors that
				// are off keep the amplitude just read.
				if((OnOffEnumFullText)settings[module9063Setting[reference]].Value==OnOffEnumFullText.OFF)
				{
					amplitudes[reference]=0;
				}

			    //Determination of the reference angle
				double referenceAngle= angles[reference];

				double phaseDifference;

				//Phasors phase readjusting with the reference angle
				for (int index=0; index<nbphaseur;index++)
				{
					// Example: with the reference at 170 and this phasor at -170, the difference
					// is -340, which the second branch turns into 20.
					phaseDifference=angles[index]-referenceAngle;
					// Applies one correction only. Exactly ±180 is kept, and the result lands in
					// [-180, 180] only while the raw difference is within ±540.
					if (phaseDifference>180)
					{
						phaseDifference=phaseDifference - 360;
					}
					else if (phaseDifference<-180)
					{  
						phaseDifference=phaseDifference + 360;
					}   

					angles[index]=phaseDifference;
				}
					
					// Reconstruction of the Phasor graphic_controller class
					DrawPhasors();
					// The diagram drawable was rebuilt on the line above. Labels are then
					// positioned, filled from the new arrays, and the whole window is repainted.
					DisplayLabels();
					RefreshLabels();
					this.Refresh();
			}
			/// <summary>
			/// Draws graph on GDI+ graphics object.
			/// </summary>
			public void Print(Graphics g, Size downScale)
			{
				// Prints only the diagram panel, from its top-left corner and scaled by downScale;
				// the value table comes from PrintData.
				graphicPanel.Print(g, new Point(0,0), downScale);
			}

			/// <summary>
			/// Draws a nine-row print table at offset, with one header row and one row per phasor,
			/// on a grid of 40-unit columns and 33-unit rows. The scale and reference settings are
			/// written above the table.
			/// </summary>
			public void PrintData(Graphics g, Point offset)
			{
				int x1=offset.X;
				int y1=offset.Y;
				// Text starts 9 units right and 8 units below the grid origin so that each string
				// sits inside its cell.
				int x2=offset.X+9;
				int x=40;
				int y2=offset.Y+8;
				int y=33;
				int xde=40; 
				int ye2=33;
				SolidBrush solidbrush=new SolidBrush(System.Drawing.Color.Black);
				Font font=new System.Drawing.Font("Microsoft Sans Serif",12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				Font fonte=new System.Drawing.Font("Microsoft Sans Serif",12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				Pen blackPen=new Pen(Color.Black);

				LVPhasorModule modPhasor=LVPhasor.GetApp().Module;
				LVCommonSettings settings=LVPhasor.GetApp().Module.Settings;

				// Three lines sit above the table at 0.5, 1.5 and 2.5 rows down: the volt scale,
				// the current scale and the reference phasor, each translated through
				// LVDescGetter.
				g.DrawString(Instruments.LVPhasor.Resources.Translation.Strings.LKEY_440 + LVDescGetter.GetTranslateDesc((LVPhasorSettings.VoltDiv)modPhasor.Settings[(int)LVPhasorModuleSettings.Setting.VoltDiv].Value), font, solidbrush, (float)x2+25, (float)y2+0.5f*y);
				g.DrawString(Instruments.LVPhasor.Resources.Translation.Strings.LKEY_441 + LVDescGetter.GetTranslateDesc((LVPhasorSettings.CurrentDiv)modPhasor.Settings[(int)LVPhasorModuleSettings.Setting.CurrentDiv].Value), font, solidbrush, (float)x2+25, (float)y2+1.5f*y);
				g.DrawString(Instruments.LVPhasor.Resources.Translation.Strings.LKEY_401 + " : " + LVDescGetter.GetTranslateDesc((LVPhasorSettings.RefPhasor)modPhasor.Settings[(int)LVPhasorModuleSettings.Setting.RefPhasor].Value), font, solidbrush, (float)x2+25, (float)y2+2.5f*y);



				// table
				g.DrawLine(blackPen, x1, y1+4*ye2, x1+9*x, y1+4*ye2);
				// Together with the rule at row 4, ten horizontal rules at rows 4 to 13 bound the
				// header and the eight phasor rows, each 9*40 = 360 wide.
				g.DrawLine(blackPen, x1, y1+5*ye2, x1+9*x, y1+5*ye2);
				g.DrawLine(blackPen, x1, y1+6*ye2, x1+9*x, y1+6*ye2);
				g.DrawLine(blackPen, x1, y1+7*ye2, x1+9*x, y1+7*ye2);
				g.DrawLine(blackPen, x1, y1+8*ye2, x1+9*x, y1+8*ye2);
				g.DrawLine(blackPen, x1, y1+9*ye2, x1+9*x, y1+9*ye2);
				g.DrawLine(blackPen, x1, y1+10*ye2, x1+9*x, y1+10*ye2);
				g.DrawLine(blackPen, x1, y1+11*ye2, x1+9*x, y1+11*ye2);
				g.DrawLine(blackPen, x1, y1+12*ye2, x1+9*x, y1+12*ye2);
				g.DrawLine(blackPen, x1, y1+13*ye2, x1+9*x, y1+13*ye2);
				// Vertical rules at 0, 40, 160, 240 and 360 split the name, amplitude, phase and
				// frequency columns.
				g.DrawLine(blackPen, x1, y1+4*ye2, x1, y1+13*ye2); // colonne gauche
				g.DrawLine(blackPen, x1+x, y1+4*ye2, x1+x, y1+13*ye2);
				g.DrawLine(blackPen, x1+4*xde, y1+4*ye2, x1+4*xde, y1+13*ye2);
				g.DrawLine(blackPen, x1+6*xde, y1+4*ye2, x1+6*xde, y1+13*ye2);
				g.DrawLine(blackPen, x1+9*xde, y1+4*ye2, x1+9*xde, y1+13*ye2); // colonne droite
				// la suite
				g.DrawString(Instruments.LVPhasor.Resources.Translation.Strings.LKEY_442, fonte, solidbrush, (float)x2+x, (float)y2+4*y);
				g.DrawString(Instruments.LVPhasor.Resources.Translation.Strings.LKEY_443, fonte, solidbrush, (float)x2+4*x, (float)y2+4*y);
				g.DrawString(Instruments.LVPhasor.Resources.Translation.Strings.LKEY_444, fonte, solidbrush, (float)x2+6*x, (float)y2+4*y);

				// Phasors
#region "Phasors"
	if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor1].Value!=OnOffEnumFullText.OFF)
	{	
		// Row 5 is E1. A phasor that is on prints the texts RefreshLabels last wrote, so the
		// printout reflects the last update rather than a fresh reading; values go at x2+80,
		// x2+160 and x2+280.
		g.DrawString("E1", fonte, solidbrush, (float)x2, (float)y2+5*y);
		g.DrawString(labelACE1.Text, font, solidbrush, (float)x2+2*x,(float)y2+5*y);
		g.DrawString(labelPhaseE1.Text, font, solidbrush, (float)x2+4*x, (float)y2+5*y);
		g.DrawString(labelFrequencyE1.Text, font, solidbrush, (float)x2+7*x, (float)y2+5*y);
	}
	else
	{
		// A phasor that is off still gets its row, with 0.00 in every column.
		g.DrawString("E1", fonte, solidbrush, (float)x2, (float)y2+5*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+2*x, (float)y2+5*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+4*x, (float)y2+5*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+7*x, (float)y2+5*y);		
	}
		
	if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor2].Value!=OnOffEnumFullText.OFF)
	{
		g.DrawString("E2", fonte, solidbrush, (float)x2, (float)y2+6*y);
		g.DrawString(labelACE2.Text, font, solidbrush, (float)x2+2*x, (float)y2+6*y);
		g.DrawString(labelPhaseE2.Text, font, solidbrush, (float)x2+4*x, (float)y2+6*y);
		g.DrawString(labelFrequencyE2.Text, font, solidbrush, (float)x2+7*x, (float)y2+6*y);
	}	
	else
	{
		g.DrawString("E2", fonte, solidbrush, (float)x2, (float)y2+6*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+2*x, (float)y2+6*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+4*x, (float)y2+6*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+7*x, (float)y2+6*y);
	}

	if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor3].Value!=OnOffEnumFullText.OFF)
	{
		g.DrawString("E3", fonte, solidbrush, (float)x2, (float)y2+7*y);
		g.DrawString(labelACE3.Text, font, solidbrush, (float)x2+2*x, (float)y2+7*y);
		g.DrawString(labelPhaseE3.Text, font, solidbrush, (float)x2+4*x, (float)y2+7*y);
		g.DrawString(labelFrequencyE3.Text, font, solidbrush, (float)x2+7*x, (float)y2+7*y);
	}
	else
	{
		g.DrawString("E3", fonte, solidbrush, (float)x2, (float)y2+7*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+2*x, (float)y2+7*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+4*x, (float)y2+7*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+7*x, (float)y2+7*y);
	}

	if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor4].Value!=OnOffEnumFullText.OFF)
	{
		g.DrawString("E4", fonte, solidbrush, (float)x2, (float)y2+8*y);
		g.DrawString(labelACE4.Text, font, solidbrush, (float)x2+2*x, (float)y2+8*y);
		g.DrawString(labelPhaseE4.Text, font, solidbrush, (float)x2+4*x, (float)y2+8*y);
		g.DrawString(labelFrequencyE4.Text, font, solidbrush, (float)x2+7*x, (float)y2+8*y);
	}
	else
	{
		g.DrawString("E4", fonte, solidbrush, (float)x2, (float)y2+8*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+2*x, (float)y2+8*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+4*x, (float)y2+8*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+7*x, (float)y2+8*y);
	}

	if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor5].Value!=OnOffEnumFullText.OFF)
	{
		// Rows 9 to 12 are the current phasors, driven by the Phasor5 to Phasor8 switches.
		g.DrawString("I1", fonte, solidbrush, (float)x2, (float)y2+9*y);
		g.DrawString(labelACI1.Text, font, solidbrush, (float)x2+2*x, (float)y2+9*y);
		g.DrawString(labelPhaseI1.Text, font, solidbrush, (float)x2+4*x, (float)y2+9*y);
		g.DrawString(labelFrequencyI1.Text, font, solidbrush, (float)x2+7*x, (float)y2+9*y);
	}
	else
	{
		g.DrawString("I1", fonte, solidbrush, (float)x2, (float)y2+9*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+2*x, (float)y2+9*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+4*x, (float)y2+9*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+7*x, (float)y2+9*y);
	}

	if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor6].Value!=OnOffEnumFullText.OFF)
	{
		g.DrawString("I2", fonte, solidbrush, (float)x2, (float)y2+10*y);
		g.DrawString(labelACI2.Text, font, solidbrush, (float)x2+2*x, (float)y2+10*y);
		g.DrawString(labelPhaseI2.Text, font, solidbrush, (float)x2+4*x, (float)y2+10*y);
		g.DrawString(labelFrequencyI2.Text, font, solidbrush, (float)x2+7*x, (float)y2+10*y);
	}
	else
	{
		g.DrawString("I2", fonte, solidbrush, (float)x2, (float)y2+10*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+2*x, (float)y2+10*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+4*x, (float)y2+10*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+7*x, (float)y2+10*y);
	}

	if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor7].Value!=OnOffEnumFullText.OFF)
	{
		g.DrawString("I3", fonte, solidbrush, (float)x2, (float)y2+11*y);
		g.DrawString(labelACI3.Text, font, solidbrush, (float)x2+2*x, (float)y2+11*y);
		g.DrawString(labelPhaseI3.Text, font, solidbrush, (float)x2+4*x, (float)y2+11*y);
		g.DrawString(labelFrequencyI3.Text, font, solidbrush, (float)x2+7*x, (float)y2+11*y);
	}
	else
	{
		g.DrawString("I3", fonte, solidbrush, (float)x2, (float)y2+11*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+2*x, (float)y2+11*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+4*x, (float)y2+11*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+7*x, (float)y2+11*y);
	}

	if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor8].Value!=OnOffEnumFullText.OFF)
	{
		g.DrawString("I4", fonte, solidbrush, (float)x2, (float)y2+12*y);
		g.DrawString(labelACI4.Text, font, solidbrush, (float)x2+2*x, (float)y2+12*y);
		g.DrawString(labelPhaseI4.Text, font, solidbrush, (float)x2+4*x, (float)y2+12*y);
		g.DrawString(labelFrequencyI4.Text, font, solidbrush, (float)x2+7*x, (float)y2+12*y);
	}
	else
	{
		g.DrawString("I4", fonte, solidbrush, (float)x2, (float)y2+12*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+2*x, (float)y2+12*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+4*x, (float)y2+12*y);
		g.DrawString("0.00", font, solidbrush, (float)x2+7*x, (float)y2+12*y);
	}
	
#endregion
			
				// The pen, brush and both fonts were created for this call only and are released
				// here.
				blackPen.Dispose();
				solidbrush.Dispose();
				font.Dispose();
				fonte.Dispose();
			}
				/// <summary>
				/// Read-only views of the formatted label texts as last set by RefreshLabels.
				/// </summary>
				public string TextLabelACE1{
				    get { return labelACE1.Text; }
				}
				public string TextLabelACE2{
				    get { return labelACE2.Text; }
				}
				public string TextLabelACE3{
				    get { return labelACE3.Text; }
				}
				public string TextLabelACE4{
				    get { return labelACE4.Text; }
				}
				public string TextLabelACI1{
				    get { return labelACI1.Text; }
				}
				public string TextLabelACI2{
				    get { return labelACI2.Text; }
				}
				public string TextLabelACI3{
				    get { return labelACI3.Text; }
				}
				public string TextLabelACI4{
				    get { return labelACI4.Text; }
				}
				/// <summary>
				/// Title setters let translated headings replace the texts set in
				/// InitializeComponent.
				/// </summary>
				public string TextLabelACTitle{
				    set { labelACTitle.Text = value; }
				}
				public string TextLabelPhaseE1{
				    get { return labelPhaseE1.Text; }
				}
				public string TextLabelPhaseE2{
				    get { return labelPhaseE2.Text; }
				}
				public string TextLabelPhaseE3{
				    get { return labelPhaseE3.Text; }
				}
				public string TextLabelPhaseE4{
				    get { return labelPhaseE4.Text; }
				}
				public string TextLabelPhaseI1{
				    get { return labelPhaseI1.Text; }
				}
				public string TextLabelPhaseI2{
				    get { return labelPhaseI2.Text; }
				}
				public string TextLabelPhaseI3{
				    get { return labelPhaseI3.Text; }
				}
				public string TextLabelPhaseI4{
				    get { return labelPhaseI4.Text; }
				}
				public string TextLabelPhaseTitle{
				    set { labelPhaseTitle.Text = value; }
				}
				public string TextLabelFrequencyE1{
				    get { return labelFrequencyE1.Text; }
				}
				public string TextLabelFrequencyE2{
				    get { return labelFrequencyE2.Text; }
				}
				public string TextLabelFrequencyE3{
				    get { return labelFrequencyE3.Text; }
				}
				public string TextLabelFrequencyE4{
				    get { return labelFrequencyE4.Text; }
				}
				public string TextLabelFrequencyI1{
				    get { return labelFrequencyI1.Text; }
				}
				public string TextLabelFrequencyI2{
				    get { return labelFrequencyI2.Text; }
				}
				public string TextLabelFrequencyI3{
				    get { return labelFrequencyI3.Text; }
				}
				public string TextLabelFrequencyI4{
				    get { return labelFrequencyI4.Text; }
				}
				public string TextLabelFrequencyTitle{
					set { labelFrequencyTitle.Text = value; }
				}
				public string TextLabelPhasorTitle{
					set { labelPhasorTitle.Text = value; }
				}
				#endregion

				/// <summary>
				/// Needs to be set before any setting changes, so that OnSettingsChanged reaches
				/// the intended controller instance.
				/// </summary>
				public void SetModule9063Index(int index)
				{
					this.module9063Index=index;
				}

				#region Private methods

				/// <summary>
				/// Initializes wall components.
				/// </summary>
				private void InitializeGraphic()
				{
					// Zeroes the border strips that InitializeComponent sized to 40 and 24,
					// leaving the diagram the whole panel.
					graphicPanel.SouthPanelWidth = 0;
					graphicPanel.WestPanelWidth = 0;
					graphicPanel.EastPanelWidth = 0;
					graphicPanel.NorthPanelWidth = 0;

					// These defaults equal the first accepted values of the CurrentDiv and VoltDiv
					// switches in OnSettingsChanged.
					Adivision=100;
					Vdivision=2000;

				}

		/// <summary>
		/// Builds the 1000 by 1000 panel anchored on all sides and 36 labels, all hidden and parked
		/// at placeholder positions until OnSettingsChanged shows rows and DisplayLabels places
		/// them. It also hooks FormClosing and creates the components container that owns
		/// languageProvider.
		/// </summary>
		private void InitializeComponent()
			{
				this.SuspendLayout();
				// 
				// graphicPanel
				// 
				this.graphicPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
				this.graphicPanel.EastPanelcolor = System.Drawing.SystemColors.Control;
				this.graphicPanel.EastPanelWidth = 40;
				this.graphicPanel.Location = new System.Drawing.Point(0, 0);
				this.graphicPanel.MainPanelcolor = System.Drawing.Color.White;
				this.graphicPanel.Name = "graphicPanel";
				this.graphicPanel.NorthPanelcolor = System.Drawing.SystemColors.Control;
				this.graphicPanel.NorthPanelWidth = 24;
				this.graphicPanel.ScalePanel = 1; 	
				this.graphicPanel.ScrollablePanel = false;
				this.graphicPanel.SelectableCurve = false;
				this.graphicPanel.Size = new System.Drawing.Size(1000, 1000);
				this.graphicPanel.SouthPanelcolor = System.Drawing.SystemColors.Control;
				this.graphicPanel.SouthPanelWidth = 24;
				this.graphicPanel.TabIndex = 0;
				this.graphicPanel.WestPanelcolor = System.Drawing.SystemColors.Control;
				this.graphicPanel.WestPanelWidth = 40;
				
				// 
				// LVPhasorGraphic
				// 
				this.ClientSize = new System.Drawing.Size(1000, 1000);
				this.BackColor = Color.White;
				this.Controls.Add(this.graphicPanel);
				this.Name = "LVPhasorGraphic";
				this.mHelpProvider.SetShowHelp(this, true);
				this.FormClosing+=new FormClosingEventHandler(OnClosing);
				this.ResumeLayout(false);

				components=new System.ComponentModel.Container();
				languageProvider=new LVLanguagePropertyProvider(components);

				this.labelPhasorTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhasorTitle.BackColor = Color.White;
				this.labelPhasorTitle.ForeColor = Color.Black;
				this.labelPhasorTitle.Location = new System.Drawing.Point(150, 1026);
				this.labelPhasorTitle.Name = "LabelPhasorTitle";
				this.labelPhasorTitle.Size = new System.Drawing.Size(60, 20);
				this.labelPhasorTitle.TabIndex = 6;
				this.labelPhasorTitle.Text = "Phasor";
				this.labelPhasorTitle.Visible=false;
				this.labelPhasorTitle.Font = new System.Drawing.Font(this.labelPhasorTitle.Font, FontStyle.Bold);
				this.Controls.Add(this.labelPhasorTitle);

				this.labelACTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelACTitle.BackColor = Color.White;
				this.labelACTitle.ForeColor = Color.Black;
				this.labelACTitle.Location = new System.Drawing.Point(125, 1026);
				this.labelACTitle.Name = "labelACTitle";
				this.labelACTitle.Size = new System.Drawing.Size(60, 20);
				this.labelACTitle.TabIndex = 6;
				this.labelACTitle.Text = "AC(RMS)";
				this.labelACTitle.Visible=false;
				this.labelACTitle.Font = new System.Drawing.Font(this.labelACTitle.Font, FontStyle.Bold);

				this.Controls.Add(this.labelACTitle);

				this.labelPhaseTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhaseTitle.BackColor = Color.White;
				this.labelPhaseTitle.ForeColor = Color.Black;
				this.labelPhaseTitle.Location = new System.Drawing.Point(125, 1026);
				this.labelPhaseTitle.Name = "labelPhaseTitle";
				this.labelPhaseTitle.Size = new System.Drawing.Size(60, 20);
				this.labelPhaseTitle.TabIndex = 6;
				this.labelPhaseTitle.Text = "Phase";
				this.labelPhaseTitle.Visible=false;
				this.labelPhaseTitle.Font = new System.Drawing.Font(this.labelPhaseTitle.Font, FontStyle.Bold);
				this.Controls.Add(this.labelPhaseTitle);

				this.labelFrequencyTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelFrequencyTitle.BackColor = Color.White;
				this.labelFrequencyTitle.ForeColor = Color.Black;
				this.labelFrequencyTitle.Location = new System.Drawing.Point(125, 1026);
				this.labelFrequencyTitle.Name = "labelFrequencyTitle";
				this.labelFrequencyTitle.Size = new System.Drawing.Size(90, 20);
				this.labelFrequencyTitle.TabIndex = 6;
				this.labelFrequencyTitle.Text = "Frequency";
				this.labelFrequencyTitle.Visible=false;
				this.labelFrequencyTitle.Font = new System.Drawing.Font(this.labelFrequencyTitle.Font, FontStyle.Bold);
				this.Controls.Add(this.labelFrequencyTitle);

				this.labelPhasorE1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhasorE1.BackColor = Color.White;
				this.labelPhasorE1.ForeColor = Color.Black;
				this.labelPhasorE1.Location = new System.Drawing.Point(125, 1026);
				this.labelPhasorE1.Name = "LabelPhasorE1";
				this.labelPhasorE1.Size = new System.Drawing.Size(60, 20);
				this.labelPhasorE1.TabIndex = 6;
				this.labelPhasorE1.Text = "E1 (V)";
				this.labelPhasorE1.Visible=false;
				this.Controls.Add(this.labelPhasorE1);

				this.labelPhasorE2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhasorE2.BackColor = Color.White;
				this.labelPhasorE2.ForeColor = Color.Black;
				this.labelPhasorE2.Location = new System.Drawing.Point(125, 1026);
				this.labelPhasorE2.Name = "LabelPhasorE2";
				this.labelPhasorE2.Size = new System.Drawing.Size(60, 20);
				this.labelPhasorE2.TabIndex = 6;
				this.labelPhasorE2.Text = "E2 (V)";
				this.labelPhasorE2.Visible=false;
				this.Controls.Add(this.labelPhasorE2);

				this.labelPhasorE3.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhasorE3.BackColor = Color.White;
				this.labelPhasorE3.ForeColor = Color.Black;
				this.labelPhasorE3.Location = new System.Drawing.Point(125, 1026);
				this.labelPhasorE3.Name = "LabelPhasorE3";
				this.labelPhasorE3.Size = new System.Drawing.Size(60, 20);
				this.labelPhasorE3.TabIndex = 6;
				this.labelPhasorE3.Text = "E3 (V)";
				this.labelPhasorE3.Visible=false;
				this.Controls.Add(this.labelPhasorE3);

				this.labelPhasorE4.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhasorE4.BackColor = Color.White;
				this.labelPhasorE4.ForeColor = Color.Black;
				this.labelPhasorE4.Location = new System.Drawing.Point(125, 1026);
				this.labelPhasorE4.Name = "LabelPhasorE4";
				this.labelPhasorE4.Size = new System.Drawing.Size(60, 20);
				this.labelPhasorE4.TabIndex = 6;
				this.labelPhasorE4.Text = "E4 (V)";
				this.labelPhasorE4.Visible=false;
				this.Controls.Add(this.labelPhasorE4);

				this.labelPhasorI1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhasorI1.BackColor = Color.White;
				this.labelPhasorI1.ForeColor = Color.Black;
				this.labelPhasorI1.Location = new System.Drawing.Point(125, 1026);
				this.labelPhasorI1.Name = "LabelPhasorI1";
				this.labelPhasorI1.Size = new System.Drawing.Size(60, 20);
				this.labelPhasorI1.TabIndex = 6;
				this.labelPhasorI1.Text = "I1 (A)";
				this.labelPhasorI1.Visible=false;
				this.Controls.Add(this.labelPhasorI1);

				this.labelPhasorI2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhasorI2.BackColor = Color.White;
				this.labelPhasorI2.ForeColor = Color.Black;
				this.labelPhasorI2.Location = new System.Drawing.Point(125, 1026);
				this.labelPhasorI2.Name = "LabelPhasorI2";
				this.labelPhasorI2.Size = new System.Drawing.Size(60, 20);
				this.labelPhasorI2.TabIndex = 6;
				this.labelPhasorI2.Text = "I2 (A)";
				this.labelPhasorI2.Visible=false;
				this.Controls.Add(this.labelPhasorI2);

				this.labelPhasorI3.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhasorI3.BackColor = Color.White;
				this.labelPhasorI3.ForeColor = Color.Black;
				this.labelPhasorI3.Location = new System.Drawing.Point(125, 1026);
				this.labelPhasorI3.Name = "LabelPhasorI3";
				this.labelPhasorI3.Size = new System.Drawing.Size(60, 20);
				this.labelPhasorI3.TabIndex = 6;
				this.labelPhasorI3.Text = "I3 (A)";
				this.labelPhasorI3.Visible=false;
				this.Controls.Add(this.labelPhasorI3);

				this.labelPhasorI4.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhasorI4.BackColor = Color.White;
				this.labelPhasorI4.ForeColor = Color.Black;
				this.labelPhasorI4.Location = new System.Drawing.Point(125, 1026);
				this.labelPhasorI4.Name = "LabelPhasorI4";
				this.labelPhasorI4.Size = new System.Drawing.Size(60, 20);
				this.labelPhasorI4.TabIndex = 6;
				this.labelPhasorI4.Text = "I4 (A)";
				this.labelPhasorI4.Visible=false;
				this.Controls.Add(this.labelPhasorI4);

				this.labelACE1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelACE1.BackColor = Color.White;
				this.labelACE1.ForeColor = Color.Black;
				this.labelACE1.Location = new System.Drawing.Point(125, 1026);
				this.labelACE1.Name = "LabelACE1";
				this.labelACE1.Size = new System.Drawing.Size(60, 20);
				this.labelACE1.TabIndex = 6;
				this.labelACE1.Text = "Label";
				this.labelACE1.Visible=false;
				this.Controls.Add(this.labelACE1);

				this.labelACE2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelACE2.BackColor = Color.White;
				this.labelACE2.ForeColor = Color.Black;
				this.labelACE2.Location = new System.Drawing.Point(125, 1026);
				this.labelACE2.Name = "LabelACE2";
				this.labelACE2.Size = new System.Drawing.Size(60, 20);
				this.labelACE2.TabIndex = 6;
				this.labelACE2.Text = "Label";
				this.labelACE2.Visible=false;
				this.Controls.Add(this.labelACE2);

				this.labelACE3.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelACE3.BackColor = Color.White;
				this.labelACE3.ForeColor = Color.Black;
				this.labelACE3.Location = new System.Drawing.Point(125, 1026);
				this.labelACE3.Name = "LabelACE3";
				this.labelACE3.Size = new System.Drawing.Size(60, 20);
				this.labelACE3.TabIndex = 6;
				this.labelACE3.Text = "Label";
				this.labelACE3.Visible=false;
				this.Controls.Add(this.labelACE3);

				this.labelACE4.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelACE4.BackColor = Color.White;
				this.labelACE4.ForeColor = Color.Black;
				this.labelACE4.Location = new System.Drawing.Point(125, 1026);
				this.labelACE4.Name = "LabelACE4";
				this.labelACE4.Size = new System.Drawing.Size(60, 20);
				this.labelACE4.TabIndex = 6;
				this.labelACE4.Text = "Label";
				this.labelACE4.Visible=false;
				this.Controls.Add(this.labelACE4);

				this.labelACI1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelACI1.BackColor = Color.White;
				this.labelACI1.ForeColor = Color.Black;
				this.labelACI1.Location = new System.Drawing.Point(125, 1026);
				this.labelACI1.Name = "LabelACI1";
				this.labelACI1.Size = new System.Drawing.Size(60, 20);
				this.labelACI1.TabIndex = 6;
				this.labelACI1.Text = "Label";
				this.labelACI1.Visible=false;
				this.Controls.Add(this.labelACI1);

				this.labelACI2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelACI2.BackColor = Color.White;
				this.labelACI2.ForeColor = Color.Black;
				this.labelACI2.Location = new System.Drawing.Point(125, 1026);
				this.labelACI2.Name = "LabelACI2";
				this.labelACI2.Size = new System.Drawing.Size(60, 20);
				this.labelACI2.TabIndex = 6;
				this.labelACI2.Text = "Label";
				this.labelACI2.Visible=false;
				this.Controls.Add(this.labelACI2);

				this.labelACI3.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelACI3.BackColor = Color.White;
				this.labelACI3.ForeColor = Color.Black;
				this.labelACI3.Location = new System.Drawing.Point(125, 1026);
				this.labelACI3.Name = "LabelACI3";
				this.labelACI3.Size = new System.Drawing.Size(60, 20);
				this.labelACI3.TabIndex = 6;
				this.labelACI3.Text = "Label";
				this.labelACI3.Visible=false;
				this.Controls.Add(this.labelACI3);

				this.labelACI4.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelACI4.BackColor = Color.White;
				this.labelACI4.ForeColor = Color.Black;
				this.labelACI4.Location = new System.Drawing.Point(125, 1026);
				this.labelACI4.Name = "LabelACI4";
				this.labelACI4.Size = new System.Drawing.Size(60, 20);
				this.labelACI4.TabIndex = 6;
				this.labelACI4.Text = "Label";
				this.labelACI4.Visible=false;
				this.Controls.Add(this.labelACI4);

				this.labelPhaseE1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhaseE1.BackColor = Color.White;
				this.labelPhaseE1.ForeColor = Color.Black;
				this.labelPhaseE1.Location = new System.Drawing.Point(125, 1026);
				this.labelPhaseE1.Name = "LabelPhaseE1";
				this.labelPhaseE1.Size = new System.Drawing.Size(60, 20);
				this.labelPhaseE1.TabIndex = 6;
				this.labelPhaseE1.Text = "Label";
				this.labelPhaseE1.Visible=false;
				this.Controls.Add(this.labelPhaseE1);

				this.labelPhaseE2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhaseE2.BackColor = Color.White;
				this.labelPhaseE2.ForeColor = Color.Black;
				this.labelPhaseE2.Location = new System.Drawing.Point(125, 1026);
				this.labelPhaseE2.Name = "LabelPhaseE2";
				this.labelPhaseE2.Size = new System.Drawing.Size(60, 20);
				this.labelPhaseE2.TabIndex = 6;
				this.labelPhaseE2.Text = "Label";
				this.labelPhaseE2.Visible=false;
				this.Controls.Add(this.labelPhaseE2);

				this.labelPhaseE3.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhaseE3.BackColor = Color.White;
				this.labelPhaseE3.ForeColor = Color.Black;
				this.labelPhaseE3.Location = new System.Drawing.Point(125, 1026);
				this.labelPhaseE3.Name = "LabelPhaseE3";
				this.labelPhaseE3.Size = new System.Drawing.Size(60, 20);
				this.labelPhaseE3.TabIndex = 6;
				this.labelPhaseE3.Text = "Label";
				this.labelPhaseE3.Visible=false;
				this.Controls.Add(this.labelPhaseE3);

				this.labelPhaseE4.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhaseE4.BackColor = Color.White;
				this.labelPhaseE4.ForeColor = Color.Black;
				this.labelPhaseE4.Location = new System.Drawing.Point(125, 1026);
				this.labelPhaseE4.Name = "LabelPhaseE4";
				this.labelPhaseE4.Size = new System.Drawing.Size(60, 20);
				this.labelPhaseE4.TabIndex = 6;
				this.labelPhaseE4.Text = "Label";
				this.labelPhaseE4.Visible=false;
				this.Controls.Add(this.labelPhaseE4);

				this.labelPhaseI1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhaseI1.BackColor = Color.White;
				this.labelPhaseI1.ForeColor = Color.Black;
				this.labelPhaseI1.Location = new System.Drawing.Point(125, 1026);
				this.labelPhaseI1.Name = "LabelPhaseI1";
				this.labelPhaseI1.Size = new System.Drawing.Size(60, 20);
				this.labelPhaseI1.TabIndex = 6;
				this.labelPhaseI1.Text = "Label";
				this.labelPhaseI1.Visible=false;
				this.Controls.Add(this.labelPhaseI1);

				this.labelPhaseI2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhaseI2.BackColor = Color.White;
				this.labelPhaseI2.ForeColor = Color.Black;
				this.labelPhaseI2.Location = new System.Drawing.Point(125, 1026);
				this.labelPhaseI2.Name = "LabelPhaseI2";
				this.labelPhaseI2.Size = new System.Drawing.Size(60, 20);
				this.labelPhaseI2.TabIndex = 6;
				this.labelPhaseI2.Text = "Label";
				this.labelPhaseI2.Visible=false;
				this.Controls.Add(this.labelPhaseI2);

				this.labelPhaseI3.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhaseI3.BackColor = Color.White;
				this.labelPhaseI3.ForeColor = Color.Black;
				this.labelPhaseI3.Location = new System.Drawing.Point(125, 1026);
				this.labelPhaseI3.Name = "LabelPhaseI3";
				this.labelPhaseI3.Size = new System.Drawing.Size(60, 20);
				this.labelPhaseI3.TabIndex = 6;
				this.labelPhaseI3.Text = "Label";
				this.labelPhaseI3.Visible=false;
				this.Controls.Add(this.labelPhaseI3);

				this.labelPhaseI4.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelPhaseI4.BackColor = Color.White;
				this.labelPhaseI4.ForeColor = Color.Black;
				this.labelPhaseI4.Location = new System.Drawing.Point(125, 1026);
				this.labelPhaseI4.Name = "LabelPhaseI4";
				this.labelPhaseI4.Size = new System.Drawing.Size(60, 20);
				this.labelPhaseI4.TabIndex = 6;
				this.labelPhaseI4.Text = "Label";
				this.labelPhaseI4.Visible=false;
				this.Controls.Add(this.labelPhaseI4);

				this.labelFrequencyE1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelFrequencyE1.BackColor = Color.White;
				this.labelFrequencyE1.ForeColor = Color.Black;
				this.labelFrequencyE1.Location = new System.Drawing.Point(125, 1026);
				this.labelFrequencyE1.Name = "LabelFrequencyE1";
				this.labelFrequencyE1.Size = new System.Drawing.Size(60, 20);
				this.labelFrequencyE1.TabIndex = 6;
				this.labelFrequencyE1.Text = "Label";
				this.labelFrequencyE1.Visible=false;
				this.Controls.Add(this.labelFrequencyE1);

				this.labelFrequencyE2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelFrequencyE2.BackColor = Color.White;
 				this.labelFrequencyE2.ForeColor = Color.Black;
  			this.labelFrequencyE2.Location = new System.Drawing.Point(125, 1026);
				this.labelFrequencyE2.Name = "LabelFrequencyE2";
				this.labelFrequencyE2.Size = new System.Drawing.Size(60, 20);
				this.labelFrequencyE2.TabIndex = 6;
				this.labelFrequencyE2.Text = "Label";
				this.labelFrequencyE2.Visible=false;
				this.Controls.Add(this.labelFrequencyE2);

				this.labelFrequencyE3.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelFrequencyE3.BackColor = Color.White;
  			this.labelFrequencyE3.ForeColor = Color.Black;
  			this.labelFrequencyE3.Location = new System.Drawing.Point(125, 1026);
				this.labelFrequencyE3.Name = "LabelFrequencyE3";
				this.labelFrequencyE3.Size = new System.Drawing.Size(60, 20);
				this.labelFrequencyE3.TabIndex = 6;
				this.labelFrequencyE3.Text = "Label";
				this.labelFrequencyE3.Visible=false;
				this.Controls.Add(this.labelFrequencyE3);

				this.labelFrequencyE4.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelFrequencyE4.BackColor = Color.White;
  			this.labelFrequencyE4.ForeColor = Color.Black;
  			this.labelFrequencyE4.Location = new System.Drawing.Point(125, 1026);
				this.labelFrequencyE4.Name = "LabelFrequencyE4";
				this.labelFrequencyE4.Size = new System.Drawing.Size(60, 20);
				this.labelFrequencyE4.TabIndex = 6;
				this.labelFrequencyE4.Text = "Label";
				this.labelFrequencyE4.Visible=false;
				this.Controls.Add(this.labelFrequencyE4);

				this.labelFrequencyI1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelFrequencyI1.BackColor = Color.White;
 				this.labelFrequencyI1.ForeColor = Color.Black;
  			this.labelFrequencyI1.Location = new System.Drawing.Point(125, 1026);
				this.labelFrequencyI1.Name = "LabelFrequencyI1";
				this.labelFrequencyI1.Size = new System.Drawing.Size(60, 20);
				this.labelFrequencyI1.TabIndex = 6;
				this.labelFrequencyI1.Text = "Label";
				this.labelFrequencyI1.Visible=false;
				this.Controls.Add(this.labelFrequencyI1);

				this.labelFrequencyI2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelFrequencyI2.BackColor = Color.White;
  			this.labelFrequencyI2.ForeColor = Color.Black;
  			this.labelFrequencyI2.Location = new System.Drawing.Point(125, 1026);
				this.labelFrequencyI2.Name = "LabelFrequencyI2";
				this.labelFrequencyI2.Size = new System.Drawing.Size(60, 20);
				this.labelFrequencyI2.TabIndex = 6;
				this.labelFrequencyI2.Text = "Label";
				this.labelFrequencyI2.Visible=false;
				this.Controls.Add(this.labelFrequencyI2);

				this.labelFrequencyI3.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelFrequencyI3.BackColor = Color.White;
  			this.labelFrequencyI3.ForeColor = Color.Black;
  			this.labelFrequencyI3.Location = new System.Drawing.Point(125, 1026);
				this.labelFrequencyI3.Name = "LabelFrequencyI3";
				this.labelFrequencyI3.Size = new System.Drawing.Size(60, 20);
				this.labelFrequencyI3.TabIndex = 6;
				this.labelFrequencyI3.Text = "Label";
				this.labelFrequencyI3.Visible=false;
				this.Controls.Add(this.labelFrequencyI3);

				this.labelFrequencyI4.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
				this.labelFrequencyI4.BackColor = Color.White;
  			this.labelFrequencyI4.ForeColor = Color.Black;
  			this.labelFrequencyI4.Location = new System.Drawing.Point(125, 1026);
				this.labelFrequencyI4.Name = "LabelFrequencyI4";
				this.labelFrequencyI4.Size = new System.Drawing.Size(60, 20);
				this.labelFrequencyI4.TabIndex = 6;
				this.labelFrequencyI4.Text = "Label";
				this.labelFrequencyI4.Visible=false;
				this.Controls.Add(this.labelFrequencyI4);

			}

			/// <summary>
			/// Handles every phasor, scale and reference setting. The diagram height is recomputed
			/// first on every call; the rest runs only when no other call is under way.
			/// </summary>
			private void OnSettingsChanged (object sender, EventArgs e) 
			{
				LVPhasorModule modPhasor=LVPhasor.GetApp().Module;
				LVCommonSettings settings=LVPhasor.GetApp().Module.Settings;
				

				// Controller instance chosen by module9063Index. It is fetched even when the
				// change needs no call to it.
				RaltaLia.AcqInterfaces.IFactory factory=	modPhasor.AcqFactory;
				IEmsDaiController phasorEms9063=(IEmsDaiController)
				factory.GetMultiInstanceOf(typeof(IEmsDaiController),module9063Index);

				int phasor1=(int)LVPhasorModuleSettings.Setting.Phasor1;
				int phasor2=(int)LVPhasorModuleSettings.Setting.Phasor2;
				int phasor3=(int)LVPhasorModuleSettings.Setting.Phasor3;
				int phasor4=(int)LVPhasorModuleSettings.Setting.Phasor4;
				int phasor5=(int)LVPhasorModuleSettings.Setting.Phasor5;
				int phasor6=(int)LVPhasorModuleSettings.Setting.Phasor6;
				int phasor7=(int)LVPhasorModuleSettings.Setting.Phasor7;
				int phasor8=(int)LVPhasorModuleSettings.Setting.Phasor8;
				int vdiv=(int)LVPhasorModuleSettings.Setting.VoltDiv;
				int cdiv=(int)LVPhasorModuleSettings.Setting.CurrentDiv;
				// Table height below the diagram is 30 for the title row plus 20 per phasor whose
				// setting is 1. Example: three phasors on give 30 + 60 = 90, so a client area 1000
				// high leaves 910 for the diagram.
				int titreheight=30;
				int phasorheight=20;
				
				// With all eight switches at 0 the titles are hidden and the diagram takes the
				// whole client area.
				if ((int)modPhasor.Settings[phasor1].Value==0 && 
					(int)modPhasor.Settings[phasor2].Value==0 && 
					(int)modPhasor.Settings[phasor3].Value==0 && 
					(int)modPhasor.Settings[phasor4].Value==0 && 
					(int)modPhasor.Settings[phasor5].Value==0 && 
					(int)modPhasor.Settings[phasor6].Value==0 && 
					(int)modPhasor.Settings[phasor7].Value==0 && 
					(int)modPhasor.Settings[phasor8].Value==0)
				{			
					labelPhasorTitle.Visible=false;
					labelPhaseTitle.Visible=false;
					labelFrequencyTitle.Visible=false;
					labelACTitle.Visible=false;
					graphicPanel.Size = new Size(ClientSize.Width, ClientSize.Height);
				}
				else
				{
					labelPhasorTitle.Visible=true;
					labelPhaseTitle.Visible=true;
					labelFrequencyTitle.Visible=true;
					labelACTitle.Visible=true;
					

					if ((int)modPhasor.Settings[phasor1].Value==1)
					{
						titreheight+=phasorheight;
					}
					if ((int)modPhasor.Settings[phasor2].Value==1)
					{
						titreheight+=phasorheight;
					}
					if ((int)modPhasor.Settings[phasor3].Value==1)
					{
						titreheight+=phasorheight;
					}
					if ((int)modPhasor.Settings[phasor4].Value==1)
					{
						titreheight+=phasorheight;
					}
					if ((int)modPhasor.Settings[phasor5].Value==1)
					{
						titreheight+=phasorheight;
					}
					if ((int)modPhasor.Settings[phasor6].Value==1)
					{
						titreheight+=phasorheight;
					}
					if ((int)modPhasor.Settings[phasor7].Value==1)
					{
						titreheight+=phasorheight;
					}
					if ((int)modPhasor.Settings[phasor8].Value==1)
					{
						titreheight+=phasorheight;
					}
					// ClientSize is read at the moment of the change; OnResize does not redo this
					// subtraction.
					graphicPanel.Size = new Size(ClientSize.Width, ClientSize.Height - titreheight);
				}
				
				// Re-entry guard, set to false below and back to true only at the end. A change
				// raised while this run is busy gets the resize above and nothing else.
				if(doSettingChanged==false)
					return;

				doSettingChanged=false;

				// The sender must be an LVSetting whose Id belongs to the phasor settings; the
				// color settings go to ChangeColors instead.
				switch (((LVPhasorModuleSettings.Setting)((LVSetting)sender).Id))
				{
					case LVPhasorModuleSettings.Setting.Phasor1:
						// The input is switched off only when this phasor is off and is not the
						// reference (index 0 here). Switching a phasor on sends nothing to the
						// controller from this handler.
						if((int)settings[(int)LVPhasorModuleSettings.Setting.RefPhasor].Value!=0)
						{
							if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor1].Value==OnOffEnumFullText.OFF)
								phasorEms9063.SetPhasorInput(0,OnOffEnumFullText.OFF);
						}
						// The row's labels follow the switch and are visible only for value 1.
						labelPhasorE1.Visible = ((int)modPhasor.Settings[phasor1].Value==1);
						labelACE1.Visible = ((int)modPhasor.Settings[phasor1].Value==1);
						labelFrequencyE1.Visible = ((int)modPhasor.Settings[phasor1].Value==1);
						labelPhaseE1.Visible = ((int)modPhasor.Settings[phasor1].Value==1);
						break;

					case LVPhasorModuleSettings.Setting.Phasor2:
						// Same rule for E2; each case compares the reference against its own
						// index, here 1.
						if((int)settings[(int)LVPhasorModuleSettings.Setting.RefPhasor].Value!=1)
						{
							if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor2].Value==OnOffEnumFullText.OFF)
								phasorEms9063.SetPhasorInput(1,OnOffEnumFullText.OFF);
						}
						labelPhasorE2.Visible = ((int)modPhasor.Settings[phasor2].Value==1);
						labelACE2.Visible = ((int)modPhasor.Settings[phasor2].Value==1);
						labelFrequencyE2.Visible = ((int)modPhasor.Settings[phasor2].Value==1);
						labelPhaseE2.Visible = ((int)modPhasor.Settings[phasor2].Value==1);
						break;

					case LVPhasorModuleSettings.Setting.Phasor3:
						if((int)settings[(int)LVPhasorModuleSettings.Setting.RefPhasor].Value!=2)
						{
							if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor3].Value==OnOffEnumFullText.OFF)
								phasorEms9063.SetPhasorInput(2,OnOffEnumFullText.OFF);
						}
						labelPhasorE3.Visible = ((int)modPhasor.Settings[phasor3].Value==1);
						labelACE3.Visible = ((int)modPhasor.Settings[phasor3].Value==1);
						labelFrequencyE3.Visible = ((int)modPhasor.Settings[phasor3].Value==1);
						labelPhaseE3.Visible = ((int)modPhasor.Settings[phasor3].Value==1);
						break;

					case LVPhasorModuleSettings.Setting.Phasor4:
						if((int)settings[(int)LVPhasorModuleSettings.Setting.RefPhasor].Value!=3)
						{
							if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor4].Value==OnOffEnumFullText.OFF)
								phasorEms9063.SetPhasorInput(3,OnOffEnumFullText.OFF);
						}
						labelPhasorE4.Visible = ((int)modPhasor.Settings[phasor4].Value==1);
						labelACE4.Visible = ((int)modPhasor.Settings[phasor4].Value==1);
						labelFrequencyE4.Visible = ((int)modPhasor.Settings[phasor4].Value==1);
						labelPhaseE4.Visible = ((int)modPhasor.Settings[phasor4].Value==1);
						break;

					case LVPhasorModuleSettings.Setting.Phasor5:
						if((int)settings[(int)LVPhasorModuleSettings.Setting.RefPhasor].Value!=4)
						{
							if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor5].Value==OnOffEnumFullText.OFF)
								phasorEms9063.SetPhasorInput(4,OnOffEnumFullText.OFF);
						}

						// Phasor5 to Phasor8 drive the I1 to I4 rows.
						labelPhasorI1.Visible = ((int)modPhasor.Settings[phasor5].Value==1);
						labelACI1.Visible = ((int)modPhasor.Settings[phasor5].Value==1);
						labelFrequencyI1.Visible = ((int)modPhasor.Settings[phasor5].Value==1);
						labelPhaseI1.Visible = ((int)modPhasor.Settings[phasor5].Value==1);
						break;

					case LVPhasorModuleSettings.Setting.Phasor6:
						if((int)settings[(int)LVPhasorModuleSettings.Setting.RefPhasor].Value!=5)
						{
							if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor6].Value==OnOffEnumFullText.OFF)
								phasorEms9063.SetPhasorInput(5,OnOffEnumFullText.OFF);
						}

						labelPhasorI2.Visible = ((int)modPhasor.Settings[phasor6].Value==1);
						labelACI2.Visible = ((int)modPhasor.Settings[phasor6].Value==1);
						labelFrequencyI2.Visible = ((int)modPhasor.Settings[phasor6].Value==1);
						labelPhaseI2.Visible = ((int)modPhasor.Settings[phasor6].Value==1);
						break;

					case LVPhasorModuleSettings.Setting.Phasor7:
						if((int)settings[(int)LVPhasorModuleSettings.Setting.RefPhasor].Value!=6)
						{
							if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor7].Value==OnOffEnumFullText.OFF)
								phasorEms9063.SetPhasorInput(6,OnOffEnumFullText.OFF);
						}

						labelPhasorI3.Visible = ((int)modPhasor.Settings[phasor7].Value==1);
						labelACI3.Visible = ((int)modPhasor.Settings[phasor7].Value==1);
						labelFrequencyI3.Visible = ((int)modPhasor.Settings[phasor7].Value==1);
						labelPhaseI3.Visible = ((int)modPhasor.Settings[phasor7].Value==1);
						break;

					case LVPhasorModuleSettings.Setting.Phasor8:
						if((int)settings[(int)LVPhasorModuleSettings.Setting.RefPhasor].Value!=7)
						{
							if((OnOffEnumFullText)settings[(int)LVPhasorModuleSettings.Setting.Phasor8].Value==OnOffEnumFullText.OFF)
								phasorEms9063.SetPhasorInput(7,OnOffEnumFullText.OFF);
						}

						labelPhasorI4.Visible = ((int)modPhasor.Settings[phasor8].Value==1);
						labelACI4.Visible = ((int)modPhasor.Settings[phasor8].Value==1);
						labelFrequencyI4.Visible = ((int)modPhasor.Settings[phasor8].Value==1);
						labelPhaseI4.Visible = ((int)modPhasor.Settings[phasor8].Value==1);
						break;

					// Only the six listed values change Vdivision; any other value leaves the
					// previous scale in place.
					case LVPhasorModuleSettings.Setting.VoltDiv:
						switch ((int)modPhasor.Settings[vdiv].Value)
						{
							case 2000:
								Vdivision=2000;
								break;
							case 5000:
								Vdivision=5000;
								break;
							case 10000:
								Vdivision=10000;
								break;
							case 20000:
								Vdivision=20000;
								break;
							case 50000:
								Vdivision=50000;
								break;
							case 100000:
								Vdivision=100000;
								break;
							default:
								break;
						}
						break;

			
					// The current scale follows the same rule: six accepted values, and any other
					// is ignored.
					case LVPhasorModuleSettings.Setting.CurrentDiv:
						switch ((int)modPhasor.Settings[cdiv].Value)
						{
							case 100:
								Adivision=100;
								break;
							case 200:
								Adivision=200;
								break;
							case 500:
								Adivision=500;
								break;
							case 1000:
								Adivision=1000;
								break;
							case 2000:
								Adivision=2000;
								break;
							case 5000:
								Adivision=5000;
								break;
							default:
								break;
						}
						break;

					// A new reference changes no state here. The angles are rebased only at the
					// next UpdateData, so the redraw below still shows them relative to the
					// previous reference.
					case LVPhasorModuleSettings.Setting.RefPhasor:
						break;
				}
				// Labels are placed and refilled, and the diagram is rebuilt with the possibly new
				// scales before the guard is released.
				DisplayLabels();
				RefreshLabels();
				DrawPhasors();
				this.Refresh();
				doSettingChanged=true;
			}

			/// <summary>
			/// Function to initial draw the Phasor using the graphic panel and the class Graphic_Phasor
			/// </summary>
			private void DrawPhasors()
			{
				//Drawing of the phasors

				for (int index=0; index<4; index++)
				{
					// Example: VoltDiv 5000 and CurrentDiv 200 give divisions of 5000 for E1–E4
					// and 200 for I1–I4.
					divisions[index]=Vdivision;
					divisions[index+4]=Adivision;
				}
		
				// Removing the previous LVGraphicPhasor first keeps a single diagram on the main
				// panel. The new one is built from the current arrays and label color.
				graphicPanel.RemoveDrawableFromPanel(typeof(LVGraphicPhasor), RaltaLia.Windows.Forms.Orientation.MAIN);
				graphicPanel.AddDrawableToPanel(new LVGraphicPhasor(amplitudes, angles, divisions, couleurs, graph), RaltaLia.Windows.Forms.Orientation.MAIN); 
			}

			private void OnClosing(object sender, FormClosingEventArgs e)
			{
				// Only a close started by the user is cancelled, so the window stays docked;
				// closes for other reasons go ahead.
				if(CloseReason.UserClosing==e.CloseReason)
				{
					e.Cancel=true;
				}
			}

			private void ChangeColors (object sender, EventArgs e) 
			{
				
				// Only the trace colors have cases. A LabelPhasor or BackgroundPhasor change
				// matches none, and both are reread below on every call anyway.
				switch ((int)((LVSetting)sender).Id)
				{
					case (int)LVPhasorColorModuleSettings.Setting.E1:
						// The color is read back from the setting rather than from the event
						// arguments, so the stored setting value is what gets drawn.
						couleurs[0]=(Color)LVPhasor.GetApp().Module.ColorSettings[LVPhasorColorModuleSettings.Setting.E1].Value;
						break;
					case (int)LVPhasorColorModuleSettings.Setting.E2:
						couleurs[1]=(Color)LVPhasor.GetApp().Module.ColorSettings[LVPhasorColorModuleSettings.Setting.E2].Value;
						break;
					case (int)LVPhasorColorModuleSettings.Setting.E3:
						couleurs[2]=(Color)LVPhasor.GetApp().Module.ColorSettings[LVPhasorColorModuleSettings.Setting.E3].Value;
						break;
					case (int)LVPhasorColorModuleSettings.Setting.E4:
						couleurs[3]=(Color)LVPhasor.GetApp().Module.ColorSettings[LVPhasorColorModuleSettings.Setting.E4].Value;
						break;
					case (int)LVPhasorColorModuleSettings.Setting.I1:
						couleurs[4]=(Color)LVPhasor.GetApp().Module.ColorSettings[LVPhasorColorModuleSettings.Setting.I1].Value;
						break;
					case (int)LVPhasorColorModuleSettings.Setting.I2:
						couleurs[5]=(Color)LVPhasor.GetApp().Module.ColorSettings[LVPhasorColorModuleSettings.Setting.I2].Value;
						break;
					case (int)LVPhasorColorModuleSettings.Setting.I3:
						couleurs[6]=(Color)LVPhasor.GetApp().Module.ColorSettings[LVPhasorColorModuleSettings.Setting.I3].Value;
						break;
					case (int)LVPhasorColorModuleSettings.Setting.I4:
						couleurs[7]=(Color)LVPhasor.GetApp().Module.ColorSettings[LVPhasorColorModuleSettings.Setting.I4].Value;
						break;
				}
				// graph colors the title text and is passed to the diagram. fond paints all five
				// panel areas, the window and every label background.
				graph=(Color)LVPhasor.GetApp().Module.ColorSettings[LVPhasorColorModuleSettings.Setting.LabelPhasor].Value;
				Color fond=(Color)LVPhasor.GetApp().Module.ColorSettings[LVPhasorColorModuleSettings.Setting.BackgroundPhasor].Value;

				graphicPanel.MainPanelcolor=fond;
				graphicPanel.WestPanelcolor=fond;
				graphicPanel.SouthPanelcolor=fond;
				graphicPanel.NorthPanelcolor=fond;
				graphicPanel.EastPanelcolor=fond;
				this.BackColor=fond;

				// Titles take the label color; the data labels get their text colors from couleurs
				// in RefreshLabels.
				labelACTitle.ForeColor=graph;
				labelFrequencyTitle.ForeColor=graph;
				labelPhaseTitle.ForeColor=graph;
				labelPhasorTitle.ForeColor=graph;
				labelACTitle.BackColor=fond;
				labelFrequencyTitle.BackColor=fond;
				labelPhaseTitle.BackColor=fond;
				labelPhasorTitle.BackColor=fond;
	
				labelACE1.BackColor=fond;
				labelACE2.BackColor=fond;
				labelACE3.BackColor=fond;
				labelACE4.BackColor=fond;
				labelACI1.BackColor=fond;
				labelACI2.BackColor=fond;
				labelACI3.BackColor=fond;
				labelACI4.BackColor=fond;

				labelFrequencyE1.BackColor=fond;
				labelFrequencyE2.BackColor=fond;
				labelFrequencyE3.BackColor=fond;
				labelFrequencyE4.BackColor=fond;
				labelFrequencyI1.BackColor=fond;
				labelFrequencyI2.BackColor=fond;
				labelFrequencyI3.BackColor=fond;
				labelFrequencyI4.BackColor=fond;

				labelPhaseE1.BackColor=fond;
				labelPhaseE2.BackColor=fond;
				labelPhaseE3.BackColor=fond;
				labelPhaseE4.BackColor=fond;
				labelPhaseI1.BackColor=fond;
				labelPhaseI2.BackColor=fond;
				labelPhaseI3.BackColor=fond;
				labelPhaseI4.BackColor=fond;

				labelPhasorE1.BackColor=fond;
				labelPhasorE2.BackColor=fond;
				labelPhasorE3.BackColor=fond;
				labelPhasorE4.BackColor=fond;
				labelPhasorI1.BackColor=fond;
				labelPhasorI2.BackColor=fond;
				labelPhasorI3.BackColor=fond;
				labelPhasorI4.BackColor=fond;


				// The diagram is rebuilt so that new trace and label colors reach LVGraphicPhasor.
				DrawPhasors();
				DisplayLabels();
				RefreshLabels();
				this.Refresh();
			}

			/// <summary>
			/// Places the table below the diagram, with four columns at fixed fractions of the
			/// panel width, the titles at the panel's bottom edge and one 20-pixel step per visible
			/// row.
			/// </summary>
			private void DisplayLabels()
			{
				int width;
				int xcol1;
				int xcol2;
				int height;
				int gap;


				width = graphicPanel.Size.Width;
				// Example: a width of 1000 gives a column step of 150 and a left margin of (1000 -
				// 550) / 2 = 225, so the columns sit at 225, 375, 525 and 675.
				xcol1 = (int)(width*0.15);
				xcol2 = (int)((width-(width*0.55))/2);
			    // The panel sits at the window's top-left corner, so its height is also the y just
			    // under the diagram where the title row goes.
			    height = graphicPanel.Size.Height;
				gap=20;


				labelPhasorTitle.Location = new Point(xcol2 , height);
				labelACTitle.Location = new Point(xcol2 + xcol1 , height); 
				labelPhaseTitle.Location = new Point(xcol2 + xcol1 * 2 , height); 
				labelFrequencyTitle.Location = new Point(xcol2 + xcol1 * 3, height); 


				// Rows stack only for visible phasors, so a hidden one leaves no gap and keeps its
				// old position. The visibility of the name label decides for the whole row.
				if (labelPhasorE1.Visible)
				{
					height=height+gap;
					labelPhasorE1.Location = new Point(xcol2 , height); 
					labelACE1.Location = new Point(xcol2 + xcol1 , height); 
					labelPhaseE1.Location = new Point(xcol2 + 2 * xcol1 , height); 
					labelFrequencyE1.Location = new Point(xcol2 +3 * xcol1 , height); 
				}
				
				if (labelPhasorE2.Visible)
				{
					height=height+gap;
					labelPhasorE2.Location = new Point(xcol2 , height); 
					labelACE2.Location = new Point(xcol2 + xcol1 , height); 
					labelPhaseE2.Location = new Point(xcol2 + 2 * xcol1 , height); 
					labelFrequencyE2.Location = new Point(xcol2 +3 * xcol1 , height); 
				}
				
				if (labelPhasorE3.Visible)
				{
					height=height+gap;
					labelPhasorE3.Location = new Point(xcol2 , height); 
					labelACE3.Location = new Point(xcol2 + xcol1 , height); 
					labelPhaseE3.Location = new Point(xcol2 + 2 * xcol1 , height); 
					labelFrequencyE3.Location = new Point(xcol2 +3 * xcol1 , height); 
				}

				if (labelPhasorE4.Visible)
				{
					height=height+gap;
					labelPhasorE4.Location = new Point(xcol2 , height); 
					labelACE4.Location = new Point(xcol2 + xcol1 , height); 
					labelPhaseE4.Location = new Point(xcol2 + 2 * xcol1 , height); 
					labelFrequencyE4.Location = new Point(xcol2 +3 * xcol1 , height); 
				}

				if (labelPhasorI1.Visible)
				{
					height=height+gap;
					labelPhasorI1.Location = new Point(xcol2 , height); 
					labelACI1.Location = new Point(xcol2 + xcol1 , height); 
					labelPhaseI1.Location = new Point(xcol2 + 2 * xcol1 , height); 
					labelFrequencyI1.Location = new Point(xcol2 +3 * xcol1 , height); 
				}
				
				if (labelPhasorI2.Visible)
				{
					height=height+gap;
					labelPhasorI2.Location = new Point(xcol2 , height); 
					labelACI2.Location = new Point(xcol2 + xcol1 , height); 
					labelPhaseI2.Location = new Point(xcol2 + 2 * xcol1 , height); 
					labelFrequencyI2.Location = new Point(xcol2 +3 * xcol1 , height); 
				}
				
				if (labelPhasorI3.Visible)
				{
					height=height+gap;
					labelPhasorI3.Location = new Point(xcol2 , height); 
					labelACI3.Location = new Point(xcol2 + xcol1 , height); 
					labelPhaseI3.Location = new Point(xcol2 + 2 * xcol1 , height); 
					labelFrequencyI3.Location = new Point(xcol2 +3 * xcol1 , height); 
				}

				if (labelPhasorI4.Visible)
				{
					height=height+gap;
					labelPhasorI4.Location = new Point(xcol2 , height); 
					labelACI4.Location = new Point(xcol2 + xcol1 , height); 
					labelPhaseI4.Location = new Point(xcol2 + 2 * xcol1 , height); 
					labelFrequencyI4.Location = new Point(xcol2 +3 * xcol1 , height); 
				}
			}

			/// <summary>
			/// Refills every data label from the arrays and recolors it from couleurs, whether
			/// visible or not. Values are rounded to two decimals and shown with two, in the
			/// current culture's format; for example, 229.996 becomes 230.00.
			/// </summary>
			private void RefreshLabels()
			{
				// Défini le contenu et la couleur des labels du panel
				labelACE1.Text = String.Format("{0:F2}",Math.Round(amplitudes[0],2));
				labelACE2.Text = String.Format("{0:F2}",Math.Round(amplitudes[1],2));
				labelACE3.Text = String.Format("{0:F2}",Math.Round(amplitudes[2],2));
				labelACE4.Text = String.Format("{0:F2}",Math.Round(amplitudes[3],2));
				labelACI1.Text = String.Format("{0:F2}",Math.Round(amplitudes[4],2));
				labelACI2.Text = String.Format("{0:F2}",Math.Round(amplitudes[5],2));
				labelACI3.Text = String.Format("{0:F2}",Math.Round(amplitudes[6],2));
				labelACI4.Text = String.Format("{0:F2}",Math.Round(amplitudes[7],2));

				labelPhaseE1.Text = String.Format("{0:F2}",Math.Round(angles[0],2));
				labelPhaseE2.Text = String.Format("{0:F2}",Math.Round(angles[1],2));
				labelPhaseE3.Text = String.Format("{0:F2}",Math.Round(angles[2],2));
				labelPhaseE4.Text = String.Format("{0:F2}",Math.Round(angles[3],2));
				labelPhaseI1.Text = String.Format("{0:F2}",Math.Round(angles[4],2));
				labelPhaseI2.Text = String.Format("{0:F2}",Math.Round(angles[5],2));
				labelPhaseI3.Text = String.Format("{0:F2}",Math.Round(angles[6],2));
				labelPhaseI4.Text = String.Format("{0:F2}",Math.Round(angles[7],2));

				labelFrequencyE1.Text=String.Format("{0:F2}",Math.Round(frequencies[0],2));
				labelFrequencyE2.Text=String.Format("{0:F2}",Math.Round(frequencies[1],2));
				labelFrequencyE3.Text=String.Format("{0:F2}",Math.Round(frequencies[2],2));
				labelFrequencyE4.Text=String.Format("{0:F2}",Math.Round(frequencies[3],2));
				labelFrequencyI1.Text=String.Format("{0:F2}",Math.Round(frequencies[4],2));
				labelFrequencyI2.Text=String.Format("{0:F2}",Math.Round(frequencies[5],2));
				labelFrequencyI3.Text=String.Format("{0:F2}",Math.Round(frequencies[6],2));
				labelFrequencyI4.Text=String.Format("{0:F2}",Math.Round(frequencies[7],2));


				// Row i of the table takes couleurs[i], matching the color of that phasor's trace
				// in the diagram.
				labelACE1.ForeColor = couleurs[0];
				labelACE2.ForeColor = couleurs[1];
				labelACE3.ForeColor = couleurs[2];
				labelACE4.ForeColor = couleurs[3];
				labelACI1.ForeColor = couleurs[4];
				labelACI2.ForeColor = couleurs[5];
				labelACI3.ForeColor = couleurs[6];
				labelACI4.ForeColor = couleurs[7];

				labelPhaseE1.ForeColor = couleurs[0];
				labelPhaseE2.ForeColor = couleurs[1];
				labelPhaseE3.ForeColor = couleurs[2];
				labelPhaseE4.ForeColor = couleurs[3];
				labelPhaseI1.ForeColor = couleurs[4];
				labelPhaseI2.ForeColor = couleurs[5];
				labelPhaseI3.ForeColor = couleurs[6];
				labelPhaseI4.ForeColor = couleurs[7];

				labelFrequencyE1.ForeColor = couleurs[0];
				labelFrequencyE2.ForeColor = couleurs[1];
				labelFrequencyE3.ForeColor = couleurs[2];
				labelFrequencyE4.ForeColor = couleurs[3];
				labelFrequencyI1.ForeColor = couleurs[4];
				labelFrequencyI2.ForeColor = couleurs[5];
				labelFrequencyI3.ForeColor = couleurs[6];
				labelFrequencyI4.ForeColor = couleurs[7];

				labelPhasorE1.ForeColor = couleurs[0];
				labelPhasorE2.ForeColor = couleurs[1];
				labelPhasorE3.ForeColor = couleurs[2];
				labelPhasorE4.ForeColor = couleurs[3];
				labelPhasorI1.ForeColor = couleurs[4];
				labelPhasorI2.ForeColor = couleurs[5];
				labelPhasorI3.ForeColor = couleurs[6];
				labelPhasorI4.ForeColor = couleurs[7];
			}

			/// <summary>
			/// Only the labels are repositioned on resize. The panel follows through its anchors,
			/// and the table height computed in OnSettingsChanged is not recomputed here.
			/// </summary>
			protected override void OnResize(EventArgs e)
			{
				base.OnResize(e);
				DisplayLabels();
				RefreshLabels();
			}

		#endregion
		}
}
