/*
 * Interstate contract that combines the internal percentage and all the poverty-fund members with
 * a receiver-state base, an interstate ICMS percentage and a sharing percentage, so implementers
 * supply nine read-only decimals.
 */
using MelriRa.Application.Main.Commands.PessoasCmds.ProdutosCmds.Saidas.GerarCmds.Dtos.Tributacoes.Estaduais;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Ioc;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualInterestadual : IPercentualInterno, IPercentualFundoCombatePobreza
    {
        decimal ValorBaseCalculoUFDestinatario { get; }

        decimal PercentualICMSInterestadual { get; }

        decimal PercentualPartilha { get; }
    }
}
