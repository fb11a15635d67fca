/*
 * List field for OpcaoCampoAlteracaoRapida.Situacao whose only choice is built in the constructor
 * instead of being passed in by the caller.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.Recebimentos
{
    public class CampoSituacao : CampoListaCodigoDescricao
    {
        public CampoSituacao() : base((int)OpcaoCampoAlteracaoRapida.Situacao,
                                            HelperEnum.RetornarDescricao(OpcaoCampoAlteracaoRapida.Situacao),
                                            new List<CodigoDescricaoDto>
                                            {
                                                new CodigoDescricaoDto
                                                {
                                                    // The single entry pairs code 1 with the description
                                                    // of a new Pendente value object. When it is the
                                                    // selected item, ObterDto sends Codigo 1 and that
                                                    // description.
                                                    Codigo = 1,
                                                    Descricao = new Pendente().Descricao
                                                }
                                            })
        { }
    }
}
