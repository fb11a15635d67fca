/*
 * Binds the generic taxed view model to the IPI child contract. CSTIPIFactory uses it when the
 * code is taxed and ValorUnidade is not above zero.
 */
using MelriRa.Application.Main.Dto.Cadastros;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.Base;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.IPI
{
    public class IPITributadoPercentualViewModel : TributacaoBaseViewModel, IIPIViewModel
    {
        public IPITributadoPercentualViewModel(TributacaoBaseDto dto) : 
            base(dto)
        {
        }
    }
}
