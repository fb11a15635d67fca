/*
 * CampoJuroMulta for OpcaoCampoAlteracaoRapida.Multa with no calculation types, so TipoCalculo
 * stays null unless it is assigned later, and ObterDto sends -1 for it.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.Recebimentos
{
    public class CampoMulta : CampoJuroMulta
    {
        public CampoMulta() : base((int)OpcaoCampoAlteracaoRapida.Multa,
                                            HelperEnum.RetornarDescricao(OpcaoCampoAlteracaoRapida.Multa))
        { }
    }
}
