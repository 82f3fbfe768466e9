/*
 * Builds the dependency-injection container on the first read of ServiceProvider and keeps it in a
 * static field for all later reads. Every repository and service is registered as a singleton, so
 * each interface resolves to one shared instance for the life of that provider.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using QuadeTia.Explorer8051.Domain.DataAccess;
using QuadeTia.Explorer8051.Domain.Services;
using QuadeTia.Explorer8051.DALXmlResource.Repositories;
using QuadeTia.Explorer8051.Services;

namespace QuadeTia.Explorer8051.Factories
{
	internal static class DependencyRegistration
	{
		private static IServiceProvider? _serviceProvider;

		/// <summary>
		/// The ??= assignment runs RegisterDependencies only while the field is still null, so
		/// later reads return the same provider.
		/// </summary>
		public static IServiceProvider ServiceProvider => _serviceProvider ??= RegisterDependencies();

		private static IServiceProvider RegisterDependencies()
		{
			var services = new ServiceCollection();

			services.AddSingleton<IResourcePathRepository, ResourcePathRepository>();
			services.AddSingleton<IInstructionRepository, InstructionRepository>();
			services.AddSingleton<IInterruptVectorRepository, InterruptVectorRepository>();
			services.AddSingleton<ISBitRespository, SBitRespository>();
			services.AddSingleton<ISFRRepository, SFRRepository>();

			services.AddSingleton<IInstructionSetService, InstructionSetService>();
			services.AddSingleton<IReportingService, ReportingService>();
			services.AddSingleton<IAlgorithmService, AlgorithmService>();
			services.AddSingleton<IOperandDecoder, OperandDecoder>();
			services.AddSingleton<IAsmExportService, AsmExportService>();
			services.AddSingleton<IControlFlowAnalysisService, ControlFlowAnalysisService>();
			services.AddSingleton<ISymbolService, SymbolService>();
			services.AddSingleton<IXRefService, XRefService>();

			// Registrations added to the collection after this call would not reach the built
			// provider.
			return services.BuildServiceProvider();
		}
	}
}
