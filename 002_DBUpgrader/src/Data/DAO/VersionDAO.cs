/*
 * Carries the database version number into the upgraded database. CopyFromEx copies MajorVersion,
 * MinorVersion and BuildNumber from a VersionExDAO unchanged, with no ID mapping involved.
 * PrepareInsertSQL writes the three values as one new row. Exceptions in either step are logged,
 * and CopyFromEx then returns false.
 */
using System;
using System.Data.OleDb;
using JalroLin.Utilities;


namespace JalroLin.Data.DAO
{
	public class VersionDAO: DAO
	{
		/// Table names.
		private const string TABLE_VERSION	 = "Version";

		/// Column Names.
		private const string FLD_VERS_MAJ   = "MajorVersion";
		private const string FLD_VERS_MIN   = "MinorVersion";
		private const string FLD_VERS_BNUM  = "BuildNumber";

		/// 
		/// Private Default No argument Constructor 
		/// 
		private VersionDAO(): base()  {}

		/// 
		/// Public argument constructor.
		/// 
		public VersionDAO( DAO daox ) : base( daox ) {}

		public int MajorVersion
		{
			get;
			set;
		}

		public int MinorVersion
		{
			get;
			set;
		}

		public int BuildNumber
		{
			get;
			set;
		}

		/// 
		/// reset.
		/// 
		protected override void Reset()
		{
			MajorVersion = 0;
			MinorVersion = 0;
			BuildNumber  = 0;
		}		

		/// 
		/// CopyFrom.
		/// 
		protected override bool CopyFromEx( DAO dao )
		{
			bool bOK = false;
			VersionExDAO dbVersion = null;

			try
			{
				// If the object passed in is not a VersionExDAO, the as cast yields null and the
				// next line throws. The exception is caught below, so the copy fails with a logged
				// error.
				dbVersion = dao as VersionExDAO;

				MajorVersion = dbVersion.MajorVersion;
				MinorVersion = dbVersion.MinorVersion;
				BuildNumber = dbVersion.BuildNumber;
				bOK = true;
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[VersionDAO::CopyFromEx] " + exp.Message );
			}

			return bOK;
		}
	
		/// 
		/// Prepare insert SQL.
		/// 
		protected override void PrepareInsertSQL( ref string strSQL )
		{
			try
			{
				// The three ints are written unquoted; for example version 2, 1, build 300 gives
				// "VALUES ( 2, 1, 300 )".
				strSQL = 
					"INSERT INTO Version ( MajorVersion, MinorVersion, BuildNumber ) VALUES ( " +
					MajorVersion + ", " + MinorVersion + ", " +	BuildNumber + " )";
			}
			catch ( Exception exp )
			{
				Upgrader.Instance.Log( LogMode.Error, "[VersionDAO::PrepareInsertSQL] " + exp.Message );
			}
		}
	}
}
