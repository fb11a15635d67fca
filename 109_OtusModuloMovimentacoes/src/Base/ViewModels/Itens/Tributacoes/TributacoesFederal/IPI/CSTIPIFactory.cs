/*
 * Picks the IPI calculation child view model for an IPI record. It checks the record's
 * tax-situation code first and its per-unit value second.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.IPI
{
    public class CSTIPIFactory
    {
        public IIPIViewModel Criar(IPIDto dto)
        {

            // An untaxed code wins even when a per-unit value is set. For example, ValorUnidade
            // 2.50 with an untaxed code still yields IPINaoTributadoViewModel.
            if (dto.CstIPI.IsCSTIPINaoTributado)
                return new IPINaoTributadoViewModel(dto);

            // A zero or negative ValorUnidade falls through to the percentage view model below.
            if (dto.ValorUnidade > decimal.Zero)
                return new IPITributadoPorUnidadeViewModel(dto);

            return new IPITributadoPercentualViewModel(dto);
        }
    }
}
