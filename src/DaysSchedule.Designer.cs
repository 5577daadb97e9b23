namespace Ralvanex.Tools.Rest
{
    partial class DaysSchedule
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.checkBox_Mon = new System.Windows.Forms.CheckBox();
            this.checkBox_Tue = new System.Windows.Forms.CheckBox();
            this.checkBox_Wed = new System.Windows.Forms.CheckBox();
            this.checkBox_Thu = new System.Windows.Forms.CheckBox();
            this.checkBox_Fri = new System.Windows.Forms.CheckBox();
            this.checkBox_Sat = new System.Windows.Forms.CheckBox();
            this.checkBox_Sun = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label_ExcuteWeek = new System.Windows.Forms.Label();
            this.label_Time = new System.Windows.Forms.Label();
            this.comboBox_ScheduleList = new System.Windows.Forms.ComboBox();
            this.button_New = new System.Windows.Forms.Button();
            this.button_Delete = new System.Windows.Forms.Button();
            this.button_edit = new System.Windows.Forms.Button();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePicker1.Location = new System.Drawing.Point(75, 43);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ShowUpDown = true;
            this.dateTimePicker1.Size = new System.Drawing.Size(119, 19);
            this.dateTimePicker1.TabIndex = 1;
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
            this.dateTimePicker1.Leave += new System.EventHandler(this.dateTimePicker1_Leave);
            // 
            // checkBox_Mon
            // 
            this.checkBox_Mon.AutoSize = true;
            this.checkBox_Mon.Location = new System.Drawing.Point(3, 3);
            this.checkBox_Mon.Name = "checkBox_Mon";
            this.checkBox_Mon.Size = new System.Drawing.Size(36, 16);
            this.checkBox_Mon.TabIndex = 1;
            this.checkBox_Mon.Text = "月";
            this.checkBox_Mon.UseVisualStyleBackColor = true;
            this.checkBox_Mon.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox_Tue
            // 
            this.checkBox_Tue.AutoSize = true;
            this.checkBox_Tue.Location = new System.Drawing.Point(45, 3);
            this.checkBox_Tue.Name = "checkBox_Tue";
            this.checkBox_Tue.Size = new System.Drawing.Size(36, 16);
            this.checkBox_Tue.TabIndex = 2;
            this.checkBox_Tue.Text = "火";
            this.checkBox_Tue.UseVisualStyleBackColor = true;
            this.checkBox_Tue.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox_Wed
            // 
            this.checkBox_Wed.AutoSize = true;
            this.checkBox_Wed.Location = new System.Drawing.Point(87, 3);
            this.checkBox_Wed.Name = "checkBox_Wed";
            this.checkBox_Wed.Size = new System.Drawing.Size(36, 16);
            this.checkBox_Wed.TabIndex = 3;
            this.checkBox_Wed.Text = "水";
            this.checkBox_Wed.UseVisualStyleBackColor = true;
            this.checkBox_Wed.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox_Thu
            // 
            this.checkBox_Thu.AutoSize = true;
            this.checkBox_Thu.Location = new System.Drawing.Point(129, 3);
            this.checkBox_Thu.Name = "checkBox_Thu";
            this.checkBox_Thu.Size = new System.Drawing.Size(36, 16);
            this.checkBox_Thu.TabIndex = 4;
            this.checkBox_Thu.Text = "木";
            this.checkBox_Thu.UseVisualStyleBackColor = true;
            this.checkBox_Thu.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox_Fri
            // 
            this.checkBox_Fri.AutoSize = true;
            this.checkBox_Fri.Location = new System.Drawing.Point(171, 3);
            this.checkBox_Fri.Name = "checkBox_Fri";
            this.checkBox_Fri.Size = new System.Drawing.Size(36, 16);
            this.checkBox_Fri.TabIndex = 5;
            this.checkBox_Fri.Text = "金";
            this.checkBox_Fri.UseVisualStyleBackColor = true;
            this.checkBox_Fri.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox_Sat
            // 
            this.checkBox_Sat.AutoSize = true;
            this.checkBox_Sat.Location = new System.Drawing.Point(213, 3);
            this.checkBox_Sat.Name = "checkBox_Sat";
            this.checkBox_Sat.Size = new System.Drawing.Size(36, 16);
            this.checkBox_Sat.TabIndex = 6;
            this.checkBox_Sat.Text = "土";
            this.checkBox_Sat.UseVisualStyleBackColor = true;
            this.checkBox_Sat.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox_Sun
            // 
            this.checkBox_Sun.AutoSize = true;
            this.checkBox_Sun.Location = new System.Drawing.Point(255, 3);
            this.checkBox_Sun.Name = "checkBox_Sun";
            this.checkBox_Sun.Size = new System.Drawing.Size(36, 16);
            this.checkBox_Sun.TabIndex = 7;
            this.checkBox_Sun.Text = "日";
            this.checkBox_Sun.UseVisualStyleBackColor = true;
            this.checkBox_Sun.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this.checkBox_Mon);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_Tue);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_Wed);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_Thu);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_Fri);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_Sat);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_Sun);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(75, 68);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(301, 36);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // label_ExcuteWeek
            // 
            this.label_ExcuteWeek.AutoSize = true;
            this.label_ExcuteWeek.Location = new System.Drawing.Point(3, 72);
            this.label_ExcuteWeek.Name = "label_ExcuteWeek";
            this.label_ExcuteWeek.Size = new System.Drawing.Size(72, 12);
            this.label_ExcuteWeek.TabIndex = 9;
            this.label_ExcuteWeek.Text = "実行する曜日";
            // 
            // label_Time
            // 
            this.label_Time.AutoSize = true;
            this.label_Time.Location = new System.Drawing.Point(3, 46);
            this.label_Time.Name = "label_Time";
            this.label_Time.Size = new System.Drawing.Size(72, 12);
            this.label_Time.TabIndex = 10;
            this.label_Time.Text = "実行する時間";
            // 
            // comboBox_ScheduleList
            // 
            this.comboBox_ScheduleList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_ScheduleList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ScheduleList.FormattingEnabled = true;
            this.comboBox_ScheduleList.Items.AddRange(new object[] {
            "- 未設定 -"});
            this.comboBox_ScheduleList.Location = new System.Drawing.Point(5, 5);
            this.comboBox_ScheduleList.Name = "comboBox_ScheduleList";
            this.comboBox_ScheduleList.Size = new System.Drawing.Size(249, 20);
            this.comboBox_ScheduleList.TabIndex = 0;
            this.comboBox_ScheduleList.SelectedIndexChanged += new System.EventHandler(this.comboBox_ScheduleList_SelectedIndexChanged);
            this.comboBox_ScheduleList.Enter += new System.EventHandler(this.comboBox_ScheduleList_Enter);
            // 
            // button_New
            // 
            this.button_New.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_New.Location = new System.Drawing.Point(260, 3);
            this.button_New.Name = "button_New";
            this.button_New.Size = new System.Drawing.Size(64, 23);
            this.button_New.TabIndex = 3;
            this.button_New.Text = "新規追加";
            this.button_New.UseVisualStyleBackColor = true;
            this.button_New.Click += new System.EventHandler(this.button_New_Click);
            // 
            // button_Delete
            // 
            this.button_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Delete.Location = new System.Drawing.Point(330, 3);
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.Size = new System.Drawing.Size(46, 23);
            this.button_Delete.TabIndex = 4;
            this.button_Delete.Text = "削除";
            this.button_Delete.UseVisualStyleBackColor = true;
            this.button_Delete.Click += new System.EventHandler(this.button_Delete_Click);
            // 
            // button_edit
            // 
            this.button_edit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_edit.Location = new System.Drawing.Point(260, 32);
            this.button_edit.Name = "button_edit";
            this.button_edit.Size = new System.Drawing.Size(116, 26);
            this.button_edit.TabIndex = 11;
            this.button_edit.Text = "変更する....";
            this.button_edit.UseVisualStyleBackColor = true;
            this.button_edit.Click += new System.EventHandler(this.button_edit_Click);
            // 
            // DaysSchedule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button_edit);
            this.Controls.Add(this.button_Delete);
            this.Controls.Add(this.button_New);
            this.Controls.Add(this.comboBox_ScheduleList);
            this.Controls.Add(this.label_Time);
            this.Controls.Add(this.label_ExcuteWeek);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.dateTimePicker1);
            this.Name = "DaysSchedule";
            this.Size = new System.Drawing.Size(379, 107);
            this.Load += new System.EventHandler(this.DaysSchedule_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.CheckBox checkBox_Mon;
        private System.Windows.Forms.CheckBox checkBox_Tue;
        private System.Windows.Forms.CheckBox checkBox_Wed;
        private System.Windows.Forms.CheckBox checkBox_Thu;
        private System.Windows.Forms.CheckBox checkBox_Fri;
        private System.Windows.Forms.CheckBox checkBox_Sat;
        private System.Windows.Forms.CheckBox checkBox_Sun;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label_ExcuteWeek;
        private System.Windows.Forms.Label label_Time;
        private System.Windows.Forms.ComboBox comboBox_ScheduleList;
        private System.Windows.Forms.Button button_New;
        private System.Windows.Forms.Button button_Delete;
        private System.Windows.Forms.Button button_edit;
    }
}
