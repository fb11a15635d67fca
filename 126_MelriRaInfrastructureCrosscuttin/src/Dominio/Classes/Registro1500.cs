/*
 * Describes a record of type 1500 with a due date, eleven decimal amounts and a title number. The
 * usual sequence is Criar, then Com* calls that each store one value and return a Build copy of
 * all thirteen fields, then ObterLinha on the last instance to get the delimited line. Nothing
 * here relates the amounts to each other; each one is written exactly as it was set.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro1500 : IRegistro
    {
        /// <summary>
        /// Vencimento starts at DateTime.MinValue, the eleven amounts at zero and NumeroTitulo at
        /// null, so a field that is never set is written with that default.
        /// </summary>
        private Registro1500()
        {
                
        }

        /// <summary>
        /// Receives the thirteen values in the same order that Build passes them. Adding a field
        /// means extending this parameter list, Build and ObterLinha together.
        /// </summary>
        private Registro1500(
            DateTime vencimento,
            decimal valor,
            decimal aliquotacrf,
            decimal valorcrf,
            decimal valorirrf,
            decimal valorissretido,
            decimal valorinssretido,
            decimal valorfunrural,
            decimal valorpisretido,
            decimal valorcofinsretido,
            decimal valorcsocretido,
            decimal valorirrfpessoafisica,
            string numerotitulo)
        {
            Vencimento = vencimento;
            Valor = valor;
            AliquotaCRF = aliquotacrf;
            ValorCRF = valorcrf;
            ValorIrrf = valorirrf;
            ValorIssRetido = valorissretido;
            ValorInssRetido = valorinssretido;
            ValorFunrural = valorfunrural;
            ValorPisRetido = valorpisretido;
            ValorCofinsRetido = valorcofinsretido;
            ValorCSOCRetido = valorcsocretido;
            ValorIrrfPessoaFisica = valorirrfpessoafisica;
            NumeroTitulo = numerotitulo;
        }

        public string Tipo => "1500";

        public DateTime Vencimento { get; protected set; }

        public decimal Valor { get; protected set; }

        public decimal AliquotaCRF { get; protected set; }

        public decimal ValorCRF { get; protected set; }

        public decimal ValorIrrf { get; protected set; }

        public decimal ValorIssRetido { get; protected set; }

        public decimal ValorInssRetido { get; protected set; }

        public decimal ValorFunrural { get; protected set; }

        public decimal ValorPisRetido { get; protected set; }

        public decimal ValorCofinsRetido { get; protected set; }

        public decimal ValorCSOCRetido { get; protected set; }

        public decimal ValorIrrfPessoaFisica { get; protected set; }

        public string NumeroTitulo { get; protected set; }


        public static Registro1500 Criar()
        {
            return new Registro1500();
        }

        /// <summary>
        /// Every Com* method ends here. The returned object is always a new instance distinct from
        /// the one that was changed, though both hold equal values right after the call.
        /// </summary>
        protected Registro1500 Build()
        {
            return new Registro1500(Vencimento, Valor, AliquotaCRF, ValorCRF, ValorIrrf, ValorIssRetido, ValorInssRetido, ValorFunrural, ValorPisRetido, ValorCofinsRetido, ValorCSOCRetido, ValorIrrfPessoaFisica, NumeroTitulo);
        }

        public Registro1500 ComVencimento(DateTime vencimento)
        {
            Vencimento = vencimento;

            return Build();
        }

        public Registro1500 ComValor(decimal valor)
        {
            Valor = valor;

            return Build();
        }

        /// <summary>
        /// AliquotaCRF is stored independently of ValorCRF. Setting one does not recompute the
        /// other.
        /// </summary>
        public Registro1500 ComAliquotaCRF(decimal aliquotacrf)
        {
            AliquotaCRF = aliquotacrf;

            return Build();
        }

        public Registro1500 ComValorCRF(decimal valorcrf)
        {
            ValorCRF = valorcrf;

            return Build();
        }

        public Registro1500 ComValorIrrf(decimal valorirrf)
        {
            ValorIrrf = valorirrf;

            return Build();
        }

        public Registro1500 ComValorIssRetido(decimal valorissretido)
        {
            ValorIssRetido = valorissretido;

            return Build();
        }

        public Registro1500 ComValorInssRetido(decimal valorinssretido)
        {
            ValorInssRetido = valorinssretido;

            return Build();
        }

        public Registro1500 ComValorFunrural(decimal valorfunrural)
        {
            ValorFunrural = valorfunrural;

            return Build();
        }

        public Registro1500 ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;

            return Build();
        }

        public Registro1500 ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;

            return Build();
        }

        public Registro1500 ComValorCSOCRetido(decimal valorcsocretido)
        {
            ValorCSOCRetido = valorcsocretido;

            return Build();
        }

        public Registro1500 ComValorIrrfPessoaFisica(decimal valorirrfpessoafisica)
        {
            ValorIrrfPessoaFisica = valorirrfpessoafisica;

            return Build();
        }

        public Registro1500 ComNumeroTitulo(string numerotitulo)
        {
            NumeroTitulo = numerotitulo;

            return Build();
        }

        public string ObterLinha()
        {
            // Writes the type, the due date as dd/MM/yyyy, and the eleven amounts in declaration
            // order, each through FormatarNumerico with 2. The title number comes last, then the
            // delimiter. If only ComValor(100m) and ComNumeroTitulo("A1") were called, the date
            // comes from DateTime.MinValue and the other ten amounts are written as zero.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                   Formatos.FormatarData(Vencimento, "dd/MM/yyyy") +
                   Formatos.FormatarNumerico(Valor, 2) +
                   Formatos.FormatarNumerico(AliquotaCRF, 2) +
                   Formatos.FormatarNumerico(ValorCRF, 2) +
                   Formatos.FormatarNumerico(ValorIrrf, 2) +
                   Formatos.FormatarNumerico(ValorIssRetido, 2) +
                   Formatos.FormatarNumerico(ValorInssRetido, 2) +
                   Formatos.FormatarNumerico(ValorFunrural, 2) +
                   Formatos.FormatarNumerico(ValorPisRetido, 2) +
                   Formatos.FormatarNumerico(ValorCofinsRetido, 2) +
                   Formatos.FormatarNumerico(ValorCSOCRetido, 2) +
                   Formatos.FormatarNumerico(ValorIrrfPessoaFisica, 2) +
                   Formatos.FormatarAlfanumerico(NumeroTitulo, 0) +
                   Formatos.Delimitador;
        }
    }
}
