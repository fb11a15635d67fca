/*
 * Holds the fields of an R02 record in flat form so that RegistroR02Projection can copy them into
 * a domain RegistroR02. All values arrive in one call to SetarRegistroR02; until then every
 * property keeps its type's default.
 */
using System;

namespace TalriBex.Framework.Models.RegistrosRz
{
    public class RegistroR02Conversao : RegistroRzConversao
    {
        /// <summary>
        /// Copies every argument to its matching property with no validation or conversion, and a
        /// second call overwrites them all. Neighbouring parameters share types (crz, coo and cro
        /// are all int), so swapped arguments at a call site still compile.
        /// </summary>
        public void SetarRegistroR02(int id, string numeroFabricacao ,string mfAdicional,string modelo,int crz,
            int coo,int cro,DateTime dataMovimento,DateTime dataEmissao,decimal vendaBrutaDiaria,decimal gtFinal,
            int numeroCooInicial,int numeroCooFinal,string numeroDoUsuario,int numeroSequencial, bool parametroIssqn)
        {
            Id = id;
            NumeroFabricacao = numeroFabricacao;
            MfAdicional = mfAdicional;
            Modelo = modelo;
            Crz = crz;
            Coo = coo;
            Cro = cro;
            DataMovimento = dataMovimento;
            DataEmissao = dataEmissao;
            VendaBrutaDiaria = vendaBrutaDiaria;
            GtFinal = gtFinal;
            NumeroCooInicial = numeroCooInicial;
            NumeroCooFinal = numeroCooFinal;
            NumeroDoUsuario = numeroDoUsuario;
            NumeroSequencial = numeroSequencial;
            ParametroIssqn = parametroIssqn;
        }

        /// <summary>
        /// The projection puts this Id into its error message; it is not copied into the domain
        /// record.
        /// </summary>
        public int Id { get; private set; }

        public string NumeroFabricacao { get; private set; }

        public string MfAdicional { get; private set; }

        public string Modelo { get; private set; }

        public int Crz { get; private set; }

        public int Coo { get; private set; }

        public int Cro { get; private set; }

        public DateTime DataMovimento { get; private set; }

        public DateTime DataEmissao { get; private set; }

        public decimal VendaBrutaDiaria { get; private set; }

        public decimal GtFinal { get; private set; }

        public int  NumeroCooInicial { get; private set; }

        public int NumeroCooFinal { get; private set; }

        public string NumeroDoUsuario { get; private set; }

        public int NumeroSequencial { get; private set; }

        /// <summary>
        /// Read by RegistroR02Projection to choose the ISSQN discount rounding mode: false maps to
        /// ArredondaValorDoTotalDoItem and true to ArredondaValorDoItemAntesDoCalculo.
        /// </summary>
        public bool ParametroIssqn { get; private set; }
    }
}
