/*
 * Specializes the PIS/COFINS code view model only by naming the list view used for entry-side code
 * selection.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    public class CSTPISCOFINSEntradaViewModel:CSTPISCOFINSViewModel
    {

        public CSTPISCOFINSEntradaViewModel(PISCOFINSDto dto) : 
            base(dto)
        {
        }

        /// <summary>
        /// The base class passes this name to the selection command, so picked codes come from the
        /// entry list.
        /// </summary>
        public override string CstListaView
        {
            get { return "CSTPISCOFINSEntradaListaView"; }
        }
    }
}
