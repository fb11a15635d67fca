/*
 * Computes the per-unit PIS/COFINS amount for an entry item by passing the attached item's
 * quantity and the stored per-unit value to the calculation service.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas
{
    public class PISCOFINSPorUnidadeEntrada : PISCOFINSEntrada, IPISCOFINSPorUnidade
    {
        public PISCOFINSPorUnidadeEntrada()
        {
        }

        public virtual decimal Quantidade
        {
            // With no attached item the quantity is zero, and that zero is what Valor passes to
            // the service.
            get { return _item?.Quantidade ?? 0; }
        }

        public virtual decimal ValorUnidade { get; protected set; }

        public virtual decimal Valor
        {
            // Recomputed on every read, so it follows later changes to the item's quantity.
            get { return CalculoService.CalcularValorImpostoUnidade(Quantidade, ValorUnidade); }
        }
    }
}
