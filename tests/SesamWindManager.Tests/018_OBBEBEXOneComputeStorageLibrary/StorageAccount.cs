namespace SesamWindManager.Tests.ComputeStorage
{
	using System;
	using System.IO;
	using OBBEBEX.One.Compute.StorageLibrary.ConnectionResolver;

	/// <summary>
	/// The Azure storage of the storage tests: azurite on 127.0.0.1, named by the setting
	/// OneComputeStorageConnectionString that StorageConnectionStringResolver reads.
	/// </summary>
	internal static class StorageAccount
	{
		public static string ConnectionString =>
			new StorageConnectionStringResolver().ResolveStorageConnectionString()
			?? throw new InvalidOperationException("Set OneComputeStorageConnectionString to the azurite connection string (see README).");

		public static string NewId(string prefix) => prefix + Guid.NewGuid().ToString("N");

		public static string TempFile() => Path.Combine(Path.GetTempPath(), NewId("oc") + ".log");
	}
}
