namespace Rc_lsCL
{
    partial class Rc_lsCLMain
    {
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.ComboBox comboBoxYear;
        private System.Windows.Forms.ComboBox comboBoxMonth;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton radioButtonSabo;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonHugi;
        private System.Windows.Forms.RadioButton radioButtonKubo;
        private System.Windows.Forms.Button btnLogClear;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnChromeCall;
        private System.Windows.Forms.Button btnEnd;
        private System.Windows.Forms.CheckBox checkBoxAutoCheck;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Rc_lsCLMain));
            this.listBoxHistory = new System.Windows.Forms.ListBox();
            this.btnUpload = new System.Windows.Forms.Button();
            this.comboBoxYear = new System.Windows.Forms.ComboBox();
            this.comboBoxMonth = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.radioButtonSabo = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonHugi = new System.Windows.Forms.RadioButton();
            this.radioButtonKubo = new System.Windows.Forms.RadioButton();
            this.btnLogClear = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnChromeCall = new System.Windows.Forms.Button();
            this.btnEnd = new System.Windows.Forms.Button();
            this.checkBoxAutoCheck = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxHistory
            // 
            this.listBoxHistory.AllowDrop = true;
            this.listBoxHistory.BackColor = System.Drawing.Color.FromArgb(87, 87, 103);
            this.listBoxHistory.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxHistory.Font = new System.Drawing.Font("MS PMincho", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxHistory.ForeColor = System.Drawing.Color.White;
            this.listBoxHistory.FormattingEnabled = true;
            this.listBoxHistory.HorizontalScrollbar = true;
            this.listBoxHistory.ItemHeight = 12;
            this.listBoxHistory.Location = new System.Drawing.Point(4, 102);
            this.listBoxHistory.Name = "listBoxHistory";
            this.listBoxHistory.ScrollAlwaysVisible = true;
            this.listBoxHistory.Size = new System.Drawing.Size(470, 132);
            this.listBoxHistory.TabIndex = 16;
            // 
            // btnUpload
            // 
            this.btnUpload.BackColor = System.Drawing.Color.DimGray;
            this.btnUpload.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnUpload.Font = new System.Drawing.Font("MS Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpload.ForeColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.btnUpload.Location = new System.Drawing.Point(301, 22);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(87, 54);
            this.btnUpload.TabIndex = 13;
            this.btnUpload.Text = "送信";
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // comboBoxYear
            // 
            this.comboBoxYear.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.comboBoxYear.Font = new System.Drawing.Font("MS Gothic", 12F);
            this.comboBoxYear.ForeColor = System.Drawing.Color.Black;
            this.comboBoxYear.FormattingEnabled = true;
            this.comboBoxYear.IntegralHeight = false;
            this.comboBoxYear.ItemHeight = 16;
            this.comboBoxYear.Items.AddRange(new object[] {
            "2019",
            "2020",
            "2021",
            "2022",
            "2023",
            "2024",
            "2025",
            "2026",
            "2027",
            "2028",
            "2029",
            "2030",
            "2031",
            "2032"});
            this.comboBoxYear.Location = new System.Drawing.Point(103, 17);
            this.comboBoxYear.Name = "comboBoxYear";
            this.comboBoxYear.Size = new System.Drawing.Size(66, 24);
            this.comboBoxYear.TabIndex = 19;
            // 
            // comboBoxMonth
            // 
            this.comboBoxMonth.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.comboBoxMonth.Font = new System.Drawing.Font("MS Gothic", 12F);
            this.comboBoxMonth.ForeColor = System.Drawing.Color.Black;
            this.comboBoxMonth.FormattingEnabled = true;
            this.comboBoxMonth.IntegralHeight = false;
            this.comboBoxMonth.ItemHeight = 16;
            this.comboBoxMonth.Items.AddRange(new object[] {
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12"});
            this.comboBoxMonth.Location = new System.Drawing.Point(209, 17);
            this.comboBoxMonth.Name = "comboBoxMonth";
            this.comboBoxMonth.Size = new System.Drawing.Size(42, 24);
            this.comboBoxMonth.TabIndex = 20;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(178, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(21, 17);
            this.label7.TabIndex = 39;
            this.label7.Text = "年";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(255, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(21, 17);
            this.label1.TabIndex = 40;
            this.label1.Text = "月";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(27, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 17);
            this.label2.TabIndex = 41;
            this.label2.Text = "診療年月 :";
            // 
            // radioButtonSabo
            // 
            this.radioButtonSabo.AutoSize = true;
            this.radioButtonSabo.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonSabo.Location = new System.Drawing.Point(14, 8);
            this.radioButtonSabo.Name = "radioButtonSabo";
            this.radioButtonSabo.Size = new System.Drawing.Size(49, 19);
            this.radioButtonSabo.TabIndex = 43;
            this.radioButtonSabo.TabStop = true;
            this.radioButtonSabo.Text = "社保";
            this.radioButtonSabo.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Silver;
            this.groupBox1.Controls.Add(this.radioButtonHugi);
            this.groupBox1.Controls.Add(this.radioButtonKubo);
            this.groupBox1.Controls.Add(this.radioButtonSabo);
            this.groupBox1.Location = new System.Drawing.Point(13, 47);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(282, 29);
            this.groupBox1.TabIndex = 44;
            this.groupBox1.TabStop = false;
            // 
            // radioButtonHugi
            // 
            this.radioButtonHugi.AutoSize = true;
            this.radioButtonHugi.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonHugi.Location = new System.Drawing.Point(165, 8);
            this.radioButtonHugi.Name = "radioButtonHugi";
            this.radioButtonHugi.Size = new System.Drawing.Size(85, 19);
            this.radioButtonHugi.TabIndex = 45;
            this.radioButtonHugi.TabStop = true;
            this.radioButtonHugi.Text = "後期高齢者";
            this.radioButtonHugi.UseVisualStyleBackColor = true;
            // 
            // radioButtonKubo
            // 
            this.radioButtonKubo.AutoSize = true;
            this.radioButtonKubo.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonKubo.Location = new System.Drawing.Point(90, 8);
            this.radioButtonKubo.Name = "radioButtonKubo";
            this.radioButtonKubo.Size = new System.Drawing.Size(49, 19);
            this.radioButtonKubo.TabIndex = 44;
            this.radioButtonKubo.TabStop = true;
            this.radioButtonKubo.Text = "国保";
            this.radioButtonKubo.UseVisualStyleBackColor = true;
            // 
            // btnLogClear
            // 
            this.btnLogClear.BackColor = System.Drawing.Color.DimGray;
            this.btnLogClear.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnLogClear.Font = new System.Drawing.Font("Meiryo UI", 9F);
            this.btnLogClear.ForeColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.btnLogClear.Location = new System.Drawing.Point(388, 22);
            this.btnLogClear.Name = "btnLogClear";
            this.btnLogClear.Size = new System.Drawing.Size(42, 52);
            this.btnLogClear.TabIndex = 45;
            this.btnLogClear.Text = "クリア";
            this.btnLogClear.UseVisualStyleBackColor = false;
            this.btnLogClear.Click += new System.EventHandler(this.btnLogClear_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(12, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(283, 17);
            this.label3.TabIndex = 48;
            this.label3.Text = "☞  送信する前にorca内でデータを作成してください。";
            // 
            // btnChromeCall
            // 
            this.btnChromeCall.BackColor = System.Drawing.Color.DimGray;
            this.btnChromeCall.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnChromeCall.Font = new System.Drawing.Font("MS Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChromeCall.ForeColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.btnChromeCall.Location = new System.Drawing.Point(388, 75);
            this.btnChromeCall.Name = "btnChromeCall";
            this.btnChromeCall.Size = new System.Drawing.Size(86, 23);
            this.btnChromeCall.TabIndex = 49;
            this.btnChromeCall.Text = "点検Call";
            this.btnChromeCall.UseVisualStyleBackColor = false;
            this.btnChromeCall.Click += new System.EventHandler(this.btnChromeCall_Click);
            // 
            // btnEnd
            // 
            this.btnEnd.BackColor = System.Drawing.Color.DimGray;
            this.btnEnd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnEnd.Font = new System.Drawing.Font("Meiryo UI", 9F);
            this.btnEnd.ForeColor = System.Drawing.Color.FromArgb(241, 241, 241);
            this.btnEnd.Location = new System.Drawing.Point(430, 22);
            this.btnEnd.Name = "btnEnd";
            this.btnEnd.Size = new System.Drawing.Size(44, 52);
            this.btnEnd.TabIndex = 50;
            this.btnEnd.Text = "終了";
            this.btnEnd.UseVisualStyleBackColor = false;
            this.btnEnd.Click += new System.EventHandler(this.btnEnd_Click);
            // 
            // checkBoxAutoCheck
            // 
            this.checkBoxAutoCheck.AutoSize = true;
            this.checkBoxAutoCheck.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxAutoCheck.ForeColor = System.Drawing.Color.White;
            this.checkBoxAutoCheck.Location = new System.Drawing.Point(302, 79);
            this.checkBoxAutoCheck.Name = "checkBoxAutoCheck";
            this.checkBoxAutoCheck.Size = new System.Drawing.Size(74, 19);
            this.checkBoxAutoCheck.TabIndex = 51;
            this.checkBoxAutoCheck.Text = "自動点検";
            this.checkBoxAutoCheck.UseVisualStyleBackColor = true;
            // 
            // Rc_lsCLMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(57, 57, 63);
            this.ClientSize = new System.Drawing.Size(480, 237);
            this.Controls.Add(this.checkBoxAutoCheck);
            this.Controls.Add(this.btnEnd);
            this.Controls.Add(this.btnChromeCall);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnLogClear);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.comboBoxMonth);
            this.Controls.Add(this.comboBoxYear);
            this.Controls.Add(this.listBoxHistory);
            this.Controls.Add(this.btnUpload);
            this.Font = new System.Drawing.Font("MS Gothic", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Rc_lsCLMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "レセ電作成と送信";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
