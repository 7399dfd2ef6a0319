namespace EPD_Kit_Tool
{
    partial class formMain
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
            this.components = new System.ComponentModel.Container();
            this.cobCOM = new System.Windows.Forms.ComboBox();
            this.btnScan = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cobSize = new System.Windows.Forms.ComboBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.rtbSystem = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panDebug = new System.Windows.Forms.Panel();
            this.nudSendPacketInterval = new System.Windows.Forms.NumericUpDown();
            this.label21 = new System.Windows.Forms.Label();
            this.ckbDebug = new System.Windows.Forms.CheckBox();
            this.btnClearLog = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.tcBase = new System.Windows.Forms.TabControl();
            this.tpPaint = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnPreviewDrawing = new System.Windows.Forms.Button();
            this.btnLoadImage = new System.Windows.Forms.Button();
            this.btnSendDrawing = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label19 = new System.Windows.Forms.Label();
            this.nudDrawingY1 = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.nudDrawingX1 = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.nudDrawingY0 = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.nudDrawingX0 = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.rbLine = new System.Windows.Forms.RadioButton();
            this.rbBox = new System.Windows.Forms.RadioButton();
            this.rbCircle = new System.Windows.Forms.RadioButton();
            this.tpSlideShow = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnSlideShowOn = new System.Windows.Forms.Button();
            this.btnSlideShowOff = new System.Windows.Forms.Button();
            this.btnLoadSlideshow = new System.Windows.Forms.Button();
            this.label20 = new System.Windows.Forms.Label();
            this.nudEnd = new System.Windows.Forms.NumericUpDown();
            this.nudStart = new System.Windows.Forms.NumericUpDown();
            this.nudSlideshowInterval = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.nudSlideShowIndex = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tpASCII = new System.Windows.Forms.TabPage();
            this.nudASCII_Y = new System.Windows.Forms.NumericUpDown();
            this.nudASCII_X = new System.Windows.Forms.NumericUpDown();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnLoadASCII_BG_Image = new System.Windows.Forms.Button();
            this.btnPreviewASCII = new System.Windows.Forms.Button();
            this.btnSendASCII = new System.Windows.Forms.Button();
            this.btnEraseASCII = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txtASCII_String = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.tpBarcode = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnBarcode = new System.Windows.Forms.Button();
            this.btnQRcode = new System.Windows.Forms.Button();
            this.tpOthers = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.nudCustomIndex = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.btnSendCustom = new System.Windows.Forms.Button();
            this.btnShowCustom = new System.Windows.Forms.Button();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnBoard = new System.Windows.Forms.Button();
            this.btnTemperature = new System.Windows.Forms.Button();
            this.btnClearFlash = new System.Windows.Forms.Button();
            this.btnFW_Ver = new System.Windows.Forms.Button();
            this.btnTriggerLED = new System.Windows.Forms.Button();
            this.btnReload = new System.Windows.Forms.Button();
            this.gbPreview = new System.Windows.Forms.GroupBox();
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbpattern = new System.Windows.Forms.GroupBox();
            this.lblSize = new System.Windows.Forms.Label();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.groupBox1.SuspendLayout();
            this.panDebug.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSendPacketInterval)).BeginInit();
            this.tcBase.SuspendLayout();
            this.tpPaint.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDrawingY1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDrawingX1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDrawingY0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDrawingX0)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.tpSlideShow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSlideshowInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSlideShowIndex)).BeginInit();
            this.tpASCII.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudASCII_Y)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudASCII_X)).BeginInit();
            this.flowLayoutPanel5.SuspendLayout();
            this.tpBarcode.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.tpOthers.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCustomIndex)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            this.gbPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.gbpattern.SuspendLayout();
            this.SuspendLayout();
            // 
            // cobCOM
            // 
            this.cobCOM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobCOM.FormattingEnabled = true;
            this.cobCOM.Location = new System.Drawing.Point(57, 19);
            this.cobCOM.Name = "cobCOM";
            this.cobCOM.Size = new System.Drawing.Size(224, 24);
            this.cobCOM.TabIndex = 0;
            // 
            // btnScan
            // 
            this.btnScan.Location = new System.Drawing.Point(287, 15);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(61, 27);
            this.btnScan.TabIndex = 2;
            this.btnScan.Text = "Scan";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Device:";
            // 
            // cobSize
            // 
            this.cobSize.AutoCompleteCustomSource.AddRange(new string[] {
            "1.44\"",
            "2\"",
            "2.7\""});
            this.cobSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSize.FormattingEnabled = true;
            this.cobSize.Items.AddRange(new object[] {
            "1.44\"",
            "2\"",
            "2.7\"",
            "4.41\""});
            this.cobSize.Location = new System.Drawing.Point(131, 65);
            this.cobSize.Name = "cobSize";
            this.cobSize.Size = new System.Drawing.Size(99, 24);
            this.cobSize.TabIndex = 4;
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(350, 15);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(85, 27);
            this.btnConnect.TabIndex = 7;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // rtbSystem
            // 
            this.rtbSystem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbSystem.BackColor = System.Drawing.Color.White;
            this.rtbSystem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rtbSystem.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbSystem.Location = new System.Drawing.Point(6, 49);
            this.rtbSystem.Name = "rtbSystem";
            this.rtbSystem.ReadOnly = true;
            this.rtbSystem.Size = new System.Drawing.Size(651, 567);
            this.rtbSystem.TabIndex = 8;
            this.rtbSystem.Text = "";
            this.rtbSystem.TextChanged += new System.EventHandler(this.rtbSystem_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.panDebug);
            this.groupBox1.Controls.Add(this.btnClearLog);
            this.groupBox1.Controls.Add(this.btnSave);
            this.groupBox1.Controls.Add(this.rtbSystem);
            this.groupBox1.Location = new System.Drawing.Point(459, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(663, 622);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Detail Log";
            // 
            // panDebug
            // 
            this.panDebug.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panDebug.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panDebug.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panDebug.Controls.Add(this.nudSendPacketInterval);
            this.panDebug.Controls.Add(this.label21);
            this.panDebug.Controls.Add(this.ckbDebug);
            this.panDebug.Location = new System.Drawing.Point(306, 14);
            this.panDebug.Name = "panDebug";
            this.panDebug.Size = new System.Drawing.Size(351, 29);
            this.panDebug.TabIndex = 23;
            this.panDebug.Visible = false;
            // 
            // nudSendPacketInterval
            // 
            this.nudSendPacketInterval.Location = new System.Drawing.Point(171, 3);
            this.nudSendPacketInterval.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nudSendPacketInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudSendPacketInterval.Name = "nudSendPacketInterval";
            this.nudSendPacketInterval.Size = new System.Drawing.Size(47, 23);
            this.nudSendPacketInterval.TabIndex = 19;
            this.nudSendPacketInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nudSendPacketInterval.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nudSendPacketInterval.ValueChanged += new System.EventHandler(this.nudSendPacketInterval_ValueChanged);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label21.ForeColor = System.Drawing.Color.MidnightBlue;
            this.label21.Location = new System.Drawing.Point(4, 5);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(161, 17);
            this.label21.TabIndex = 20;
            this.label21.Text = "Send packet Interval(ms)";
            // 
            // ckbDebug
            // 
            this.ckbDebug.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbDebug.AutoSize = true;
            this.ckbDebug.Location = new System.Drawing.Point(226, 3);
            this.ckbDebug.Name = "ckbDebug";
            this.ckbDebug.Size = new System.Drawing.Size(120, 20);
            this.ckbDebug.TabIndex = 15;
            this.ckbDebug.Text = "Debug Message";
            this.ckbDebug.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckbDebug.UseVisualStyleBackColor = true;
            this.ckbDebug.CheckedChanged += new System.EventHandler(this.ckbDebug_CheckedChanged);
            // 
            // btnClearLog
            // 
            this.btnClearLog.Location = new System.Drawing.Point(6, 16);
            this.btnClearLog.Name = "btnClearLog";
            this.btnClearLog.Size = new System.Drawing.Size(85, 27);
            this.btnClearLog.TabIndex = 13;
            this.btnClearLog.Text = "Clear";
            this.btnClearLog.UseVisualStyleBackColor = true;
            this.btnClearLog.Click += new System.EventHandler(this.btnClearLog_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(97, 16);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 27);
            this.btnSave.TabIndex = 14;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tcBase
            // 
            this.tcBase.Controls.Add(this.tpPaint);
            this.tcBase.Controls.Add(this.tpSlideShow);
            this.tcBase.Controls.Add(this.tpASCII);
            this.tcBase.Controls.Add(this.tpBarcode);
            this.tcBase.Controls.Add(this.tpOthers);
            this.tcBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcBase.Location = new System.Drawing.Point(3, 19);
            this.tcBase.Name = "tcBase";
            this.tcBase.SelectedIndex = 0;
            this.tcBase.Size = new System.Drawing.Size(429, 186);
            this.tcBase.TabIndex = 1;
            // 
            // tpPaint
            // 
            this.tpPaint.Controls.Add(this.panel2);
            this.tpPaint.Controls.Add(this.btnPreviewDrawing);
            this.tpPaint.Controls.Add(this.btnLoadImage);
            this.tpPaint.Controls.Add(this.btnSendDrawing);
            this.tpPaint.Controls.Add(this.panel1);
            this.tpPaint.Controls.Add(this.label3);
            this.tpPaint.Controls.Add(this.flowLayoutPanel1);
            this.tpPaint.Location = new System.Drawing.Point(4, 25);
            this.tpPaint.Name = "tpPaint";
            this.tpPaint.Padding = new System.Windows.Forms.Padding(3);
            this.tpPaint.Size = new System.Drawing.Size(421, 157);
            this.tpPaint.TabIndex = 0;
            this.tpPaint.Text = "Drawing";
            this.tpPaint.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.Location = new System.Drawing.Point(119, 14);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1, 145);
            this.panel2.TabIndex = 66;
            // 
            // btnPreviewDrawing
            // 
            this.btnPreviewDrawing.Location = new System.Drawing.Point(166, 102);
            this.btnPreviewDrawing.Name = "btnPreviewDrawing";
            this.btnPreviewDrawing.Size = new System.Drawing.Size(100, 50);
            this.btnPreviewDrawing.TabIndex = 41;
            this.btnPreviewDrawing.Text = "Preview";
            this.btnPreviewDrawing.UseVisualStyleBackColor = true;
            this.btnPreviewDrawing.Click += new System.EventHandler(this.btnPreviewDrawing_Click);
            // 
            // btnLoadImage
            // 
            this.btnLoadImage.Location = new System.Drawing.Point(6, 103);
            this.btnLoadImage.Name = "btnLoadImage";
            this.btnLoadImage.Size = new System.Drawing.Size(107, 50);
            this.btnLoadImage.TabIndex = 39;
            this.btnLoadImage.Text = "Load Image";
            this.btnLoadImage.UseVisualStyleBackColor = true;
            this.btnLoadImage.Click += new System.EventHandler(this.LoadImage_Click);
            // 
            // btnSendDrawing
            // 
            this.btnSendDrawing.Location = new System.Drawing.Point(272, 100);
            this.btnSendDrawing.Name = "btnSendDrawing";
            this.btnSendDrawing.Size = new System.Drawing.Size(100, 50);
            this.btnSendDrawing.TabIndex = 40;
            this.btnSendDrawing.Text = "Send";
            this.btnSendDrawing.UseVisualStyleBackColor = true;
            this.btnSendDrawing.Click += new System.EventHandler(this.btnSendDrawing_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label19);
            this.panel1.Controls.Add(this.nudDrawingY1);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.nudDrawingX1);
            this.panel1.Controls.Add(this.label18);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.nudDrawingY0);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.nudDrawingX0);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Location = new System.Drawing.Point(125, 43);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(262, 53);
            this.panel1.TabIndex = 65;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(3, 32);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(36, 16);
            this.label19.TabIndex = 69;
            this.label19.Text = "End :";
            // 
            // nudDrawingY1
            // 
            this.nudDrawingY1.Location = new System.Drawing.Point(171, 30);
            this.nudDrawingY1.Maximum = new decimal(new int[] {
            176,
            0,
            0,
            0});
            this.nudDrawingY1.Name = "nudDrawingY1";
            this.nudDrawingY1.Size = new System.Drawing.Size(46, 23);
            this.nudDrawingY1.TabIndex = 68;
            this.nudDrawingY1.Value = new decimal(new int[] {
            86,
            0,
            0,
            0});
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(53, 33);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(22, 16);
            this.label17.TabIndex = 65;
            this.label17.Text = "X :";
            // 
            // nudDrawingX1
            // 
            this.nudDrawingX1.Location = new System.Drawing.Point(82, 30);
            this.nudDrawingX1.Maximum = new decimal(new int[] {
            264,
            0,
            0,
            0});
            this.nudDrawingX1.Name = "nudDrawingX1";
            this.nudDrawingX1.Size = new System.Drawing.Size(46, 23);
            this.nudDrawingX1.TabIndex = 67;
            this.nudDrawingX1.Value = new decimal(new int[] {
            190,
            0,
            0,
            0});
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(144, 33);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(21, 16);
            this.label18.TabIndex = 66;
            this.label18.Text = "Y :";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 4);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 16);
            this.label6.TabIndex = 62;
            this.label6.Text = "Start:";
            // 
            // nudDrawingY0
            // 
            this.nudDrawingY0.Location = new System.Drawing.Point(171, 2);
            this.nudDrawingY0.Maximum = new decimal(new int[] {
            176,
            0,
            0,
            0});
            this.nudDrawingY0.Name = "nudDrawingY0";
            this.nudDrawingY0.Size = new System.Drawing.Size(46, 23);
            this.nudDrawingY0.TabIndex = 64;
            this.nudDrawingY0.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(53, 5);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(22, 16);
            this.label16.TabIndex = 60;
            this.label16.Text = "X :";
            // 
            // nudDrawingX0
            // 
            this.nudDrawingX0.Location = new System.Drawing.Point(82, 1);
            this.nudDrawingX0.Maximum = new decimal(new int[] {
            264,
            0,
            0,
            0});
            this.nudDrawingX0.Name = "nudDrawingX0";
            this.nudDrawingX0.Size = new System.Drawing.Size(46, 23);
            this.nudDrawingX0.TabIndex = 63;
            this.nudDrawingX0.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(144, 5);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(21, 16);
            this.label7.TabIndex = 61;
            this.label7.Text = "Y :";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(128, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 16);
            this.label3.TabIndex = 38;
            this.label3.Text = "Type:";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.rbLine);
            this.flowLayoutPanel1.Controls.Add(this.rbBox);
            this.flowLayoutPanel1.Controls.Add(this.rbCircle);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(181, 9);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(206, 28);
            this.flowLayoutPanel1.TabIndex = 37;
            // 
            // rbLine
            // 
            this.rbLine.AutoSize = true;
            this.rbLine.Checked = true;
            this.rbLine.Location = new System.Drawing.Point(3, 3);
            this.rbLine.Name = "rbLine";
            this.rbLine.Size = new System.Drawing.Size(49, 20);
            this.rbLine.TabIndex = 40;
            this.rbLine.TabStop = true;
            this.rbLine.Text = "Line";
            this.rbLine.UseVisualStyleBackColor = true;
            // 
            // rbBox
            // 
            this.rbBox.AutoSize = true;
            this.rbBox.Location = new System.Drawing.Point(58, 3);
            this.rbBox.Name = "rbBox";
            this.rbBox.Size = new System.Drawing.Size(66, 20);
            this.rbBox.TabIndex = 38;
            this.rbBox.Text = "Square";
            this.rbBox.UseVisualStyleBackColor = true;
            // 
            // rbCircle
            // 
            this.rbCircle.AutoSize = true;
            this.rbCircle.Location = new System.Drawing.Point(130, 3);
            this.rbCircle.Name = "rbCircle";
            this.rbCircle.Size = new System.Drawing.Size(57, 20);
            this.rbCircle.TabIndex = 41;
            this.rbCircle.Text = "Circle";
            this.rbCircle.UseVisualStyleBackColor = true;
            // 
            // tpSlideShow
            // 
            this.tpSlideShow.Controls.Add(this.panel3);
            this.tpSlideShow.Controls.Add(this.btnSlideShowOn);
            this.tpSlideShow.Controls.Add(this.btnSlideShowOff);
            this.tpSlideShow.Controls.Add(this.btnLoadSlideshow);
            this.tpSlideShow.Controls.Add(this.label20);
            this.tpSlideShow.Controls.Add(this.nudEnd);
            this.tpSlideShow.Controls.Add(this.nudStart);
            this.tpSlideShow.Controls.Add(this.nudSlideshowInterval);
            this.tpSlideShow.Controls.Add(this.label13);
            this.tpSlideShow.Controls.Add(this.nudSlideShowIndex);
            this.tpSlideShow.Controls.Add(this.label15);
            this.tpSlideShow.Controls.Add(this.label12);
            this.tpSlideShow.Controls.Add(this.label14);
            this.tpSlideShow.Location = new System.Drawing.Point(4, 22);
            this.tpSlideShow.Name = "tpSlideShow";
            this.tpSlideShow.Padding = new System.Windows.Forms.Padding(3);
            this.tpSlideShow.Size = new System.Drawing.Size(421, 160);
            this.tpSlideShow.TabIndex = 1;
            this.tpSlideShow.Text = "SlideShow";
            this.tpSlideShow.UseVisualStyleBackColor = true;
            this.tpSlideShow.Click += new System.EventHandler(this.tpSlideShow_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            this.panel3.Location = new System.Drawing.Point(144, 14);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1, 145);
            this.panel3.TabIndex = 67;
            // 
            // btnSlideShowOn
            // 
            this.btnSlideShowOn.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSlideShowOn.Location = new System.Drawing.Point(167, 99);
            this.btnSlideShowOn.Name = "btnSlideShowOn";
            this.btnSlideShowOn.Size = new System.Drawing.Size(100, 50);
            this.btnSlideShowOn.TabIndex = 45;
            this.btnSlideShowOn.Text = "ON";
            this.btnSlideShowOn.UseVisualStyleBackColor = true;
            this.btnSlideShowOn.Click += new System.EventHandler(this.btnSlideShowOn_Click);
            // 
            // btnSlideShowOff
            // 
            this.btnSlideShowOff.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSlideShowOff.Location = new System.Drawing.Point(273, 99);
            this.btnSlideShowOff.Name = "btnSlideShowOff";
            this.btnSlideShowOff.Size = new System.Drawing.Size(100, 50);
            this.btnSlideShowOff.TabIndex = 46;
            this.btnSlideShowOff.Text = "OFF";
            this.btnSlideShowOff.UseVisualStyleBackColor = true;
            this.btnSlideShowOff.Click += new System.EventHandler(this.btnSlideShowOff_Click);
            // 
            // btnLoadSlideshow
            // 
            this.btnLoadSlideshow.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnLoadSlideshow.Location = new System.Drawing.Point(26, 101);
            this.btnLoadSlideshow.Name = "btnLoadSlideshow";
            this.btnLoadSlideshow.Size = new System.Drawing.Size(107, 50);
            this.btnLoadSlideshow.TabIndex = 55;
            this.btnLoadSlideshow.Text = "Load Image";
            this.btnLoadSlideshow.UseVisualStyleBackColor = true;
            this.btnLoadSlideshow.Click += new System.EventHandler(this.btnLoadSlideShow_Click);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(315, 20);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(34, 16);
            this.label20.TabIndex = 62;
            this.label20.Text = "slide";
            // 
            // nudEnd
            // 
            this.nudEnd.Location = new System.Drawing.Point(274, 18);
            this.nudEnd.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudEnd.Name = "nudEnd";
            this.nudEnd.Size = new System.Drawing.Size(35, 23);
            this.nudEnd.TabIndex = 60;
            this.nudEnd.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // nudStart
            // 
            this.nudStart.Location = new System.Drawing.Point(207, 18);
            this.nudStart.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudStart.Name = "nudStart";
            this.nudStart.Size = new System.Drawing.Size(38, 23);
            this.nudStart.TabIndex = 59;
            // 
            // nudSlideshowInterval
            // 
            this.nudSlideshowInterval.Location = new System.Drawing.Point(254, 47);
            this.nudSlideshowInterval.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.nudSlideshowInterval.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudSlideshowInterval.Name = "nudSlideshowInterval";
            this.nudSlideshowInterval.Size = new System.Drawing.Size(46, 23);
            this.nudSlideshowInterval.TabIndex = 58;
            this.nudSlideshowInterval.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(166, 50);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(86, 16);
            this.label13.TabIndex = 52;
            this.label13.Text = "Interval (Sec.):";
            // 
            // nudSlideShowIndex
            // 
            this.nudSlideShowIndex.Location = new System.Drawing.Point(101, 18);
            this.nudSlideShowIndex.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudSlideShowIndex.Name = "nudSlideShowIndex";
            this.nudSlideShowIndex.Size = new System.Drawing.Size(32, 23);
            this.nudSlideShowIndex.TabIndex = 57;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(251, 20);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(20, 16);
            this.label15.TabIndex = 54;
            this.label15.Text = "to";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(19, 20);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(76, 16);
            this.label12.TabIndex = 47;
            this.label12.Text = "Slide Index :";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(164, 20);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(37, 16);
            this.label14.TabIndex = 53;
            this.label14.Text = "From";
            // 
            // tpASCII
            // 
            this.tpASCII.Controls.Add(this.nudASCII_Y);
            this.tpASCII.Controls.Add(this.nudASCII_X);
            this.tpASCII.Controls.Add(this.flowLayoutPanel5);
            this.tpASCII.Controls.Add(this.label5);
            this.tpASCII.Controls.Add(this.label4);
            this.tpASCII.Controls.Add(this.label10);
            this.tpASCII.Controls.Add(this.txtASCII_String);
            this.tpASCII.Controls.Add(this.label8);
            this.tpASCII.Controls.Add(this.label11);
            this.tpASCII.Location = new System.Drawing.Point(4, 22);
            this.tpASCII.Name = "tpASCII";
            this.tpASCII.Padding = new System.Windows.Forms.Padding(3);
            this.tpASCII.Size = new System.Drawing.Size(421, 160);
            this.tpASCII.TabIndex = 3;
            this.tpASCII.Text = "ASCII";
            this.tpASCII.UseVisualStyleBackColor = true;
            // 
            // nudASCII_Y
            // 
            this.nudASCII_Y.Location = new System.Drawing.Point(193, 18);
            this.nudASCII_Y.Maximum = new decimal(new int[] {
            176,
            0,
            0,
            0});
            this.nudASCII_Y.Name = "nudASCII_Y";
            this.nudASCII_Y.Size = new System.Drawing.Size(46, 23);
            this.nudASCII_Y.TabIndex = 59;
            // 
            // nudASCII_X
            // 
            this.nudASCII_X.Location = new System.Drawing.Point(114, 18);
            this.nudASCII_X.Maximum = new decimal(new int[] {
            264,
            0,
            0,
            0});
            this.nudASCII_X.Name = "nudASCII_X";
            this.nudASCII_X.Size = new System.Drawing.Size(46, 23);
            this.nudASCII_X.TabIndex = 58;
            // 
            // flowLayoutPanel5
            // 
            this.flowLayoutPanel5.Controls.Add(this.btnLoadASCII_BG_Image);
            this.flowLayoutPanel5.Controls.Add(this.btnPreviewASCII);
            this.flowLayoutPanel5.Controls.Add(this.btnSendASCII);
            this.flowLayoutPanel5.Controls.Add(this.btnEraseASCII);
            this.flowLayoutPanel5.Location = new System.Drawing.Point(6, 94);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Size = new System.Drawing.Size(381, 57);
            this.flowLayoutPanel5.TabIndex = 39;
            // 
            // btnLoadASCII_BG_Image
            // 
            this.btnLoadASCII_BG_Image.Location = new System.Drawing.Point(3, 3);
            this.btnLoadASCII_BG_Image.Name = "btnLoadASCII_BG_Image";
            this.btnLoadASCII_BG_Image.Size = new System.Drawing.Size(100, 50);
            this.btnLoadASCII_BG_Image.TabIndex = 40;
            this.btnLoadASCII_BG_Image.Text = "Load Image";
            this.btnLoadASCII_BG_Image.UseVisualStyleBackColor = true;
            this.btnLoadASCII_BG_Image.Click += new System.EventHandler(this.LoadImage_Click);
            // 
            // btnPreviewASCII
            // 
            this.btnPreviewASCII.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnPreviewASCII.Location = new System.Drawing.Point(109, 3);
            this.btnPreviewASCII.Name = "btnPreviewASCII";
            this.btnPreviewASCII.Size = new System.Drawing.Size(90, 50);
            this.btnPreviewASCII.TabIndex = 39;
            this.btnPreviewASCII.Text = "Preview";
            this.btnPreviewASCII.UseVisualStyleBackColor = true;
            this.btnPreviewASCII.Click += new System.EventHandler(this.btnPreviewASCII_Click);
            // 
            // btnSendASCII
            // 
            this.btnSendASCII.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSendASCII.Location = new System.Drawing.Point(205, 3);
            this.btnSendASCII.Name = "btnSendASCII";
            this.btnSendASCII.Size = new System.Drawing.Size(90, 50);
            this.btnSendASCII.TabIndex = 28;
            this.btnSendASCII.Text = "Send";
            this.btnSendASCII.UseVisualStyleBackColor = true;
            this.btnSendASCII.Click += new System.EventHandler(this.btnSendASCII_Click);
            // 
            // btnEraseASCII
            // 
            this.btnEraseASCII.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnEraseASCII.Location = new System.Drawing.Point(301, 3);
            this.btnEraseASCII.Name = "btnEraseASCII";
            this.btnEraseASCII.Size = new System.Drawing.Size(70, 50);
            this.btnEraseASCII.TabIndex = 38;
            this.btnEraseASCII.Text = "Eraser";
            this.btnEraseASCII.UseVisualStyleBackColor = true;
            this.btnEraseASCII.Click += new System.EventHandler(this.btnEraseASCII_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(246, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(90, 16);
            this.label5.TabIndex = 37;
            this.label5.Text = "(Max 15 chars)";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 16);
            this.label4.TabIndex = 36;
            this.label4.Text = "Start Point :";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(166, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(21, 16);
            this.label10.TabIndex = 31;
            this.label10.Text = "Y :";
            // 
            // txtASCII_String
            // 
            this.txtASCII_String.Location = new System.Drawing.Point(83, 48);
            this.txtASCII_String.MaxLength = 15;
            this.txtASCII_String.Name = "txtASCII_String";
            this.txtASCII_String.Size = new System.Drawing.Size(157, 23);
            this.txtASCII_String.TabIndex = 35;
            this.txtASCII_String.Text = "1234567890ABCDE";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(86, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(22, 16);
            this.label8.TabIndex = 30;
            this.label8.Text = "X :";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(18, 50);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(59, 16);
            this.label11.TabIndex = 32;
            this.label11.Text = "Content :";
            // 
            // tpBarcode
            // 
            this.tpBarcode.Controls.Add(this.flowLayoutPanel4);
            this.tpBarcode.Location = new System.Drawing.Point(4, 22);
            this.tpBarcode.Name = "tpBarcode";
            this.tpBarcode.Padding = new System.Windows.Forms.Padding(3);
            this.tpBarcode.Size = new System.Drawing.Size(421, 160);
            this.tpBarcode.TabIndex = 4;
            this.tpBarcode.Text = "Barcode";
            this.tpBarcode.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.Controls.Add(this.btnBarcode);
            this.flowLayoutPanel4.Controls.Add(this.btnQRcode);
            this.flowLayoutPanel4.Location = new System.Drawing.Point(9, 96);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new System.Drawing.Size(381, 57);
            this.flowLayoutPanel4.TabIndex = 37;
            // 
            // btnBarcode
            // 
            this.btnBarcode.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnBarcode.Location = new System.Drawing.Point(3, 3);
            this.btnBarcode.Name = "btnBarcode";
            this.btnBarcode.Size = new System.Drawing.Size(100, 50);
            this.btnBarcode.TabIndex = 35;
            this.btnBarcode.Text = "Barcode";
            this.btnBarcode.UseVisualStyleBackColor = true;
            // 
            // btnQRcode
            // 
            this.btnQRcode.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnQRcode.Location = new System.Drawing.Point(109, 3);
            this.btnQRcode.Name = "btnQRcode";
            this.btnQRcode.Size = new System.Drawing.Size(100, 50);
            this.btnQRcode.TabIndex = 36;
            this.btnQRcode.Text = "QR-code";
            this.btnQRcode.UseVisualStyleBackColor = true;
            // 
            // tpOthers
            // 
            this.tpOthers.Controls.Add(this.groupBox4);
            this.tpOthers.Controls.Add(this.flowLayoutPanel2);
            this.tpOthers.Location = new System.Drawing.Point(4, 22);
            this.tpOthers.Name = "tpOthers";
            this.tpOthers.Padding = new System.Windows.Forms.Padding(3);
            this.tpOthers.Size = new System.Drawing.Size(421, 160);
            this.tpOthers.TabIndex = 2;
            this.tpOthers.Text = "Others";
            this.tpOthers.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.nudCustomIndex);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.btnSendCustom);
            this.groupBox4.Controls.Add(this.btnShowCustom);
            this.groupBox4.Location = new System.Drawing.Point(7, 4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(380, 61);
            this.groupBox4.TabIndex = 41;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Custom Image";
            // 
            // nudCustomIndex
            // 
            this.nudCustomIndex.Location = new System.Drawing.Point(74, 23);
            this.nudCustomIndex.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.nudCustomIndex.Name = "nudCustomIndex";
            this.nudCustomIndex.Size = new System.Drawing.Size(66, 23);
            this.nudCustomIndex.TabIndex = 45;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(23, 27);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(45, 16);
            this.label9.TabIndex = 43;
            this.label9.Text = "Index :";
            // 
            // btnSendCustom
            // 
            this.btnSendCustom.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnSendCustom.Location = new System.Drawing.Point(154, 15);
            this.btnSendCustom.Name = "btnSendCustom";
            this.btnSendCustom.Size = new System.Drawing.Size(109, 39);
            this.btnSendCustom.TabIndex = 41;
            this.btnSendCustom.Text = "Load Image";
            this.btnSendCustom.UseVisualStyleBackColor = true;
            this.btnSendCustom.Click += new System.EventHandler(this.btnSendCustom_Click);
            // 
            // btnShowCustom
            // 
            this.btnShowCustom.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnShowCustom.Location = new System.Drawing.Point(269, 15);
            this.btnShowCustom.Name = "btnShowCustom";
            this.btnShowCustom.Size = new System.Drawing.Size(98, 39);
            this.btnShowCustom.TabIndex = 42;
            this.btnShowCustom.Text = "Show Image";
            this.btnShowCustom.UseVisualStyleBackColor = true;
            this.btnShowCustom.Click += new System.EventHandler(this.btnShowCustom_Click);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.btnBoard);
            this.flowLayoutPanel2.Controls.Add(this.btnTemperature);
            this.flowLayoutPanel2.Controls.Add(this.btnClearFlash);
            this.flowLayoutPanel2.Controls.Add(this.btnFW_Ver);
            this.flowLayoutPanel2.Controls.Add(this.btnTriggerLED);
            this.flowLayoutPanel2.Controls.Add(this.btnReload);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(7, 64);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(314, 84);
            this.flowLayoutPanel2.TabIndex = 17;
            // 
            // btnBoard
            // 
            this.btnBoard.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnBoard.Location = new System.Drawing.Point(3, 3);
            this.btnBoard.Name = "btnBoard";
            this.btnBoard.Size = new System.Drawing.Size(98, 35);
            this.btnBoard.TabIndex = 44;
            this.btnBoard.Text = "EPD Board";
            this.btnBoard.UseVisualStyleBackColor = true;
            this.btnBoard.Click += new System.EventHandler(this.btnBoard_Click);
            // 
            // btnTemperature
            // 
            this.btnTemperature.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnTemperature.Location = new System.Drawing.Point(107, 3);
            this.btnTemperature.Name = "btnTemperature";
            this.btnTemperature.Size = new System.Drawing.Size(98, 36);
            this.btnTemperature.TabIndex = 42;
            this.btnTemperature.Text = "Temperature";
            this.btnTemperature.UseVisualStyleBackColor = true;
            this.btnTemperature.Click += new System.EventHandler(this.btnTemperature_Click);
            // 
            // btnClearFlash
            // 
            this.btnClearFlash.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnClearFlash.Location = new System.Drawing.Point(211, 3);
            this.btnClearFlash.Name = "btnClearFlash";
            this.btnClearFlash.Size = new System.Drawing.Size(94, 36);
            this.btnClearFlash.TabIndex = 39;
            this.btnClearFlash.Text = "Clear All Flash";
            this.btnClearFlash.UseVisualStyleBackColor = true;
            this.btnClearFlash.Click += new System.EventHandler(this.btnClearFlash_Click);
            // 
            // btnFW_Ver
            // 
            this.btnFW_Ver.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnFW_Ver.Location = new System.Drawing.Point(3, 45);
            this.btnFW_Ver.Name = "btnFW_Ver";
            this.btnFW_Ver.Size = new System.Drawing.Size(98, 35);
            this.btnFW_Ver.TabIndex = 40;
            this.btnFW_Ver.Text = "F/W Ver";
            this.btnFW_Ver.UseVisualStyleBackColor = true;
            this.btnFW_Ver.Click += new System.EventHandler(this.btnFW_Ver_Click);
            // 
            // btnTriggerLED
            // 
            this.btnTriggerLED.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnTriggerLED.Location = new System.Drawing.Point(107, 45);
            this.btnTriggerLED.Name = "btnTriggerLED";
            this.btnTriggerLED.Size = new System.Drawing.Size(98, 35);
            this.btnTriggerLED.TabIndex = 43;
            this.btnTriggerLED.Text = "Trigger LED";
            this.btnTriggerLED.UseVisualStyleBackColor = true;
            this.btnTriggerLED.Click += new System.EventHandler(this.btnTriggerLED_Click);
            // 
            // btnReload
            // 
            this.btnReload.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnReload.Location = new System.Drawing.Point(211, 45);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(94, 35);
            this.btnReload.TabIndex = 32;
            this.btnReload.Text = "Reload";
            this.btnReload.UseVisualStyleBackColor = true;
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // gbPreview
            // 
            this.gbPreview.Controls.Add(this.pbPreview);
            this.gbPreview.Location = new System.Drawing.Point(12, 297);
            this.gbPreview.Name = "gbPreview";
            this.gbPreview.Size = new System.Drawing.Size(435, 340);
            this.gbPreview.TabIndex = 39;
            this.gbPreview.TabStop = false;
            this.gbPreview.Text = "Preview";
            // 
            // pbPreview
            // 
            this.pbPreview.BackColor = System.Drawing.Color.Silver;
            this.pbPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbPreview.Location = new System.Drawing.Point(3, 19);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(429, 318);
            this.pbPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbPreview.TabIndex = 38;
            this.pbPreview.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cobCOM);
            this.groupBox2.Controls.Add(this.btnScan);
            this.groupBox2.Controls.Add(this.btnConnect);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(12, 10);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(441, 49);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Connect Device";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 16);
            this.label1.TabIndex = 14;
            this.label1.Text = "Choose EPD Size:";
            // 
            // gbpattern
            // 
            this.gbpattern.Controls.Add(this.tcBase);
            this.gbpattern.Location = new System.Drawing.Point(12, 90);
            this.gbpattern.Name = "gbpattern";
            this.gbpattern.Size = new System.Drawing.Size(435, 208);
            this.gbpattern.TabIndex = 15;
            this.gbpattern.TabStop = false;
            this.gbpattern.Text = "Functions";
            // 
            // lblSize
            // 
            this.lblSize.Location = new System.Drawing.Point(236, 65);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(183, 24);
            this.lblSize.TabIndex = 18;
            this.lblSize.Text = "Resolution: 200 x 96";
            this.lblSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // formMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1134, 642);
            this.Controls.Add(this.gbPreview);
            this.Controls.Add(this.lblSize);
            this.Controls.Add(this.gbpattern);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cobSize);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.KeyPreview = true;
            this.Name = "formMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EPD Kit Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.formMain_FormClosing);
            this.Load += new System.EventHandler(this.formMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.formMain_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.panDebug.ResumeLayout(false);
            this.panDebug.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSendPacketInterval)).EndInit();
            this.tcBase.ResumeLayout(false);
            this.tpPaint.ResumeLayout(false);
            this.tpPaint.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDrawingY1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDrawingX1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDrawingY0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDrawingX0)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tpSlideShow.ResumeLayout(false);
            this.tpSlideShow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSlideshowInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSlideShowIndex)).EndInit();
            this.tpASCII.ResumeLayout(false);
            this.tpASCII.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudASCII_Y)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudASCII_X)).EndInit();
            this.flowLayoutPanel5.ResumeLayout(false);
            this.tpBarcode.ResumeLayout(false);
            this.flowLayoutPanel4.ResumeLayout(false);
            this.tpOthers.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCustomIndex)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.gbPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbpattern.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox cobCOM;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cobSize;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.RichTextBox rtbSystem;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TabControl tcBase;
        private System.Windows.Forms.TabPage tpPaint;
        private System.Windows.Forms.TabPage tpSlideShow;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gbpattern;
        private System.Windows.Forms.Button btnClearFlash;
        private System.Windows.Forms.Button btnReload;
        private System.Windows.Forms.PictureBox pbPreview;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button btnClearLog;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.GroupBox gbPreview;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.TabPage tpOthers;
        private System.Windows.Forms.TabPage tpASCII;
        private System.Windows.Forms.Button btnFW_Ver;
        private System.Windows.Forms.Button btnTemperature;
        private System.Windows.Forms.Button btnLoadSlideshow;
        private System.Windows.Forms.Button btnSendASCII;
        private System.Windows.Forms.TextBox txtASCII_String;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TabPage tpBarcode;
        private System.Windows.Forms.Button btnBarcode;
        private System.Windows.Forms.Button btnQRcode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rbBox;
        private System.Windows.Forms.RadioButton rbLine;
        private System.Windows.Forms.RadioButton rbCircle;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnSendDrawing;
        private System.Windows.Forms.Button btnLoadImage;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnSendCustom;
        private System.Windows.Forms.Button btnShowCustom;
        private System.Windows.Forms.NumericUpDown nudCustomIndex;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudSlideShowIndex;
        private System.Windows.Forms.Button btnEraseASCII;
        private System.Windows.Forms.Button btnSlideShowOn;
        private System.Windows.Forms.Button btnSlideShowOff;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private System.Windows.Forms.NumericUpDown nudEnd;
        private System.Windows.Forms.NumericUpDown nudStart;
        private System.Windows.Forms.NumericUpDown nudSlideshowInterval;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private System.Windows.Forms.NumericUpDown nudASCII_Y;
        private System.Windows.Forms.NumericUpDown nudASCII_X;
        private System.Windows.Forms.Button btnPreviewDrawing;
        private System.Windows.Forms.Button btnPreviewASCII;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.NumericUpDown nudDrawingY1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown nudDrawingX1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nudDrawingY0;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.NumericUpDown nudDrawingX0;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button btnLoadASCII_BG_Image;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Button btnTriggerLED;
        private System.Windows.Forms.Button btnBoard;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panDebug;
        private System.Windows.Forms.NumericUpDown nudSendPacketInterval;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.CheckBox ckbDebug;
        private System.IO.Ports.SerialPort serialPort1;
    }
}
