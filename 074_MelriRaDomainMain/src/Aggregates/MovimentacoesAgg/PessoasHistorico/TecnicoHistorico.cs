/*
 * Technician snapshot with no members of its own: the five-argument constructor forwards its
 * commission values unchanged to ColaboradorHistorico, and the parameterless one relies on the
 * base's parameterless constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico
{
    public class TecnicoHistorico : ColaboradorHistorico
    {
        public TecnicoHistorico(decimal percentualComissao, TipoComissao comissao, string regiaoAtuacao,
            BaseCalculoComissao baseCalculoComissao,
            bool somenteComissaoSubsidiada) : base(percentualComissao, comissao, regiaoAtuacao, baseCalculoComissao, somenteComissaoSubsidiada)
        {
        }

        public TecnicoHistorico()
        {
        }
    }
}
