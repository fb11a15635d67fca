/*
 * Holds the summary fields of one document, with both a CNPJ and a CPF slot and an integer
 * operation type, all assigned once in the constructor from the arguments as given. Unlike
 * ResumoDocumentoCteFacade, it has no XML string property.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentosResumidos;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentosResumidos
{
    public class ResumoDocumentoFacade : IResumoDocumentoFacade
    {
        public ResumoDocumentoFacade(string chaveAcesso, string cnpj, string cpf, string nome, string ie,
            DateTime dataHoraEmissao, decimal valorTotal, DateTime dataHoraAutorizacao, string numeroProtocolo,
            int tipoOperacao)
        {
            ChaveAcesso = chaveAcesso;
            Cnpj = cnpj;
            Cpf = cpf;
            Nome = nome;
            Ie = ie;
            DataHoraEmissao = dataHoraEmissao;
            ValorTotal = valorTotal;
            DataHoraAutorizacao = dataHoraAutorizacao;
            NumeroProtocolo = numeroProtocolo;
            TipoOperacao = tipoOperacao;
        }

        public string ChaveAcesso { get; protected set; }
        public string Cnpj { get; protected set; }
        /// <summary>
        /// Cnpj and Cpf are plain copies of the arguments. Nothing here requires that only one of
        /// them is filled, and neither is stripped of formatting.
        /// </summary>
        public string Cpf { get; protected set; }
        public string Nome { get; protected set; }
        public string Ie { get; protected set; }
        public DateTime DataHoraEmissao { get; protected set; }
        public decimal ValorTotal { get; protected set; }
        public DateTime DataHoraAutorizacao { get; protected set; }
        public string NumeroProtocolo { get; protected set; }
        /// <summary>
        /// The integer is stored without any range check, so whatever value the caller passes is
        /// kept.
        /// </summary>
        public int TipoOperacao { get; protected set; }
    }
}
