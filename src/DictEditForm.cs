/*
 * Dialog for entering or changing one dictionary entry. On load it copies an existing Item into
 * the three text boxes, and OK writes the boxes back into Item, creating a new DictItem when none
 * was given.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;


namespace CHTutor
{
	public class DictEditForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtChars;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtPinyin;
		private System.Windows.Forms.TextBox txtDef;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnHelp;

		private DictItem item;
		public DictItem Item
		{
			get { return item; }
			set { item = value; }
		}
		
		private System.ComponentModel.Container components = null;

		public DictEditForm()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtDef = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtPinyin = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtChars = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnHelp = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.groupBox1.Controls.Add(this.txtDef);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.txtPinyin);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txtChars);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(248, 176);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Properties";
			// 
			// txtDef
			// 
			this.txtDef.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtDef.Location = new System.Drawing.Point(8, 144);
			this.txtDef.Name = "txtDef";
			this.txtDef.Size = new System.Drawing.Size(232, 20);
			this.txtDef.TabIndex = 6;
			this.txtDef.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 128);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(232, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "Definition: (use ; to separate multiple options)";
			// 
			// txtPinyin
			// 
			this.txtPinyin.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtPinyin.Location = new System.Drawing.Point(8, 96);
			this.txtPinyin.Name = "txtPinyin";
			this.txtPinyin.Size = new System.Drawing.Size(232, 20);
			this.txtPinyin.TabIndex = 4;
			this.txtPinyin.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(224, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Pinyin: (use ; to separate multiple options)";
			// 
			// txtChars
			// 
			this.txtChars.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.txtChars.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtChars.Location = new System.Drawing.Point(8, 40);
			this.txtChars.Name = "txtChars";
			this.txtChars.Size = new System.Drawing.Size(232, 29);
			this.txtChars.TabIndex = 1;
			this.txtChars.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Characters:";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.groupBox2.Controls.Add(this.btnHelp);
			this.groupBox2.Controls.Add(this.btnCancel);
			this.groupBox2.Controls.Add(this.btnOK);
			this.groupBox2.Location = new System.Drawing.Point(8, 184);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(248, 48);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			// 
			// btnHelp
			// 
			this.btnHelp.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnHelp.Location = new System.Drawing.Point(11, 16);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.TabIndex = 2;
			this.btnHelp.Text = "&Help";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(88, 16);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "&Cancel";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(165, 16);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// DictEditForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(264, 245);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.MaximumSize = new System.Drawing.Size(1600, 272);
			this.MinimumSize = new System.Drawing.Size(272, 272);
			this.Name = "DictEditForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DictEditForm";
			this.Load += new System.EventHandler(this.DictEditForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Runs when OK is clicked, and the button's DialogResult then closes the dialog. A new
		/// entry takes the next key from DictItem and is only left in Item; it is not added to
		/// DictDB here.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if(item == null)
			{
				item = new DictItem();
			}

			item.Characters = txtChars.Text;
			item.Pinyin = new StringList(txtPinyin.Text,';',true);
			item.Def = new StringList(txtDef.Text,';',false);
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(this,
				"Characters: the Chinese characters of the entry.\r\n" +
				"Pinyin: each syllable followed by its tone number 1-4, e.g. \"ni3 hao3\"; the dictionary shows the tones as marks.\r\n" +
				"Definition: the meanings of the entry.\r\n" +
				"Use ; to separate several options in Pinyin and Definition.",
				"Help");
		}

		/// <summary>
		/// The boxes show Display, so pinyin stored as ni3 appears with its tone mark, and OK then
		/// stores the box text as typed.
		/// </summary>
		private void DictEditForm_Load(object sender, System.EventArgs e)
		{
			if(item != null)
			{
				txtChars.Text = item.Characters;
				txtPinyin.Text = item.Pinyin.Display;
				txtDef.Text = item.Def.Display;
			}
		}
	}
}
