/*
 * Builds a window that reads seventeen numeric inputs, lets the user pick oil or gas, and on
 * Calculate runs a fixed chain of Calc calls to show nine results. The Inputs and Results arrays
 * drive both the layout and the data flow. Each input's name selects the Calc property that
 * reflection writes its value into. Each result's position matches a slot in the computed values
 * array. The shared calc instance holds the parsed inputs and the intermediate Kmatrix, Khc and
 * Rhosub between the steps of one click.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Gassmann
{
    class MainForm : Form
    {
        // Each input text box is named after the Calc property it fills.
        private static readonly string[,] Inputs = new string[,]
        {
            { "Vpinsitu", "Vp in situ (km/s)" },
            { "Vsinsitu", "Vs in situ (km/s)" },
            { "RhoB", "Bulk density in situ (g/cc)" },
            { "Porosity", "Porosity (fraction)" },
            { "Vsh", "Shale volume (fraction)" },
            { "Kclay", "Clay bulk modulus (GPa)" },
            { "Kqtz", "Quartz bulk modulus (GPa)" },
            { "Rhosh", "Shale density (g/cc)" },
            { "Rhoqtz", "Quartz density (g/cc)" },
            { "Swinitial", "Initial water saturation (fraction)" },
            { "Swsub", "New water saturation (fraction)" },
            { "Temp", "Temperature (°C)" },
            { "Pressure", "Pressure (MPa)" },
            { "Salinity", "Salinity (ppm/1e6)" },
            { "Rho0", "Oil reference density (g/cc)" },
            { "GOR", "Gas-oil ratio (L/L)" },
            { "SGgas", "Gas gravity (air = 1)" }
        };
        // Each result label is named after the Calc method that computes it.
        private static readonly string[,] Results = new string[,]
        {
            { "Rhoflinitial", "Initial fluid density (g/cc)" },
            { "Kflinitial", "Initial fluid modulus (GPa)" },
            { "Kframe", "Dry frame modulus (GPa)" },
            { "Rhoflsub", "New fluid density (g/cc)" },
            { "Kflsub", "New fluid modulus (GPa)" },
            { "Ksatsub", "New saturated modulus (GPa)" },
            { "Rhosub", "New bulk density (g/cc)" },
            { "Vpsub", "New Vp (km/s)" },
            { "Vssub", "New Vs (km/s)" }
        };
        /// <summary>
        /// calc outlives each click; a failed parse leaves it partly updated, but no results are
        /// computed from it in that case.
        /// </summary>
        private Calc calc = new Calc();
        private TableLayoutPanel table = new TableLayoutPanel();
        /// <summary>
        /// fields[i] and results[i] line up with row i of Inputs and Results, and the click handler
        /// relies on that pairing.
        /// </summary>
        private TextBox[] fields = new TextBox[Inputs.GetLength(0)];
        private Label[] results = new Label[Results.GetLength(0)];
        /// <summary>
        /// Both radio buttons share the table as parent, so checking one unchecks the other; Oil
        /// starts checked.
        /// </summary>
        private RadioButton Oil = new RadioButton();
        private RadioButton Gas = new RadioButton();
        private Button Calculate = new Button();
        private Label Status = new Label();

        public MainForm()
        {
            Text = "Gassmann fluid substitution";
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            table.AutoSize = true;
            // Inputs take columns 0 and 1, one per row (rows 0 to 16). The hydrocarbon choice and
            // the Calculate button sit in column 3, rows 0 to 2. Results fill columns 2 and 3 from
            // row 4.
            table.ColumnCount = 4;
            for (int i = 0; i < fields.Length; i++)
            {
                AddLabel(Inputs[i, 1], 0, i);
                fields[i] = new TextBox();
                // The control name is the Calc property name, so the reflection in Calculate_Click
                // and the tests can both find it by name.
                fields[i].Name = Inputs[i, 0];
                table.Controls.Add(fields[i], 1, i);
            }
            AddLabel("Hydrocarbon", 2, 0);
            Oil.Name = "Oil";
            Oil.Text = "Oil";
            Oil.Checked = true;
            table.Controls.Add(Oil, 3, 0);
            Gas.Name = "Gas";
            Gas.Text = "Gas";
            table.Controls.Add(Gas, 3, 1);
            Calculate.Name = "Calculate";
            Calculate.Text = "Calculate";
            Calculate.Click += new EventHandler(Calculate_Click);
            table.Controls.Add(Calculate, 3, 2);
            for (int i = 0; i < results.Length; i++)
            {
                // The offset of 4 leaves row 3 empty under the Calculate button; the nine results
                // end at row 12, so Status at row 14 sits below them.
                AddLabel(Results[i, 1], 2, i + 4);
                results[i] = AddLabel("", 3, i + 4);
                results[i].Name = Results[i, 0];
            }
            Status.Name = "Status";
            Status.AutoSize = true;
            table.Controls.Add(Status, 2, 14);
            table.SetColumnSpan(Status, 2);
            Controls.Add(table);
        }

        /// <summary>
        /// Adds an auto-sized, left-anchored label to the given table cell and returns it so result
        /// labels can be updated later.
        /// </summary>
        private Label AddLabel(string text, int column, int row)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            table.Controls.Add(label, column, row);
            return label;
        }

        private void Calculate_Click(object sender, EventArgs e)
        {
            // Clearing first means a parse error never sits beside stale numbers from an earlier
            // run.
            foreach (Label result in results)
            {
                result.Text = "";
            }
            for (int i = 0; i < fields.Length; i++)
            {
                double value;
                // Fields are checked in Inputs order and the handler stops at the first one that
                // fails, such as an empty box; fields before it have already been written into
                // calc.
                if (!double.TryParse(fields[i].Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                {
                    Status.Text = Inputs[i, 1] + ": enter a number.";
                    return;
                }
                // Each Inputs name must match a public settable double property of Calc; otherwise
                // GetProperty returns null and this line throws.
                typeof(Calc).GetProperty(Inputs[i, 0]).SetValue(calc, value, null);
            }
            // The steps below run in dependency order: Kmatrix and Khc are stored on calc before
            // Kframe and Ksatsub read them, and Rhosub is stored before Vpsub and Vssub use it.
            double ksat = Calc.Ksat(calc.Vpinsitu, calc.Vsinsitu, calc.RhoB);
            double gsat = Calc.Gsat(calc.Vsinsitu, calc.RhoB);
            calc.Kmatrix = Calc.Ko(calc.Vsh, calc.Kclay, calc.Kqtz);
            double rhobrine = Calc.Rhobrine(calc.Pressure, calc.Temp, calc.Salinity);
            double kbrine = Calc.Kbrine(calc.Pressure, calc.Temp, calc.Salinity, Calc.Vwsum(calc.Pressure, calc.Temp), rhobrine);
            double rhohyc;
            // Oil chains Bo into Rhos and Rhops to get density and modulus; gas takes both
            // directly from pressure, temperature and gas gravity. Either way, rhohyc and Khc are
            // set before the mixing steps.
            if (Oil.Checked)
            {
                double bo = Calc.Bo(calc.GOR, calc.SGgas, calc.Rho0, calc.Temp);
                rhohyc = Calc.Rhohyc(Calc.Rhos(calc.Rho0, calc.GOR, calc.SGgas, bo), calc.Pressure, calc.Temp);
                calc.Khc = Calc.Khyc(rhohyc, Calc.Voil(Calc.Rhops(calc.Rho0, calc.GOR, bo), calc.Temp, calc.Pressure));
            }
            else
            {
                rhohyc = Calc.Rhohycg(calc.Pressure, calc.Temp, calc.SGgas);
                calc.Khc = Calc.Khycg(calc.Pressure, calc.Temp, calc.SGgas);
            }
            double kflinitial = Calc.Kflinitial(calc.Swinitial, kbrine, calc.Khc);
            double rhoflsub = Calc.Rhoflsub(calc.Swsub, rhobrine, rhohyc);
            double kflsub = Calc.Kflsub(calc.Swsub, kbrine, calc.Khc);
            double kframe = Calc.Kframe(calc.Porosity, ksat, calc.Kmatrix, kflinitial);
            double ksatsub = Calc.Ksatsub(kframe, calc.Kmatrix, calc.Porosity, kflsub);
            calc.Rhosub = Calc.Rho(calc.Porosity, rhoflsub, calc.Vsh, calc.Rhosh, calc.Rhoqtz);
            // The order here must match Results, because values[i] is written to the label named
            // Results[i, 0].
            double[] values = new double[]
            {
                Calc.Rhoflinitial(calc.Swinitial, rhobrine, rhohyc),
                kflinitial,
                kframe,
                rhoflsub,
                kflsub,
                ksatsub,
                calc.Rhosub,
                Calc.Vpsub(ksatsub, gsat, calc.Rhosub),
                Calc.Vssub(gsat, calc.Rhosub)
            };
            for (int i = 0; i < results.Length; i++)
            {
                // Four decimals are shown; for example, 1.00714 displays as 1.0071.
                results[i].Text = values[i].ToString("0.0000");
            }
            // Status is cleared only after a full run, so an old error stays visible until the
            // next successful click.
            Status.Text = "";
        }
    }
}
