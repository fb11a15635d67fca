/*
 * Combines IMovimentacaoVolume and IMovimentacaoTranportadora and adds a Veiculo, so implementers
 * must supply volumes, carrier and vehicle together.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public interface IMovimentacaoVeiculoTransporte : IMovimentacaoVolume, IMovimentacaoTranportadora
    {
        Veiculo Veiculo { get; }
    }
}
