/*
 * Reuses the per-unit view model for IPI. CSTIPIFactory picks it when the record's code is taxed
 * and its ValorUnidade is above zero.
 */
using MelriRa.Application.Main.Dto.Cadastros;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.Base;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.IPI
{
    public class IPITributadoPorUnidadeViewModel : UnidadeViewModel
    {
        public IPITributadoPorUnidadeViewModel(TributacaoBaseDto dto) : 
            base(dto)
        {
        }
    }
}
