/*
 * Adapts the generic untaxed view model to the IPI child contract, so CSTIPIFactory can return it
 * for untaxed codes.
 */
using MelriRa.Application.Main.Dto.Cadastros;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.Base;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.IPI
{
    public class IPINaoTributadoViewModel : NaoTributadoViewModel, IIPIViewModel
    {
        public IPINaoTributadoViewModel(TributacaoBaseDto dto) : 
            base(dto)
        {
        }

        /// <summary>
        /// Left empty, so totaling this child changes nothing.
        /// </summary>
        public void Totalizar(TributacaoBaseDto tributacao)
        {
            
        }
    }
}
