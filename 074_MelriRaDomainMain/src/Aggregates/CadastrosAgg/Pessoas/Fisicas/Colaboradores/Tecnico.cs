/*
 * Defines a technician as a Colaborador with no members of its own. Both constructors only forward
 * to the base, and the full one passes commission percentage, commission type, region, calculation
 * basis, PIN and target unchanged.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Metas;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores
{
    public class Tecnico : Colaborador
    {

        #region Structure

        public Tecnico(decimal percentualComissao, TipoComissao comissao, string regiaoAtuacao, BaseCalculoComissao baseCalculoComissao, string pin, Meta meta)
            : base(percentualComissao, comissao, regiaoAtuacao, baseCalculoComissao, pin, meta)
        {

        }

        public Tecnico()
            : base()
        {

        }

        #endregion
    }
}
