/*
 * Runs one NF-e service call through Executar and exposes an IRetorno result through Retorno.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Interfaces
{
    public interface IServicoNfe
    {
        void Executar();
        IRetorno Retorno { get; }
    }
}
