/*
 * Generates a CIOT string by calling, through reflection, a GerarCIOT method in one of two
 * external assemblies, chosen by environment. GerarCiot validates the input and then fetches or
 * creates the cached load for that environment. Carregar finds the file with LocalizarDll, loads
 * it, resolves the type and method, and creates an instance when the method is not static. Each
 * environment loads at most once per process, and both can be loaded side by side.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services
{
    using File = System.IO.File;

    public static class CiotDllLoader
    {
        /// <summary>
        /// Keyed by isHomologacao. The Lazy with ExecutionAndPublication makes Carregar run once
        /// per key even if GetOrAdd races. A load that throws is cached too, so every later call
        /// for that key rethrows the same exception.
        /// </summary>
        private static readonly ConcurrentDictionary<bool, Lazy<CarregamentoCiot>> Cache =
            new ConcurrentDictionary<bool, Lazy<CarregamentoCiot>>();

        private const string ServiceTypeName = "GeradorCIOTShared.GeradorCIOTService_v3";
        private const string GerarCiotMethodName = "GerarCIOT";

        public static string GerarCiot(string cpfCnpj, bool isHomologacao)
        {
            if (string.IsNullOrWhiteSpace(cpfCnpj))
            {
                throw new Exception("O valor de CPF/CNPJ não pode ser nulo ou espaço em branco.");
            }

            var carregamento = Cache.GetOrAdd(isHomologacao, amb =>
                new Lazy<CarregamentoCiot>(() => Carregar(amb), LazyThreadSafetyMode.ExecutionAndPublication)).Value;

            // An exception thrown inside the external method arrives wrapped in
            // TargetInvocationException. The instance is shared, so concurrent calls reach the
            // same object.
            var resultado = carregamento.MetodoGerarCiot.Invoke(
                carregamento.Instancia,
                new object[] {cpfCnpj});

            if (resultado == null)
            {
                throw new InvalidOperationException(
                    $"A DLL {carregamento.NomeArquivo} retornou null em {GerarCiotMethodName}.");
            }

            // A non-string result throws InvalidCastException here.
            return (string) resultado;
        }

        private static CarregamentoCiot Carregar(bool isHomologacao)
        {
            // true selects the homologation DLL and false the production one.
            var nomeArquivo = isHomologacao ? "GeradorCIOTSharedHom.dll" : "GeradorCIOTSharedProd.dll";
            var caminhoDll = LocalizarDll(nomeArquivo);
            var assembly = Assembly.LoadFrom(caminhoDll);
            var tipo = assembly.GetType(ServiceTypeName, true);
            if (tipo == null)
            {
                throw new InvalidOperationException(
                    $"Tipo '{ServiceTypeName}' não encontrado em {nomeArquivo}.");
            }

            // Only a public method, static or instance, taking exactly one string parameter
            // matches.
            var metodo = tipo.GetMethod(
                GerarCiotMethodName,
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static,
                null,
                new[] {typeof(string)},
                null);

            if (metodo == null)
            {
                throw new InvalidOperationException(
                    $"Método '{GerarCiotMethodName}' não encontrado em {ServiceTypeName}.");
            }

            // A static method is invoked with a null target. Otherwise the type's parameterless
            // constructor builds the single instance that every call reuses.
            var instancia = metodo.IsStatic ? null : Activator.CreateInstance(tipo);
            if (!metodo.IsStatic && instancia == null)
            {
                throw new InvalidOperationException($"Falha ao instanciar '{ServiceTypeName}'.");
            }

            return new CarregamentoCiot(assembly, tipo, metodo, instancia, nomeArquivo);
        }

        private static string LocalizarDll(string nomeArquivo)
        {
            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The search order is the application base directory first, then its Dlls subfolder;
            // the first existing file wins.
            var candidatos = new[]
            {
                Path.Combine(baseDirectory, nomeArquivo),
                Path.Combine(baseDirectory, "Dlls", nomeArquivo)
            };

            foreach (var candidato in candidatos)
            {
                if (File.Exists(candidato))
                {
                    return candidato;
                }
            }

            // Both checked paths are joined with " | " in the message, so it shows every place the
            // file was expected.
            throw new FileNotFoundException(
                $"DLL '{nomeArquivo}' nao localizada. Caminhos verificados: {string.Join(" | ", candidatos)}.",
                nomeArquivo);
        }
    }
}
