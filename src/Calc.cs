/*
 * Runs a Gassmann fluid substitution for a rock. It turns measured velocities and bulk density
 * into saturated moduli, builds a mineral modulus from clay and quartz, and derives brine, oil and
 * gas properties from temperature, pressure, salinity, gas-oil ratio and gas gravity. From these
 * it recovers the dry frame, re-saturates it with a new fluid mix, and returns the new density and
 * velocities. Every method is static and reads none of the instance properties, so callers pass
 * each value explicitly. The inputs chain as follows: Kflinitial and Ksat feed Kframe; Kframe, Ko
 * and Kflsub feed Ksatsub; Ksatsub, Gsat and Rho feed Vpsub and Vssub.
 */
using System;
using System.Windows.Forms;

namespace Gassmann
{
    class Calc
    {
        /// <summary>
        /// Plain get/set wrappers over the fields below with no range checks; the formulas that
        /// take these values treat saturations, Vsh and porosity as fractions between 0 and 1.
        /// </summary>
        public double Vpinsitu
        {
            get { return _vpinsitu; }
            set { _vpinsitu = value; }
        }
        public double Vsinsitu
        {
            get { return _vsinsitu; }
            set { _vsinsitu = value; }
        }
        public double RhoB
        {
            get { return _rhob; }
            set { _rhob = value; }
        }
        public double Vsh
        {
            get { return _vsh; }
            set { _vsh = value; }
        }
        public double Kclay
        {
            get { return _kclay; }
            set { _kclay = value; }
        }
        public double Kqtz
        {
            get { return _kqtz; }
            set { _kqtz = value; }
        }
        public double Swinitial
        {
            get { return _swinitial; }
            set { _swinitial = value; }
        }
        public double Rho0
        {
            get { return _rho0; }
            set { _rho0 = value; }
        }
        public double Khc
        {
            get { return _khc; }
            set { _khc = value; }
        }
        public double Porosity
        {
            get { return _porosity; }
            set { _porosity = value; }
        }
        public double Kmatrix
        {
            get { return _kmatrix; }
            set { _kmatrix = value; }
        }
        public double Swsub
        {
            get { return _swsub; }
            set { _swsub = value; }
        }
        public double Rhosh
        {
            get { return _rhosh; }
            set { _rhosh = value; }
        }
        public double Rhoqtz
        {
            get { return _rhoqtz; }
            set { _rhoqtz = value; }
        }
        public double Rhosub
        {
            get { return _rhosub; }
            set { _rhosub = value; }
        }
        public double Temp
        {
            get { return _temp; }
            set { _temp = value; }
        }
        public double Pressure
        {
            get { return _pressure; }
            set { _pressure = value; }
        }
        public double GOR
        {
            get { return _gor; }
            set { _gor = value; }
        }
        public double SGgas
        {
            get { return _sggas; }
            set { _sggas = value; }
        }
        public double Salinity
        {
            get { return _salinity; }
            set { _salinity = value; }
        }
        private double _vpinsitu,
                       _vsinsitu,
                       _rhob,
                       _swinitial,
                       _rho0,
                       _khc,
                       _kmatrix,
                       _porosity,
                       _swsub,
                       _vsh,
                       _kclay,
                       _kqtz,
                       _rhosh,
                       _rhoqtz,
                       _rhosub,
                       _temp,
                       _pressure,
                       _gor,
                       _sggas,
                       _salinity;
        /// <summary>
        /// Saturated bulk modulus from P and S velocities: rho * (Vp^2 - 4/3 Vs^2). Units follow
        /// the inputs; for example, 2.3 g/cc with Vp 3 and Vs 1.5 km/s gives 2.3 * (9 - 3) = 13.8
        /// GPa.
        /// </summary>
        public static double Ksat(double Vpinsitu, double Vsinsitu, double RhoB)
        {
            double ksat = RhoB * (Math.Pow(Vpinsitu, 2.0) - (4.0 / 3.0) * Math.Pow(Vsinsitu, 2.0));
            return ksat;
        }
        /// <summary>
        /// Shear modulus rho * Vs^2, e.g. 2.3 * 1.5^2 = 5.175; Vpsub and Vssub reuse it unchanged
        /// because fluid does not alter shear stiffness in this model.
        /// </summary>
        public static double Gsat(double Vsinsitu, double RhoB)
        {
            double gsat = RhoB * Math.Pow(Vsinsitu, 2.0);
            return gsat;
        }
        /// <summary>
        /// Hill average of the Voigt (k1) and Reuss (k2) bounds for a clay/quartz mix. With Vsh
        /// 0.5, Kclay 20 and Kqtz 40: k1 = 30, k2 = 1 / (0.025 + 0.0125) = 26.67, result 28.33.
        /// </summary>
        public static double Ko(double Vsh, double Kclay, double Kqtz)
        {
            double k1 = Vsh * Kclay + (1.0 - Vsh) * Kqtz;
            double k2 = 1.0 / ((Vsh / Kclay) + (1.0 - Vsh) / Kqtz);
            double khill = 0.5 * (k1 + k2);
            return khill;
        }
        /// <summary>
        /// Volume-weighted fluid density; Swinitial 1 gives pure brine, 0 pure hydrocarbon.
        /// </summary>
        public static double Rhoflinitial(double Swinitial, double dRhobrine, double Rhohyc)
        {
            double rhotemp = Swinitial * dRhobrine + (1 - Swinitial) * Rhohyc;
            return rhotemp;
        }
        /// <summary>
        /// Reuss (harmonic) mix of brine and hydrocarbon moduli. Sw 0.5, Kbrine 2.5, Khc 0.5 gives
        /// 1 / (0.2 + 1.0) = 0.833. A zero modulus yields infinity or NaN in double arithmetic
        /// rather than an exception.
        /// </summary>
        public static double Kflinitial(double Swinitial, double Kbrine, double Khc)
        {
            double ktemp = Math.Pow(Swinitial / Kbrine + (1.0 - Swinitial) / Khc, -1.0);
            return ktemp;
        }
        /// <summary>
        /// Inverse Gassmann: solves the saturated relation for the dry-frame modulus, given Ksat,
        /// the mineral modulus and the initial fluid modulus. If f2 reaches zero the result is
        /// infinite.
        /// </summary>
        public static double Kframe(double Porosity, double Ksat, double Kmatrix, double Kflinitial)
        {
            double f1 = Porosity * Kmatrix / Kflinitial + 1.0 - Porosity;
            double f2 = Porosity * Kmatrix / Kflinitial + Ksat / Kmatrix - 1.0 - Porosity;
            double Kdry = (Ksat * f1 - Kmatrix) / f2;
            return Kdry;
        }
        /// <summary>
        /// Same mixing rule as Rhoflinitial, applied to the substituted saturation.
        /// </summary>
        public static double Rhoflsub(double Swsub, double dRhobrine, double Rhohyc)
        {
            double rtemp = Swsub * dRhobrine + (1.0 - Swsub) * Rhohyc;
            return rtemp;
        }
        /// <summary>
        /// Same Reuss mix as Kflinitial, applied to the substituted saturation.
        /// </summary>
        public static double Kflsub(double Swsub, double Kbrine, double Khc)
        {
            double ktemp = Math.Pow(Swsub / Kbrine + (1.0 - Swsub) / Khc, -1.0);
            return ktemp;
        }
        /// <summary>
        /// Forward Gassmann with the new fluid. If Kframe equals Ko, f1 is 0 and the result is Ko,
        /// since a frame as stiff as its mineral cannot be stiffened by fluid.
        /// </summary>
        public static double Ksatsub(double Kframe, double Ko, double Porosity, double Kflsub)
        {
            double f1 = Math.Pow(1.0 - Kframe / Ko, 2.0);
            double f2 = Porosity / Kflsub + (1.0 - Porosity) / Ko - Kframe / Math.Pow(Ko, 2.0);
            double ktemp = Kframe + f1 / f2;
            return ktemp;
        }
        /// <summary>
        /// Bulk density: fluid fills the pore fraction, and the solid fraction mixes shale and
        /// quartz densities by Vsh.
        /// </summary>
        public static double Rho(double Porosity, double Rhoflsub, double Vsh, double Rhosh, double Rhoqtz)
        {
            double Rhosub = Porosity * Rhoflsub + (1.0 - Porosity) * (Vsh * Rhosh + (1.0 - Vsh) * Rhoqtz);
            return Rhosub;
        }
        /// <summary>
        /// Vp from the new bulk modulus, the unchanged shear modulus and the substituted density.
        /// </summary>
        public static double Vpsub(double Ksatsub, double Gsat, double Rhob)
        {
            double Vpsub = Math.Sqrt((Ksatsub + (4.0 / 3.0) * Gsat) / Rhob);
            return Vpsub;
        }
        public static double Vssub(double Gsat, double Rhob)
        {
            double Vssub = Math.Sqrt(Gsat / Rhob);
            return Vssub;
        }
        /// <summary>
        /// Oil formation volume factor from gas-oil ratio, gas gravity, stock-tank oil density and
        /// temperature; it divides into Rhos and Rhops.
        /// </summary>
        public static double Bo(double GOR, double SGgas, double Rho0, double Temp)
        {
            double btemp = 0.972 + 0.00038 * Math.Pow(2.4 * GOR * Math.Sqrt(SGgas / Rho0) + Temp + 17.8, 1.175);
            return btemp;
        }
        /// <summary>
        /// Density of the oil with its dissolved gas, before pressure and temperature corrections,
        /// which Rhohyc applies.
        /// </summary>
        public static double Rhos(double Rho0, double GOR, double SGgas, double Bo)
        {
            double rhostemp = (Rho0 + 0.0012 * GOR * SGgas) / Bo;
            return rhostemp;
        }
        /// <summary>
        /// Pseudo-density that Voil takes in place of the real live-oil density.
        /// </summary>
        public static double Rhops(double Rho0, double GOR, double Bo)
        {
            double rhopstemp = Rho0 / ((1 + 0.001 * GOR) * Bo);
            return rhopstemp;
        }
        /// <summary>
        /// Applies a pressure correction (numerator) and a thermal expansion term (denominator) to
        /// Rhos.
        /// </summary>
        public static double Rhohyc(double Rhos, double Pressure, double Temp)
        {
            double f1 = Rhos + (0.00277 * Pressure - 0.000000171 * Math.Pow(Pressure, 3)) * Math.Pow(Rhos - 1.15, 2.0) + 0.000349 * Pressure;
            double rhotemp = f1 / (0.972 + 0.000381 * Math.Pow(Temp + 17.78, 1.175));
            return rhotemp;
        }
        /// <summary>
        /// Oil velocity in m/s. The square roots need Rhops below 2.6 and, for the cross term,
        /// below about 1.08 (18.33 / 16.97); outside these ranges the result is NaN.
        /// </summary>
        public static double Voil(double Rhops, double Temp, double Pressure)
        {
            double vtemp = 2096 * Math.Sqrt(Rhops / (2.6 - Rhops)) - 3.7 * Temp + 4.64 * Pressure + 0.0115 * (Math.Sqrt(18.33 / Rhops - 16.97) - 1.0) * Temp * Pressure;
            return vtemp;
        }
        /// <summary>
        /// K = rho * V^2; with rho in g/cc and V in m/s the 1e-6 factor gives GPa.
        /// </summary>
        public static double Khyc(double Rhohyc, double Voil)
        {
            double ktemp = Rhohyc * Math.Pow(Voil, 2.0) * Math.Pow(10.0, -6.0);
            return ktemp;
        }
        /// <summary>
        /// Brine density built from a pure-water polynomial in temperature and pressure (f1 to f4)
        /// plus salinity terms (f5 and the rest).
        /// </summary>
        public static double Rhobrine(double Pressure, double Temp, double Salinity)
        {
            double f1 = 489 * Pressure - 2 * Temp * Pressure + 0.016 * Math.Pow(Temp, 2.0) * Pressure;
            double f2 = -1.3 * Math.Pow(10.0, -5.0) * Math.Pow(Temp, 3.0) * Pressure;
            double f3 = -0.333 * Math.Pow(Pressure, 2.0) - 0.002 * Temp * Math.Pow(Pressure, 2.0);
            double f4 = 1.0 + Math.Pow(10.0, -6.0) * (-80.0 * Temp - 3.3 * Math.Pow(Temp, 2) + 0.00175 * Math.Pow(Temp, 3.0) + f1 + f2 + f3);
            double f5 = 300 * Pressure - 2400 * Pressure * Salinity + Temp * (80.0 + 3.0 * Temp - 3300 * Salinity - 13.0 * Pressure + 47.0 * Pressure * Salinity);
            double rhotemp = f4 + 0.668 * Salinity + 0.44 * Math.Pow(Salinity, 2.0) + Math.Pow(10.0, -6.0) * Salinity * f5;
            return rhotemp;
        }
        /// <summary>
        /// Velocity of pure water in m/s (Batzle and Wang, 1992), with Temp in °C and Pressure in
        /// MPa: the vwsum that Kbrine takes. For example, 20 °C and 0.1 MPa give about 1482.
        /// </summary>
        public static double Vwsum(double Pressure, double Temp)
        {
            double[,] w = new double[,]
            {
                { 1402.85, 1.524, 3.437e-3, -1.197e-5 },
                { 4.871, -0.0111, 1.739e-4, -1.628e-6 },
                { -0.04783, 2.747e-4, -2.135e-6, 1.237e-8 },
                { 1.487e-4, -6.503e-7, -1.455e-8, 1.327e-10 },
                { -2.197e-7, 7.987e-10, 5.230e-11, -4.614e-13 }
            };
            // Sums w[i, j] * Temp^i * Pressure^j over all 20 entries. Math.Pow(0, 0) is 1, so at
            // Temp 0 and Pressure 0 only w[0, 0] = 1402.85 survives.
            double vtemp = 0.0;
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    vtemp += w[i, j] * Math.Pow(Temp, i) * Math.Pow(Pressure, j);
                }
            }
            return vtemp;
        }
        /// <summary>
        /// Adds salinity corrections to the pure-water velocity to get brine velocity f4, then K =
        /// rho * f4^2 / 1e6. With Salinity 0, f4 is vwsum, so density 1.0 and 1482 m/s give about
        /// 2.20 GPa.
        /// </summary>
        public static double Kbrine(double Pressure, double Temp, double Salinity, double vwsum, double Rhobrine)
        {
            double f1 = 1170 - 9.6 * Temp + 0.055 * Math.Pow(Temp, 2.0) - 0.000085 * Math.Pow(Temp, 3.0) + 2.6 * Pressure;
            double f2 = -0.0029 * Temp * Pressure;
            double f3 = -0.0476 * Math.Pow(Pressure, 2.0);
            double f4 = vwsum + Salinity * (f1 + f2 + f3) + Math.Pow(Salinity, 1.5) * (780 - 10 * Pressure + 0.16 * Math.Pow(Pressure, 2.0)) - 1820 * Math.Pow(Salinity, 2.0);
            double ktemp = Rhobrine * Math.Pow(f4, 2.0) / 1000000;
            return ktemp;
        }
        public static double Rhohycg(double Pressure, double Temp, double SGgas)
        {
            // Gas constant in J/(mol K); with Pressure in MPa and molar mass in g/mol, the density
            // comes out in g/cc.
            double R = 8.314;
            double T = Temp + 273.15;
            // Pseudo-reduced pressure and temperature, scaled by pseudo-critical values that
            // depend on gas gravity. SGgas 0.6 gives 4.649 MPa and 197.17 K.
            double Ppr = Pressure / (4.892 - 0.4048 * SGgas);
            double Tpr = T / (94.72 + 170.75 * SGgas);
            double A1 = 0.45 + 8.0 * Math.Pow(0.56 - 1.0 / Tpr, 2.0);
            double A2 = Math.Exp(-A1 * (Math.Pow(Ppr, 1.2) / Tpr));
            double A3 = 0.109 * Math.Pow(3.85 - Tpr, 2.0) * A2;
            // Z is the gas compressibility factor. 28.8 * SGgas is the gas molar mass relative to
            // air, so density = M * P / (Z * R * T).
            double Z = (0.03 + 0.00527 * Math.Pow(3.5 - Tpr, 3.0)) * Ppr + 0.642 * Tpr - 0.007 * Math.Pow(Tpr, 4.0) - 0.52 + A3;
            double rhotemp = 28.8 * SGgas * Pressure / (Z * R * T);
            return rhotemp;
        }
        public static double Khycg(double Pressure, double Temp, double SGgas)
        {
            double T = Temp + 273.15;
            double Ppr = Pressure / (4.892 - 0.4048 * SGgas);
            double Tpr = T / (94.72 + 170.75 * SGgas);
            double A1 = 0.45 + 8.0 * Math.Pow(0.56 - 1.0 / Tpr, 2.0);
            double A2 = Math.Exp(-A1 * (Math.Pow(Ppr, 1.2) / Tpr));
            double A3 = 0.109 * Math.Pow(3.85 - Tpr, 2.0) * A2;
            double T10 = 0.03 + 0.00527 * Math.Pow(3.5 - Tpr, 3.0);
            double Z = T10 * Ppr + 0.642 * Tpr - 0.007 * Math.Pow(Tpr, 4.0) - 0.52 + A3;
            // Derivative of the A3 term with respect to Ppr; T12 adds it to T10 to give dZ/dPpr.
            double T11 = 0.109 * Math.Pow(3.85 - Tpr, 2.0) * A2 * (-1.2 * Math.Pow(Ppr, 0.2) / Tpr * A1);
            double T12 = T10 + T11;
            // Correction factor that multiplies the isothermal modulus to give the adiabatic one.
            double T13 = 0.85 + 5.6 / (Ppr + 2.0) + 27.1 / Math.Pow(Ppr + 3.5, 2) - 8.7 * Math.Exp(-0.65 * (Ppr + 1.0));
            // Adiabatic gas modulus P * T13 / (1 - Ppr / Z * dZ/dPpr); dividing by 1000 turns MPa
            // into GPa.
            double T14 = (Pressure * T13 / 1000.0) * (1.0 / (1 - Ppr / Z * T12));
            return T14;
        }
    }
}
