/*
 * Builds the form for a payment DTO with a single tab, which wraps a new BoletoPagamentoViewModel
 * projected from that same DTO.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public class BoletoPagamentoFormulario : FormularioEntity<PagamentoDto>
    {
        public BoletoPagamentoFormulario(PagamentoDto dto):base(dto)
        {
            AdicionarProjetarAbas(new IAbaViewModelBase[] { new BoletoPagamentoAbaViewModel(new BoletoPagamentoViewModel(dto)) });
        }
    }    
}
