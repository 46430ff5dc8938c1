/*
 * Checks the study list and what opening a study does to its stored row and its clip folder. Each
 * test inserts a row with a chosen number and status, starts the program, and reads the view or
 * opens the study. Opening a COMPLETED study raises the stored number by one, while a SCHEDULED
 * study becomes COMPLETED and keeps its number. Any other status is left as it is, and each case
 * creates a folder named id, underscore and the two-digit number.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MeldeNix.Tests
{
    /// <summary>The study view, and opening a study's capture screen from it.</summary>
    public class StudyTests
    {
        [Fact]
        public void ViewListsTheStudies()
        {
            string id = RunningProgram.AddStudy(2, "SCHEDULED");
            using (RunningProgram program = new RunningProgram())
            {
                ListViewItem row = program.Row(id);
                // The subitems come back in column order, with the number as text "2".
                Assert.Equal(new[] { id, "2", "SCHEDULED" }, program.On(() => row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()));
            }
        }

        [Fact]
        public void OpeningCompletedStudyMovesToNextNumber()
        {
            string id = RunningProgram.AddStudy(4, "COMPLETED");
            using (RunningProgram program = new RunningProgram())
            {
                Form1 form1 = program.OpenStudy(id);
                // The row goes from 4 to 5 and the folder is _05.
                Assert.Equal("5 COMPLETED", RunningProgram.Study(id));
                Assert.True(Directory.Exists(RunningProgram.ClipPath + id + "_05"));
                // InfoBar still shows 4, formatted from the list row before the study was opened.
                Assert.Equal("Patient ID: " + id + "    Study No: 4    Status: COMPLETED", program.Text(form1, "InfoBar"));
                // Opening hides the study view.
                Assert.False(program.On(() => Application.OpenForms.OfType<Form3>().Any(f => f.Visible)));
            }
        }

        [Fact]
        public void OpeningScheduledStudyMarksItCompleted()
        {
            string id = RunningProgram.AddStudy(9, "SCHEDULED");
            using (RunningProgram program = new RunningProgram())
            {
                program.OpenStudy(id);
                Assert.Equal("9 COMPLETED", RunningProgram.Study(id));
                // Number 9 is padded to two digits, giving _09.
                Assert.True(Directory.Exists(RunningProgram.ClipPath + id + "_09"));
            }
        }

        [Fact]
        public void OpeningStudyOfOtherStatusLeavesIt()
        {
            string id = RunningProgram.AddStudy(3, "IN PROGRESS");
            using (RunningProgram program = new RunningProgram())
            {
                program.OpenStudy(id);
                // IN PROGRESS keeps both its number and its status.
                Assert.Equal("3 IN PROGRESS", RunningProgram.Study(id));
                Assert.True(Directory.Exists(RunningProgram.ClipPath + id + "_03"));
            }
        }
    }
}
