/*
 * Plain data holders with public get/set properties and no logic of their own; OutputInitRestore
 * carries a list of BackupFile entries, and the other classes stand alone.
 */
using System.Collections.Generic;
namespace RestoreStorage.Entities
{
	//info empresa
	public class OutputDataCompany
	{
		public string guidCompany { get; set; }
		public string version { get; set; }
		public string nombreEmpresa { get; set; }
		public string dbDocumentMetadata { get; set; }
		public string dbDocumentContent { get; set; }
		public string dbOtherMetadata { get; set; }
		public string dbOtherContent { get; set; }
		/// <summary>
		/// Kept as a string, so no date format or parsing is enforced here.
		/// </summary>
		public string timeStamp { get; set; }
		public string alias { get; set; }
		public string rfc { get; set; }
	}

	public class DBCompany
	{
		public string DBDocumentMetadata { get; set; }
		public string DBDocumentContent { get; set; }
		public string DBOtherMetadata { get; set; }
		public string DBOtherContent { get; set; }
	}
	public class OutputInitRestore
	{
		/// <summary>
		/// Not initialized, so the list is null until a caller assigns it.
		/// </summary>
		public List<BackupFile> items { get; set; }
		public int percentageTotal { get; set; }
		public bool isSuccess { get; set; }
	}

	public class BackupFile
	{
		public string dbName { get; set; }
		public string storageType { get; set; }
		public string dataType { get; set; }
	}

	public class VersionSchemaDB
	{
		/// <summary>
		/// Stored as double, so version numbers compare numerically rather than as text.
		/// </summary>
		public double DocumentMetadata { get; set; }
		public double Content { get; set; }
	}
}
