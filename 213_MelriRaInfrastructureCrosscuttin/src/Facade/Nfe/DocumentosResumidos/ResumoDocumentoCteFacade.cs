/*
 * Carries the summary data of one document, including the string passed as arquivoXmlCte, as
 * properties filled once by the constructor. Values are stored exactly as received, and the CNPJ
 * and IE are not cleaned. The type has no Obter method, so callers read the properties directly.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentosResumidos;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentosResumidos
{
    public class ResumoDocumentoCteFacade : IResumoDocumentoCteFacade
    {
        public ResumoDocumentoCteFacade(string chaveAcesso, string cnpj, string nome, string ie,
            DateTime dataHoraEmissao, decimal valorTotal, DateTime dataHoraAutorizacao, string numeroProtocolo,
            string arquivoXmlCte)
        {
            ChaveAcesso = chaveAcesso;
            Cnpj = cnpj;
            Nome = nome;
            Ie = ie;
            DataHoraEmissao = dataHoraEmissao;
            ValorTotal = valorTotal;
            DataHoraAutorizacao = dataHoraAutorizacao;
            NumeroProtocolo = numeroProtocolo;
            ArquivoXmlCTe = arquivoXmlCte;
        }

        /// <summary>
        /// The setters are protected, so after construction only this class or a derived class can
        /// change these values.
        /// </summary>
        public string ChaveAcesso { get; protected set; }
        public string Cnpj { get; protected set; }
        public string Nome { get; protected set; }
        public string Ie { get; protected set; }
        public DateTime DataHoraEmissao { get; protected set; }
        public decimal ValorTotal { get; protected set; }
        public DateTime DataHoraAutorizacao { get; protected set; }
        public string NumeroProtocolo { get; protected set; }
        public string ArquivoXmlCTe { get; protected set; }
    }
}
