/*
 * Records video clips from a capture device by running external ffmpeg and ffplay processes for
 * one patient study. The constructor updates the study record in the database, reads the device
 * name and output path from config, and picks two distinct loopback UDP ports. On load, one ffmpeg
 * encodes the device and tees it to both ports, and ffplay plays the first port inside the Player
 * panel. Each recording starts another ffmpeg that copies the second port into a numbered MP4, and
 * finishing it writes a JPEG frame beside the clip and advances serial_no. Init_List and
 * Delete_Click rebuild and prune the thumbnail list from those JPEG files.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Configuration;
using System.Data.SqlClient;
using System.Drawing;

namespace MeldeNix
{
    public partial class Form1 : Form
    {
        //live stream
        private Process ffstream;
        private Process ffplay;
        /// <summary>
        /// Null when no clip is running; Start_Capture sets it and Close_Capture clears it, using
        /// it to decide whether a clip still needs finishing.
        /// </summary>
        private Process ffcapture;
        private Process ffscreenshot;
        private string patient_id;
        private string infoDetails;
        private string devName;
        private string outputPath;
        /// <summary>
        /// Serial of the next clip in the study folder; it starts at 1 and rises by one after each
        /// finished clip, so clips are named _01, _02 and so on.
        /// </summary>
        private int serial_no;
        /// <summary>
        /// Goes into both the folder name and every file name, always as two or more digits through
        /// TwoDigits.
        /// </summary>
        private int study_no;
        private string status;
        Random rnd;
        int playPort, capturePort;
        /// <summary>
        /// Set by Clock_Start; StopWatch_Tick shows the time elapsed since it.
        /// </summary>
        private DateTime start_time;

        /// <summary>
        /// Start_Play uses MoveWindow and SetParent to embed ffplay's window inside the Player
        /// panel.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        private static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern System.IntPtr SetParent(System.IntPtr hWndChild, System.IntPtr hWndNewParent);

        /// <summary>
        /// std_no must parse as an integer, or Int32.Parse throws before the database is touched;
        /// status_info picks the update below.
        /// </summary>
        public Form1(string id, string std_no, string status_info, string info)
        {
            Application.EnableVisualStyles();
            this.DoubleBuffered = true;
            InitializeComponent();
            serial_no = 1;
            patient_id = id;
            infoDetails = info;                               //pt details

            study_no = Int32.Parse(std_no);
            status = status_info;

            //update the std no
            SqlConnection con = new SqlConnection(@"Data Source=his-db.example; Initial Catalog=HIS; Integrated Security=True");
            SqlDataAdapter sda = new SqlDataAdapter();

            //update std numbers
            con.Open();
            string query = "";
            // A COMPLETED study moves to the next number, so its clips go to a new folder; e.g.
            // study 3 becomes 4 and files use "_04". A SCHEDULED study keeps its number and is
            // marked COMPLETED. Any other status leaves the query empty, and the study as it is.
            if (status.Equals("COMPLETED"))
            {
                study_no = study_no + 1;
                query = "update Study_Info_Mst set sim_Study_No = @studyNo where sim_Patient_Id = @patientId;";
            }
            else if (status.Equals("SCHEDULED"))
            {
                query = "update Study_Info_Mst set sim_Study_Status = 'COMPLETED' where sim_Patient_Id = @patientId;";
            }
            // The command is run directly with ExecuteNonQuery, not through the adapter; both
            // parameters are added even though each query uses only one of them.
            sda.InsertCommand = new SqlCommand(query, con);
            sda.InsertCommand.Parameters.AddWithValue("@studyNo", study_no);
            sda.InsertCommand.Parameters.AddWithValue("@patientId", patient_id ?? "");
            if (query != "")
                sda.InsertCommand.ExecuteNonQuery();
            con.Close();

            // Getting object
            try
            {
                // Device and Path come from the exe's own config. Path is joined to the patient
                // folder name with no separator, so it must end with a separator.
                Configuration configurationFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                // devName is later placed as is after -i in the dshow arguments of Start_Stream.
                devName = configurationFile.AppSettings.Settings["Device"].Value;
                outputPath = configurationFile.AppSettings.Settings["Path"].Value;
            }
            catch (ConfigurationErrorsException)
            {
                // After a config error, devName and outputPath keep their default null and
                // construction goes on.
                Console.WriteLine("Error reading app settings");
            }

            rnd = new Random();
            // Two distinct ports are needed because the tee output sends one copy to the preview
            // and one to the recorder; both are drawn from the valid port range.
            playPort = rnd.Next(1024, 65536);
            // Draws again until the ports differ; a second draw equal to playPort repeats the
            // loop.
            do
            {
                capturePort = rnd.Next(1024, 65536);
            } while (playPort == capturePort);

            // Created here so Start_Stream and Start_Play only fill in StartInfo; ffcapture is
            // created per clip instead, which is why it can be null.
            ffstream = new Process();
            ffplay = new Process();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Limits the maximized size to the screen's working area, so the borderless maximized
            // window leaves the taskbar visible.
            this.MaximizedBounds = Screen.FromHandle(this.Handle).WorkingArea;
            Set_Colors();
            InfoBar.Text = infoDetails;
            try
            {
                // The encoder starts first, then the player that reads the encoder's playPort
                // output.
                Start_Stream();
            }
            catch
            {
                Console.WriteLine("Error : Cannot open ffstream.");
                MessageBox.Show("Cannot open video stream", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }

            try
            {
                Start_Play();
            }
            catch
            {
                Console.WriteLine("Error : Cannot open ffplay.");
                MessageBox.Show("Cannot open video player", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }

            // The study folder used by capture, thumbnails and listing; e.g. patient 123 in study
            // 4 gives outputPath + "123_04".
            string path = outputPath + patient_id + "_" + TwoDigits(study_no);

            if (Directory.Exists(path) == false)
            {
                Directory.CreateDirectory(path);
                Console.WriteLine(path);
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // However the window is closed, a running capture is stopped and its clip finished.
            Close_Capture();

            // Kill throws when the process never started or has already exited; each Kill has its
            // own try so one failure does not skip the other.
            try
            {
                ffplay.Kill();
            }
            catch
            {
                Console.WriteLine("Error : while closing play");
            }

            try
            {
                ffstream.Kill();
            }
            catch
            {
                Console.WriteLine("Error : while closing stream");
            }
        }

        /// <summary>
        /// The button text is the state: START begins a clip and STOP ends it, while WAIT... and
        /// WAITING... match neither branch, so those clicks do nothing.
        /// </summary>
        private void Record_Click(object sender, EventArgs e)
        {
            if (Record.Text == "START")
            {
                try
                {
                    Record.Text = "WAIT...";
                    Record.Enabled = false;
                    // The button stays disabled for 6 seconds until HoldButton_Tick relabels it
                    // STOP, so a clip cannot be stopped in its first 6 seconds.
                    HoldButton.Interval = 6000;
                    HoldButton.Tick += new System.EventHandler(this.HoldButton_Tick);
                    HoldButton.Start();
                    // The clock starts just before the capture process, so the shown time counts
                    // from the click.
                    Clock_Start();
                    Start_Capture();
                }
                catch
                {
                    Console.WriteLine("Error : Cant start Recording...");
                }
            }
            else if (Record.Text == "STOP")
            {
                Record.Enabled = false;
                Record.Text = "WAITING...";
                // Close_Capture waits for the JPEG to be written before Init_List reads the
                // folder, so the new clip shows in the list.
                Close_Capture();
                Init_List();
                Record.Enabled = true;
                Record.Text = "START";
            }
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            string constantPath = outputPath + patient_id + "_" + TwoDigits(study_no) + Path.DirectorySeparatorChar;

            if (VideoList.CheckedItems.Count != 0)
            {
                // Goes from the last checked item back to the first, so higher image indices are
                // removed first and the indices of items still to handle do not shift.
                for (int i = VideoList.CheckedItems.Count - 1; i >= 0; i--)
                {
                    Thumbnails.Images.RemoveAt(VideoList.CheckedItems[i].ImageIndex);
                    // Each item's two-digit text rebuilds the file name, e.g. text "02" for
                    // patient 123 in study 4 gives 123_04_02.mp4; the JPEG is deleted only when
                    // that MP4 exists.
                    if (File.Exists(Path.Combine(constantPath, (patient_id + "_" + TwoDigits(study_no) + "_" + VideoList.CheckedItems[i].Text) + ".mp4")))
                    {
                        try
                        {
                            File.Delete(Path.Combine(constantPath, (patient_id + "_" + TwoDigits(study_no) + "_" + VideoList.CheckedItems[i].Text) + ".mp4"));
                            File.Delete(Path.Combine(constantPath, (patient_id + "_" + TwoDigits(study_no) + "_" + VideoList.CheckedItems[i].Text) + ".jpeg"));
                        }
                        catch
                        {
                            Console.WriteLine("Error deleting thumbnail");
                        }
                    }
                    else
                    {
                        Console.WriteLine("wrong name or path\n" + constantPath + (patient_id + "_" + TwoDigits(study_no) + "_" + VideoList.CheckedItems[i].Text));
                        Console.WriteLine(constantPath + (patient_id + "_" + TwoDigits(study_no) + "_" + VideoList.CheckedItems[i].Text) + ".jpeg");
                    }
                }
                Console.WriteLine("Delete function");
                Console.WriteLine(VideoList.LargeImageList);
                // Rebuilds the list and image list from the JPEGs left in the folder.
                Init_List();
                return;
            }

        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            // Finishes a running clip before exiting; the FormClosing handler then calls
            // Close_Capture again, which finds ffcapture null and only resets the clock.
            Close_Capture();
            Record.Enabled = true;
            Record.Text = "START";
            Application.Exit();
        }

        /// <summary>
        /// Runs every 500 ms; the mm\:ss format shows the minutes component only, so 61 minutes 5
        /// seconds is shown as 01:05.
        /// </summary>
        private void StopWatch_Tick(object sender, EventArgs e)
        {
            TimeSpan time_elapsed = DateTime.Now - start_time;
            Timer.Text = time_elapsed.ToString(@"mm\:ss");
        }

        /// <summary>
        /// Ends the hold started in Record_Click; stopping the timer here makes it fire once per
        /// recording.
        /// </summary>
        private void HoldButton_Tick(object sender, EventArgs e)
        {
            Record.Enabled = true;
            Record.Text = "STOP";
            HoldButton.Stop();
        }

        /// <summary>
        /// Encodes the device once and uses ffmpeg's tee muxer to send the same MPEG-TS stream to
        /// both ports; keyint=7 with scenecut=0 puts a keyframe every 7 frames, so a reader that
        /// joins mid-stream soon gets one.
        /// </summary>
        private void Start_Stream()
        {
            string teeOutputs = string.Format("\"[f=mpegts]udp://127.0.0.1:{0}|[f=mpegts]udp://127.0.0.1:{1}\"", playPort, capturePort);
            string encodingOptions = "-c:v libx264 -x264-params keyint=7:scenecut=0 -c:a aac -preset superfast -b:v 1000k -maxrate 1000k -bufsize 1000k";

            ffstream.StartInfo.FileName = "ffmpeg.exe";

            ffstream.StartInfo.Arguments = string.Format("-f dshow -rtbufsize 100M -i {0} {1} -f tee -map 0:v -map 0:a {2}", devName, encodingOptions, teeOutputs);
            ffstream.StartInfo.CreateNoWindow = true;
            ffstream.StartInfo.UseShellExecute = false;

            ffstream.Start();
        }

        private void Start_Play()
        {
            string playPath = string.Format("udp://127.0.0.1:{0}", playPort);
            // These options cut ffplay's input probing and buffering so the preview starts with
            // little delay.
            string playOptions = "-fflags nobuffer -probesize 32 -analyzeduration 0 -sync ext";

            ffplay.StartInfo.FileName = "ffplay.exe";
            ffplay.StartInfo.Arguments = playOptions + " -i " + playPath;
            ffplay.StartInfo.CreateNoWindow = true;
            ffplay.StartInfo.UseShellExecute = false;

            ffplay.Start();

            // Off Windows there is no window handle to wait for and no user32, so the preview
            // stays in ffplay's own window.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;

            // The handle is zero until ffplay has created its window, so this polls every 10 ms
            // before reparenting; after 10 seconds with no window it gives up, and the caller
            // reports that the player cannot be opened.
            DateTime giveUp = DateTime.Now.AddSeconds(10);
            // Refresh is needed because Process caches MainWindowHandle; without it the loop would
            // keep seeing the old zero handle.
            while (ffplay.MainWindowHandle == IntPtr.Zero)
            {
                if (DateTime.Now > giveUp)
                    throw new TimeoutException("ffplay created no window");
                ffplay.Refresh();
                System.Threading.Thread.Sleep(10);
            }

            SetParent(ffplay.MainWindowHandle, Player.Handle);
            // The window is drawn at -10,-50 at 1200x720, larger than the 1163x629 panel, so its
            // left and top edges fall outside the panel and are clipped.
            MoveWindow(ffplay.MainWindowHandle, -10, -50, 1200, 720, true);
        }

        /// <summary>
        /// Runs ffmpeg under cmd /k with input redirected so Close_Capture can send "q"; copy
        /// codecs remux the already encoded stream without re-encoding it.
        /// </summary>
        private void Start_Capture()
        {
            string capturePath = String.Format("udp://127.0.0.1:{0}", capturePort);
            string captureOptions = "-map 0:0 -map 0:1 -c:v copy -c:a copy";

            ffcapture = new Process();
            ffcapture.StartInfo.FileName = "cmd.exe";
            ffcapture.StartInfo.CreateNoWindow = true;
            ffcapture.StartInfo.UseShellExecute = false;
            ffcapture.StartInfo.RedirectStandardInput = true;

            // Output is <Path><id>_<study>, a separator, then <id>_<study>_<serial>.mp4; e.g.
            // serial 2 gives "123_04_02.mp4".
            ffcapture.StartInfo.Arguments = "/k ffmpeg -i " + capturePath + " " + captureOptions + " \"" + outputPath + patient_id + "_" + TwoDigits(study_no) + Path.DirectorySeparatorChar + patient_id + "_" + TwoDigits(study_no) + "_" + TwoDigits(serial_no) + ".mp4\"";
            ffcapture.Start();
        }

        /// <summary>
        /// With no running capture this only stops the clock, which lets the stop, close, back and
        /// exit paths call it every time.
        /// </summary>
        private void Close_Capture()
        {
            try
            {
                Clock_Stop();
            }
            catch
            {
                Console.WriteLine("Error : while stopping the clock");
            }

            if (ffcapture != null && !ffcapture.HasExited)
            {
                // Writing "q" asks ffmpeg to stop and finish the MP4; the 150 ms pause after the
                // kill gives the file a moment before the frame is read from it.
                ffcapture.StandardInput.WriteLine("q");
                ffcapture.StandardInput.Flush();
                ffcapture.StandardInput.Close();
                ffcapture.Kill();
                ffcapture = null;
                System.Threading.Thread.Sleep(150);
                // Take_SS runs before the increment, so the JPEG gets the serial of the clip that
                // just ended.
                Take_SS();
                serial_no++;
            }
        }

        /// <summary>
        /// Takes the frame at the 1 second mark as a top-quality JPEG with the clip's base name,
        /// and waits for ffmpeg to exit so callers can list it straight after.
        /// </summary>
        private void Take_SS()
        {
            string clipPath = outputPath + patient_id + "_" + TwoDigits(study_no) + Path.DirectorySeparatorChar + patient_id + "_" + TwoDigits(study_no) + "_" + TwoDigits(serial_no);

            ffscreenshot = new Process();
            ffscreenshot.StartInfo.FileName = "ffmpeg.exe";
            ffscreenshot.StartInfo.CreateNoWindow = true;
            ffscreenshot.StartInfo.UseShellExecute = false;
            ffscreenshot.StartInfo.Arguments = " -ss 00:00:01 -i \"" + clipPath + ".mp4\" -vframes 1 -q:v 1 \"" + clipPath + ".jpeg\"";
            ffscreenshot.Start();
            ffscreenshot.WaitForExit();
        }

        /// <summary>
        /// Thumbnail i belongs to list item i, because both loops walk the same file array in the
        /// same order.
        /// </summary>
        private void Init_List()
        {
            string[] images = Directory.GetFiles(outputPath + patient_id + "_" + TwoDigits(study_no) + Path.DirectorySeparatorChar, "*.jpeg");
            VideoList.Clear();
            Thumbnails.Images.Clear();
            // Each image is shown at 80x45, a 16:9 shape.
            Thumbnails.ImageSize = new Size(80, 45);
            int order = -1;
            int order_value;
            string order_str;
            ListViewItem lvi;
            foreach (string image in images)
            {
                // Copying into a new Bitmap and disposing the loaded image releases the file lock
                // that Image.FromFile holds, so Delete_Click can remove the JPEG.
                Image newImage = Image.FromFile(image);
                Thumbnails.Images.Add(new Bitmap(newImage));
                Console.WriteLine(Thumbnails);
                newImage.Dispose();
            }

            try
            {
                if (Thumbnails.Images.Count == 1)
                {
                    VideoList.LargeImageList = null;
                    VideoList.LargeImageList = Thumbnails;
                }
                else VideoList.LargeImageList = Thumbnails;
            }
            catch
            {
                Console.WriteLine("ListViewError");
            }
            VideoList.CheckBoxes = true;
            VideoList.FullRowSelect = true;

            foreach (string image in images)
            {
                order++;
                // The serial is the two characters before ".jpeg": in 123_04_02.jpeg these are '0'
                // and '2', giving text "02" and value 2; a serial of 100 or more is read by its
                // last two digits only.
                order_str = string.Format("{0}{1}", image[image.Length - 7], image[image.Length - 6]);
                order_value = Int32.Parse(order_str);
                lvi = new ListViewItem();
                lvi.Text = order_str;
                lvi.ImageIndex = order;
                lvi.SubItems.Add(string.Format("{0}", order_value));
                VideoList.Items.Add(lvi);
            }
            Console.WriteLine("Init function");
            Console.WriteLine(VideoList.LargeImageList);
        }

        private void Clock_Start()
        {
            start_time = DateTime.Now;
            StopWatch.Start();
        }

        private void Clock_Stop()
        {
            // Resets the label so the next clip's display starts from zero.
            StopWatch.Stop();
            Timer.Text = "00:00";
        }

        private void BackArrowLabel_Click(object sender, EventArgs e)
        {
            BackToView();
        }

        private void BackLabel_Click(object sender, EventArgs e)
        {
            BackToView();
        }

        private void BackToView()
        {
            // Finishes any running clip before Form3 opens and this form closes, and closing then
            // kills the stream and player processes.
            Close_Capture();
            Record.Enabled = true;
            Record.Text = "START";
            Form3 form3 = new Form3();
            form3.Show();
            this.Hide();
            Close();
        }

        /// <summary>
        /// Pads 0 to 9 with a leading zero, e.g. 4 gives "04"; 10 and up are unchanged, so 123
        /// stays "123".
        /// </summary>
        private string TwoDigits(int no)
        {
            string val;
            if (no < 10)
                val = string.Format("0{0}", no);
            else
                val = string.Format("{0}", no);
            return val;
        }

        /// <summary>
        /// The form, Record button and title bar already get these same colours from their designer
        /// settings, so only the list, footer and back label are set here.
        /// </summary>
        private void Set_Colors()
        {
            VideoList.BackColor = ColourSpace.getTitleColor();
            VideoList.ForeColor = SystemColors.ButtonFace;
            Footer.BackColor = ColourSpace.getTitleColor();
            FooterText.ForeColor = SystemColors.ButtonFace;
            BackLabel.ForeColor = ColourSpace.getButtonColor();
        }
    }

}
