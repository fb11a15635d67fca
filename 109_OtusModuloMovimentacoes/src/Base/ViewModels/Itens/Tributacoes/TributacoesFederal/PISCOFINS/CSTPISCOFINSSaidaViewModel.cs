/*
 * Specializes the PIS/COFINS code view model only by naming the list view used for output-side
 * code selection.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    public class CSTPISCOFINSSaidaViewModel : CSTPISCOFINSViewModel
    {
        public CSTPISCOFINSSaidaViewModel(PISCOFINSDto dto) : 
            base(dto)
        {
        }

        /// <summary>
        /// The base class passes this name to the selection command, so picked codes come from the
        /// output list.
        /// </summary>
        public override string CstListaView
        {
            get { return "CSTPISCOFINSSaidaListaView"; }
        }
    }
}
