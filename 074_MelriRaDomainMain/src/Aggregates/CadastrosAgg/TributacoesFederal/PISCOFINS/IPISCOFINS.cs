/*
 * Core PIS/COFINS contract: exposes the CST and a fiscal-interest note, takes an IItem through
 * SetarItem, and adds a reform-tax entry for a given TipoImpostoReformaTributaria and item.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
    public interface IPISCOFINS
    {
        ICSTPISCOFINS CstPISCOFINS { get; }
        void SetarItem(IItem item);
        string ObservacaoInteresseFisco { get; }
        void AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria tipoImpostoReformaTributaria, IItem item);
    }
}
