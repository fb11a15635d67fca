/*
 * Substituição tributária contract that inherits PercentualIcms through IPercentualIcms and adds
 * the ST base and value, the base percentage, two MVA percentages, the base modality and the
 * internal poverty-fund base, percentage and value.
 */
using MelriRa.Application.Main.Commands.PessoasCmds.ProdutosCmds.Saidas.GerarCmds.Dtos.Tributacoes.Estaduais;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualSubstituicaoTributaria : IPercentualDigitado, IPercentual, IPercentualIcms
    {
        decimal ValorBaseCalculoSt { get; }

        decimal ValorSt { get; }

        decimal PercentualBaseCalculoSt { get; }

        decimal PercentualMva { get; }

        decimal PercentualMvaValido { get; }

        /// <summary>
        /// Typed as ModalidadeBaseCalculoST rather than the ModalidadeBaseCalculo that
        /// IPercentualTributado uses.
        /// </summary>
        ModalidadeBaseCalculoST ModalidadeBaseCalculoSt { get; }

        decimal ValorBaseCalculoFundoCombatePobrezaStInterno { get; }

        decimal PercentualFundoCombatePobrezaStInterno { get; }

        decimal ValorFundoCombatePobrezaStInterno { get; }
    }
}
