/*
 * Specializes the IPI code view model only by naming the list view that opens when a code is
 * picked, for use by IPIEntradaViewModel.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.IPI
{
    public class CSTIPIEntradaViewModel : CSTIPIViewModel
    {
        public CSTIPIEntradaViewModel(IPIDto dto) : 
            base(dto)
        {
        }

        /// <summary>
        /// The base class passes this name to the selection command, so a code chosen here comes
        /// from the entry-side list.
        /// </summary>
        public override string CstListaView
        {
            get { return "CSTIPIEntradaListaView"; }
        }
    }
}
