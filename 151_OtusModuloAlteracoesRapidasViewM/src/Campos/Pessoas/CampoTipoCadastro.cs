/*
 * Code/description list field for OpcaoCampoAlteracaoRapida.TipoCadastro, built from the caller's
 * items and labelled with the enum value's description.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.Pessoas
{
    public class CampoTipoCadastro : CampoListaCodigoDescricao
    {
        public CampoTipoCadastro(IEnumerable<CodigoDescricaoDto> itens) : base((int)OpcaoCampoAlteracaoRapida.TipoCadastro,
                         HelperEnum.RetornarDescricao(OpcaoCampoAlteracaoRapida.TipoCadastro),
                         itens)
        { }
    }
}
