/*
 * CampoVoid subclass fixed to OpcaoCampoAlteracaoRapida.PossuiCashback for its code and enum
 * description. It takes no items or other arguments.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.Pessoas
{
    public class CampoPossuiCashback : CampoVoid
    {
        public CampoPossuiCashback() : base((int)OpcaoCampoAlteracaoRapida.PossuiCashback,
                                            HelperEnum.RetornarDescricao(OpcaoCampoAlteracaoRapida.PossuiCashback))
        { }
    }
}
