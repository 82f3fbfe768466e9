/*
 * Resolve fetches a service from the shared container, and GetRequiredService throws when the
 * requested type has no registration.
 */
using System.Diagnostics;
using Microsoft.Extensions.DependencyInjection;

namespace QuadeTia.Explorer8051.Factories
{
	public static class ServiceLocator
	{
		[DebuggerStepThrough]
		public static TService Resolve<TService>() where TService : class
		{
			return DependencyRegistration.ServiceProvider.GetRequiredService<TService>();
		}
	}
}
