/*
 * Drives a window that uploads created result files to a cloud service. It first waits on the
 * package-creation task and checks that every file it reports exists. The user then logs in; a
 * successful login hands the authenticator's web API configuration to both uploaders. Upload
 * creates a private container and sends the files, plus damage results unless a ".vtfx" file is
 * present. Command availability depends on shared state (login, IngestInProgress,
 * packageCreationResult, LastContainerCreated), so InvalidateRequerySuggested is called after
 * those change. Every message goes through ActualStatus, which timestamps and logs it and prepends
 * it to ActualStatusList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using SesamInsight.Explore.WebApi.Client.Api;
using SesamInsight.Explore.WebApi.Client.Client;
using SesamInsight.Explore.WebApi.Client.Model;
using MELVENIX.Sesam.Insight.Integrator;
using MELVENIX.Sesam.Insight.Integrator.Authentication;
using MELVENIX.Sesam.Insight.Integrator.Upload;
using MELVENIX.Sesam.Wind.Cloud.Shared;
using MELVENIX.Sesam.Wind.Cloud.Shared.CloudEnvironmentSettings;
using MELVENIX.Sesam.Wind.Helpers.Date;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Windows.OneDesign;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindManager.Telemetry;
using SesamWindManager.Mvvm;

namespace SesamWindManager.ViewModel;

public class SesamInsightUploaderViewModel : ScalableBaseViewModel
{
    /// <summary>
    /// Logger named after the declaring type, found by reflection at type initialisation.
    /// </summary>
    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

    private readonly ISesamInsightEnvironmentSettings sesamInsightEnvironmentSettings;
    /// <summary>
    /// Set only when MonitorPackageCreationAsync finds a non-empty file list whose files all exist;
    /// otherwise it stays null and CanRunUploadCommand stays false.
    /// </summary>
    private FileCreationResult packageCreationResult;
    private readonly Task<FileCreationResult> packageCreationTask;
    private readonly DataUploader sesamInsightDataUploader;
    private readonly ResultsUploader resultsUploader;
    private readonly SesamInsightAuthenticator sesamInsightAuthenticator;
    private readonly TelemetryProxy telemetryProxy;

    private const string UploadFailedMessage = "Upload failed.";
    private const string FallbackUploadFailedMessage = "Please try again later or contact Support from the Sesam Portal (https://support-portal.example).";
    private const string Http402ResponseMessage = "You do not have a Sesam Insight licence or it has expired. Please contact your administrator.";

    private string MyUploadsUrl => sesamInsightEnvironmentSettings.SesamInsightMainUri + "/explore/uploads";
    /// <summary>
    /// Depends on LastContainerCreated, which is Guid.Empty until a container is created; the
    /// "Results" command stays disabled until then.
    /// </summary>
    private string ResultsUrl => $"{sesamInsightEnvironmentSettings.SesamInsightMainUri}/explore/uploads/{LastContainerCreated}";
    /// <summary>
    /// Upload steps set ProgressValue to 1, 2 or 3 and then jump straight to this value when
    /// finished.
    /// </summary>
    public int ProgressMaxValue { get; } = 5;

    public SesamInsightUploaderViewModel(string modelName, Task<FileCreationResult> packageCreationTask, ISesamInsightEnvironmentSettings sesamInsightEnvironmentSettings,
        ResultsUploader resultsUploader,
        Func<MELVENIX.One.Compute.Platform.Client.Extensions.OneComputePlatformClientAuthenticatorNativeAutoRefresh> sesamInsightUploaderOneComputePlatformClientAuthenticatorNativeAutoRefreshEnsurerCallBack, Action logOutFromSesamInsightUploaderOneComputePlatformClientAuthenticatorCallBack, TelemetryProxy telemetryProxy)
    {
        ModelName = modelName;
        this.packageCreationTask = packageCreationTask;
        this.sesamInsightEnvironmentSettings = sesamInsightEnvironmentSettings;
        this.resultsUploader = resultsUploader;
        this.telemetryProxy = telemetryProxy;
        // Both callbacks go straight to the authenticator; this class never calls them itself.
        sesamInsightAuthenticator = new SesamInsightAuthenticator(this.sesamInsightEnvironmentSettings, sesamInsightUploaderOneComputePlatformClientAuthenticatorNativeAutoRefreshEnsurerCallBack,
            logOutFromSesamInsightUploaderOneComputePlatformClientAuthenticatorCallBack);
        sesamInsightDataUploader = new DataUploader();
        UploadCommand = new AsyncCommand(UploadToCloud, CanRunUploadCommand);
        OpenWebPageCommand = new DelegateCommand<string>(OpenWebPage, CanRunOpenWebPageCommand);
        LoginCommand = new AsyncCommand(LoginAsync, CanRunLoginCommand);
        LogoutCommand = new DelegateCommand(Logout, CanRunLogoutCommand);
        // Keeps UserName in step with the authenticator; the handler only stores the name, and
        // LoginAsync and Logout raise its change notification afterwards.
        sesamInsightAuthenticator.AuthenticationStateChanged += SesamInsightAuthenticatorAuthenticationStateChangedEvent;
        // Not awaited, so the constructor returns while the package task is still being watched.
        MonitorPackageCreationAsync();
    }

    #region Properties

    private Guid LastContainerCreated { get; set; }
    public string ModelName { get; }
    public string UserName { get; private set; }
    public bool IsLoggedIn => sesamInsightAuthenticator?.IsLoggedIn == true;

    public bool ShouldIngestToAzureTables => resultsUploader?.ShouldIngestToAzureTables == true;

    /// <summary>
    /// Waits briefly, shows a busy state if the package is not ready, then awaits the task and
    /// keeps its result only if the result passes the file checks.
    /// </summary>
    private async Task MonitorPackageCreationAsync()
    {
        // A package task that finishes within 600 ms never shows the busy text.
        await Task.Delay(600);
        if (!packageCreationTask.IsCompleted)
        {
            ActualStatus = "Results are still being created. Please wait.";
            ProgressBarText = "Preparing package";
            IsBusyCreatingPackage = true;
        }

        var packageResult = await packageCreationTask;

        // Each message passes through the ActualStatus setter, so every one is timestamped, logged
        // and added to the list, not just the last.
        packageResult.Messages.ForEach(m => ActualStatus = m);
        // Rejects a null or empty list, or any path that no longer exists. Example: two files
        // where one was deleted gives the failure text, and packageCreationResult stays null.
        if (packageResult.FilesToUpload == null || !packageResult.FilesToUpload.Any() || packageResult.FilesToUpload.Any(f => !File.Exists(f)))
            ActualStatus = $"Failure during creation of results. Try to start uploader again.";
        else
            packageCreationResult = packageResult;

        IsBusyCreatingPackage = false;
        // packageCreationResult may have changed, so command CanExecute states must be re-read.
        CommandManager.InvalidateRequerySuggested();
    }

    public bool IsBusy => IngestInProgress || IsBusyCreatingPackage;

    private bool ingestInProgress;

    public bool IngestInProgress
    {
        get => ingestInProgress;
        set
        {
            // Any change to IngestInProgress also clears the package-creation busy flag, so
            // ProgressBarTextFormatted switches to the "n of max" form.
            ingestInProgress = value;
            IsBusyCreatingPackage = false;
            OnPropertyChanged(() => IngestInProgress);
            OnPropertyChanged(() => IsBusy);
            OnPropertyChanged(() => ProgressBarTextFormatted);
        }
    }

    private bool isBusyCreatingPackage;

    public bool IsBusyCreatingPackage
    {
        get => isBusyCreatingPackage;
        set
        {
            // Equality guard avoids redundant notifications when the value is unchanged.
            if (value == isBusyCreatingPackage) return;
            isBusyCreatingPackage = value;
            OnPropertyChanged(nameof(IsBusyCreatingPackage));
            OnPropertyChanged(nameof(IsBusy));
            OnPropertyChanged(() => ProgressBarTextFormatted);
        }
    }


    #endregion

    #region Commands

    public ICommand UploadCommand { get; private set; }

    private bool CanRunUploadCommand()
    {
        // Upload needs a login, no upload already running, and a package result that passed the
        // file checks and reports IsSuccess.
        return IsLoggedIn && !IngestInProgress && packageCreationResult?.IsSuccess == true;
    }

    /// <summary>
    /// Chooses the VTFX path or the zip path. A 402 API error shows the licence message; any other
    /// error asks the users API for a validation hint to add to the status. Either way, the flags
    /// are reset at the end.
    /// </summary>
    private async Task UploadToCloud()
    {
        ProgressBarText = "Upload Step";
        ProgressValue = 1;
        IngestInProgress = true;
        HasUploadFailed = false;
        try
        {
            // A substring test on the full path, not an extension check, so any path containing
            // ".vtfx" selects the VTFX path.
            if (packageCreationResult.FilesToUpload.Any(f => f.Contains(".vtfx")))
            {
                telemetryProxy?.LogEvent("Sesam Insight Upload (VTFX)");
                await UploadVtfxWithElementScreeningResults();
            }
            else
            {
                telemetryProxy?.LogEvent("Sesam Insight Upload");
                await UploadResultsAndZipPackage();
            }

        }
        catch (ApiException apiException) when (apiException.ErrorCode == 402)
        {
            HasUploadFailed = true;
            ActualStatus = Http402ResponseMessage;
        }
        catch (Exception ex)
        {
            HasUploadFailed = true;
            Log.Error("Upload failed: ", ex);

            string detailedMessage = UploadFailedMessage;
            // If the follow-up users API call throws or returns an empty hint, the fallback text
            // is used instead, so this handler itself never throws.
            try
            {
                var meData = await new UsersApi(sesamInsightAuthenticator.WebApiConfiguration).GetMeAsync();
                if (string.IsNullOrEmpty(meData.UserValidationHint))
                {
                    detailedMessage += " " + FallbackUploadFailedMessage;
                }
                else
                {
                    detailedMessage += " " + meData.UserValidationHint;
                }
            }
            catch
            {
                detailedMessage += " " + FallbackUploadFailedMessage;
            }
            ActualStatus = detailedMessage;
        }
        finally
        {
            // Runs on success and failure alike, so Upload and Logout become available again.
            IngestInProgress = false;
            CommandManager.InvalidateRequerySuggested();
        }
    }

    /// <summary>
    /// Copies the first package file under the container name, creates the container, uploads
    /// damage results into it, then uploads the copy.
    /// </summary>
    private async Task UploadResultsAndZipPackage()
    {
        ActualStatus = "Uploading...";
        // Example: ModelName "Tower" gives "Tower_<sortable date and time>.zip". The same string
        // names both the file copy and the container.
        string containerName = ModelName + "_" + DateFormatting.GetSortableFormattedDateWithTime() + ".zip";
        string createZipPackageWithWorkspaceName = CreateZipPackageWithWorkspaceName(containerName);
        var packageToUpload = new FileToUpload(createZipPackageWithWorkspaceName, ContainerWorkspaceType.TimeHistoryResult);

        PrivateFileTokenEntity uploadToken = await sesamInsightDataUploader.CreatePrivateContainerAsync(containerName);
        Guid privateContainerId = uploadToken.PrivateContainerId;
        // Stored as soon as the container exists, so the "Results" link works even if a later step
        // throws.
        LastContainerCreated = privateContainerId;

        ProgressValue = 2;
        ActualStatus = "New Upload created: " + uploadToken.FullName;

        // Exceptions here are not caught locally; they reach the handlers in UploadToCloud.
        await resultsUploader.UploadDamageResults(privateContainerId);

        ProgressValue = 3;
        // A failed workspace upload returns false instead of throwing, so only the status text
        // reports it; HasUploadFailed stays false.
        bool isAzureUploadSuccessful = await UploadFilesToWorkspaceAsync(packageToUpload);

        ProgressValue = ProgressMaxValue;
        ActualStatus = isAzureUploadSuccessful ? "File Upload to Workspace succeeded." : "File Upload to Workspace failed.";
    }

    /// <summary>
    /// Uploads only the first listed file under its own path, with no damage results. Example:
    /// "blade.vtfx" gives a container named "Tower_&lt;date and time&gt;_blade.vtfx".
    /// </summary>
    private async Task UploadVtfxWithElementScreeningResults()
    {
        ActualStatus = "Uploading...";
        ProgressValue = 1;
        string vtfxFileName = packageCreationResult.FilesToUpload.First();
        string containerName = $"{ModelName}_{DateFormatting.GetSortableFormattedDateWithTime()}_{Path.GetFileName(vtfxFileName)}";
        var packageToUpload = new FileToUpload(vtfxFileName, containerName, ContainerWorkspaceType.TimeHistoryResult);

        ActualStatus = "Preparing cloud container...";
        PrivateFileTokenEntity uploadToken = await sesamInsightDataUploader.CreatePrivateContainerAsync(containerName);
        LastContainerCreated = uploadToken.PrivateContainerId;
        ProgressValue = 3;

        ActualStatus = "New Upload created: " + uploadToken.FullName;

        bool isAzureUploadSuccessful = await UploadFilesToWorkspaceAsync(packageToUpload);

        ProgressValue = ProgressMaxValue;
        ActualStatus = isAzureUploadSuccessful ? "File Upload to Workspace succeeded." : "File Upload to Workspace failed.";
    }


    /// <summary>
    /// Wraps the single file in a list, logs any exception and reports it as false.
    /// </summary>
    private async Task<bool> UploadFilesToWorkspaceAsync(FileToUpload packageToUpload)
    {
        try
        {
            var filesToUpload = new List<FileToUpload>() { packageToUpload };
            await sesamInsightDataUploader.UploadFilesToPrivateContainer(filesToUpload);
            return true;
        }
        catch (Exception ex)
        {
            Log.Error($"UploadFilesToWorkspaceAsync: ", ex);
            return false;
        }
    }

    /// <summary>
    /// Copies the first file into its own directory under workspaceName, with normal file
    /// attributes. Returns the new full path, or an empty string if the copy throws.
    /// </summary>
    private string CreateZipPackageWithWorkspaceName(string workspaceName)
    {
        string firstFileToUpload = packageCreationResult.FilesToUpload.First();
        string pathForRenamedFilesToUpload = string.Empty;
        try
        {
            pathForRenamedFilesToUpload = Path.Combine(Directory.GetParent(firstFileToUpload).FullName, workspaceName);
            FileUtils.CopyFileAndSetNormalAttributes(firstFileToUpload, pathForRenamedFilesToUpload);
            ActualStatus = $"Copied {Path.GetFileName(firstFileToUpload)} to {workspaceName}";
        }
        catch (Exception ex)
        {
            Log.Error($"Exception in {nameof(CreateZipPackageWithWorkspaceName)}: {ex}");
            ActualStatus = $"Renaming of {firstFileToUpload} failed.";
        }

        return pathForRenamedFilesToUpload;
    }

    #endregion

    #region Web commands
    public ICommand OpenWebPageCommand { get; private set; }

    /// <summary>
    /// The view passes "MyUploads" or "Results" as the parameter; any other value disables the
    /// command.
    /// </summary>
    private bool CanRunOpenWebPageCommand(string commandParameter)
    {
        try
        {
            switch (commandParameter)
            {
                case "MyUploads": return IsLoggedIn;
                // The results page needs a created container and no upload in progress.
                case "Results": return !IngestInProgress && IsLoggedIn && LastContainerCreated != Guid.Empty;
                default: return false;
            }
        }
        catch (Exception ex)
        {
            Log.Error("CanRunOpenWebPageCommand: ", ex);
            return false;
        }
    }

    private void OpenWebPage(string commandParameter)
    {
        try
        {
            switch (commandParameter)
            {
                case "MyUploads":
                    // UseShellExecute lets the system's default handler open the URL rather than
                    // treating it as an executable.
                    Process.Start(new ProcessStartInfo(MyUploadsUrl) { UseShellExecute = true });
                    break;
                case "Results":
                    Process.Start(new ProcessStartInfo(ResultsUrl) { UseShellExecute = true });
                    break;
            }
        }
        catch (Exception ex)
        {
            Log.Error("OpenWebPage: ", ex);
            ActualStatus = "Failed to open the webpage.";
        }
    }

    #endregion

    #region Login command

    public ICommand LoginCommand { get; private set; }

    private bool CanRunLoginCommand()
    {
        return !IsLoggedIn;
    }

    /// <summary>
    /// On success, both uploaders get the authenticator's configuration; without that step they
    /// cannot authenticate. The returned status text is shown whether login succeeded or not.
    /// </summary>
    private async Task LoginAsync()
    {
        try
        {
            ActualStatus = "Logging in.";
            (bool loginSuccessful, string statusText) = await sesamInsightAuthenticator.LoginAsync();

            if (loginSuccessful)
            {
                sesamInsightDataUploader.AuthenticateWith(sesamInsightAuthenticator.WebApiConfiguration);
                resultsUploader.AuthenticateWith(sesamInsightAuthenticator.WebApiConfiguration);
            }

            ActualStatus = statusText;
            // Login state changed, so Upload, Login and Logout CanExecute must be re-read.
            CommandManager.InvalidateRequerySuggested();
            OnPropertyChanged(() => IsLoggedIn);
            OnPropertyChanged(() => UserName);
        }
        catch (Exception ex)
        {
            Log.Error("LoginAsync: ", ex);
            ActualStatus = "Login failed.";
        }
    }
    #endregion

    #region Logout command

    public ICommand LogoutCommand { get; private set; }

    private bool CanRunLogoutCommand()
    {
        return !IngestInProgress && IsLoggedIn;
    }

    private void Logout()
    {
        // The success flag is not used; only the status message is shown.
        var (Success, StatusMessage) = sesamInsightAuthenticator.Logout();
        ActualStatus = StatusMessage;
        OnPropertyChanged(() => IsLoggedIn);
        OnPropertyChanged(() => UserName);
    }

    private void SesamInsightAuthenticatorAuthenticationStateChangedEvent(object sender, AuthenticationStateChangedEventArgs e)
    {
        UserName = e.UserName;
    }

    #endregion

    #region Status updates

    string actualStatus;
    public string ActualStatus
    {
        get => actualStatus;
        set
        {
            // Example: 9:05:03.007 gives "09:05:03:007 | message". The log gets the message
            // without the timestamp.
            string newStatus = $"{DateTime.Now.Hour:00}:{DateTime.Now.Minute:00}:{DateTime.Now.Second:00}:{DateTime.Now.Millisecond:000} | {value}";
            actualStatus = newStatus;
            Log.Info(value);
            // The ActualStatusList setter appends rather than replaces, so this puts the newest
            // status at the top of the existing list.
            ActualStatusList = new ObservableCollection<string> { newStatus };
            OnPropertyChanged(() => ActualStatus);
        }
    }

    ObservableCollection<string> actualStatusList = new ObservableCollection<string>();
    public ObservableCollection<string> ActualStatusList
    {
        get => actualStatusList;
        set
        {
            // Keeps the same collection instance and inserts each item at index 0. A two-item
            // value {a, b} would therefore end up as b, a above the older entries.
            var newAppendedList = actualStatusList;
            foreach (var v in value)
                newAppendedList.Insert(0, v);
            actualStatusList = newAppendedList;
            OnPropertyChanged(() => ActualStatusList);
        }
    }

    #endregion

    #region Progress bar updates

    /// <summary>
    /// During package creation shows the plain text; otherwise, for example, "Upload Step: 3 of 5".
    /// </summary>
    public string ProgressBarTextFormatted => IsBusyCreatingPackage ? progressBarText : $"{ProgressBarText}: {ProgressValue} of {ProgressMaxValue}";

    private string progressBarText;
    public string ProgressBarText
    {
        get => progressBarText;
        set
        {
            progressBarText = value;
            OnPropertyChanged(() => ProgressBarText);
            OnPropertyChanged(() => ProgressBarTextFormatted);
        }
    }

    private int progressValue;
    public int ProgressValue
    {
        get => progressValue;
        set
        {
            progressValue = value;
            OnPropertyChanged(() => ProgressValue);
            // LastContainerCreated raises no notification of its own; progress changes after
            // container creation, so this refreshes WorkspaceName.
            OnPropertyChanged(() => WorkspaceName);
            OnPropertyChanged(() => ProgressBarTextFormatted);
        }
    }

    /// <summary>
    /// Red after a failed upload, green otherwise; HasUploadFailed raises the change for this
    /// property.
    /// </summary>
    public Brush ProgressColor => HasUploadFailed ? WpfColors.RedBrush : WpfColors.LandGreenBrush;

    public string WorkspaceName
    {
        get
        {
            try
            {
                // Shows the general uploads page URL, not the container-specific one, once any
                // container exists.
                return LastContainerCreated != Guid.Empty ? MyUploadsUrl : "(Workspace displayed here when upload complete.)";
            }
            catch (Exception)
            {
                return "N/A";
            }
        }
    }

    private bool hasUploadFailed;

    public bool HasUploadFailed
    {
        get => hasUploadFailed;
        set
        {
            // Notifies ProgressColor as well, so the bar colour follows the failure state.
            hasUploadFailed = value;
            OnPropertyChanged(() => ProgressColor);
            OnPropertyChanged(() => HasUploadFailed);
        }
    }

    #endregion
}
