/*
 * Builds one fixed-width text line of record type 58. The record holds an import document type and
 * number, PIS and COFINS amounts with their bases and payment dates, a drawback concession number,
 * a service total and a one-character service location. A caller starts from Criar, chains the Com
 * methods and calls ObterLinha on the last instance returned. Each Com method writes its argument
 * into the instance it is called on and then returns a fresh copy from Build, so the newest
 * instance carries every value set along the chain.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro58 : IRegistro
    {
        /// <summary>
        /// Private, so instances come only from Criar and Build. Every property keeps its type's
        /// default (0, null or DateTime.MinValue) until a Com method sets it.
        /// </summary>
        private Registro58()
        {
        }

        /// <summary>
        /// Used only by Build. The parameter order must match the argument order there, because
        /// neighbouring parameters share types: a decimal or DateTime swap would compile and
        /// silently move values between columns.
        /// </summary>
        private Registro58(int tipodocumentoimportacao, string numerodocumentoimportacao, decimal valorpisimportacao, decimal valorcofinsimportacao, string numeroconcessoriodrawback, decimal valortotalservico, decimal valorbcpis, DateTime datapagamentopis, decimal valorbccofins, DateTime datapagamentocofins, string localexecucaoservico)
        {
            TipoDocumentoImportacao = tipodocumentoimportacao;
            NumeroDocumentoImportacao = numerodocumentoimportacao;
            ValorPisImportacao = valorpisimportacao;
            ValorCofinsImportacao = valorcofinsimportacao;
            NumeroConcessorioDrawback = numeroconcessoriodrawback;
            ValorTotalServico = valortotalservico;
            ValorBcPis = valorbcpis;
            DataPagamentoPis = datapagamentopis;
            ValorBcCofins = valorbccofins;
            DataPagamentoCofins = datapagamentocofins;
            LocalExecucaoServico = localexecucaoservico;
        }

        /// <summary>
        /// Fixed code that ObterLinha writes first, taking the first two positions of the line.
        /// </summary>
        public string Tipo { get => "58"; }

        public int TipoDocumentoImportacao { get; protected set; }

        public string NumeroDocumentoImportacao { get; protected set; }

        public decimal ValorPisImportacao { get; protected set; }

        public decimal ValorCofinsImportacao { get; protected set; }

        public string NumeroConcessorioDrawback { get; protected set; }

        public decimal ValorTotalServico { get; protected set; }

        public decimal ValorBcPis { get; protected set; }

        public DateTime DataPagamentoPis { get; protected set; }

        public decimal ValorBcCofins { get; protected set; }

        public DateTime DataPagamentoCofins { get; protected set; }

        public string LocalExecucaoServico { get; protected set; }

        public static Registro58 Criar()
        {
            return new Registro58();
        }

        /// <summary>
        /// Copies every property into a new instance. Because each Com method also changes the
        /// instance it is called on, a value set later through an older reference does not reach
        /// copies already returned from it.
        /// </summary>
        protected Registro58 Build()
        {
            return new Registro58(TipoDocumentoImportacao, NumeroDocumentoImportacao, ValorPisImportacao, ValorCofinsImportacao, NumeroConcessorioDrawback, ValorTotalServico, ValorBcPis, DataPagamentoPis, ValorBcCofins, DataPagamentoCofins, LocalExecucaoServico);
        }

        /// <summary>
        /// Trace: Criar() gives A. A.ComTipoDocumentoImportacao(1) sets A and returns B with the
        /// same value. B.ComValorPisImportacao(10m) sets B and returns C. A then holds only the
        /// type, while B and C hold both values.
        /// </summary>
        public Registro58 ComTipoDocumentoImportacao(int tipodocumentoimportacao)
        {
            TipoDocumentoImportacao = tipodocumentoimportacao;
            return Build();
        }

        public Registro58 ComNumeroDocumentoImportacao(string numerodocumentoimportacao)
        {
            NumeroDocumentoImportacao = numerodocumentoimportacao;
            return Build();
        }

        public Registro58 ComValorPisImportacao(decimal valorpisimportacao)
        {
            ValorPisImportacao = valorpisimportacao;
            return Build();
        }

        public Registro58 ComValorCofinsImportacao(decimal valorcofinsimportacao)
        {
            ValorCofinsImportacao = valorcofinsimportacao;
            return Build();
        }

        public Registro58 ComNumeroConcessorioDrawback(string numeroconcessoriodrawback)
        {
            NumeroConcessorioDrawback = numeroconcessoriodrawback;
            return Build();
        }

        public Registro58 ComValorTotalServico(decimal valortotalservico)
        {
            ValorTotalServico = valortotalservico;
            return Build();
        }

        public Registro58 ComValorBcPis(decimal valorbcpis)
        {
            ValorBcPis = valorbcpis;
            return Build();
        }

        public Registro58 ComDataPagamentoPis(DateTime datapagamentopis)
        {
            DataPagamentoPis = datapagamentopis;
            return Build();
        }

        public Registro58 ComValorBcCofins(decimal valorbccofins)
        {
            ValorBcCofins = valorbccofins;
            return Build();
        }

        public Registro58 ComDataPagamentoCofins(DateTime datapagamentocofins)
        {
            DataPagamentoCofins = datapagamentocofins;
            return Build();
        }

        public Registro58 ComLocalExecucaoServico(string localexecucaoservico)
        {
            LocalExecucaoServico = localexecucaoservico;
            return Build();
        }

        public string ObterLinha()
        {
            // Positions add to 256: 2 for the type, plus 1, 30, 12, 12, 11, 12, 12, 8, 12, 8 and
            // 1, plus 135 blanks. This counts each date as 8 characters and each
            // FormatarNumerico(value, 2, 12) as 12, the same total the neighbouring records reach.
            return ""
                + Tipo
                + Formatos.FormatarNumerico(TipoDocumentoImportacao, 1, true, ' ')
                + Formatos.FormatarAlfanumerico(NumeroDocumentoImportacao, 30, true, ' ')
                + Formatos.FormatarNumerico(ValorPisImportacao, 2, 12)
                + Formatos.FormatarNumerico(ValorCofinsImportacao, 2, 12)
                + Formatos.FormatarAlfanumerico(NumeroConcessorioDrawback, 11, true, ' ')
                + Formatos.FormatarNumerico(ValorTotalServico, 2, 12)
                + Formatos.FormatarNumerico(ValorBcPis, 2, 12)
                + Formatos.FormatarDataDDMMAAAA(DataPagamentoPis)
                + Formatos.FormatarNumerico(ValorBcCofins, 2, 12)
                + Formatos.FormatarDataDDMMAAAA(DataPagamentoCofins)
                + Formatos.FormatarAlfanumerico(LocalExecucaoServico, 1, true, ' ')
                + Formatos.FormatarAlfanumerico("", 135, true, ' ');
        }
    }
}
