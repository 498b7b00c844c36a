/*
 * Fills the inherited eight-stage tableau with fixed coefficients, each written as a scaled
 * numerator over the shared denominator S. GenericRungeKuttaIntegrator evaluates stage i at x +
 * c[i]*h and builds the stage state from row i of a, so only entries below the diagonal are set
 * and the rest stay zero. b forms the step result, and b minus bh forms the error estimate.
 */
namespace Mellevik.Integrator.RungeKutta
{
    /// <summary>
    /// The Butcher tableau of order 5/6 (which requires 8 integration steps), used by DVERK
    /// </summary>
    public class RKTableau_56_CMBFAST : Weldetec.Integrator.ButcherTableau
    {
        public RKTableau_56_CMBFAST() : base(8)
        {
            double S = 1.39816908E+12;

            c[0]=0;
            c[1]=1.0/6.0;
            c[2]=4.0/15.0;
            c[3]=2.0/3.0;
            c[4]=5.0/6.0;
            c[5]=1.0;
            c[6]=1.0/15.0;
            c[7]=1.0;

            // Row 0 stays at zero because the first stage uses the start-of-step derivative, which
            // the integrator supplies itself.
            a[1,0] = 2.3302818E+11/S;

            a[2,0] = 7.45690176E+10/S;
            a[2,1] = 2.982760704E+11/S;

            a[3,0] = 1.1651409E+12/S;
            a[3,1] = -3.72845088E+12/S;
            a[3,2] = 3.4954227E+12/S;


            a[4,0] = -3.604654659375E+12/S;
            a[4,1] = 1.28165499E+13/S;
            a[4,2] = -9.284716546875E+12/S;
            a[4,3] = 1.23796220625E+12/S;


            a[5,0] = 3.355605792E+12/S;
            a[5,1] = -1.118535264E+13/S;
            a[5,2] = 9.17262885E+12/S;
            a[5,3] = -4.2721833E+11/S;
            a[5,4] = 4.82505408E+11/S;


            a[6,0] = -7.70204740536E+11/S;
            a[6,1] = 2.3116395456E+12/S;
            a[6,2] = -1.322092233E+12/S;
            a[6,3] = -4.5300678192E+11/S;
            a[6,4] = 3.26875481856E+11/S;
            // Explicit zero entries divide 0 by S and store 0, the same as leaving them unset.
            a[6,5] = 0/S;


            a[7,0] = 2.845924389E+12/S;
            a[7,1] = -9.754668E+12/S;
            a[7,2] = 7.897110375E+12/S;
            a[7,3] = -1.9208266E+11/S;
            a[7,4] = 4.00298976E+11/S;
            a[7,5] = 0/S;
            a[7,6] = 2.01586E+11/S;
            
            //5th order:
            b[0]=1.04862681E+11/S;
            b[1]=0/S;
            b[2]=5.4518625E+11/S;
            b[3]=4.46637345E+11/S;
            b[4]=1.88806464E+11/S;
            b[5]=0/S;
            b[6]=1.5076875E+10/S;
            b[7]=9.7599465E+10/S;

            //6th order:
            bh[0]=9.612412425E+10/S;
            bh[1]=0/S;
            bh[2]=5.3545078125E+11/S;
            bh[3]=4.563468525E+11/S;
            bh[4]=1.80224352E+11/S;
            bh[5]=-9.532971E+10/S;
            bh[6]=3.015375E+10/S;
            bh[7]=1.9519893E+11/S;

        }
    }

}
