/*
 * Own-operation state contract: PercentualIcms through IPercentualIcms, plus the base, value, base
 * modality, base percentage and the internal poverty-fund percentage and value, all read-only.
 */
using MelriRa.Application.Main.Commands.PessoasCmds.ProdutosCmds.Saidas.GerarCmds.Dtos.Tributacoes.Estaduais;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualTributado : IPercentualDigitado, IPercentual, IPercentualIcms
    {
        decimal ValorBaseCalculo { get; }

        decimal Valor { get; }

        ModalidadeBaseCalculo ModalidadeBaseCalculo { get; }

        decimal PercentualBaseCalculo { get; }

        /// <summary>
        /// The poverty-fund members here have no base value, unlike the ST contract's
        /// ValorBaseCalculoFundoCombatePobrezaStInterno.
        /// </summary>
        decimal PercentualFundoCombatePobrezaInterno { get; }

        decimal ValorFundoCombatePobrezaInterno { get; }
    }
}
