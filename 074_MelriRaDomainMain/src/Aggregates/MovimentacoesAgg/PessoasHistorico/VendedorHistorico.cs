/*
 * Seller snapshot adding nothing to ColaboradorHistorico: one constructor passes all five
 * commission arguments straight to the base, the other leaves initialization to the base's
 * parameterless constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico
{
    public class VendedorHistorico : ColaboradorHistorico
    {
        public VendedorHistorico(decimal percentualComissao, TipoComissao comissao, string regiaoAtuacao,
            BaseCalculoComissao baseCalculoComissao,
            bool somenteComissaoSubsidiada) : base(percentualComissao, comissao, regiaoAtuacao, baseCalculoComissao, somenteComissaoSubsidiada)
        {
        }

        public VendedorHistorico()
        {
        }
    }
}
