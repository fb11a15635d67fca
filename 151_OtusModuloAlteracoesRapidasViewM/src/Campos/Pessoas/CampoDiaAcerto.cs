/*
 * CampoInteiro subclass preset with OpcaoCampoAlteracaoRapida.DiaAcerto as its code and that
 * value's enum description as its label. Everything else is inherited.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.Pessoas
{
    public class CampoDiaAcerto : CampoInteiro
    {
        public CampoDiaAcerto() : base((int)OpcaoCampoAlteracaoRapida.DiaAcerto,
                                            HelperEnum.RetornarDescricao(OpcaoCampoAlteracaoRapida.DiaAcerto))
        { }
    }
}
