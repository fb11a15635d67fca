/*
 * Read-only view of one NF-e summary, as listed by IConsultaDocumentoRetornoFacade.Documentos. It
 * holds both a Cnpj and a Cpf and an integer TipoOperacao, but no XML text, unlike the CT-e
 * summary.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentosResumidos
{
    /// <summary>
    /// Summary of an NF-e received by distribution.
    /// </summary>
    public interface IResumoDocumentoFacade
    {
        string ChaveAcesso { get; }
        string Cnpj { get; }
        string Cpf { get; }
        string Nome { get; }
        string Ie { get; }
        DateTime DataHoraEmissao { get; }
        decimal ValorTotal { get; }
        DateTime DataHoraAutorizacao { get; }
        string NumeroProtocolo { get; }
        int TipoOperacao { get; }
    }
}
