/*
 * Main settings window for editing sleep and wake-up schedules, registering them with the Windows
 * Task Scheduler, or suspending the PC at once. On Load it places the window, checks whether the
 * process token is fully elevated, starts a background thread that finds the user-group setting
 * used at registration, and builds two DaysSchedule controls that are both given one ScheduleInfo
 * read from the Task Scheduler. Edits in either control set Modified, which enables Apply. OK and
 * Apply validate both controls, then RegistToTaskScheduler waits for the background result,
 * enables wake-from-sleep when a wake-up entry exists, deletes the old tasks and registers the new
 * ones. The controls' edit button relaunches the executable with the runas verb, passing the
 * window position and list indexes so the new instance reopens in the same state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.ServiceProcess;
using System.Diagnostics;

namespace Ralvanex.Tools.Rest
{
    // メインフォーム
    public class MainForm : Form
    {
        /// <summary>
        /// ユーザーグループの判定結果を一時的に保持する内部クラス
        /// </summary>
        private class UserGroup
        {
            /// <summary>
            /// Stays false until the worker thread assigns IsAdmins; RegistToTaskScheduler polls it
            /// through IsSet on the UI thread.
            /// </summary>
            private bool _isSet = false;
            /// <summary>
            /// 非同期処理にて、管理者権限かどうかの設定が完了しているならば「true」
            /// </summary>
            public bool IsSet
            {
                // Each access takes _lockIsSet, so the flag written on the worker thread is seen
                // by the polling UI thread.
                get{ lock( _lockIsSet ){ return _isSet; } }
                set{ lock( _lockIsSet ){ _isSet = value; } }
            }
            private object _lockIsSet = new object();

            private bool _isAdmins = false;
            public object _lockIsAdmins = new object();
            /// <summary>
            /// Windows タスクスケジューラに登録するときのユーザーグループの設定。
            /// Administratorsならば「true」、そうでなければ「false」
            /// </summary>
            public bool IsAdmins
            {
                get{ lock( _lockIsAdmins ){ return _isAdmins; } }
                // The value is stored before IsSet turns true, so any reader that sees IsSet as
                // true reads the finished result. The setter holds _lockIsAdmins while taking
                // _lockIsSet inside it.
                set{ lock( _lockIsAdmins ){ _isAdmins = value; IsSet = true; } }
            }
        }
        /// <summary>
        /// Created in InitializeApplication, so registration depends on Load having run first.
        /// </summary>
        private UserGroup _userGroup;

        /// <summary>
        /// The same instance is given to both schedule controls and is later passed to
        /// TaskSchedule.SetSchedules; RegistToTaskScheduler also scans its Items for wake-up
        /// entries.
        /// </summary>
        private ScheduleInfo _scheduleInfo;

        private bool _modified = false;
        private bool Modified
        {
            get{ return _modified; }
            // Mirrors the flag onto the Apply button, so Apply is enabled exactly while Modified
            // is true.
            set{ _modified = value; button_Apply.Enabled = _modified; }
        }

        /// <summary>
        /// Set only by the four-argument constructor; while false the designer's CenterScreen start
        /// position is kept and the 256 defaults are never read.
        /// </summary>
        private bool _correctPos = false;
        private int _correctX = 256;
        private int _correctY = 256;

        /// <summary>
        /// List indexes restored into the two controls at Load; both are 0 when the parameterless
        /// constructor is used.
        /// </summary>
        private int _sleepIndex;
        private int _wakeupIndex;

        // UAC昇格済みならば「true」
        private bool _isUACElevated;

        /// <summary>
        /// Same objects that GetWeeklyScheduleControl finds inside the group boxes, kept so later
        /// code need not search for them.
        /// </summary>
        private DaysSchedule _sleepControl;
        private DaysSchedule _wakeupControl;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_Execute;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Apply;
        private System.Windows.Forms.GroupBox groupBox_SleepTime;
        private System.Windows.Forms.GroupBox groupBox_WakeUpTime;
        private System.Windows.Forms.Label label_CompanyName;
        private System.Windows.Forms.LinkLabel linkLabel_Company;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Panel panel_Logo;
        private System.Windows.Forms.Label label_Sleep;
        private System.Windows.Forms.Label label_WakeUp;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_NotifyIcon;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_Show;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_Quit;
        private System.Windows.Forms.Label label_Version;





        /// <summary>
        /// Plain start: no position correction, and both list indexes stay 0.
        /// </summary>
        public MainForm()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
        }

        /// <summary>
        /// Counterpart of StartAnotherProcessWithUAC: x and y are the old window's Left and Top,
        /// and si and wi are the list indexes passed as /x, /y, /si and /wi. The fields are set
        /// before InitializeComponent and are read only at Load.
        /// </summary>
        public MainForm( int x, int y, int si, int wi )
        {
            _correctPos = true;
            _correctX = x;
            _correctY = y;
            _sleepIndex = si;
            _wakeupIndex = wi;

            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
        }


        private void button_Cancel_Click( object sender, System.EventArgs e )
        {
            this.Close();
        }

        private void button_Execute_Click( object sender, System.EventArgs e )
        {
            GoSleepSoon();
        }

        /// <summary>
        /// On success the form closes; on failure an error box appears and the hidden window is
        /// shown again.
        /// </summary>
        private void GoSleepSoon()
        {
            // すぐにスリープ実行
            this.Hide();
            bool hibernate = false;
            bool force = true;
            bool disableWakeEvent = false;

            // With hibernate false this always selects PowerState.Suspend.
            PowerState ps = (hibernate) ? PowerState.Hibernate : PowerState.Suspend;

            // force true suspends without asking running applications for permission, and
            // disableWakeEvent false leaves wake events, such as scheduled wake timers, able to
            // resume the machine.
            bool suspended = Application.SetSuspendState( ps, force, disableWakeEvent );
            if( suspended )
            {
                Close();
                return;
            }

            string caption = this.Text;
            string message = "スリープに失敗しました。";
            MessageBox.Show( this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error );
            this.Show();
        }


        /// <summary>
        /// Hover highlight; MouseLeave restores black, the same LinkColor the designer sets.
        /// </summary>
        private void linkLabel_Company_MouseEnter(object sender, System.EventArgs e)
        {
            LinkLabel link = sender as LinkLabel;
            if( link != null )
            {
                link.LinkColor = System.Drawing.Color.Orange;
            }
        }

        private void linkLabel_Company_MouseLeave(object sender, System.EventArgs e)
        {
            LinkLabel link = sender as LinkLabel;
            if( link != null )
            {
                link.LinkColor = System.Drawing.Color.Black;
            }
        }

        private void linkLabel_Company_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenCompanyWebSite();
        }

        /// <summary>
        /// Any exception from Process.Start is caught and ignored, so a failed launch leaves the
        /// window unchanged. The logo panel click uses the same path.
        /// </summary>
        private void OpenCompanyWebSite()
        {
            try
            {
                string url = "http://www.company.example/";
                Process.Start( url );
            }
            catch
            {
            }
        }


        private void button_OK_Click( object sender, System.EventArgs e )
        {
            // When validation fails nothing is registered and the form stays open. When it passes,
            // the form closes whether or not registration succeeded.
            if( ValidateCurrentSchedule() )
            {
                this.button_OK.Enabled = false;
                RegistToTaskScheduler();
                Close();
            }
        }

        private void MainForm_Load( object sender, EventArgs e )
        {
            InitializeApplication();
        }

        /// <summary>
        /// Order matters: the position is set before the window appears, elevation is known before
        /// AddWeeklyScheduleControls reads it for IsEditable, and the controls exist before
        /// SetScheduleDataToControl looks them up.
        /// </summary>
        private void InitializeApplication()
        {
            if( _correctPos )
            {
                // Manual placement, so the elevated copy opens where the previous window was.
                this.StartPosition = FormStartPosition.Manual;
                this.Left = _correctX;
                this.Top = _correctY;
            }

            // Only a full elevated token counts; default and limited tokens leave both controls
            // non-editable.
            _isUACElevated = ( Common.GetTokenElevationType() == Common.TOKEN_ELEVATION_TYPE.TokenElevationTypeFull );

            string version = Application.ProductVersion;
            label_Version.Text = String.Format( "Rest! ver.{0}", version );

            // _userGroup must exist before the thread starts because the thread writes into it.
            // IsBackground keeps the thread from holding the process open at exit.
            _userGroup = new UserGroup();
            ThreadStart starter = new ThreadStart( CheckUserGroupThread );
            Thread thread = new Thread( starter );
            thread.IsBackground = true;
            thread.Start();

            AddWeeklyScheduleControls();
            SetScheduleDataToControl();
        }

        /// <summary>
        /// Runs on the worker thread; the result reaches the UI thread only through the locked
        /// properties of UserGroup.
        /// </summary>
        private void CheckUserGroupThread()
        {
            bool isAdmins = TaskSchedule.IsAdmins();
            _userGroup.IsAdmins = isAdmins;
        }

        /// <summary>
        /// Checks the Windows service named "Schedule" and returns true only when it is Running.
        /// Any other status shows a warning and returns false. An exception, for example from
        /// reading Status of a service that cannot be found, also returns false, with no message.
        /// </summary>
        private bool IsReadyTaskScheduler()
        {
            bool ok = false;

            try
            {
                using( ServiceController sc = new ServiceController( "Schedule" ) )
                {
                    if( sc.Status == ServiceControllerStatus.Running )
                    {
                        ok = true;
                    }
                    else
                    {
                        // {1}{0}{2} puts the two resource messages on separate lines.
                        string msg = String.Format
                        (
                            "{1}{0}{2}", 
                            Environment.NewLine, 
                            Ralvanex.Tools.Rest.Properties.Resources.Msg_ServiceNotStarted, 
                            Ralvanex.Tools.Rest.Properties.Resources.Msg_PleaseStartService
                        );
                        string caption = Application.ProductName;
                        MessageBox.Show
                        (
                            this,
                            msg, 
                            caption,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning
                        );

                        ok = false;
                    }
                }
            }
            catch
            {
            }

            return ok;
        }


        /// <summary>
        /// Each control is inset 5 px at left and right and 15 px from the top. With a 403x115
        /// group box it becomes 403 - 10 = 393 wide and 115 - (15 + 5) = 95 high.
        /// </summary>
        private void AddWeeklyScheduleControls()
        {
            int marginTop = 15;
            int marginLeft = 5;

            DaysSchedule sleepControl = new DaysSchedule();
            sleepControl.IsEditable = _isUACElevated;
            sleepControl.Left = marginLeft;
            sleepControl.Top = marginTop;
            sleepControl.Width = groupBox_SleepTime.Width - marginLeft * 2;
            sleepControl.Height = groupBox_SleepTime.Height - ( marginTop + marginLeft );
            sleepControl.Action = Schedule.Actions.Sleep;
            // Both controls share the same two handlers: any data change marks the form modified,
            // and either edit button triggers the elevated relaunch.
            sleepControl.OnDataChanged +=new DaysSchedule.DataChangedEventHandler(DataModified);
            sleepControl.OnEditButtonClicked += new DaysSchedule.EditButtonClickedEventHandler( StartAnotherProcessWithUAC );
            groupBox_SleepTime.Controls.Add( sleepControl );
            _sleepControl = sleepControl;

            DaysSchedule wakeupControl = new DaysSchedule();
            wakeupControl.IsEditable = _isUACElevated;
            wakeupControl.Left = marginLeft;
            wakeupControl.Top = marginTop;
            wakeupControl.Width = groupBox_WakeUpTime.Width - marginLeft * 2;
            wakeupControl.Height = groupBox_WakeUpTime.Height - ( marginTop + marginLeft );
            wakeupControl.Action = Schedule.Actions.WakeUp;
            wakeupControl.OnDataChanged +=new DaysSchedule.DataChangedEventHandler(DataModified);
            wakeupControl.OnEditButtonClicked += new DaysSchedule.EditButtonClickedEventHandler( StartAnotherProcessWithUAC );
            groupBox_WakeUpTime.Controls.Add( wakeupControl );
            _wakeupControl = wakeupControl;
        }


        /// <summary>
        /// Reads the currently registered tasks once into a single ScheduleInfo shared by both
        /// controls. Modified is cleared after both controls are loaded, so Apply starts disabled.
        /// The list indexes are applied last, after the data is assigned.
        /// </summary>
        private void SetScheduleDataToControl()
        {
            _scheduleInfo = new ScheduleInfo();
            _scheduleInfo.Items = TaskSchedule.ReadScheduleFromTaskScheduler();

            DaysSchedule sleepControl = GetWeeklyScheduleControl( groupBox_SleepTime );
            sleepControl.ScheduleInfo = _scheduleInfo;

            DaysSchedule wakeupControl = GetWeeklyScheduleControl( groupBox_WakeUpTime );
            wakeupControl.ScheduleInfo = _scheduleInfo;

            Modified = false;

            _sleepControl.SetCurrentScheduleListIndex( _sleepIndex );
            _wakeupControl.SetCurrentScheduleListIndex( _wakeupIndex );
        }

        /// <summary>
        /// Returns the first DaysSchedule among the parent's direct children, skipping the caption
        /// label the designer puts in each group box.
        /// </summary>
        private DaysSchedule GetWeeklyScheduleControl( System.Windows.Forms.Control parent )
        {
            foreach( System.Windows.Forms.Control childControl in parent.Controls )
            {
                if( childControl is DaysSchedule )
                {
                    return childControl as DaysSchedule;
                }
            }

            // 見つからないことはないはず
            return null;			
        }


        /// <summary>
        /// With the Hide command-line flag the window is hidden on its first show and the service
        /// check is skipped. Only the tray icon, which the designer makes visible, stays on screen.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            if( ( CommandLineParser.GetCommands() & CommandLineParser.Command.Hide ) == CommandLineParser.Command.Hide )
            {
                // 隠しモードで起動
                this.Hide();
                return;
            }

            IsReadyTaskScheduler();
        }

        private void ToolStripMenuItem_Show_Click(object sender, EventArgs e)
        {
            this.Show();
        }

        private void ToolStripMenuItem_Quit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void contextMenuStrip_NotifyIcon_Opening(object sender, CancelEventArgs e)
        {
            // The Show item is enabled only while the window is hidden.
            ToolStripMenuItem_Show.Enabled = ( !this.Visible );
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Show();
        }


        private void checkBox_EnableSleepTime_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.CheckBox checkBox = sender as System.Windows.Forms.CheckBox;
            if( checkBox != null )
            {
                this.groupBox_SleepTime.Enabled = checkBox.Checked;
            }
        }

        private void checkBox_EnableWakeUpTime_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.CheckBox checkBox = sender as System.Windows.Forms.CheckBox;
            if( checkBox != null )
            {
                this.groupBox_WakeUpTime.Enabled = checkBox.Checked;
            }
        }

        private void panel_Logo_MouseClick(object sender, MouseEventArgs e)
        {
            OpenCompanyWebSite();
        }

        /// <summary>
        /// Stops at the first control that fails, so the wake-up schedule is not checked when the
        /// sleep schedule is rejected.
        /// </summary>
        private bool ValidateCurrentSchedule()
        {
            // スリープのスケジュールを確認
            if( !_sleepControl.IsPossibleToRegistSchedule( _sleepControl.Schedule, true ) )
            {
                return false;
            }

            // スリープからの復帰のスケジュールを確認
            if( !_wakeupControl.IsPossibleToRegistSchedule( _wakeupControl.Schedule, true ) )
            {
                return false;
            }

            return true;
        }


        private void button_Apply_Click( object sender, EventArgs e )
        {
            if( ValidateCurrentSchedule() )
            {
                // Disabled for the same reason as OK; Modified then restores the state afterwards,
                // and stays set when registering failed, so Apply can be pressed again.
                this.button_Apply.Enabled = false;
                // Clears Modified only when registration succeeded. On failure Modified is set
                // again, which re-enables Apply.
                Modified = !RegistToTaskScheduler();
            }
        }


        /// <summary>
        /// Waits for the background admin check before registering, so the task user group is
        /// known. The loop runs at most 5001 times with at least 1 ms sleep each, so roughly 5
        /// seconds or more; if the check is still not done, IsAdmins keeps its default of false.
        /// DoEvents keeps the UI responsive while waiting, which is why both callers disable their
        /// button first. Returns false when deleting or registering failed.
        /// </summary>
        private bool RegistToTaskScheduler()
        {
            int count = 0;
            while( !_userGroup.IsSet )
            {
                Thread.Sleep( 1 );
                Application.DoEvents();
                if( count > 5000 )
                {
                    break;
                }
                count++;
            }

            // 復帰スケジュールのスケジュールのうちひとつでも有効ならば、
            // スリープからの復帰（サスペンドからの復帰）をONにする
            foreach( Schedule schedule in _scheduleInfo.Items )
            {
                if( schedule.Action == Schedule.Actions.WakeUp )
                {
                    string schemeGuid = PowerSetting.GetPowerActiveScheme();
                    if( string.IsNullOrEmpty( schemeGuid ) )
                    {
                        break;
                    }

                    PowerSetting.SetPowerWakeFromSleep( schemeGuid, true );
                    break;
                }
            }


            // Existing tasks are removed before new ones are added. If removal fails, nothing new
            // is registered. If SetSchedules fails afterwards, the old tasks are already gone.
            bool ok = TaskSchedule.DeleteRestTasks();
            if( !ok )
            {
                string caption = Application.ProductName;
                // Three resource messages, one per line, joined with Environment.NewLine.
                string msg = String.Format
                (
                    "{1}{0}{2}{0}{3}", 
                    Environment.NewLine, 
                    Ralvanex.Tools.Rest.Properties.Resources.Msg_RemovingError,
                    Ralvanex.Tools.Rest.Properties.Resources.Msg_SomeRemovingFailed,
                    Ralvanex.Tools.Rest.Properties.Resources.Msg_ConfirmTaskScheduler
                );
                MessageBox.Show
                    (
                    this,
                    msg, 
                    caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                    );

                return false;
            }

            // IsAdmins is still false here if the wait loop above gave up before the worker thread
            // finished.
            ok = TaskSchedule.SetSchedules( _scheduleInfo, _userGroup.IsAdmins );
            if( !ok )
            {
                string caption = Application.ProductName;
                string msg = String.Format
                (
                    "{1}{0}{2}{0}{3}", 
                    Environment.NewLine, 
                    Ralvanex.Tools.Rest.Properties.Resources.Msg_RegistrationError, 
                    Ralvanex.Tools.Rest.Properties.Resources.Msg_SomeRegistrationFailed,
                    Ralvanex.Tools.Rest.Properties.Resources.Msg_ConfirmTaskScheduler
                );
                MessageBox.Show
                    (
                    this,
                    msg, 
                    caption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                    );

                return false;
            }
            return true;
        }

        private void DataModified()
        {
            Modified = true;
        }


        /// <summary>
        /// UAC付きで管理者権限で、このプログラムを呼び出す。
        /// </summary>
        internal void StartAnotherProcessWithUAC()
        {
            // UseShellExecute with the runas verb makes Windows show the UAC prompt for the same
            // executable.
            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.UseShellExecute = true;
            processInfo.FileName = Application.ExecutablePath;
            processInfo.Verb = "runas";

            int sleepIndex = _sleepControl.GetCurrentScheduleListIndex();
            int wakeupIndex = _wakeupControl.GetCurrentScheduleListIndex();
            // For a window at Left 100 and Top 200 with indexes 1 and 0, this gives "/x:100 /y:200
            // /si:1 /wi:0", which the four-argument constructor receives.
            processInfo.Arguments = String.Format( "/x:{0} /y:{1} /si:{2} /wi:{3}", this.Left, this.Top, sleepIndex, wakeupIndex );

            try
            {
                // If the user declines the UAC prompt, Process.Start throws and the catch keeps
                // the current instance running. Application.Exit runs only after a successful
                // start.
                Process.Start( processInfo );

                // UACを昇格し終わったら即座に終了する
                Application.Exit();
            }
            catch
            {
            }
        }


        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
                // Mono's NotifyIcon does not join the container, so dispose it here; else its finalizer
                // runs after the X connection is closed.
                notifyIcon1.Dispose();
            }

            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード 
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( MainForm ) );
            this.label1 = new System.Windows.Forms.Label();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Apply = new System.Windows.Forms.Button();
            this.groupBox_SleepTime = new System.Windows.Forms.GroupBox();
            this.label_Sleep = new System.Windows.Forms.Label();
            this.groupBox_WakeUpTime = new System.Windows.Forms.GroupBox();
            this.label_WakeUp = new System.Windows.Forms.Label();
            this.label_CompanyName = new System.Windows.Forms.Label();
            this.linkLabel_Company = new System.Windows.Forms.LinkLabel();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip_NotifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem_Show = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_Quit = new System.Windows.Forms.ToolStripMenuItem();
            this.panel_Logo = new System.Windows.Forms.Panel();
            this.button_Execute = new System.Windows.Forms.Button();
            this.label_Version = new System.Windows.Forms.Label();
            this.groupBox_SleepTime.SuspendLayout();
            this.groupBox_WakeUpTime.SuspendLayout();
            this.contextMenuStrip_NotifyIcon.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 10, 9 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 294, 24 );
            this.label1.TabIndex = 4;
            this.label1.Text = "PCをスリープ状態にする時間と復帰する時間を指定できます。\r\n「すぐにスリープ」ボタンを押すと、すぐにスリープ状態になります。";
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.button_Cancel.Location = new System.Drawing.Point( 259, 329 );
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size( 75, 23 );
            this.button_Cancel.TabIndex = 11;
            this.button_Cancel.Text = "キャンセル";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler( this.button_Cancel_Click );
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.button_OK.Location = new System.Drawing.Point( 178, 329 );
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size( 75, 23 );
            this.button_OK.TabIndex = 10;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler( this.button_OK_Click );
            // 
            // button_Apply
            // 
            this.button_Apply.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.button_Apply.Location = new System.Drawing.Point( 340, 329 );
            this.button_Apply.Name = "button_Apply";
            this.button_Apply.Size = new System.Drawing.Size( 75, 23 );
            this.button_Apply.TabIndex = 12;
            this.button_Apply.Text = "適用";
            this.button_Apply.UseVisualStyleBackColor = true;
            this.button_Apply.Click += new System.EventHandler( this.button_Apply_Click );
            // 
            // groupBox_SleepTime
            // 
            this.groupBox_SleepTime.Controls.Add( this.label_Sleep );
            this.groupBox_SleepTime.Location = new System.Drawing.Point( 12, 55 );
            this.groupBox_SleepTime.Name = "groupBox_SleepTime";
            this.groupBox_SleepTime.Size = new System.Drawing.Size( 403, 115 );
            this.groupBox_SleepTime.TabIndex = 2;
            this.groupBox_SleepTime.TabStop = false;
            // 
            // label_Sleep
            // 
            this.label_Sleep.AutoSize = true;
            this.label_Sleep.Location = new System.Drawing.Point( 5, 0 );
            this.label_Sleep.Name = "label_Sleep";
            this.label_Sleep.Size = new System.Drawing.Size( 40, 12 );
            this.label_Sleep.TabIndex = 19;
            this.label_Sleep.Text = "スリープ";
            // 
            // groupBox_WakeUpTime
            // 
            this.groupBox_WakeUpTime.Controls.Add( this.label_WakeUp );
            this.groupBox_WakeUpTime.Location = new System.Drawing.Point( 12, 180 );
            this.groupBox_WakeUpTime.Name = "groupBox_WakeUpTime";
            this.groupBox_WakeUpTime.Size = new System.Drawing.Size( 403, 115 );
            this.groupBox_WakeUpTime.TabIndex = 4;
            this.groupBox_WakeUpTime.TabStop = false;
            // 
            // label_WakeUp
            // 
            this.label_WakeUp.AutoSize = true;
            this.label_WakeUp.Location = new System.Drawing.Point( 6, 0 );
            this.label_WakeUp.Name = "label_WakeUp";
            this.label_WakeUp.Size = new System.Drawing.Size( 92, 12 );
            this.label_WakeUp.TabIndex = 20;
            this.label_WakeUp.Text = "スリープからの復帰";
            // 
            // label_CompanyName
            // 
            this.label_CompanyName.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.label_CompanyName.AutoSize = true;
            this.label_CompanyName.Location = new System.Drawing.Point( 78, 321 );
            this.label_CompanyName.Name = "label_CompanyName";
            this.label_CompanyName.Size = new System.Drawing.Size( 77, 12 );
            this.label_CompanyName.TabIndex = 13;
            this.label_CompanyName.Text = "サンプル商会";
            // 
            // linkLabel_Company
            // 
            this.linkLabel_Company.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.linkLabel_Company.AutoSize = true;
            this.linkLabel_Company.LinkColor = System.Drawing.Color.Black;
            this.linkLabel_Company.Location = new System.Drawing.Point( 10, 337 );
            this.linkLabel_Company.Name = "linkLabel_Company";
            this.linkLabel_Company.Size = new System.Drawing.Size( 140, 12 );
            this.linkLabel_Company.TabIndex = 14;
            this.linkLabel_Company.TabStop = true;
            this.linkLabel_Company.Text = "http://www.company.example/";
            this.linkLabel_Company.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.linkLabel_Company_LinkClicked );
            this.linkLabel_Company.MouseEnter += new System.EventHandler( this.linkLabel_Company_MouseEnter );
            this.linkLabel_Company.MouseLeave += new System.EventHandler( this.linkLabel_Company_MouseLeave );
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon1.BalloonTipText = "スリープタイマーをセットします。";
            this.notifyIcon1.BalloonTipTitle = "Rest!";
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip_NotifyIcon;
            this.notifyIcon1.Icon = ( (System.Drawing.Icon)( resources.GetObject( "notifyIcon1.Icon" ) ) );
            this.notifyIcon1.Text = "Rest!";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler( this.notifyIcon1_MouseDoubleClick );
            // 
            // contextMenuStrip_NotifyIcon
            // 
            this.contextMenuStrip_NotifyIcon.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_Show,
            this.ToolStripMenuItem_Quit} );
            this.contextMenuStrip_NotifyIcon.Name = "contextMenuStrip_NotifyIcon";
            this.contextMenuStrip_NotifyIcon.Size = new System.Drawing.Size( 125, 48 );
            this.contextMenuStrip_NotifyIcon.Opening += new System.ComponentModel.CancelEventHandler( this.contextMenuStrip_NotifyIcon_Opening );
            // 
            // ToolStripMenuItem_Show
            // 
            this.ToolStripMenuItem_Show.Name = "ToolStripMenuItem_Show";
            this.ToolStripMenuItem_Show.Size = new System.Drawing.Size( 124, 22 );
            this.ToolStripMenuItem_Show.Text = "表示する";
            this.ToolStripMenuItem_Show.Click += new System.EventHandler( this.ToolStripMenuItem_Show_Click );
            // 
            // ToolStripMenuItem_Quit
            // 
            this.ToolStripMenuItem_Quit.Name = "ToolStripMenuItem_Quit";
            this.ToolStripMenuItem_Quit.Size = new System.Drawing.Size( 124, 22 );
            this.ToolStripMenuItem_Quit.Text = "終了";
            this.ToolStripMenuItem_Quit.Click += new System.EventHandler( this.ToolStripMenuItem_Quit_Click );
            // 
            // panel_Logo
            // 
            this.panel_Logo.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.panel_Logo.BackgroundImage = global::Ralvanex.Tools.Rest.Properties.Resources.ralvanex_logo_small;
            this.panel_Logo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel_Logo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel_Logo.Location = new System.Drawing.Point( 10, 303 );
            this.panel_Logo.Name = "panel_Logo";
            this.panel_Logo.Size = new System.Drawing.Size( 69, 31 );
            this.panel_Logo.TabIndex = 17;
            this.panel_Logo.MouseClick += new System.Windows.Forms.MouseEventHandler( this.panel_Logo_MouseClick );
            // 
            // button_Execute
            // 
            this.button_Execute.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.button_Execute.BackgroundImage = global::Ralvanex.Tools.Rest.Properties.Resources.Icon24;
            this.button_Execute.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.button_Execute.Location = new System.Drawing.Point( 312, 9 );
            this.button_Execute.Name = "button_Execute";
            this.button_Execute.Size = new System.Drawing.Size( 103, 35 );
            this.button_Execute.TabIndex = 0;
            this.button_Execute.Text = "すぐにスリープ";
            this.button_Execute.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_Execute.UseVisualStyleBackColor = true;
            this.button_Execute.Click += new System.EventHandler( this.button_Execute_Click );
            // 
            // label_Version
            // 
            this.label_Version.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.label_Version.AutoSize = true;
            this.label_Version.Location = new System.Drawing.Point( 331, 298 );
            this.label_Version.Name = "label_Version";
            this.label_Version.Size = new System.Drawing.Size( 84, 12 );
            this.label_Version.TabIndex = 18;
            this.label_Version.Text = "Rest! ver.1.2.3.1";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 427, 364 );
            this.Controls.Add( this.label_Version );
            this.Controls.Add( this.linkLabel_Company );
            this.Controls.Add( this.groupBox_WakeUpTime );
            this.Controls.Add( this.label_CompanyName );
            this.Controls.Add( this.groupBox_SleepTime );
            this.Controls.Add( this.button_Apply );
            this.Controls.Add( this.button_OK );
            this.Controls.Add( this.button_Cancel );
            this.Controls.Add( this.button_Execute );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.panel_Logo );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rest!";
            this.Load += new System.EventHandler( this.MainForm_Load );
            this.Shown += new System.EventHandler( this.MainForm_Shown );
            this.groupBox_SleepTime.ResumeLayout( false );
            this.groupBox_SleepTime.PerformLayout();
            this.groupBox_WakeUpTime.ResumeLayout( false );
            this.groupBox_WakeUpTime.PerformLayout();
            this.contextMenuStrip_NotifyIcon.ResumeLayout( false );
            this.ResumeLayout( false );
            this.PerformLayout();

        }
        #endregion
    }
}
