/*
 * Wizard page that collects a library name and a library type chosen from a fixed list of
 * component types. DoDataExchange(false) loads the wizard's name and type into the controls.
 * DoDataExchange(true) validates them, writes the trimmed name and the parsed type back to the
 * wizard, and asks the system to add the library, storing the new container on the wizard. The
 * Next/Finish button follows the validator's invalid count whenever either control changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuataTro.DocumentView;
using QuataTro.Automation;
using QuataTro.Util;

namespace QuataTro.UI.Library
{
	public class Page1 : QuataTro.Util.WizardPage
	{
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private QuataTro.Util.ValidatorEx m_Validator;
		private System.Windows.Forms.ErrorProvider m_ErrorProvider;
		private System.Windows.Forms.ComboBox m_TypeComboBox;
		private string[] m_Types;
		public Page1(LibraryComponentWizard wiz) : base(wiz)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Add our own initialization code after the call to InitializeComponent
			Title = "Library Name and Type";

			// The combo items are the enum members' names, so Enum.Parse in DoDataExchange can
			// turn the selected text back into a ComponentType.
			m_Types = new string [] {ComponentType.cShapeLibrary.ToString(),
									 ComponentType.cGraphicLibrary.ToString(),
									 ComponentType.cDataLibrary.ToString(),
									 ComponentType.cMethodLibrary.ToString(),
									 ComponentType.cComponentParamDefLibrary.ToString(),
									 ComponentType.cFunctionLibrary.ToString(),
									 ComponentType.cScriptFunctionLibrary.ToString(),
									 ComponentType.ctPhysical.ToString()};
			// construct combo

			foreach (string t in m_Types)
			{
				m_TypeComboBox.Items.Add (t);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_TypeComboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.m_Validator = new QuataTro.Util.ValidatorEx();
			this.m_ErrorProvider = new System.Windows.Forms.ErrorProvider();
			this.SuspendLayout();
			// 
			// m_TypeComboBox
			// 
			this.m_TypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_TypeComboBox.Location = new System.Drawing.Point(103, 84);
			m_Validator.SetMaxValue(this.m_TypeComboBox, "");
			m_Validator.SetMinValue(this.m_TypeComboBox, "");
			this.m_TypeComboBox.Name = "m_TypeComboBox";
			m_Validator.SetRequired(this.m_TypeComboBox, true);
			this.m_TypeComboBox.Size = new System.Drawing.Size(121, 21);
			this.m_TypeComboBox.TabIndex = 3;
			m_Validator.SetValidatorType(this.m_TypeComboBox, QuataTro.Util.ValidatorEx.ValidatorTypeEx.TextBox);
			this.m_TypeComboBox.SelectedIndexChanged += new System.EventHandler(this.textBoxName_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(34, 54);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(49, 14);
			this.label2.TabIndex = 0;
			this.label2.Text = "Name:";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(103, 51);
			m_Validator.SetMaxValue(this.textBoxName, "");
			m_Validator.SetMinValue(this.textBoxName, "");
			this.textBoxName.Name = "textBoxName";
			m_Validator.SetRequired(this.textBoxName, true);
			this.textBoxName.Size = new System.Drawing.Size(123, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Text = "";
			m_Validator.SetValidatorType(this.textBoxName, QuataTro.Util.ValidatorEx.ValidatorTypeEx.TextBox);
			this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(34, 87);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(49, 14);
			this.label3.TabIndex = 2;
			this.label3.Text = "Type:";
			// 
			// m_Validator
			// 
			m_Validator.Enabled = true;
			m_Validator.ErrorProvider = this.m_ErrorProvider;
			m_Validator.ValidateAllOnly = false;
			m_Validator.ValidateArray = false;
			// 
			// m_ErrorProvider
			// 
			this.m_ErrorProvider.ContainerControl = this;
			// 
			// Page1
			// 
			this.Controls.Add(this.m_TypeComboBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.label3);
			this.Name = "Page1";
			this.Size = new System.Drawing.Size(330, 279);
			this.ResumeLayout(false);

		}

		public override bool DoDataExchange(bool saveAndValidate)
		{
			base.DoDataExchange(saveAndValidate);
			if (!saveAndValidate)
			{
				textBoxName.Text = Descriptor.Name;
				// FindString matches by prefix; when the wizard's type is not in the list, index
				// is -1 and the current selection is left as it is.
				int index = m_TypeComboBox.FindString (Wizard.LibraryType.ToString());
				if (index >= 0)
				{
					m_TypeComboBox.SelectedIndex = index;
				}
				return true;
			}
			else
			{
				// Any control still flagged by the validator stops the page before anything is
				// written to the wizard.
				if (m_Validator.InvalidCount > 0)
				{
					return false;
				}
				try
				{
					// The blank check runs on the trimmed text, so a name of only spaces is blank.
					if (textBoxName.Text.Trim() == "")
					{
						throw new GEException (ExceptionResources.BlankName);
					}
					Descriptor.Name = textBoxName.Text.Trim();
					Wizard.LibraryType = (QuataTro.Automation.ComponentType) Enum.Parse (typeof (QuataTro.Automation.ComponentType),m_TypeComboBox.Text);
					try
					{
						Descriptor.LibraryType = Wizard.LibraryType;
						// A null result is turned into a GEException so it is reported by the same
						// inner handler as an error thrown by AddLibrary.
						LibraryContainer = Sys.AddLibrary (Descriptor);
						if (LibraryContainer == null)
						{
							throw new GEException (ExceptionResources.CannotCreateObject, "LibraryContainer");
						}
						LibraryContainer.LibraryType = Wizard.LibraryType;
						LibraryContainer.ProductVersion = Descriptor.Version;
					}
					catch (GEException GeE)
					{
						MessageBox.Show (this, GeE.Message, GlobalResources.Error, MessageBoxButtons.OK, 
										   MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
						// Unlike the outer handler, this path does not reset LibraryContainer to
						// null.
						return false;
					}
				}
				catch (GEException ge)
				{
					MessageBox.Show (this, ge.Message, GlobalResources.Error, MessageBoxButtons.OK,
									 MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
					// Reached for a blank name or a GEException raised before the inner try;
					// clears the wizard's container so none is kept.
					LibraryContainer = null;
					return false;
				}
			}
			return true;
		}

		public IComponentDescriptor Descriptor
		{
			get
			{
				return Wizard.Descriptor;
			}
		}

		public ISystem Sys
		{
			get
			{
				return Wizard.Sys;
			}
		}

		public QuataTro.Automation.ILibraryContainer LibraryContainer
		{
			get
			{
				return Wizard.LibraryContainer;
			}
			set
			{
				Wizard.LibraryContainer = value;
			}
		}

		private void textBoxName_TextChanged(object sender, System.EventArgs e)
		{
			// Name and type edits both refresh the button.
			Wizard.NextOrFinishButton.Enabled = (m_Validator.InvalidCount == 0);
		}

		/// <summary>
		/// Reads the base class's m_Wizard as a LibraryComponentWizard, giving access to
		/// Descriptor, Sys, LibraryType and LibraryContainer.
		/// </summary>
		public new LibraryComponentWizard Wizard
		{
			get
			{
				return (LibraryComponentWizard)m_Wizard;
			}
			set
			{
				m_Wizard = value;
			}
		}
	}
}
