using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MeldeNix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MeldeNix.Tests
{
    /// <summary>
    /// The program as its start runs it: its entry point on a UI thread of its own. A test acts on
    /// the forms it shows there, finding their controls by name.
    /// </summary>
    sealed class RunningProgram : IDisposable
    {
        public const string ConnectionString = @"Data Source=his-db.example; Initial Catalog=HIS; Integrated Security=True";
        public static readonly string ClipPath = ConfigurationManager.AppSettings["Path"];

        readonly Thread ui;
        // The first study view is the program's main form; it stays, hidden, until the program ends.
        readonly Form3 view;

        public RunningProgram()
        {
            ui = new Thread(() => typeof(Form3).Assembly.EntryPoint.Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            view = Until(() => Application.OpenForms.OfType<Form3>().FirstOrDefault(f => f.Visible), onUi: false);
        }

        /// <summary>A unique patient id, with its row added to Study_Info_Mst.</summary>
        public static string AddStudy(int studyNo, string status)
        {
            string id = "T" + DateTime.Now.Ticks % 10000000000;
            using (SqlConnection con = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = new SqlCommand("insert into Study_Info_Mst (sim_Patient_Id, sim_Study_No, sim_Study_Status) values (@id, @no, @status);", con))
            {
                cmd.Parameters.AddWithValue("@id", id);
                cmd.Parameters.AddWithValue("@no", studyNo);
                cmd.Parameters.AddWithValue("@status", status);
                con.Open();
                cmd.ExecuteNonQuery();
            }
            return id;
        }

        /// <summary>The study number and status that HIS holds for the patient.</summary>
        public static string Study(string id)
        {
            using (SqlConnection con = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = new SqlCommand("select sim_Study_No, sim_Study_Status from Study_Info_Mst where sim_Patient_Id = @id;", con))
            {
                cmd.Parameters.AddWithValue("@id", id);
                con.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    reader.Read();
                    return reader[0] + " " + reader[1];
                }
            }
        }

        public T On<T>(Func<T> action)
        {
            return (T)view.Invoke(action);
        }

        public void On(Action action)
        {
            view.Invoke(action);
        }

        /// <summary>Asks until the answer is neither null nor false.</summary>
        public T Until<T>(Func<T> probe, int seconds = 30, bool onUi = true)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (true)
            {
                T value = onUi ? On(probe) : probe();
                if (value != null && !value.Equals(false))
                    return value;
                if (DateTime.Now > end)
                    throw new TimeoutException();
                Thread.Sleep(100);
            }
        }

        public Form3 View()
        {
            return Until(() => Application.OpenForms.OfType<Form3>().FirstOrDefault(f => f.Visible));
        }

        /// <summary>The patient's row in the shown view, once it is listed.</summary>
        public ListViewItem Row(string id)
        {
            Form3 form3 = View();
            return Until(() => ((ListView)Find(form3, "StudyList")).Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == id));
        }

        /// <summary>Chooses the patient's row in the view and opens its capture screen.</summary>
        public Form1 OpenStudy(string id)
        {
            ListViewItem row = Row(id);
            On(() => row.Selected = true);
            Click(View(), "Open");
            return Until(() => Application.OpenForms.OfType<Form1>().FirstOrDefault(f => f.Visible));
        }

        public static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true)[0];
        }

        /// <summary>Clicks the named control as a user does, on the UI thread.</summary>
        public void Click(Form form, string name)
        {
            On(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Find(form, name), new object[] { EventArgs.Empty }));
        }

        public string Text(Form form, string name)
        {
            return On(() => Find(form, name).Text);
        }

        public bool Ended(int seconds = 30)
        {
            return ui.Join(seconds * 1000);
        }

        /// <summary>Ends the program with its own close button, if it still runs.</summary>
        public void Dispose()
        {
            if (!ui.IsAlive)
                return;
            Form1 form1 = On(() => Application.OpenForms.OfType<Form1>().FirstOrDefault());
            if (form1 != null)
                Click(form1, "CloseButton");
            else
                On(() => view.Close());
            Assert.True(Ended());
        }
    }
}
