/*
 * Drives MainForm through its named controls. Each test fills every input with fixed sample
 * values, picks a hydrocarbon, clicks Calculate and compares each result label with an expected
 * four-decimal string. The oil and gas cases differ in hydrocarbon and new water saturation. A
 * third case checks that a bad input blanks earlier results and names the field.
 */
using System.Windows.Forms;
using Xunit;

namespace Gassmann
{
    public class MainFormTests
    {
        /// <summary>
        /// These are the same names in the same order as MainForm's Results, so expected[i] in
        /// Check pairs with the label Names[i].
        /// </summary>
        private static readonly string[] Names = { "Rhoflinitial", "Kflinitial", "Kframe", "Rhoflsub", "Kflsub", "Ksatsub", "Rhosub", "Vpsub", "Vssub" };

        private static MainForm Open(string hydrocarbon, string swsub)
        {
            MainForm form = new MainForm();
            // The form is shown so its controls are visible, which PerformClick needs before it
            // raises Click.
            form.Show();
            string[,] inputs = new string[,]
            {
                { "Vpinsitu", "3.0" }, { "Vsinsitu", "1.5" }, { "RhoB", "2.3" }, { "Porosity", "0.25" },
                { "Vsh", "0.2" }, { "Kclay", "20" }, { "Kqtz", "37" }, { "Rhosh", "2.55" }, { "Rhoqtz", "2.65" },
                { "Swinitial", "0.3" }, { "Swsub", swsub }, { "Temp", "80" }, { "Pressure", "30" },
                { "Salinity", "0.05" }, { "Rho0", "0.85" }, { "GOR", "100" }, { "SGgas", "0.7" }
            };
            for (int i = 0; i < inputs.GetLength(0); i++)
            {
                Find(form, inputs[i, 0]).Text = inputs[i, 1];
            }
            ((RadioButton)Find(form, hydrocarbon)).Checked = true;
            return form;
        }

        private static Control Find(Form form, string name)
        {
            // The search covers nested controls too, since every field sits inside the table;
            // indexing [0] throws if the name is absent.
            return form.Controls.Find(name, true)[0];
        }

        private static void Check(MainForm form, params string[] expected)
        {
            ((Button)Find(form, "Calculate")).PerformClick();
            for (int i = 0; i < Names.Length; i++)
            {
                Assert.Equal(expected[i], Find(form, Names[i]).Text);
            }
        }

        [Fact]
        public void OilSubstitution()
        {
            using (MainForm form = Open("Oil", "1.0"))
            {
                Check(form, "0.7991", "1.0071", "12.3070", "1.0198", "2.7895", "16.1434", "2.2274", "3.2164", "1.5242");
                Assert.Equal("", Find(form, "Status").Text);
            }
        }

        [Fact]
        public void GasSubstitution()
        {
            using (MainForm form = Open("Gas", "0.9"))
            {
                Check(form, "0.4600", "0.1063", "13.6570", "0.9398", "0.6056", "14.4556", "2.2075", "3.1104", "1.5311");
            }
        }

        [Fact]
        public void EmptyPorosityIsReportedAndClearsEarlierResults()
        {
            using (MainForm form = Open("Oil", "1.0"))
            {
                ((Button)Find(form, "Calculate")).PerformClick();
                // An empty box fails TryParse, so the second click stops at Porosity after
                // clearing the results the first click produced.
                Find(form, "Porosity").Text = "";
                Check(form, "", "", "", "", "", "", "", "", "");
                // The status message begins with the field's label, "Porosity (fraction)".
                Assert.Contains("Porosity", Find(form, "Status").Text);
            }
        }
    }
}
