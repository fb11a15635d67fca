/*
 * Holds the handles from a reflection load (an assembly, a type, a method, an instance and a file
 * name). Each is set once by the constructor and is read-only afterwards.
 */
using System.Reflection;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    using System;

    public class CarregamentoCiot
    {
        public Assembly Assembly { get; }

        public Type Tipo { get; }

        public MethodInfo MetodoGerarCiot { get; }

        public object Instancia { get; }

        public string NomeArquivo { get; }

        public CarregamentoCiot(Assembly assembly, Type tipo, MethodInfo metodoGerarCiot, object instancia, string nomeArquivo)
        {
            Assembly = assembly;
            Tipo = tipo;
            MetodoGerarCiot = metodoGerarCiot;
            Instancia = instancia;
            NomeArquivo = nomeArquivo;
        }
    }
}
