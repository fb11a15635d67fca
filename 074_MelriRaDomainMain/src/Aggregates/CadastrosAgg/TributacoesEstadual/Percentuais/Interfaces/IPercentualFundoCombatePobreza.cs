/*
 * Read-only decimal contract for the poverty-fund figures of a state tax calculation: the base,
 * percentage and value, plus the sender and receiver state ICMS values.
 */
using MelriRa.Application.Main.Commands.PessoasCmds.ProdutosCmds.Saidas.GerarCmds.Dtos.Tributacoes.Estaduais;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualFundoCombatePobreza
    {
        decimal BaseCalculoFundoCombatePobreza { get; }

        decimal PercentualFundoCombatePobreza { get; }

        decimal ValorICMSFundoCombatePobreza { get; }

        decimal ValorICMSUFRemetente { get; }

        decimal ValorICMSUFDestinatario { get; }
    }
}
