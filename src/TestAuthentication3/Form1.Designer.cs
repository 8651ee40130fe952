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
            this.lblUrl = new System.Windows.Forms.Label();
            this.lblAuthType = new System.Windows.Forms.Label();
            this.lblDomain = new System.Windows.Forms.Label();
            this.lblUserId = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblCertificate = new System.Windows.Forms.Label();
            this.lblMethod = new System.Windows.Forms.Label();
            this.lblFilePath = new System.Windows.Forms.Label();
            this.lblClientId = new System.Windows.Forms.Label();
            this.lblTenantId = new System.Windows.Forms.Label();
            this.lblScopes = new System.Windows.Forms.Label();
            this.lblBody = new System.Windows.Forms.Label();
            this.lblResult = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtUrl
            // 
            this.txtUrl.Location = new System.Drawing.Point(12, 27);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(560, 23);
            this.txtUrl.TabIndex = 0;
            // 
            // cmbAuthType
            // 
            this.cmbAuthType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAuthType.FormattingEnabled = true;
            this.cmbAuthType.Location = new System.Drawing.Point(12, 74);
            this.cmbAuthType.Name = "cmbAuthType";
            this.cmbAuthType.Size = new System.Drawing.Size(180, 23);
            this.cmbAuthType.TabIndex = 1;
            // 
            // txtDomain
            // 
            this.txtDomain.Location = new System.Drawing.Point(198, 74);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(120, 23);
            this.txtDomain.TabIndex = 2;
            // 
            // txtUserId
            // 
            this.txtUserId.Location = new System.Drawing.Point(324, 74);
            this.txtUserId.Name = "txtUserId";
            this.txtUserId.Size = new System.Drawing.Size(120, 23);
            this.txtUserId.TabIndex = 3;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(450, 74);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(122, 23);
            this.txtPassword.TabIndex = 4;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // chkPreAuthenticate
            // 
            this.chkPreAuthenticate.Checked = true;
            this.chkPreAuthenticate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPreAuthenticate.Location = new System.Drawing.Point(12, 121);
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
            this.cmbCertificate.Location = new System.Drawing.Point(198, 121);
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
            this.cmbMethod.Location = new System.Drawing.Point(12, 168);
            this.cmbMethod.Name = "cmbMethod";
            this.cmbMethod.Size = new System.Drawing.Size(180, 23);
            this.cmbMethod.TabIndex = 7;
            this.cmbMethod.Text = "GET";
            // 
            // chkIsFile
            // 
            this.chkIsFile.Location = new System.Drawing.Point(198, 168);
            this.chkIsFile.Name = "chkIsFile";
            this.chkIsFile.Size = new System.Drawing.Size(66, 23);
            this.chkIsFile.TabIndex = 8;
            this.chkIsFile.Text = "File";
            this.chkIsFile.UseVisualStyleBackColor = true;
            // 
            // rbDownload
            // 
            this.rbDownload.Location = new System.Drawing.Point(270, 168);
            this.rbDownload.Name = "rbDownload";
            this.rbDownload.Size = new System.Drawing.Size(90, 23);
            this.rbDownload.TabIndex = 9;
            this.rbDownload.Text = "Download";
            this.rbDownload.UseVisualStyleBackColor = true;
            // 
            // rbUpload
            // 
            this.rbUpload.Checked = true;
            this.rbUpload.Location = new System.Drawing.Point(366, 168);
            this.rbUpload.Name = "rbUpload";
            this.rbUpload.Size = new System.Drawing.Size(80, 23);
            this.rbUpload.TabIndex = 10;
            this.rbUpload.Text = "Upload";
            this.rbUpload.UseVisualStyleBackColor = true;
            // 
            // chkUseApi
            // 
            this.chkUseApi.Location = new System.Drawing.Point(452, 168);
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
            this.chkUseQueryWithPostFile.Location = new System.Drawing.Point(12, 215);
            this.chkUseQueryWithPostFile.Name = "chkUseQueryWithPostFile";
            this.chkUseQueryWithPostFile.Size = new System.Drawing.Size(180, 23);
            this.chkUseQueryWithPostFile.TabIndex = 12;
            this.chkUseQueryWithPostFile.Text = "Param with upload";
            this.chkUseQueryWithPostFile.UseVisualStyleBackColor = true;
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(198, 215);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(374, 23);
            this.txtFilePath.TabIndex = 13;
            // 
            // txtClientId
            // 
            this.txtClientId.Location = new System.Drawing.Point(12, 262);
            this.txtClientId.Name = "txtClientId";
            this.txtClientId.Size = new System.Drawing.Size(180, 23);
            this.txtClientId.TabIndex = 14;
            // 
            // txtTenantId
            // 
            this.txtTenantId.Location = new System.Drawing.Point(198, 262);
            this.txtTenantId.Name = "txtTenantId";
            this.txtTenantId.Size = new System.Drawing.Size(180, 23);
            this.txtTenantId.TabIndex = 15;
            // 
            // txtScopes
            // 
            this.txtScopes.Location = new System.Drawing.Point(384, 262);
            this.txtScopes.Name = "txtScopes";
            this.txtScopes.Size = new System.Drawing.Size(188, 23);
            this.txtScopes.TabIndex = 16;
            // 
            // txtBody
            // 
            this.txtBody.Location = new System.Drawing.Point(12, 309);
            this.txtBody.Multiline = true;
            this.txtBody.Name = "txtBody";
            this.txtBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtBody.Size = new System.Drawing.Size(560, 80);
            this.txtBody.TabIndex = 17;
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(12, 395);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(100, 27);
            this.btnSend.TabIndex = 18;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // txtResult
            // 
            this.txtResult.Location = new System.Drawing.Point(12, 446);
            this.txtResult.Multiline = true;
            this.txtResult.Name = "txtResult";
            this.txtResult.ReadOnly = true;
            this.txtResult.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtResult.Size = new System.Drawing.Size(560, 200);
            this.txtResult.TabIndex = 19;
            // 
            // lblUrl
            // 
            this.lblUrl.AutoSize = true;
            this.lblUrl.Location = new System.Drawing.Point(12, 9);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new System.Drawing.Size(28, 15);
            this.lblUrl.TabIndex = 20;
            this.lblUrl.Text = "URL";
            // 
            // lblAuthType
            // 
            this.lblAuthType.AutoSize = true;
            this.lblAuthType.Location = new System.Drawing.Point(12, 56);
            this.lblAuthType.Name = "lblAuthType";
            this.lblAuthType.Size = new System.Drawing.Size(45, 15);
            this.lblAuthType.TabIndex = 21;
            this.lblAuthType.Text = "Sign-in";
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Location = new System.Drawing.Point(198, 56);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(49, 15);
            this.lblDomain.TabIndex = 22;
            this.lblDomain.Text = "Domain";
            // 
            // lblUserId
            // 
            this.lblUserId.AutoSize = true;
            this.lblUserId.Location = new System.Drawing.Point(324, 56);
            this.lblUserId.Name = "lblUserId";
            this.lblUserId.Size = new System.Drawing.Size(30, 15);
            this.lblUserId.TabIndex = 23;
            this.lblUserId.Text = "User";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(450, 56);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(57, 15);
            this.lblPassword.TabIndex = 24;
            this.lblPassword.Text = "Password";
            // 
            // lblCertificate
            // 
            this.lblCertificate.AutoSize = true;
            this.lblCertificate.Location = new System.Drawing.Point(198, 103);
            this.lblCertificate.Name = "lblCertificate";
            this.lblCertificate.Size = new System.Drawing.Size(103, 15);
            this.lblCertificate.TabIndex = 25;
            this.lblCertificate.Text = "Client certificate";
            // 
            // lblMethod
            // 
            this.lblMethod.AutoSize = true;
            this.lblMethod.Location = new System.Drawing.Point(12, 150);
            this.lblMethod.Name = "lblMethod";
            this.lblMethod.Size = new System.Drawing.Size(49, 15);
            this.lblMethod.TabIndex = 26;
            this.lblMethod.Text = "Method";
            // 
            // lblFilePath
            // 
            this.lblFilePath.AutoSize = true;
            this.lblFilePath.Location = new System.Drawing.Point(198, 197);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Size = new System.Drawing.Size(25, 15);
            this.lblFilePath.TabIndex = 27;
            this.lblFilePath.Text = "File";
            // 
            // lblClientId
            // 
            this.lblClientId.AutoSize = true;
            this.lblClientId.Location = new System.Drawing.Point(12, 244);
            this.lblClientId.Name = "lblClientId";
            this.lblClientId.Size = new System.Drawing.Size(85, 15);
            this.lblClientId.TabIndex = 28;
            this.lblClientId.Text = "Azure client id";
            // 
            // lblTenantId
            // 
            this.lblTenantId.AutoSize = true;
            this.lblTenantId.Location = new System.Drawing.Point(198, 244);
            this.lblTenantId.Name = "lblTenantId";
            this.lblTenantId.Size = new System.Drawing.Size(41, 15);
            this.lblTenantId.TabIndex = 29;
            this.lblTenantId.Text = "Tenant";
            // 
            // lblScopes
            // 
            this.lblScopes.AutoSize = true;
            this.lblScopes.Location = new System.Drawing.Point(384, 244);
            this.lblScopes.Name = "lblScopes";
            this.lblScopes.Size = new System.Drawing.Size(138, 15);
            this.lblScopes.TabIndex = 30;
            this.lblScopes.Text = "Scopes (space separated)";
            // 
            // lblBody
            // 
            this.lblBody.AutoSize = true;
            this.lblBody.Location = new System.Drawing.Point(12, 291);
            this.lblBody.Name = "lblBody";
            this.lblBody.Size = new System.Drawing.Size(73, 15);
            this.lblBody.TabIndex = 31;
            this.lblBody.Text = "Body / Param";
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(12, 428);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(39, 15);
            this.lblResult.TabIndex = 32;
            this.lblResult.Text = "Result";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 658);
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
            this.Controls.Add(this.lblUrl);
            this.Controls.Add(this.lblAuthType);
            this.Controls.Add(this.lblDomain);
            this.Controls.Add(this.lblUserId);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblCertificate);
            this.Controls.Add(this.lblMethod);
            this.Controls.Add(this.lblFilePath);
            this.Controls.Add(this.lblClientId);
            this.Controls.Add(this.lblTenantId);
            this.Controls.Add(this.lblScopes);
            this.Controls.Add(this.lblBody);
            this.Controls.Add(this.lblResult);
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
        private System.Windows.Forms.Label lblUrl;
        private System.Windows.Forms.Label lblAuthType;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.Label lblUserId;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblCertificate;
        private System.Windows.Forms.Label lblMethod;
        private System.Windows.Forms.Label lblFilePath;
        private System.Windows.Forms.Label lblClientId;
        private System.Windows.Forms.Label lblTenantId;
        private System.Windows.Forms.Label lblScopes;
        private System.Windows.Forms.Label lblBody;
        private System.Windows.Forms.Label lblResult;
    }
}
