/*
 * Declares a code/description list field for the Iat option. Unlike the other fields, it receives
 * its items from the caller and hands them straight to the base constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

public class CampoIat(IEnumerable<CodigoDescricaoDto> itens) : CampoListaCodigoDescricao(
    id: (int)CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Iat,
    descricao: HelperEnum.RetornarDescricao(CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida.Iat),
    itens: itens);
