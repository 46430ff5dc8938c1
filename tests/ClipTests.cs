/*
 * Checks recording, listing and deleting clips on Form1, and leaving the capture screen. Each test
 * adds a fresh study with number 1, opens it through RunningProgram, and clicks Form1's controls
 * by name on the UI thread. Clips are checked both as .mp4 and .jpeg files under ClipPath and as
 * items in VideoList. The last three tests leave a clip running and end the screen by BackLabel,
 * CloseButton or a plain Close, then check that the jpeg exists and the player processes are gone.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MeldeNix.Tests
{
    /// <summary>Recording, listing and deleting clips, and leaving the capture screen.</summary>
    public class ClipTests
    {
        static string Clip(string id, string serial)
        {
            // ClipPath is concatenated directly, so it must end with a separator; id T42 and
            // serial 01 give ClipPath + "T42_01" + separator + "T42_01_01".
            return RunningProgram.ClipPath + id + "_01" + Path.DirectorySeparatorChar + id + "_01_" + serial;
        }

        static string[] Listed(RunningProgram program, Form1 form1)
        {
            // The list is sorted so that comparisons do not depend on the order of the items.
            return program.On(() => ((ListView)RunningProgram.Find(form1, "VideoList")).Items
                .Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t).ToArray());
        }

        /// <summary>START, then waits out the hold until the button reads STOP.</summary>
        static void StartClip(RunningProgram program, Form1 form1)
        {
            program.Click(form1, "Record");
            // Record shows WAIT... until the hold ends; this waits up to 15 seconds for STOP.
            program.Until(() => RunningProgram.Find(form1, "Record").Text == "STOP", 15);
        }

        static void RecordClip(RunningProgram program, Form1 form1)
        {
            StartClip(program, form1);
            // The second click, on STOP, ends the clip.
            program.Click(form1, "Record");
        }

        static Process ProcessOf(Form1 form1, string name)
        {
            // GetField returns null for an unknown name, and the GetValue call then throws.
            return (Process)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form1);
        }

        [Fact]
        public void RecordAndStopListsTheClips()
        {
            string id = RunningProgram.AddStudy(1, "SCHEDULED");
            using (RunningProgram program = new RunningProgram())
            {
                Form1 form1 = program.OpenStudy(id);
                program.Click(form1, "Record");
                // Straight after the click, the button reads WAIT... and is disabled.
                Assert.Equal("WAIT... False", program.On(() => RunningProgram.Find(form1, "Record").Text + " " + RunningProgram.Find(form1, "Record").Enabled));
                program.Until(() => RunningProgram.Find(form1, "Record").Text == "STOP", 15);
                Assert.True(program.On(() => RunningProgram.Find(form1, "Record").Enabled));
                // When STOP appears the timer reads 00:05 to 00:09, so the hold lasted at least
                // five seconds.
                Assert.Matches("^00:0[5-9]$", program.Text(form1, "Timer"));

                program.Click(form1, "Record");
                // Stopping the first clip writes both files with serial 01.
                Assert.True(File.Exists(Clip(id, "01") + ".mp4"));
                Assert.True(File.Exists(Clip(id, "01") + ".jpeg"));
                Assert.Equal(new[] { "01" }, Listed(program, form1));
                Assert.Equal("START", program.Text(form1, "Record"));
                Assert.Equal("00:00", program.Text(form1, "Timer"));

                // The next clip takes serial 02.
                RecordClip(program, form1);
                Assert.Equal(new[] { "01", "02" }, Listed(program, form1));
            }
        }

        [Fact]
        public void DeleteRemovesTheCheckedClips()
        {
            string id = RunningProgram.AddStudy(1, "SCHEDULED");
            using (RunningProgram program = new RunningProgram())
            {
                Form1 form1 = program.OpenStudy(id);
                RecordClip(program, form1);
                RecordClip(program, form1);

                // The item is checked on the UI thread, as its owning control requires.
                program.On(() => ((ListView)RunningProgram.Find(form1, "VideoList")).Items.Cast<ListViewItem>().First(i => i.Text == "01").Checked = true);
                program.Click(form1, "Delete");
                Assert.False(File.Exists(Clip(id, "01") + ".mp4"));
                Assert.False(File.Exists(Clip(id, "01") + ".jpeg"));
                Assert.Equal(new[] { "02" }, Listed(program, form1));

                // With nothing checked, Delete removes nothing and clip 02 stays.
                program.Click(form1, "Delete");
                Assert.True(File.Exists(Clip(id, "02") + ".mp4"));
                Assert.True(File.Exists(Clip(id, "02") + ".jpeg"));
                Assert.Equal(new[] { "02" }, Listed(program, form1));
            }
        }

        [Fact]
        public void GoBackStopsTheClipAndShowsTheView()
        {
            string id = RunningProgram.AddStudy(1, "SCHEDULED");
            using (RunningProgram program = new RunningProgram())
            {
                Form1 form1 = program.OpenStudy(id);
                StartClip(program, form1);
                program.Click(form1, "BackLabel");

                Assert.True(File.Exists(Clip(id, "01") + ".jpeg"));
                // Going back disposes the capture screen rather than hiding it.
                Assert.True(program.On(() => form1.IsDisposed));
                // WaitForExit(10000) returns true only if the process ended within ten seconds.
                Assert.True(ProcessOf(form1, "ffplay").WaitForExit(10000));
                Assert.True(ProcessOf(form1, "ffstream").WaitForExit(10000));
                // Row waits for the study's row in a visible study view and throws
                // TimeoutException if it never appears.
                program.Row(id);
            }
        }

        [Fact]
        public void CloseStopsTheClipAndEndsTheProgram()
        {
            string id = RunningProgram.AddStudy(1, "SCHEDULED");
            using (RunningProgram program = new RunningProgram())
            {
                Form1 form1 = program.OpenStudy(id);
                StartClip(program, form1);
                program.Click(form1, "CloseButton");

                // Ended joins the UI thread for up to 30 seconds.
                Assert.True(program.Ended());
                Assert.True(File.Exists(Clip(id, "01") + ".jpeg"));
                // The probe runs off the UI thread because that thread has ended; no ffmpeg or
                // ffplay process of any origin may remain.
                program.Until(() => Process.GetProcessesByName("ffmpeg").Length + Process.GetProcessesByName("ffplay").Length == 0, 10, onUi: false);
            }
        }

        [Fact]
        public void ClosingTheWindowOtherwiseStopsTheClip()
        {
            string id = RunningProgram.AddStudy(1, "SCHEDULED");
            using (RunningProgram program = new RunningProgram())
            {
                Form1 form1 = program.OpenStudy(id);
                StartClip(program, form1);
                // As Alt+F4 closes it.
                program.On(() => form1.Close());

                // Closing without a button still saves the running clip's jpeg.
                Assert.True(File.Exists(Clip(id, "01") + ".jpeg"));
                program.Until(() => Process.GetProcessesByName("ffmpeg").Length + Process.GetProcessesByName("ffplay").Length == 0, 10, onUi: false);
            }
        }
    }
}
