using GALDALOR.Sesam.Commons.IO;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    /// <summary>
    /// ELCON.
    /// </summary>
    internal class ElementDataReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ElementDataReference"/> class.
        /// </summary>
        /// <param name="card">The card.</param>
        /// <param name="n">The number of nodes.</param>
        public ElementDataReference(SifCard card, int n)
        {
            // Fields 0 to 7 must be on the card. Fields 8 to 11 are optional and default to 0 when
            // the card is shorter.
            ElNo = (int)card[0];
            MatNo = (int)card[1];
            AddNo = (int)card[2];
            IntNo = (int)card[3];
            MintNo = (int)card[4];
            StraNo = (int)card[5];
            StreNo = (int)card[6];
            StrepoNo = (int)card[7];
            int l = card.Length;
            GeoNo = l > 8 ? (int)card[8] : 0;
            FixNo = l > 9 ? (int)card[9] : 0;
            EccNo = l > 10 ? (int)card[10] : 0;
            TransNo = l > 11 ? (int)card[11] : 0;

            // With n of 0 or less, the per-node arrays stay null. Otherwise all four arrays are
            // allocated and stay zero unless filled below.
            if (n > 0)
            {
                GeoNos = new int[n];
                FixNos = new int[n];
                EccNos = new int[n];
                TransNos = new int[n];
                // Per-node values start at field 12. Only fields whose single value is -1 read n
                // entries, and they do so in the fixed order geo, fix, ecc, trans. For example, if
                // only FixNo and TransNo are -1 and n = 2, fix reads fields 12 and 13 and trans
                // reads fields 14 and 15.
                int i = 12;
                if (GeoNo == -1)
                {
                    for (int j = 0; j < n; j++)
                        GeoNos[j] = (int)card[i++];
                }
                if (FixNo == -1)
                {
                    for (int j = 0; j < n; j++)
                        FixNos[j] = (int)card[i++];
                }
                if (EccNo == -1)
                {
                    for (int j = 0; j < n; j++)
                        EccNos[j] = (int)card[i++];
                }
                if (TransNo == -1)
                {
                    for (int j = 0; j < n; j++)
                        TransNos[j] = (int)card[i++];
                }
            }
        }

        /// <summary>
        /// Gets the add number.
        /// </summary>
        public int AddNo
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the ecc number.
        /// </summary>
        public int EccNo
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets the ecc numbers.
        /// </summary>
        public int[] EccNos
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the element number.
        /// </summary>
        public int ElNo
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the fix number.
        /// </summary>
        public int FixNo
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets the fix numbers.
        /// </summary>
        public int[] FixNos
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the geo number.
        /// </summary>
        public int GeoNo
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets the geo numbers.
        /// </summary>
        public int[] GeoNos
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the int number.
        /// </summary>
        public int IntNo
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the mat number.
        /// </summary>
        public int MatNo
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the mint number.
        /// </summary>
        public int MintNo
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the stra number.
        /// </summary>
        public int StraNo
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the stre number.
        /// </summary>
        public int StreNo
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets the strepo number.
        /// </summary>
        public int StrepoNo
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the trans number.
        /// </summary>
        public int TransNo
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets the trans numbers.
        /// </summary>
        public int[] TransNos
        {
            get;
            private set;
        }

    }

}
