/*
 * CampoJuroMulta for OpcaoCampoAlteracaoRapida.Juro that offers the entries of
 * TiposCalculoJuro.Dados, projected to code/description pairs, as calculation types. If Dados is
 * empty, no TipoCalculo sub-field is created and the DTO sends -1.
 */
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.TiposCalculoJuro;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.Recebimentos
{
    public class CampoJuro : CampoJuroMulta
    {
        public CampoJuro() : base((int)OpcaoCampoAlteracaoRapida.Juro,
                                            HelperEnum.RetornarDescricao(OpcaoCampoAlteracaoRapida.Juro),
                                            TiposCalculoJuro.Dados.Select(x => new CodigoDescricaoDto { Codigo = x.Codigo, Descricao = x.Descricao }))
        { }
    }
}
