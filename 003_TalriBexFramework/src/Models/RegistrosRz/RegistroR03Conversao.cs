/*
 * Holds the flat fields of an R03 record, filled by one SetarRegistroR03 call and later copied by
 * RegistroR03Projection into a domain RegistroR03.
 */
using System;

namespace TalriBex.Framework.Models.RegistrosRz
{
    public class RegistroR03Conversao : RegistroRzConversao
    {
        /// <summary>
        /// Assigns each argument to its property as given, with no checks. Calling it again
        /// replaces every value.
        /// </summary>
        public void SetarRegistroR03(int id, string numeroFabricacao, string mfAdicional, string modelo, string numeroDoUsuario
            , int crz, string totalizadorParcial ,decimal valorAcumulado, DateTime dataMovimento)
        {
            Id = id;
            NumeroFabricacao = numeroFabricacao;
            MfAdicional = mfAdicional;
            Modelo = modelo;
            NumeroDoUsuario = numeroDoUsuario;
            Crz = crz;
            TotalizadorParcial = totalizadorParcial;
            ValorAcumulado = valorAcumulado;
            DataMovimento = dataMovimento;
        }
        /// <summary>
        /// Unlike the other properties, Id has a public setter, so it can be changed after
        /// SetarRegistroR03.
        /// </summary>
        public int Id { get; set; }

        public string NumeroFabricacao { get; private set; }

        public string MfAdicional { get; private set; }

        public string Modelo { get; private set; }

        public string NumeroDoUsuario { get; private set; }

        public int Crz { get; private set; }

        public string TotalizadorParcial { get; private set; }

        public decimal ValorAcumulado { get; private set; }

        public DateTime DataMovimento { get; private set; }
    }
}
