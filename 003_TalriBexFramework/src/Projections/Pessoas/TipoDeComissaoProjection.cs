/*
 * Maps the model commission-type enum to a domain TipoComissao by passing the enum's code, taken
 * from ObterCodigoEnum, to ComissaoFactory.Criar, which builds the instance.
 */
using TalriBex.Framework.Helpers;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores.Comissoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class TipoDeComissaoProjection
    {
        public static TipoComissao Morfar(this Models.Enums.Pessoa.TipoComissao tipoComissao)
        {
            return
                FluentFactory<ComissaoFactory>
                    .Init()
                    .Criar(tipoComissao.ObterCodigoEnum());
        }
    }
}
