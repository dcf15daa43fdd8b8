namespace Update
{
    partial class FrmMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.pnlShow = new System.Windows.Forms.Panel();
            this.txtUpdate = new System.Windows.Forms.RichTextBox();
            this.btnGw = new System.Windows.Forms.Button();
            this.btnSdDown = new System.Windows.Forms.Button();
            this.pbDown = new System.Windows.Forms.ProgressBar();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblKbS = new System.Windows.Forms.Label();
            this.imgIco = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.timDownTime = new System.Windows.Forms.Timer(this.components);
            this.imgColse = new System.Windows.Forms.PictureBox();
            this.pnlShow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgIco)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgColse)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlShow
            // 
            this.pnlShow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(7)))), ((int)(((byte)(24)))));
            this.pnlShow.Controls.Add(this.txtUpdate);
            this.pnlShow.Controls.Add(this.btnGw);
            this.pnlShow.Controls.Add(this.btnSdDown);
            this.pnlShow.Controls.Add(this.pbDown);
            this.pnlShow.Controls.Add(this.lblMsg);
            this.pnlShow.Controls.Add(this.lblKbS);
            this.pnlShow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlShow.Location = new System.Drawing.Point(2, 36);
            this.pnlShow.Name = "pnlShow";
            this.pnlShow.Size = new System.Drawing.Size(353, 273);
            this.pnlShow.TabIndex = 0;
            this.pnlShow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmMain_MouseDown);
            // 
            // txtUpdate
            // 
            this.txtUpdate.Location = new System.Drawing.Point(9, 12);
            this.txtUpdate.Name = "txtUpdate";
            this.txtUpdate.Size = new System.Drawing.Size(335, 156);
            this.txtUpdate.TabIndex = 6;
            this.txtUpdate.Text = "";
            // 
            // btnGw
            // 
            this.btnGw.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(141)))), ((int)(((byte)(186)))));
            this.btnGw.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnGw.ForeColor = System.Drawing.Color.White;
            this.btnGw.Location = new System.Drawing.Point(264, 235);
            this.btnGw.Name = "btnGw";
            this.btnGw.Size = new System.Drawing.Size(80, 27);
            this.btnGw.TabIndex = 5;
            this.btnGw.Text = "官网";
            this.btnGw.UseVisualStyleBackColor = false;
            this.btnGw.Click += new System.EventHandler(this.btnGw_Click);
            // 
            // btnSdDown
            // 
            this.btnSdDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(141)))), ((int)(((byte)(186)))));
            this.btnSdDown.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSdDown.ForeColor = System.Drawing.Color.White;
            this.btnSdDown.Location = new System.Drawing.Point(178, 235);
            this.btnSdDown.Name = "btnSdDown";
            this.btnSdDown.Size = new System.Drawing.Size(80, 27);
            this.btnSdDown.TabIndex = 5;
            this.btnSdDown.Text = "手动下载";
            this.btnSdDown.UseVisualStyleBackColor = false;
            this.btnSdDown.Click += new System.EventHandler(this.btnSdDown_Click);
            // 
            // pbDown
            // 
            this.pbDown.Location = new System.Drawing.Point(9, 198);
            this.pbDown.Maximum = 120;
            this.pbDown.Name = "pbDown";
            this.pbDown.Size = new System.Drawing.Size(335, 23);
            this.pbDown.TabIndex = 4;
            // 
            // lblMsg
            // 
            this.lblMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblMsg.AutoSize = true;
            this.lblMsg.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.lblMsg.ForeColor = System.Drawing.Color.White;
            this.lblMsg.Location = new System.Drawing.Point(6, 241);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(83, 17);
            this.lblMsg.TabIndex = 3;
            this.lblMsg.Text = "0 Mb / 0 Mb";
            // 
            // lblKbS
            // 
            this.lblKbS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblKbS.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.lblKbS.ForeColor = System.Drawing.Color.White;
            this.lblKbS.Location = new System.Drawing.Point(233, 174);
            this.lblKbS.Name = "lblKbS";
            this.lblKbS.Size = new System.Drawing.Size(115, 17);
            this.lblKbS.TabIndex = 3;
            this.lblKbS.Tag = "{0} / S";
            this.lblKbS.Text = "初始化下载引擎中";
            this.lblKbS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // imgIco
            // 
            this.imgIco.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imgIco.BackgroundImage")));
            this.imgIco.Enabled = false;
            this.imgIco.Location = new System.Drawing.Point(7, 9);
            this.imgIco.Name = "imgIco";
            this.imgIco.Size = new System.Drawing.Size(15, 15);
            this.imgIco.TabIndex = 1;
            this.imgIco.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 11.25F);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(28, 7);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(284, 23);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "黑科下载器更新程序";
            this.lblTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmMain_MouseDown);
            // 
            // timDownTime
            // 
            this.timDownTime.Interval = 500;
            this.timDownTime.Tick += new System.EventHandler(this.timDownTime_Tick);
            // 
            // imgColse
            // 
            this.imgColse.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imgColse.BackgroundImage")));
            this.imgColse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.imgColse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgColse.Location = new System.Drawing.Point(318, 4);
            this.imgColse.Name = "imgColse";
            this.imgColse.Size = new System.Drawing.Size(32, 29);
            this.imgColse.TabIndex = 3;
            this.imgColse.TabStop = false;
            this.imgColse.Click += new System.EventHandler(this.imgColse_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(141)))), ((int)(((byte)(186)))));
            this.ClientSize = new System.Drawing.Size(357, 311);
            this.Controls.Add(this.imgColse);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.imgIco);
            this.Controls.Add(this.pnlShow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmMain";
            this.Padding = new System.Windows.Forms.Padding(2, 36, 2, 2);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "萝莉云更新程序";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmMain_MouseDown);
            this.pnlShow.ResumeLayout(false);
            this.pnlShow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgIco)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgColse)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlShow;
        private System.Windows.Forms.PictureBox imgIco;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblKbS;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.ProgressBar pbDown;
        private System.Windows.Forms.Button btnSdDown;
        private System.Windows.Forms.Button btnGw;
        private System.Windows.Forms.Timer timDownTime;
        private System.Windows.Forms.RichTextBox txtUpdate;
        private System.Windows.Forms.PictureBox imgColse;
    }
}
