/*
 * Reads one Envelopes row into properties, keeping the parent envelope as a name rather than an
 * ID. ReadDbValues converts, in order, each column that IsValidObj accepts. If any conversion
 * throws, it logs, returns false and leaves the properties set before the failure in place. Reset
 * returns every property to null, false or zero; after it, a column that IsValidObj rejects leaves
 * that default in place.
 */
using System;
using System.Data.OleDb;


namespace JalroLin.Data.DAO
{
    public class EnvelopesExDAO : DAO
    {

        public  const string    TABLE_ENVELOPES_EX     = "Envelopes";

        public  const string    FLD_ENVX_NAME          = "EnvelopeName";
        private const string    FLD_ENVX_DESC          = "Description";
        public  const string    FLD_ENVX_PNAME         = "ParentEnvelopeName";
        private const string    FLD_ENVX_TAX           = "TaxRelated";
        private const string    FLD_ENVX_DISP          = "Display";
        private const string    FLD_ENVX_CURRBAL       = "CurrentBalance";

        public string           EnvelopeName { get; set; }
        public string           Description { get; set; }
        public string           ParentEnvelopeName { get; set; }
        public bool             TaxRelated { get; set; }
        public bool             Display { get; set; }
        public double           CurrentBalance { get; set; }

        protected override void Reset()
        {
            ParentEnvelopeName          = null;
            CurrentBalance              = 0.0;

            EnvelopeName                = null;
            Description                 = null;
            TaxRelated                  = false;
            Display                     = false;
        }

        protected override bool ReadDbValues( OleDbDataReader dbReader )
        {
            bool fSuccess               = false;
            object obv                  = null;

            try
            {
                // Each column is looked up by name, so a column missing from the table makes the
                // OleDbDataReader indexer throw an IndexOutOfRangeException, which the catch below
                // turns into a false return.
                obv                     = dbReader[ FLD_ENVX_NAME ];
                if( IsValidObj( obv ) )
                    EnvelopeName                = Convert.ToString( obv );


                obv                     = dbReader[ FLD_ENVX_DESC ];
                if( IsValidObj( obv ) )
                    Description                 = Convert.ToString( obv );

                obv                     = dbReader[ FLD_ENVX_DESC ];
                if( IsValidObj( obv ) )
                    Description                 = Convert.ToString( obv );

                obv                     = dbReader[ FLD_ENVX_PNAME ];
                if( IsValidObj( obv ) )
                    ParentEnvelopeName          = Convert.ToString( obv );

                // Convert.ToBoolean passes a stored bool through unchanged. It turns a number into
                // true when it is nonzero (0 gives false, -1 gives true). It accepts a string only
                // if it reads "True" or "False"; any other text throws a FormatException and
                // aborts the read.
                obv                     = dbReader[ FLD_ENVX_TAX ];
                if( IsValidObj( obv ) )
                    TaxRelated                  = Convert.ToBoolean( obv );

                obv                     = dbReader[ FLD_ENVX_DISP ];
                if( IsValidObj( obv ) )
                    Display                     = Convert.ToBoolean( obv );

                obv                     = dbReader[ FLD_ENVX_CURRBAL ];
                if( IsValidObj( obv ) )
                    CurrentBalance              = Convert.ToDouble( obv );
                
                fSuccess                    = true;
            }
            catch( Exception e )
            {
                Upgrader.Instance.Log( LogMode.Error, "[EnvelopesExDAO::ReadDbValues] " + e.Message );
            }

            return fSuccess;
        }
    }
}
