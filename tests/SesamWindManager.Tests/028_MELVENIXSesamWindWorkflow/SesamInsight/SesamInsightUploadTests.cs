/*
 * Runs the upload workflow end to end against a live service. A package is built from a temporary
 * project folder, damage results and the package go into a new private container, and the stored
 * copy is read back and checked. The second test covers the refusals: a ULS package from a folder
 * holding only a fatigue damage file, and container creation with no sign-in or after logout.
 * xUnit makes a new instance per test, so each test gets its own folder and environment name, set
 * up in the constructor and deleted in Dispose.
 */
namespace SesamWindManager.Tests.Workflow.SesamInsightUpload
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.IO.Compression;
	using System.Linq;
	using System.Threading.Tasks;
	using global::SesamInsight.Explore.WebApi.Client;
	using global::SesamInsight.Explore.WebApi.Client.Client;
	using global::SesamInsight.Explore.WebApi.Client.Model;
	using MELVENIX.One.Compute.Platform.Client.Extensions;
	using MELVENIX.Sesam.Insight.Integrator.Authentication;
	using MELVENIX.Sesam.Insight.Integrator.Upload;
	using MELVENIX.Sesam.Wind.Cloud.Shared.CloudEnvironmentSettings;
	using MELVENIX.Sesam.Wind.DamageResults;
	using SesamWindModel;
	using Xunit;

	public class SesamInsightUploadTests : IDisposable
	{
		/// <summary>
		/// The random suffix keeps parallel or repeated runs from sharing a folder.
		/// </summary>
		private readonly string projectFolder = Path.Combine(Path.GetTempPath(), "siu_" + Guid.NewGuid().ToString("N"));
		private readonly SesamInsightEnvironmentSettings environment = new SesamInsightEnvironmentSettings("Env" + Guid.NewGuid().ToString("N"));

		public SesamInsightUploadTests()
		{
			// The folder gets a setup file and one load case subfolder with one damage zip, which
			// is all the package creator has to work with.
			Directory.CreateDirectory(Path.Combine(projectFolder, "LC1"));
			File.WriteAllText(Path.Combine(projectFolder, "Setup.xml"), "<SesamWindExtensionSetUp />");
			File.WriteAllText(Path.Combine(projectFolder, "LC1", "LC1_1" + FatDam.FatDamZipFileExtension), "damage");
		}

		public void Dispose()
		{
			// Deletes recursively, so whatever the package creator wrote into the folder goes too.
			Directory.Delete(projectFolder, true);
		}

		private PackageCreationInput Input(WorkspaceType workspaceType) => new PackageCreationInput
		{
			ProjectFolderPath = projectFolder,
			SetupFileName = "Setup.xml",
			StructureType = StructureType.Fixed,
			WorkspaceType = workspaceType
		};

		private SesamInsightAuthenticator Authenticator()
		{
			var platformAuthenticator = new OneComputePlatformClientAuthenticatorNativeAutoRefresh(environment.SesamInsightMainUri,
				environment.SesamInsightApiId, environment.SesamInsightAuthenticationClientId);
			// The factory always hands back the same platform authenticator instance, and the
			// second callback does nothing.
			return new SesamInsightAuthenticator(environment, () => platformAuthenticator, () => { });
		}

		[Fact]
		public async Task PackageFromResultsFolderIsUploadedWithTheDamageResults()
		{
			FileCreationResult package = await new UploadPackageCreator().PrepareUploadPackage(Input(WorkspaceType.FLS));
			Assert.True(package.IsSuccess);
			// With this scope, B102 and its zero damage are expected to be left out of the
			// exported FLS table, and only B101 is kept.
			var resultsUploader = new ResultsUploader().AttachFlsResults(new List<FatDam>
				{
					new FatDam { ElementName = "B101", DamSum = 0.25 },
					new FatDam { ElementName = "B102", DamSum = 0 }
				}, ResultExportScope.OnlyFlsWothPositiveDamage)
				.AttachUlsResults(new List<UlsResultsTableRow>());

			SesamInsightAuthenticator authenticator = Authenticator();
			string signedInUser = null;
			// Records the user name from the state-change event, so the test can check that
			// signing in raised it.
			authenticator.AuthenticationStateChanged += (s, e) => signedInUser = e.UserName;
			(bool loggedIn, _) = await authenticator.LoginAsync();
			Assert.True(loggedIn);
			Assert.NotNull(signedInUser);
			var dataUploader = new DataUploader();
			// Both uploaders start unauthenticated and must be given the signed-in configuration
			// before any call; the second test shows that an unauthenticated call gets a 401.
			dataUploader.AuthenticateWith(authenticator.WebApiConfiguration);
			resultsUploader.AuthenticateWith(authenticator.WebApiConfiguration);

			// One container id is shared by the results upload and the package upload, so the
			// container has to exist first.
			PrivateFileTokenEntity container = await dataUploader.CreatePrivateContainerAsync("Setup_1.zip");
			await resultsUploader.UploadDamageResults(container.PrivateContainerId);
			await dataUploader.UploadFilesToPrivateContainer(new List<FileToUpload> { new FileToUpload(package.FilesToUpload.Single(), "Setup_1.zip", ContainerWorkspaceType.TimeHistoryResult) });

			string stored = SesamInsightService.At(authenticator.WebApiConfiguration.BasePath)
				.GetExistingContainerDirectory(authenticator.WebApiConfiguration.AccessToken, container.PrivateContainerId);
			// The package is expected under a subfolder named after the workspace type it was
			// uploaded with.
			using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(stored, nameof(ContainerWorkspaceType.TimeHistoryResult), "Setup_1.zip")))
			{
				// Zip entry names use forward slashes, and ordinal sorting puts the LC1 folder
				// entry before Setup.xml, so the whole package is the damage zip plus the setup
				// file.
				Assert.Equal(new[] { "LC1/LC1_1.fatdam.zip", "Setup.xml" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal));
			}

			string[] flsTable = File.ReadAllLines(Path.Combine(stored, SesamInsightService.TablesFolderName, ResultsUploader.FlsTableName + ".tsv"));
			// Two lines means a header plus the B101 row, which confirms the zero-damage element
			// was filtered out.
			Assert.Equal(2, flsTable.Length);
			Assert.StartsWith("B101\t", flsTable[1]);
		}

		[Fact]
		public async Task NothingIsPackedOrUploadedWithoutResultsOrSignIn()
		{
			FileCreationResult package = await new UploadPackageCreator().PrepareUploadPackage(Input(WorkspaceType.ULS));
			// A failed package is expected to carry explanatory messages and no files.
			Assert.False(package.IsSuccess);
			Assert.Empty(package.FilesToUpload);
			Assert.NotEmpty(package.Messages);

			var dataUploader = new DataUploader();
			// A new uploader that was never given a configuration is refused with 401.
			var refused = await Assert.ThrowsAsync<ApiException>(() => dataUploader.CreatePrivateContainerAsync("x"));
			Assert.Equal(401, refused.ErrorCode);

			SesamInsightAuthenticator authenticator = Authenticator();
			await authenticator.LoginAsync();
			Configuration signedIn = authenticator.WebApiConfiguration;
			Assert.True(authenticator.Logout().Success);
			Assert.False(authenticator.IsLoggedIn);
			// The configuration was captured before logout; reusing it afterwards must still be
			// refused, so a stale token does not keep working.
			dataUploader.AuthenticateWith(signedIn);
			refused = await Assert.ThrowsAsync<ApiException>(() => dataUploader.CreatePrivateContainerAsync("x"));
			Assert.Equal(401, refused.ErrorCode);
		}
	}
}
