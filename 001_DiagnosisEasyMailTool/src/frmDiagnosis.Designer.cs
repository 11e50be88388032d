namespace DiagnosisEasyMailTool
{
    partial class frmDiagnosis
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmDiagnosis));
            this.lblDetails = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.lblEnviroment = new System.Windows.Forms.Label();
            this.lblAddin = new System.Windows.Forms.Label();
            this.lblFiles = new System.Windows.Forms.Label();
            this.lblDiagnosisInfo = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lvInfomation = new System.Windows.Forms.ListView();
            this.chInfo = new System.Windows.Forms.ColumnHeader();
            this.btnDiagnose = new System.Windows.Forms.Button();
            this.btnReport = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblCheckOutlook = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblDetails
            // 
            this.lblDetails.AccessibleDescription = null;
            this.lblDetails.AccessibleName = null;
            resources.ApplyResources(this.lblDetails, "lblDetails");
            this.lblDetails.Font = null;
            this.lblDetails.Name = "lblDetails";
            // 
            // lblProgress
            // 
            this.lblProgress.AccessibleDescription = null;
            this.lblProgress.AccessibleName = null;
            resources.ApplyResources(this.lblProgress, "lblProgress");
            this.lblProgress.Font = null;
            this.lblProgress.ImageList = this.imageList;
            this.lblProgress.Name = "lblProgress";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "DiagnosisS.png");
            this.imageList.Images.SetKeyName(1, "DiagnosisF.png");
            this.imageList.Images.SetKeyName(2, "Diagnosis.png");
            // 
            // lblEnviroment
            // 
            this.lblEnviroment.AccessibleDescription = null;
            this.lblEnviroment.AccessibleName = null;
            resources.ApplyResources(this.lblEnviroment, "lblEnviroment");
            this.lblEnviroment.Font = null;
            this.lblEnviroment.ImageList = this.imageList;
            this.lblEnviroment.Name = "lblEnviroment";
            // 
            // lblAddin
            // 
            this.lblAddin.AccessibleDescription = null;
            this.lblAddin.AccessibleName = null;
            resources.ApplyResources(this.lblAddin, "lblAddin");
            this.lblAddin.Font = null;
            this.lblAddin.ImageList = this.imageList;
            this.lblAddin.Name = "lblAddin";
            // 
            // lblFiles
            // 
            this.lblFiles.AccessibleDescription = null;
            this.lblFiles.AccessibleName = null;
            resources.ApplyResources(this.lblFiles, "lblFiles");
            this.lblFiles.Font = null;
            this.lblFiles.ImageList = this.imageList;
            this.lblFiles.Name = "lblFiles";
            // 
            // lblDiagnosisInfo
            // 
            this.lblDiagnosisInfo.AccessibleDescription = null;
            this.lblDiagnosisInfo.AccessibleName = null;
            resources.ApplyResources(this.lblDiagnosisInfo, "lblDiagnosisInfo");
            this.lblDiagnosisInfo.Font = null;
            this.lblDiagnosisInfo.Name = "lblDiagnosisInfo";
            // 
            // progressBar
            // 
            this.progressBar.AccessibleDescription = null;
            this.progressBar.AccessibleName = null;
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.BackgroundImage = null;
            this.progressBar.Font = null;
            this.progressBar.Name = "progressBar";
            // 
            // lvInfomation
            // 
            this.lvInfomation.AccessibleDescription = null;
            this.lvInfomation.AccessibleName = null;
            resources.ApplyResources(this.lvInfomation, "lvInfomation");
            this.lvInfomation.BackgroundImage = null;
            this.lvInfomation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chInfo});
            this.lvInfomation.Font = null;
            this.lvInfomation.FullRowSelect = true;
            this.lvInfomation.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("lvInfomation.Groups"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("lvInfomation.Groups1"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("lvInfomation.Groups2"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("lvInfomation.Groups3"))),
            ((System.Windows.Forms.ListViewGroup)(resources.GetObject("lvInfomation.Groups4")))});
            this.lvInfomation.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvInfomation.Name = "lvInfomation";
            this.lvInfomation.UseCompatibleStateImageBehavior = false;
            this.lvInfomation.View = System.Windows.Forms.View.Details;
            this.lvInfomation.Resize += new System.EventHandler(this.lvInfomation_Resize);
            // 
            // chInfo
            // 
            resources.ApplyResources(this.chInfo, "chInfo");
            // 
            // btnDiagnose
            // 
            this.btnDiagnose.AccessibleDescription = null;
            this.btnDiagnose.AccessibleName = null;
            resources.ApplyResources(this.btnDiagnose, "btnDiagnose");
            this.btnDiagnose.BackgroundImage = null;
            this.btnDiagnose.Font = null;
            this.btnDiagnose.Name = "btnDiagnose";
            this.btnDiagnose.UseVisualStyleBackColor = true;
            this.btnDiagnose.Click += new System.EventHandler(this.btnDiagnose_Click);
            // 
            // btnReport
            // 
            this.btnReport.AccessibleDescription = null;
            this.btnReport.AccessibleName = null;
            resources.ApplyResources(this.btnReport, "btnReport");
            this.btnReport.BackgroundImage = null;
            this.btnReport.Font = null;
            this.btnReport.Name = "btnReport";
            this.btnReport.UseVisualStyleBackColor = true;
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblCheckOutlook
            // 
            this.lblCheckOutlook.AccessibleDescription = null;
            this.lblCheckOutlook.AccessibleName = null;
            resources.ApplyResources(this.lblCheckOutlook, "lblCheckOutlook");
            this.lblCheckOutlook.Font = null;
            this.lblCheckOutlook.ImageList = this.imageList;
            this.lblCheckOutlook.Name = "lblCheckOutlook";
            // 
            // frmDiagnosis
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.lblCheckOutlook);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnReport);
            this.Controls.Add(this.btnDiagnose);
            this.Controls.Add(this.lvInfomation);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblDiagnosisInfo);
            this.Controls.Add(this.lblFiles);
            this.Controls.Add(this.lblAddin);
            this.Controls.Add(this.lblEnviroment);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.lblDetails);
            this.MaximizeBox = false;
            this.Name = "frmDiagnosis";
            this.Load += new System.EventHandler(this.frmDiagnosis_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDiagnosis_FormClosing);
            this.Resize += new System.EventHandler(this.frmDiagnosis_Resize);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblDetails;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Label lblEnviroment;
        private System.Windows.Forms.Label lblAddin;
        private System.Windows.Forms.Label lblFiles;
        private System.Windows.Forms.Label lblDiagnosisInfo;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.ListView lvInfomation;
        private System.Windows.Forms.Button btnDiagnose;
        private System.Windows.Forms.Button btnReport;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ColumnHeader chInfo;
        private System.Windows.Forms.Label lblCheckOutlook;
    }
}
