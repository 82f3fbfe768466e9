/*
 * Runs one background update check per process, gated by a per-product setting and a 24-hour
 * interval, and raises UpdateStaged on the UI dispatcher when an update is found. RunStartupCheck
 * starts the async work without awaiting it. The async work records first and last run times,
 * skips the first run, waits a few seconds and then asks the current application to check, if it
 * implements IShellUpdateService. Every exception is swallowed. IsEnabled and SetEnabled read and
 * write the same CheckForUpdateAutomatically flag that gates the check.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using ApplicationBase.Models;

namespace ApplicationBase.Services;

public static class AutomaticUpdateCheckService
{
	private static readonly TimeSpan CheckInterval = TimeSpan.FromHours(24);

	private static readonly TimeSpan SettleDelay = TimeSpan.FromSeconds(5);

	/// <summary>
	/// Set before the check starts, so any later call in the same process returns at once, even if
	/// the first check is still running or failed.
	/// </summary>
	private static bool _alreadyRanThisSession;

	public static event Action<ShellUpdateCheckResult>? UpdateStaged;

	public static bool IsEnabled(string? productKey)
	{
		if (string.IsNullOrEmpty(productKey))
		{
			return false;
		}
		return ProductService.LoadAppSettings(productKey).CheckForUpdateAutomatically;
	}

	public static void SetEnabled(string? productKey, bool enabled)
	{
		if (!string.IsNullOrEmpty(productKey))
		{
			ProductUserSettingData settings = ProductService.LoadAppSettings(productKey);
			settings.CheckForUpdateAutomatically = enabled;
			ProductService.SaveAppSettings(settings, productKey);
		}
	}

	public static void RunStartupCheck()
	{
		if (!_alreadyRanThisSession)
		{
			_alreadyRanThisSession = true;
			// The task is discarded on purpose: errors are swallowed inside the async method, so
			// nothing needs to observe it.
			_ = runStartupCheckAsync();
		}
	}

	private static async Task runStartupCheckAsync()
	{
		try
		{
			string productKey = QuadeTiaApplication.Current.ProductInfo.ProductKey;
			if (string.IsNullOrEmpty(productKey))
			{
				return;
			}
			if (QuadeTiaApplication.Current is not IShellUpdateService shellUpdateService)
			{
				return;
			}
			ProductUserSettingData settings = ProductService.LoadAppSettings(productKey);
			bool isFirstRun = !settings.FirstRunTimeStamp.HasValue;
			// On first run the last-check time is stamped as well, so the interval counts from
			// first launch: first run at 09:00, next launch at 08:00 the following day is 23h
			// later, under 24h, so no check.
			settings.FirstRunTimeStamp ??= DateTime.Now;
			settings.LastRunTimeStamp = DateTime.Now;
			if (isFirstRun)
			{
				settings.LastTimeCheckedUpdateAutomatically = DateTime.Now;
			}
			ProductService.SaveAppSettings(settings, productKey);
			if (isFirstRun || !settings.CheckForUpdateAutomatically)
			{
				return;
			}
			if (DateTime.Now - settings.LastTimeCheckedUpdateAutomatically < CheckInterval)
			{
				return;
			}
			await Task.Delay(SettleDelay).ConfigureAwait(false);
			ShellUpdateCheckResult result = await shellUpdateService.CheckForUpdateAsync(CancellationToken.None).ConfigureAwait(false);
			// A default or CheckFailed outcome leaves the last-check time unchanged, so the next
			// startup tries again.
			if (result.Outcome == default(ShellUpdateOutcome) || result.Outcome == ShellUpdateOutcome.CheckFailed)
			{
				return;
			}
			// Settings are reloaded rather than reusing the earlier copy, so changes saved during
			// the delay and the check are not overwritten.
			ProductUserSettingData latestSettings = ProductService.LoadAppSettings(productKey);
			latestSettings.LastTimeCheckedUpdateAutomatically = DateTime.Now;
			ProductService.SaveAppSettings(latestSettings, productKey);
			if (result.Outcome != ShellUpdateOutcome.UpdateAvailable)
			{
				return;
			}
			Application? application = Application.Current;
			if (application == null)
			{
				return;
			}
			// Invoked through the dispatcher so subscribers run on the UI thread.
			await application.Dispatcher.InvokeAsync(() => UpdateStaged?.Invoke(result));
		}
		catch
		{
		}
	}
}
