namespace TestAuthentication3
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.cmbAuthType = new System.Windows.Forms.ComboBox();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.txtUserId = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.chkPreAuthenticate = new System.Windows.Forms.CheckBox();
            this.cmbCertificate = new System.Windows.Forms.ComboBox();
            this.cmbMethod = new System.Windows.Forms.ComboBox();
            this.chkIsFile = new System.Windows.Forms.CheckBox();
            this.rbDownload = new System.Windows.Forms.RadioButton();
            this.rbUpload = new System.Windows.Forms.RadioButton();
            this.chkUseApi = new System.Windows.Forms.CheckBox();
            this.chkUseQueryWithPostFile = new System.Windows.Forms.CheckBox();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.txtClientId = new System.Windows.Forms.TextBox();
            this.txtTenantId = new System.Windows.Forms.TextBox();
            this.txtScopes = new System.Windows.Forms.TextBox();
            this.txtBody = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtUrl
            // 
            this.txtUrl.Location = new System.Drawing.Point(12, 12);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(560, 23);
            this.txtUrl.TabIndex = 0;
            // 
            // cmbAuthType
            // 
            this.cmbAuthType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAuthType.FormattingEnabled = true;
            this.cmbAuthType.Location = new System.Drawing.Point(12, 41);
            this.cmbAuthType.Name = "cmbAuthType";
            this.cmbAuthType.Size = new System.Drawing.Size(180, 23);
            this.cmbAuthType.TabIndex = 1;
            // 
            // txtDomain
            // 
            this.txtDomain.Location = new System.Drawing.Point(198, 41);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(120, 23);
            this.txtDomain.TabIndex = 2;
            // 
            // txtUserId
            // 
            this.txtUserId.Location = new System.Drawing.Point(324, 41);
            this.txtUserId.Name = "txtUserId";
            this.txtUserId.Size = new System.Drawing.Size(120, 23);
            this.txtUserId.TabIndex = 3;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(450, 41);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(122, 23);
            this.txtPassword.TabIndex = 4;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // chkPreAuthenticate
            // 
            this.chkPreAuthenticate.Checked = true;
            this.chkPreAuthenticate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPreAuthenticate.Location = new System.Drawing.Point(12, 70);
            this.chkPreAuthenticate.Name = "chkPreAuthenticate";
            this.chkPreAuthenticate.Size = new System.Drawing.Size(180, 23);
            this.chkPreAuthenticate.TabIndex = 5;
            this.chkPreAuthenticate.Text = "Pre-authenticate";
            this.chkPreAuthenticate.UseVisualStyleBackColor = true;
            // 
            // cmbCertificate
            // 
            this.cmbCertificate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCertificate.FormattingEnabled = true;
            this.cmbCertificate.Location = new System.Drawing.Point(198, 70);
            this.cmbCertificate.Name = "cmbCertificate";
            this.cmbCertificate.Size = new System.Drawing.Size(374, 23);
            this.cmbCertificate.TabIndex = 6;
            // 
            // cmbMethod
            // 
            this.cmbMethod.FormattingEnabled = true;
            this.cmbMethod.Items.AddRange(new object[] {
            "GET",
            "PROPFIND",
            "POST",
            "PUT",
            "DELETE"});
            this.cmbMethod.Location = new System.Drawing.Point(12, 99);
            this.cmbMethod.Name = "cmbMethod";
            this.cmbMethod.Size = new System.Drawing.Size(180, 23);
            this.cmbMethod.TabIndex = 7;
            this.cmbMethod.Text = "GET";
            // 
            // chkIsFile
            // 
            this.chkIsFile.Location = new System.Drawing.Point(198, 99);
            this.chkIsFile.Name = "chkIsFile";
            this.chkIsFile.Size = new System.Drawing.Size(66, 23);
            this.chkIsFile.TabIndex = 8;
            this.chkIsFile.Text = "File";
            this.chkIsFile.UseVisualStyleBackColor = true;
            // 
            // rbDownload
            // 
            this.rbDownload.Location = new System.Drawing.Point(270, 99);
            this.rbDownload.Name = "rbDownload";
            this.rbDownload.Size = new System.Drawing.Size(90, 23);
            this.rbDownload.TabIndex = 9;
            this.rbDownload.Text = "Download";
            this.rbDownload.UseVisualStyleBackColor = true;
            // 
            // rbUpload
            // 
            this.rbUpload.Checked = true;
            this.rbUpload.Location = new System.Drawing.Point(366, 99);
            this.rbUpload.Name = "rbUpload";
            this.rbUpload.Size = new System.Drawing.Size(80, 23);
            this.rbUpload.TabIndex = 10;
            this.rbUpload.Text = "Upload";
            this.rbUpload.UseVisualStyleBackColor = true;
            // 
            // chkUseApi
            // 
            this.chkUseApi.Location = new System.Drawing.Point(452, 99);
            this.chkUseApi.Name = "chkUseApi";
            this.chkUseApi.Size = new System.Drawing.Size(120, 23);
            this.chkUseApi.TabIndex = 11;
            this.chkUseApi.Text = "Use API";
            this.chkUseApi.UseVisualStyleBackColor = true;
            // 
            // chkUseQueryWithPostFile
            // 
            this.chkUseQueryWithPostFile.Checked = true;
            this.chkUseQueryWithPostFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseQueryWithPostFile.Location = new System.Drawing.Point(12, 128);
            this.chkUseQueryWithPostFile.Name = "chkUseQueryWithPostFile";
            this.chkUseQueryWithPostFile.Size = new System.Drawing.Size(180, 23);
            this.chkUseQueryWithPostFile.TabIndex = 12;
            this.chkUseQueryWithPostFile.Text = "Param with upload";
            this.chkUseQueryWithPostFile.UseVisualStyleBackColor = true;
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(198, 128);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(374, 23);
            this.txtFilePath.TabIndex = 13;
            // 
            // txtClientId
            // 
            this.txtClientId.Location = new System.Drawing.Point(12, 157);
            this.txtClientId.Name = "txtClientId";
            this.txtClientId.Size = new System.Drawing.Size(180, 23);
            this.txtClientId.TabIndex = 14;
            // 
            // txtTenantId
            // 
            this.txtTenantId.Location = new System.Drawing.Point(198, 157);
            this.txtTenantId.Name = "txtTenantId";
            this.txtTenantId.Size = new System.Drawing.Size(180, 23);
            this.txtTenantId.TabIndex = 15;
            // 
            // txtScopes
            // 
            this.txtScopes.Location = new System.Drawing.Point(384, 157);
            this.txtScopes.Name = "txtScopes";
            this.txtScopes.Size = new System.Drawing.Size(188, 23);
            this.txtScopes.TabIndex = 16;
            // 
            // txtBody
            // 
            this.txtBody.Location = new System.Drawing.Point(12, 186);
            this.txtBody.Multiline = true;
            this.txtBody.Name = "txtBody";
            this.txtBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtBody.Size = new System.Drawing.Size(560, 80);
            this.txtBody.TabIndex = 17;
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(12, 272);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(100, 27);
            this.btnSend.TabIndex = 18;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // txtResult
            // 
            this.txtResult.Location = new System.Drawing.Point(12, 305);
            this.txtResult.Multiline = true;
            this.txtResult.Name = "txtResult";
            this.txtResult.ReadOnly = true;
            this.txtResult.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtResult.Size = new System.Drawing.Size(560, 200);
            this.txtResult.TabIndex = 19;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 517);
            this.Controls.Add(this.txtUrl);
            this.Controls.Add(this.cmbAuthType);
            this.Controls.Add(this.txtDomain);
            this.Controls.Add(this.txtUserId);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.chkPreAuthenticate);
            this.Controls.Add(this.cmbCertificate);
            this.Controls.Add(this.cmbMethod);
            this.Controls.Add(this.chkIsFile);
            this.Controls.Add(this.rbDownload);
            this.Controls.Add(this.rbUpload);
            this.Controls.Add(this.chkUseApi);
            this.Controls.Add(this.chkUseQueryWithPostFile);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.txtClientId);
            this.Controls.Add(this.txtTenantId);
            this.Controls.Add(this.txtScopes);
            this.Controls.Add(this.txtBody);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.txtResult);
            this.Name = "Form1";
            this.Text = "TestAuthentication3";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.ComboBox cmbAuthType;
        private System.Windows.Forms.TextBox txtDomain;
        private System.Windows.Forms.TextBox txtUserId;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.CheckBox chkPreAuthenticate;
        private System.Windows.Forms.ComboBox cmbCertificate;
        private System.Windows.Forms.ComboBox cmbMethod;
        private System.Windows.Forms.CheckBox chkIsFile;
        private System.Windows.Forms.RadioButton rbDownload;
        private System.Windows.Forms.RadioButton rbUpload;
        private System.Windows.Forms.CheckBox chkUseApi;
        private System.Windows.Forms.CheckBox chkUseQueryWithPostFile;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.TextBox txtClientId;
        private System.Windows.Forms.TextBox txtTenantId;
        private System.Windows.Forms.TextBox txtScopes;
        private System.Windows.Forms.TextBox txtBody;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.TextBox txtResult;
    }
}
