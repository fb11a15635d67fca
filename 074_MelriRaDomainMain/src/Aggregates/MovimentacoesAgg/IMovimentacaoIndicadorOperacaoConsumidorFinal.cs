/*
 * Exposes a movement's IndicadorOperacaoConsumidorFinal through a read-only property;
 * IDocumentoFiscalEletronico inherits this contract.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;

    public interface IMovimentacaoIndicadorOperacaoConsumidorFinal
    {
        IndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal { get; }
    }
}
