/*
 * Simples Nacional contract: a percentage and a credit value alongside IPercentualDigitado and
 * IPercentual, plus one method that takes a new percentage.
 */
using MelriRa.Application.Main.Commands.PessoasCmds.ProdutosCmds.Saidas.GerarCmds.Dtos.Tributacoes.Estaduais;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualSimplesNacional : IPercentualDigitado, IPercentual
    {
        decimal PercentualSimplesNacional { get; }

        decimal ValorCreditoSimplesNacional { get; }

        void AplicarPercentualSimplesNacional(decimal percentual);
    }
}
