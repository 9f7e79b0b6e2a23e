/*
 * Loads favorite formula strings from favorites.ini in the application startup folder into a list
 * box, and lets the user delete, edit or add entries before writing the list back. Edit and Add
 * share one input mode: the text box and OK button appear while the other action buttons hide, and
 * the isediting flag tells OK whether to replace the selected item or append a new one. Changes
 * reach the file only when the save button is pressed. Both save and Cancel close the dialog with
 * DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace Siemens.Analyzer.Formula
{
	public class FormFavorites : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListBox Favoriteslbx;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button DelFavbtn;
		private System.Windows.Forms.Button AddFavbtn;
		private System.Windows.Forms.TextBox AddFavtxt;
		private System.Windows.Forms.Button Exitbtn;
		private System.Windows.Forms.Button OKbtn;
		private System.Windows.Forms.Button Editbtn;
		private System.Windows.Forms.Button Cancelbtn;
		/// <summary>
		/// Set by Editbtn_Click and cleared by AddFavbtn_Click; OKbtn_Click reads it to choose
		/// between replacing and appending.
		/// </summary>
		private bool isediting = false;

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (this.components != null)
					this.components.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.Favoriteslbx = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.DelFavbtn = new System.Windows.Forms.Button();
			this.AddFavbtn = new System.Windows.Forms.Button();
			this.AddFavtxt = new System.Windows.Forms.TextBox();
			this.Exitbtn = new System.Windows.Forms.Button();
			this.OKbtn = new System.Windows.Forms.Button();
			this.Editbtn = new System.Windows.Forms.Button();
			this.Cancelbtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Favoriteslbx
			// 
			this.Favoriteslbx.BackColor = System.Drawing.Color.LightCyan;
			this.Favoriteslbx.Font = new System.Drawing.Font("Siemens Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Favoriteslbx.FormattingEnabled = true;
			this.Favoriteslbx.HorizontalScrollbar = true;
			this.Favoriteslbx.ItemHeight = 12;
			this.Favoriteslbx.Location = new System.Drawing.Point(36, 35);
			this.Favoriteslbx.Name = "Favoriteslbx";
			this.Favoriteslbx.ScrollAlwaysVisible = true;
			this.Favoriteslbx.Size = new System.Drawing.Size(232, 124);
			this.Favoriteslbx.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Siemens Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(36, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "Stored Favorites";
			// 
			// DelFavbtn
			// 
			this.DelFavbtn.BackColor = System.Drawing.Color.Gainsboro;
			this.DelFavbtn.Font = new System.Drawing.Font("Siemens Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DelFavbtn.Location = new System.Drawing.Point(66, 175);
			this.DelFavbtn.Name = "DelFavbtn";
			this.DelFavbtn.Size = new System.Drawing.Size(169, 23);
			this.DelFavbtn.TabIndex = 2;
			this.DelFavbtn.Text = "Delete Selected Favorite";
			this.DelFavbtn.UseVisualStyleBackColor = false;
			this.DelFavbtn.Click += new System.EventHandler(this.DelFavbtn_Click);
			// 
			// AddFavbtn
			// 
			this.AddFavbtn.BackColor = System.Drawing.Color.Gainsboro;
			this.AddFavbtn.Font = new System.Drawing.Font("Siemens Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AddFavbtn.Location = new System.Drawing.Point(66, 233);
			this.AddFavbtn.Name = "AddFavbtn";
			this.AddFavbtn.Size = new System.Drawing.Size(169, 23);
			this.AddFavbtn.TabIndex = 3;
			this.AddFavbtn.Text = "Add New Favorite";
			this.AddFavbtn.UseVisualStyleBackColor = false;
			this.AddFavbtn.Click += new System.EventHandler(this.AddFavbtn_Click);
			// 
			// AddFavtxt
			// 
			this.AddFavtxt.Font = new System.Drawing.Font("Siemens Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.AddFavtxt.Location = new System.Drawing.Point(12, 281);
			this.AddFavtxt.Name = "AddFavtxt";
			this.AddFavtxt.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
			this.AddFavtxt.Size = new System.Drawing.Size(194, 21);
			this.AddFavtxt.TabIndex = 4;
			this.AddFavtxt.Text = "Enter Formula";
			this.AddFavtxt.Visible = false;
			this.AddFavtxt.WordWrap = false;
			// 
			// Exitbtn
			// 
			this.Exitbtn.BackColor = System.Drawing.Color.Gainsboro;
			this.Exitbtn.Font = new System.Drawing.Font("Siemens Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Exitbtn.Location = new System.Drawing.Point(12, 322);
			this.Exitbtn.Name = "Exitbtn";
			this.Exitbtn.Size = new System.Drawing.Size(113, 23);
			this.Exitbtn.TabIndex = 5;
			this.Exitbtn.Text = "Save Favorites";
			this.Exitbtn.UseVisualStyleBackColor = false;
			this.Exitbtn.Click += new System.EventHandler(this.Exitbtn_Click);
			// 
			// OKbtn
			// 
			this.OKbtn.BackColor = System.Drawing.Color.Gainsboro;
			this.OKbtn.Font = new System.Drawing.Font("Siemens Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.OKbtn.Location = new System.Drawing.Point(228, 282);
			this.OKbtn.Name = "OKbtn";
			this.OKbtn.Size = new System.Drawing.Size(40, 34);
			this.OKbtn.TabIndex = 6;
			this.OKbtn.Text = "OK";
			this.OKbtn.UseVisualStyleBackColor = false;
			this.OKbtn.Visible = false;
			this.OKbtn.Click += new System.EventHandler(this.OKbtn_Click);
			// 
			// Editbtn
			// 
			this.Editbtn.BackColor = System.Drawing.Color.Gainsboro;
			this.Editbtn.Font = new System.Drawing.Font("Siemens Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Editbtn.Location = new System.Drawing.Point(66, 204);
			this.Editbtn.Name = "Editbtn";
			this.Editbtn.Size = new System.Drawing.Size(169, 23);
			this.Editbtn.TabIndex = 7;
			this.Editbtn.Text = "Edit Selected Favorite";
			this.Editbtn.UseVisualStyleBackColor = false;
			this.Editbtn.Click += new System.EventHandler(this.Editbtn_Click);
			// 
			// Cancelbtn
			// 
			this.Cancelbtn.BackColor = System.Drawing.Color.Gainsboro;
			this.Cancelbtn.Font = new System.Drawing.Font("Siemens Sans", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Cancelbtn.Location = new System.Drawing.Point(155, 322);
			this.Cancelbtn.Name = "Cancelbtn";
			this.Cancelbtn.Size = new System.Drawing.Size(113, 23);
			this.Cancelbtn.TabIndex = 8;
			this.Cancelbtn.Text = "Cancel";
			this.Cancelbtn.UseVisualStyleBackColor = false;
			this.Cancelbtn.Click += new System.EventHandler(this.Cancelbtn_Click);
			// 
			// FormFavorites
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(292, 357);
			this.Controls.Add(this.Cancelbtn);
			this.Controls.Add(this.Editbtn);
			this.Controls.Add(this.OKbtn);
			this.Controls.Add(this.Exitbtn);
			this.Controls.Add(this.AddFavtxt);
			this.Controls.Add(this.AddFavbtn);
			this.Controls.Add(this.DelFavbtn);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Favoriteslbx);
			this.Name = "FormFavorites";
			this.Text = "Manage Favorites";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		public FormFavorites(Formula thisform)
		{
			InitializeComponent();

			// Captions are looked up by key through thisform.GetScreenText, overriding the
			// designer texts.
			label1.Text = thisform.GetScreenText("FavoriteTitle");
			DelFavbtn.Text = thisform.GetScreenText("DelFav");
			Editbtn.Text = thisform.GetScreenText("EditFav");
			OKbtn.Text = thisform.GetScreenText("Ok");
			Exitbtn.Text = thisform.GetScreenText("SaveFav");
			Cancelbtn.Text = thisform.GetScreenText("Cancel");
			AddFavbtn.Text = thisform.GetScreenText("AddFav");
			AddFavtxt.Text = thisform.GetScreenText("EnterFav");

			GetFavorites();

		}

		private void GetFavorites() 
		{
			string strFileName = Application.StartupPath+"\\favorites.ini";

			if(!File.Exists(strFileName)) 
			{
				// An empty file is created on first run so OpenRead below succeeds; the list then
				// stays empty.
				File.Create(strFileName).Close();
			}

			// If the listbox has any items, clear the favorites.
			if(Favoriteslbx.Items.Count > 0) 
			{
				Favoriteslbx.Items.Clear();
			}

			// Opening a file with FileStream and StreamReader
			// requires the System.IO namespace.
			using (FileStream fsIn = File.OpenRead(strFileName))
			{
				using (StreamReader sr = new StreamReader(fsIn, System.Text.Encoding.UTF8))
				{
					// Peek returns -1 at end of stream. Blank or whitespace-only lines are
					// skipped, so the blank separator lines written on save never become entries.
					while(sr.Peek() >= 0)
					{
						string strReadValue = sr.ReadLine().Trim();
						if(strReadValue.Length>0)
						{
							Favoriteslbx.Items.Add(strReadValue);
						}
					}
					sr.Close();
				}
				fsIn.Close();
			}
		}

		private void DelFavbtn_Click(object sender, System.EventArgs e)
		{
			if(Favoriteslbx.SelectedIndex>-1)
			{
				this.Favoriteslbx.Items.RemoveAt(Favoriteslbx.SelectedIndex);
			}
		}

		private void Cancelbtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void Editbtn_Click(object sender, EventArgs e)
		{
			if(Favoriteslbx.SelectedIndex>-1)
			{
				AddFavtxt.Visible = true;
				OKbtn.Visible = true;
				DelFavbtn.Visible = false;
				Editbtn.Visible = false;
				AddFavbtn.Visible = false;
				AddFavtxt.Text = Favoriteslbx.Items[Favoriteslbx.SelectedIndex].ToString();
				isediting = true;
			}
		}

		private void OKbtn_Click(object sender, EventArgs e)
		{
			if(isediting)
			{
				// Replaces whichever item is selected at the moment OK is pressed.
				Favoriteslbx.Items[Favoriteslbx.SelectedIndex] = AddFavtxt.Text;
			}
			else
			{
				// Appends the text exactly as typed. An empty entry is kept until the next reload
				// drops it.
				Favoriteslbx.Items.Add(AddFavtxt.Text);
			}
			
			AddFavtxt.Visible = false;
			OKbtn.Visible = false;
			DelFavbtn.Visible = true;
			Editbtn.Visible = true;
			AddFavbtn.Visible = true;
		}

		private void AddFavbtn_Click(object sender, EventArgs e)
		{
			AddFavtxt.Visible = true;
			OKbtn.Visible = true;
			DelFavbtn.Visible = false;
			Editbtn.Visible = false;
			AddFavbtn.Visible = false;
			if(Favoriteslbx.SelectedIndex>-1) 
			{
				// Add pre-fills the box with the selected item as a starting point, or clears it
				// when nothing is selected.
				AddFavtxt.Text = Favoriteslbx.Items[Favoriteslbx.SelectedIndex].ToString();
			}
			else
			{
				AddFavtxt.Text = "";
			}
			isediting = false;
		}

		private void Exitbtn_Click(object sender, System.EventArgs e)
		{
			// Write the string data to a file, overwriting it if it exists.
			string strFileName = Application.StartupPath+"\\favorites.ini";

			// FileMode.Create truncates any existing file, so the saved file holds exactly the
			// current list.
			using (FileStream fsOut = new FileStream(strFileName, FileMode.Create, FileAccess.Write))
			{
				using (StreamWriter sw = new StreamWriter(fsOut))
				{
					foreach(string item in Favoriteslbx.Items)
					{
						// Trailing commas are stripped and each entry is followed by a blank line.
						// For example, "A+B," is saved as "A+B" plus an empty line, which
						// GetFavorites reads back as the single item "A+B".
						string strWriteValue = item.TrimEnd(new char[]{','}) + "\r\n\r\n";
						sw.Write(strWriteValue);
					}
		
					sw.Close();
				}
				fsOut.Close();
			}

			// Save returns the same result as Cancel, so a caller cannot tell the two apart by
			// DialogResult.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
