/*
 * Read-only view of one CT-e summary in a distribution answer. Unlike the NF-e summary, it carries
 * the document's XML as text in ArquivoXmlCTe, and it has no Cpf or TipoOperacao.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentosResumidos
{
    /// <summary>
    /// Summary of a CT-e received by distribution.
    /// </summary>
    public interface IResumoDocumentoCteFacade
    {
        string ChaveAcesso { get; }
        string Cnpj { get; }
        string Nome { get; }
        string Ie { get; }
        DateTime DataHoraEmissao { get; }
        decimal ValorTotal { get; }
        DateTime DataHoraAutorizacao { get; }
        string NumeroProtocolo { get; }
        string ArquivoXmlCTe { get; }
    }
}
