namespace Config
{
    internal partial class FormOption
    {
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
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.TreeFunction = new System.Windows.Forms.TreeView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.PageContainer = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(564, 479);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(70, 23);
            this.ButtonCancel.TabIndex = 10;
            this.ButtonCancel.Text = "取消";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Location = new System.Drawing.Point(483, 479);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(70, 23);
            this.ButtonOK.TabIndex = 9;
            this.ButtonOK.Text = "确定";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // TreeFunction
            // 
            this.TreeFunction.FullRowSelect = true;
            this.TreeFunction.HideSelection = false;
            this.TreeFunction.Location = new System.Drawing.Point(13, 12);
            this.TreeFunction.Name = "TreeFunction";
            this.TreeFunction.ShowLines = false;
            this.TreeFunction.Size = new System.Drawing.Size(171, 487);
            this.TreeFunction.TabIndex = 11;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(194, 405);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(525, 10);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            // 
            // PageContainer
            // 
            this.PageContainer.AccessibleRole = System.Windows.Forms.AccessibleRole.ScrollBar;
            this.PageContainer.AutoScroll = true;
            this.PageContainer.Location = new System.Drawing.Point(190, 13);
            this.PageContainer.Name = "PageContainer";
            this.PageContainer.Size = new System.Drawing.Size(533, 457);
            this.PageContainer.TabIndex = 13;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(649, 479);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(70, 23);
            this.btnApply.TabIndex = 14;
            this.btnApply.Text = "应用";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // FormOption
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(735, 511);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.PageContainer);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.TreeFunction);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOption";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选项";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormOption_FormClosing);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.TreeView TreeFunction;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel PageContainer;
        private System.Windows.Forms.Button btnApply;
    }
}
