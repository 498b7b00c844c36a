/*
 * Builds a hydrodynamic results model from a stream that SifFile.Load splits into named cards,
 * each a sequence of numbers read by position. Load reads the card groups in a fixed order.
 * WDRESREF maps every result reference number (iwres) to a wave direction index and a wave
 * frequency index. The later motion, force and matrix cards need those maps and the direction and
 * frequency counts, so they must come after it. Small internal card classes decode the raw values,
 * and public nested classes hold the results. The getter methods slice the complex result arrays
 * along the frequency axis into FrequencyResponse arrays.
 */
using OBBEBEX.One.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Complex = System.Numerics.Complex;

namespace GALDALOR.Sesam.Commons.IO.Hydro
{
    public class HydrodynamicResultsFile
    {
        /// <summary>
        /// The numeric values 0 to 5 are cast to the last array index in CreateResponse. They must
        /// match the order of the six values in the motion and force cards.
        /// </summary>
        public enum Component
        {
            Surge = 0,
            Sway,
            Heave,
            Roll,
            Pitch,
            Yaw
        }

        /// <summary>
        /// Built by casting the integer codes of WBODCON cards. A code without a name here is kept
        /// as an unnamed enum value, not rejected.
        /// </summary>
        public enum ConditionType
        {
            Speed = 1
        }

        /// <summary>
        /// Built by casting the section type code of WSECTION cards, with the same unchecked cast
        /// as ConditionType.
        /// </summary>
        public enum SectionType
        {
            General = 1,
            Volume
        }

        /// <summary>
        /// Indexed as [direction index, frequency index]. It is created only when W1MATRIX cards
        /// exist. A slot stays null if no added-mass card maps to that pair, and the same holds for
        /// DampingMatrix.
        /// </summary>
        public HydrodynamicMatrix[,] AddedMassMatrix { get; private set; }
        public BodyCondition[] BodyConditions { get; private set; }
        public HydrodynamicMatrix BodyMassMatrix { get; private set; }
        public HydrodynamicMatrix[,] DampingMatrix { get; private set; }
        /// <summary>
        /// NaN when the global card's idepth is 0, whatever depth value the card holds. It is 0
        /// when no global card was read.
        /// </summary>
        public double Depth { get; private set; }
        public string Description { get; private set; }
        public double FluidDensity { get; private set; }
        public double Gravity { get; private set; }
        public HydrodynamicMatrix MooringRestoringMatrix { get; private set; }
        public HydrodynamicMatrix RestoringMatrix { get; private set; }
        public Section[] Sections { get; private set; }
        public HydrodynamicMatrix ViscousDampingMatrix { get; private set; }
        /// <summary>
        /// Distinct values in the order they first appear in WDRESREF cards. GetDirections treats
        /// them as radians.
        /// </summary>
        public double[] WaveDirections { get; private set; }
        public double[] WaveFrequencies { get; private set; }

        /// <summary>
        /// Layout is [body condition, direction, frequency, component], with the body condition
        /// index being ibcond minus one. The array stays null when the file has no W1EXFORC cards.
        /// MotionData uses the same layout. ForceData adds a section index after the body
        /// condition.
        /// </summary>
        private Complex[,,,] ExcitationForceData { get; set; }
        private Complex[,,,,] ForceData { get; set; }
        private Complex[,,,] MotionData { get; set; }

        /// <summary>
        /// The card groups must be processed in this order. The WDRESREF maps and the
        /// BodyConditions, WaveDirections and WaveFrequencies lengths size and index every result
        /// array. Sections must also be set before W1SFORCE cards are read.
        /// </summary>
        public static HydrodynamicResultsFile Load(Stream stream)
        {
            var hrf = new HydrodynamicResultsFile();
            var sif = SifFile.Load(stream);
            //Text
            var header = new StringBuilder();
            // The Text cards are trimmed and joined with line breaks. Description is an empty
            // string when there are none.
            var descCards = sif.GetCards("Text");
            if (descCards != null)
            {
                foreach (var t in descCards.OfType <SifTextCard>())
                {
                    header.AppendLine(t.Text.Trim());
                }
            }
            hrf.Description = header.ToString().Trim();

            //WGLOBDEF
            var ganCards = sif.GetCards("WGLOBDEF");
            if (ganCards != null)
            {
                // When several valid WGLOBDEF cards exist, each overwrites the previous values, so
                // the last one wins.
                foreach (var card in ganCards)
                {
                    var c = GlobalAnalysisDataCard.Create(card);
                    if (c != null)
                    {
                        hrf.Gravity = c.g;
                        hrf.FluidDensity = c.ro;
                        hrf.Depth = c.depth;
                        if (c.idepth == 0)
                        {
                            hrf.Depth = Double.NaN;
                        }
                    }
                }
            }
            //WBODY&WBODCON
            var bodyDefCards = sif.GetCards("WBODY");
            // Each WBODY card finds its condition card by position, as its ibcond minus one.
            // WBODCON cards must therefore be listed in ibcond order starting at 1. For example,
            // ibcond 2 uses the second WBODCON card.
            var bodyConCards = sif.GetCards("WBODCON");
            var bos = new List<BodyCondition>();
            for (var i = 0; i < bodyDefCards.Count; i++)
            {
                var bd = new BodyDefinitionCard(bodyDefCards[i]);
                var bc = new BodyConditionCard(bodyConCards[bd.ibcond - 1]);
                bos.Add(new BodyCondition(bd, bc));
            }
            hrf.BodyConditions = bos.ToArray();
            //WDRESREF
            var resRef = sif.GetCards("WDRESREF");
            var waveDirections = new List<double>();
            var waveFrequencies = new List<double>();
            // dict1 maps iwres to a direction index and dict2 maps iwres to a frequency index.
            // Dictionary.Add throws on a repeated key, so each iwres may carry only one direction
            // value and one frequency value.
            var dict1 = new Dictionary<int, int>();
            var dict2 = new Dictionary<int, int>();
            foreach (var card1 in resRef)
            {
                var c = new ResultReferenceCard(card1);
                for (int t = 0; t < c.numtyp; t++)
                {
                    for (int s = 0; s < c.nresrf; s++)
                    {
                        switch (c.irefty[t])
                        {
                            //In current sif specification manual, 2 is wave period and 3 is wave length. However, in the test cases
                            //2 = wave freq. and 1 = wave dir.
                            case 1: //wave direction
                                var dir = c.refdat[t, s];
                                // Values are matched exactly with Equals. For example, three cards
                                // with directions 0, 0 and 1.57 give the list [0, 1.57] and map
                                // their iwres to 0, 0 and 1.
                                var index = waveDirections.FindIndex(x => x.Equals(dir));
                                if (index < 0)
                                {
                                    index = waveDirections.Count;
                                    waveDirections.Add(dir);
                                }
                                // A result card whose iwres has no entry here makes the later
                                // dict1 or dict2 lookup throw KeyNotFoundException.
                                dict1.Add(c.iwres, index);
                                break;
                            case 2: //wave frequency
                                var freq = c.refdat[t, s];
                                var index2 = waveFrequencies.FindIndex(x => x.Equals(freq));
                                if (index2 < 0)
                                {
                                    index2 = waveFrequencies.Count;
                                    waveFrequencies.Add(freq);
                                }

                                dict2.Add(c.iwres, index2);
                                break;
                            case 3:
                                break;
                        }
                    }
                }
            }
            hrf.WaveFrequencies = waveFrequencies.ToArray();
            hrf.WaveDirections = waveDirections.ToArray();
            //W1MOTION
            var motionCards = sif.GetCards("W1MOTION");
            if (motionCards != null)
            {
	            // Entries for combinations that no card supplies keep the default Complex value of
	            // zero.
	            hrf.MotionData = new Complex[hrf.BodyConditions.Length, hrf.WaveDirections.Length, hrf.WaveFrequencies.Length, 6];
				foreach (var card in motionCards)
	            {
		            var m = MotionCard.Create(card);
		            if (m != null)
		            {
			            int directionIndex = dict1[m.iwres];
			            int frequencyIndex = dict2[m.iwres];
			            // Card body condition numbers are one-based and become zero-based array
			            // indexes. They must lie between 1 and the number of WBODY cards.
			            int bodyConditionIndex = m.ibcond - 1;
			            // MotionCard.Create always fills six values, one per Component.
			            for (int i = 0; i < m.rbm.Length; i++)
			            {
				            hrf.MotionData[bodyConditionIndex, directionIndex, frequencyIndex, i] = m.rbm[i];
			            }
		            }
	            }
            }
			//W1EXFORC
			var excitationForceCards = sif.GetCards("W1EXFORC");
            if (excitationForceCards != null)
            {
				hrf.ExcitationForceData = new Complex[hrf.BodyConditions.Length, hrf.WaveDirections.Length, hrf.WaveFrequencies.Length, 6];
                foreach (var card in excitationForceCards)
                {
                    // Excitation force cards share the motion card layout, so the same decoder is
                    // used.
                    var m = MotionCard.Create(card);
                    if (m != null)
                    {
                        int directionIndex = dict1[m.iwres];
                        int frequencyIndex = dict2[m.iwres];
                        int bodyConditionIndex = m.ibcond - 1;
                        for (int i = 0; i < m.rbm.Length; i++)
                        {
                            hrf.ExcitationForceData[bodyConditionIndex, directionIndex, frequencyIndex, i] = m.rbm[i];
                        }
                    }
                }
            }
            //WSECTION
            var sectionCards = sif.GetCards("WSECTION");
            if (sectionCards != null)
            {
                // Sections keep the order of the cards. ForceData is sized by Sections.Length,
                // which is null unless WSECTION cards were present.
                var sections = new List<Section>();
                foreach (var card in sectionCards)
                {
                    var sdCard = new SectionDefinitionCard(card);
                    sections.Add(new Section(sdCard));
                }
                hrf.Sections = sections.ToArray();
            }
            //W1SFORCE Not mandatory
            var w1ForceCards = sif.GetCards("W1SFORCE");
            if (w1ForceCards != null)
            {
                hrf.ForceData =
                    new Complex[
                        hrf.BodyConditions.Length, hrf.Sections.Length, hrf.WaveDirections.Length, hrf.WaveFrequencies.Length,
                        6];
                foreach (var card in w1ForceCards)
                {
                    var forceCard = new ForceCard(card);
                    //Note the Force card uses the one-based index
                    var in1 = dict1[forceCard.iwres];
                    var in2 = dict2[forceCard.iwres];
                    // The section number is one-based and addresses the section dimension of
                    // ForceData by position. Numbers must therefore run from 1 to the number of
                    // WSECTION cards.
                    var ins = forceCard.isect - 1;
                    var inb = forceCard.ibcond - 1;

                    // rbm is null when the card's first value is negative or its length does not
                    // fit the complex flag. Such a card leaves its slots at zero.
                    if (forceCard.rbm != null)
                    {
                        for (int j = 0; j < forceCard.rbm.Length; j++)
                        {
                            hrf.ForceData[inb, ins, in1, in2, j] = forceCard.rbm[j];
                        }
                    }
                }
            }

            //W1MATRIX
            var matrixCards = sif.GetCards("W1MATRIX");
            if (matrixCards != null)
            {
                hrf.AddedMassMatrix = new HydrodynamicMatrix[hrf.WaveDirections.Length, hrf.WaveFrequencies.Length];
                hrf.DampingMatrix = new HydrodynamicMatrix[hrf.WaveDirections.Length, hrf.WaveFrequencies.Length];
                foreach (var card in matrixCards)
                {
                    var hm = MatrixCard.Create(card);
                    if (hm == null)
                    {
                        continue;
                    }
                    // Type codes not listed here are skipped. The single matrices are overwritten
                    // by each later card of their type. Codes 31 and 32 fill RestoringMatrix and
                    // MooringRestoringMatrix.
                    switch (hm.imtyp)
                    {
                        case 11: //Body mass
                            hrf.BodyMassMatrix = new HydrodynamicMatrix(hm.hmat);
                            break;
                        case 12: //Added mass
                            var i = dict1[hm.iwres];
                            var j = dict2[hm.iwres];
                            hrf.AddedMassMatrix[i, j] = new HydrodynamicMatrix(hm.hmat);
                            break;
                        case 21: //Wave damping
                            var u = dict1[hm.iwres];
                            var v = dict2[hm.iwres];
                            hrf.DampingMatrix[u, v] =  new HydrodynamicMatrix(hm.hmat);
                            break;
                        case 22: //Viscous damping
                            hrf.ViscousDampingMatrix = new HydrodynamicMatrix(hm.hmat);
                            break;
                        case 31:
                            hrf.RestoringMatrix = new HydrodynamicMatrix(hm.hmat);
                            break;
                        case 32:
                            hrf.MooringRestoringMatrix = new HydrodynamicMatrix(hm.hmat);
                            break;
                    }
                }
            }
            return hrf;
        }

        /// <summary>
        /// Double.Epsilon is the smallest positive double, so only an exact match is found. The
        /// direction must be in the stored units, not the degrees from GetDirections. Returns -1
        /// when the direction is absent.
        /// </summary>
        public int GetDirectionIndex(double direction)
        {
            return FindIndex(this.WaveDirections, direction, Double.Epsilon);
        }
        
        /// <summary>
        /// Converts each stored direction from radians to degrees. For example, π/2 gives 90.
        /// </summary>
        public IEnumerable <double> GetDirections()
        {
            return WaveDirections.Select(d => (d/Math.PI)*180.0);
        }
        
        /// <summary>
        /// The result has one entry per wave frequency, in WaveFrequencies order. If no W1EXFORC
        /// cards were read, the data array is null and indexing it throws.
        /// </summary>
        public FrequencyResponse[] GetExcitationForceResponse(int bodyConditionIndex, int directionIndex, Component component)
        {
            return CreateResponse(this.ExcitationForceData, bodyConditionIndex, directionIndex, component);
        }

        /// <summary>
        /// Unlike the index overload, this returns null when the direction is not found exactly.
        /// </summary>
        public FrequencyResponse[] GetExcitationForceResponse(int bodyConditionIndex, double direction, Component component)
        {
            var directionIndex = FindIndex(this.WaveDirections, direction, Double.Epsilon);
            if (directionIndex < 0)
            {
                return null;
            }
            return GetExcitationForceResponse(bodyConditionIndex, directionIndex, component);
        }
        
        /// <summary>
        /// Returns null for an unknown direction. Otherwise it gives one value per frequency for
        /// the chosen section, which needs W1SFORCE data to have been loaded.
        /// </summary>
        public FrequencyResponse[] GetForceResponse(int bodyConditionIndex, int sectionIndex, double direction, Component component)
        {
            var directionIndex = FindIndex(this.WaveDirections, direction, Double.Epsilon);
            if (directionIndex < 0)
            {
                return null;
            }

            return GetForceResponse(bodyConditionIndex, sectionIndex, directionIndex, component);
        }

        public FrequencyResponse[] GetForceResponse(int bodyConditionIndex, int sectionIndex, int directionIndex, Component component)
        {
            return CreateResponse(this.ForceData, bodyConditionIndex, sectionIndex, directionIndex, component);
        }

        /// <summary>
        /// Needs W1MOTION data to have been loaded, since MotionData is otherwise null.
        /// </summary>
        public FrequencyResponse[] GetMotionResponse(int bodyConditionIndex, int directionIndex, Component component)
        {
            return CreateResponse(this.MotionData, bodyConditionIndex, directionIndex, component);            
        }

        public FrequencyResponse[] GetMotionResponse(int bodyConditionIndex, double direction, Component component)
        {
            var directionIndex = FindIndex(this.WaveDirections, direction, Double.Epsilon);
            if (directionIndex < 0)
            {
                return null;
            }
            return GetMotionResponse(bodyConditionIndex, directionIndex, component);
        }

        /// <summary>
        /// Prefixes each section's user identification. For example, 3 gives "SEC3". This throws
        /// when no WSECTION cards were read, because Sections is then null.
        /// </summary>
        public IEnumerable <string> GetSectionNames()
        {
            return Sections.Select(s => "SEC" + s.UserDefinedIdentification);
        }
        
        /// <summary>
        /// Returns the first position within epsilon of the value, or -1 for a null array or no
        /// match.
        /// </summary>
        private static int FindIndex(double[] values, double value, double epsilon)
        {
            if (values == null)
            {
                return -1;
            }
            for (int i = 0; i < values.Length; i++)
            {
                if (Math.Abs(values[i] - value) < epsilon)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Walks the frequency axis for a fixed body condition, direction and component. For
        /// example, with 3 frequencies it reads [b, d, 0..2, (int)component].
        /// </summary>
        private FrequencyResponse[] CreateResponse(Complex[,,,] data, int bodyConditionIndex, int directionIndex, Component component)
        {
            var responses = new FrequencyResponse[this.WaveFrequencies.Length];
            for (int i = 0; i < this.WaveFrequencies.Length; i++)
            {
                responses[i] = new FrequencyResponse(this.WaveFrequencies[i], data[bodyConditionIndex, directionIndex, i, (int)component]);
            }
            return responses;
        }

        private FrequencyResponse[] CreateResponse(Complex[,,,,] data, int bodyConditionIndex, int sectionIndex, int directionIndex, Component component)
        {
            var responses = new FrequencyResponse[this.WaveFrequencies.Length];
            for (int i = 0; i < this.WaveFrequencies.Length; i++)
            {
                responses[i] = new FrequencyResponse(this.WaveFrequencies[i], data[bodyConditionIndex, sectionIndex, directionIndex, i, (int)component]);
            }
            return responses;
        }

        /// <summary>
        /// Combines a WBODY definition with its WBODCON condition card. ConditionReferenceNumber
        /// comes from the definition and ExternalConditionReferenceNumber from the condition card.
        /// </summary>
        public class BodyCondition
        {
            internal BodyCondition(BodyDefinitionCard bd, BodyConditionCard bc)
            {
                this.ConditionReferenceNumber = bd.ibcond;
                this.ExternalConditionReferenceNumber = bc.ibody;
                this.CharacteristicLength = bd.clenb;
                this.TotalMass = bd.bmass;
                this.WetSurfaceArea = bd.wsarea;
                this.WaterPlaneArea = bd.wparea;
                this.SubmergedVolume = bd.vol;
                this.CenterOfGravity = new Point3D(bd.xcg, bd.ycg, bd.zcg);
                this.CenterOfBuoyancy = new Point3D(bd.xcb, bd.ycb, bd.zcb);
                this.ResultPoint = new Point3D(bd.xrb, bd.yrb, bd.zrb);
                this.InputToGlobalTransformation = new Matrix3D(bd.T);
                // iconty is null when the condition card declared no conditions, which gives an
                // empty array.
                var conditionCount = bc.iconty != null ? bc.iconty.Length : 0;
                this.ReferenceConditions = new ReferenceCondition[conditionCount];
                for (int i = 0; i < conditionCount; i++)
                {
                    this.ReferenceConditions[i] = new ReferenceCondition { ConditionType = (ConditionType)bc.iconty[i], ConditionValue = bc.condat[i] };
                }
            }
            public Point3D CenterOfBuoyancy { get; set; }
            public Point3D CenterOfGravity { get; set; }
            public double CharacteristicLength { get; set; }
            public int ConditionReferenceNumber { get; set; }
            public int ExternalConditionReferenceNumber { get; set; }
            public OBBEBEX.One.Geometry.Matrix3D InputToGlobalTransformation { get; set; }
            public ReferenceCondition[] ReferenceConditions { get; set; }
            public Point3D ResultPoint { get; set; }
            public double SubmergedVolume { get; set; }
            public double TotalMass { get; set; }
            public double WaterPlaneArea { get; set; }
            public double WetSurfaceArea { get; set; }
        }

        public class FrequencyResponse
        {
            public FrequencyResponse(double frequency, Complex response)
            {
                this.WaveFrequency = frequency;
                this.Response = response;
            }
            public Complex Response { get; set; }
            public double WaveFrequency { get; set; }
            /// <summary>
            /// Period is 2π divided by the angular frequency. For example, 0.5 gives about 12.57 s,
            /// and a frequency of 0 gives infinity.
            /// </summary>
            public double WavePeriod
            {
                get
                {
                    return (2 * Math.PI) / this.WaveFrequency;
                }
            }

            /// <summary>
            /// The period is shown with one decimal, formatted with the current culture, followed
            /// by the complex value's own text.
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0:0.0}s : {1}", this.WavePeriod, this.Response);
            }
        }
        
        /// <summary>
        /// Stores the array reference it is given, so changes through either reference are shared.
        /// </summary>
        public class HydrodynamicMatrix
        {
            public HydrodynamicMatrix(double[,] matrix)
            {
                this.Matrix = matrix;
            }
            public double[,] Matrix { get; set; }
        }
        public class ReferenceCondition
        {
            public ConditionType ConditionType { get; set; }
            public double ConditionValue { get; set; }
        }
        public class Section
        {
            internal Section(SectionDefinitionCard c)
            {
                this.ReferenceNumber = c.isect;
                this.Type = (SectionType)c.isecty;
                this.UserDefinedIdentification = c.secusr;
                this.Point1 = new Point3D(c.xp1, c.yp1, c.zp1);
                this.Point2 = new Point3D(c.xp2, c.yp2, c.zp2);
                this.Point3 = new Point3D(c.xp3, c.yp3, c.zp3);
            }
            public Point3D Point1 { get; set; }
            public Point3D Point2 { get; set; }
            public Point3D Point3 { get; set; }
            public int ReferenceNumber { get; set; }
            public SectionType Type { get; set; }
            public int UserDefinedIdentification { get; set; }
        }

        internal class BodyConditionCard
        {
            internal double[] condat;
            internal int ibcond;
            internal int ibody;
            internal int[] iconty;
            internal int[] icoref;   
            /// <summary>
            /// The layout is ibcond, ibody and a count, then one triple of type, reference and
            /// value per condition. For example, a count of 2 reads triples at positions 4 to 6 and
            /// 7 to 9. A count of 0 or less leaves all three arrays null.
            /// </summary>
            public BodyConditionCard(SifCard r)
            {
                this.ibcond = (int)r[1];
                this.ibody = (int)r[2];
                var icon = (int)r[3];
                if (icon > 0)
                {
                    iconty = new int[icon];
                    icoref = new int[icon];
                    condat = new double[icon];
                    var k = 4;
                    for (var i = 0; i < icon; i++)
                    {
                        this.iconty[i] = (int)r[k++];
                        this.icoref[i] = (int)r[k++];
                        this.condat[i] = r[k++];
                    }
                }
            }
        }

        internal class BodyDefinitionCard
        {
            internal double[,] T;
            internal double bmass;
            internal double clenb;
            internal int ibcond;
            internal double vol;
            internal double wparea;
            internal double wsarea;

            internal double xcb;
            internal double xcg;
            internal double xrb;
            internal double ycb;
            internal double ycg;
            internal double yrb;
            internal double zcb;
            internal double zcg;
            internal double zrb;

            /// <summary>
            /// Scalars fill positions 1 to 15. Positions 16 to 31 fill T column by column, because
            /// the inner loop moves down the rows. For example, r[16] goes to T[0,0], r[17] to
            /// T[1,0] and r[20] to T[0,1].
            /// </summary>
            public BodyDefinitionCard(SifCard r)
            {
                var k = 1;
                this.ibcond = (int)r[k++];
                this.clenb = r[k++];
                this.bmass = r[k++];
                this.wsarea = r[k++];
                this.wparea = r[k++];
                this.vol = r[k++];
                this.xcg = r[k++];
                this.ycg = r[k++];
                this.zcg = r[k++];
                this.xcb = r[k++];
                this.ycb = r[k++];
                this.zcb = r[k++];
                this.xrb = r[k++];
                this.yrb = r[k++];
                this.zrb = r[k++];
                this.T = new double[4, 4];
                for (var i = 0; i < 4; i++)
                    for (var j = 0; j < 4; j++)
                    {
                        this.T[j, i] = r[k++];
                    }
            }
        }
        internal class ForceCard
        {
            internal int ibcond;
            internal int icompl;
            internal int isect;
            internal int iwres;
            internal Complex[] rbm;
            public ForceCard(SifCard r)
            {
                this.ibcond = (int)r[1];
                this.isect = (int)r[2];
                this.iwres = (int)r[3];
                this.icompl = (int)r[4];
                // A negative first value leaves rbm null. The header fields are still read.
                if ((int) r[0] >= 0)
                {
                    var c = this.icompl == 1;
                    var p = c ? 2 : 1; // Two numbers (real & complex) or one number
                    var k = 5;
                    // The card must hold exactly five header values plus six components. That is
                    // 17 values when icompl is 1 and 11 otherwise, and any other length leaves rbm
                    // null.
                    if (r.Length == 5 + 6*p)
                    {
                        this.rbm = new Complex[6];
                        for (var i = 0; i < 6; i++)
                        {
                            // C# evaluates arguments left to right, so the first r[k++] is the
                            // real part and the second is the imaginary part.
                            this.rbm[i] = c ? new Complex(r[k++], r[k++]) : new Complex(r[k++], 0);
                        }
                    }
                }
            }
        }
        internal class GlobalAnalysisDataCard
        {
            internal double depth;
            internal double g;
            internal int idepth;
            internal double ro;
            /// <summary>
            /// Returns null when the first value is negative. depth defaults to 0 when the card
            /// stops after the idepth value.
            /// </summary>
            internal static GlobalAnalysisDataCard Create(SifCard r)
            {
                
                if (r[0] < 0)
                {
                    return null;
                }
                return new GlobalAnalysisDataCard
                {
                    g = r[1],
                    ro = r[2],
                    idepth = (int) r[3],
                    depth = r.Length > 4 ? r[4] : 0
                };
            }
        }

        internal class MatrixCard
        {
            internal double[,] hmat;
            internal int ibconi;
            internal int ibconj;
            internal int imtyp;
            internal int iwres;
            /// <summary>
            /// Returns null when the first value is negative. The 36 matrix values start at
            /// position 6.
            /// </summary>
            internal static MatrixCard Create(SifCard r)
            {
                
                if (r[0] < 0)
                {
                    return null;
                }
                var m = new MatrixCard();
                var ihydm = r[1];
                m.ibconi = (int) r[2];
                m.ibconj = (int) r[3];
                m.iwres = (int) r[4];
                m.imtyp = (int) r[5];
                m.hmat = new double[6, 6];
                var k = 6;

                // The values fill hmat column by column. For example, r[6] goes to hmat[0,0], r[7]
                // to hmat[1,0] and r[12] to hmat[0,1], ending at r[41] in hmat[5,5].
                for (var j = 0; j < 6; j++)
                    for (var i = 0; i < 6; i++)
                    {
                        m.hmat[i, j] = r[k++];
                    }
                return m;
            }
        }
        internal class MotionCard
        {
            public int ibcond;
            public int iwres;
            public Complex[] rbm;
            internal static MotionCard Create(SifCard r)
            {
                if ((int)r[0] < 0)
                {
                    return null;
                }
                var m = new MotionCard();
                m.ibcond = (int)r[1];
                m.iwres = (int)r[2];
                m.rbm = new Complex[6];
                // A fourth value of 1 means complex pairs. For component i, the pair is read from
                // positions 4+2i and 5+2i, so component 2 uses r[8] and r[9]. Otherwise a single
                // real value is read from 4+i, which is r[6] for component 2.
                var comp = ((int)r[3] == 1);
                for (var i = 0; i < 6; i++)
                {
                    m.rbm[i] = comp ? new Complex(r[4 + i * 2], r[5 + i * 2]) : new Complex(r[4 + i], 0);
                }
                return m;
            }
        }
        internal class ResultReferenceCard
        {
            internal int[,] idref;
            internal int[] irefty;
            internal int iwres;
            internal int nresrf;
            internal int numtyp;
            internal double[,] refdat;
            /// <summary>
            /// After iwres, nresrf and numtyp, each type gives its code followed by nresrf pairs of
            /// reference number and value. For example, with 2 types and 1 value each, the codes
            /// are at r[4] and r[7], and the values at r[6] and r[9].
            /// </summary>
            public ResultReferenceCard(SifCard r)
            {
                this.iwres = (int)r[1];
                this.nresrf = (int)r[2];
                this.numtyp = (int)r[3];
                this.irefty = new int[this.numtyp];
                this.idref = new int[this.numtyp, this.nresrf];
                this.refdat = new double[this.numtyp, this.nresrf];
                var k = 4;
                for (var i = 0; i < this.numtyp; i++)
                {
                    this.irefty[i] = (int)r[k++];
                    for (var j = 0; j < this.nresrf; j++)
                    {
                        this.idref[i, j] = (int)r[k++];
                        this.refdat[i, j] = r[k++];
                    }
                }
            }
        }
        internal class SectionDefinitionCard
        {
            internal int ibcond;
            internal int isect;
            internal int isecty;
            internal int secusr;
            internal double xp1;
            internal double xp2;
            internal double xp3;
            internal double yp1;
            internal double yp2;
            internal double yp3;
            internal double zp1;
            internal double zp2;
            internal double zp3;
            /// <summary>
            /// Trailing fields are optional. secusr stays 0 without a fifth value, and the three
            /// points stay at the origin unless the card holds at least 14 values.
            /// </summary>
            public SectionDefinitionCard(SifCard r)
            {
                this.ibcond = (int)r[1];
                this.isect = (int)r[2];
                this.isecty = (int)r[3];
                if (r.Length > 4)
                {
                    this.secusr = (int)r[4];
                }
                if (r.Length > 13)
                {
                    this.xp1 = r[5];
                    this.yp1 = r[6];
                    this.zp1 = r[7];
                    this.xp2 = r[8];
                    this.yp2 = r[9];
                    this.zp2 = r[10];
                    this.xp3 = r[11];
                    this.yp3 = r[12];
                    this.zp3 = r[13];
                }
            }
        }        
    }
}
