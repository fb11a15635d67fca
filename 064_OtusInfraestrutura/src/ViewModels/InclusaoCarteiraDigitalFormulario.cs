/*
 * Builds the digital-wallet transaction form: the constructor creates an
 * InclusaoCarteiraDigitalViewModel over the same dto, wraps it in its tab and registers that tab
 * through AdicionarProjetarAbas.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public class InclusaoCarteiraDigitalFormulario : FormularioEntity<TransacaoCarteiraDigitalDto>
    {
        #region Construtores

        public InclusaoCarteiraDigitalFormulario(TransacaoCarteiraDigitalDto dto) : base(dto)
        {
            this.AdicionarProjetarAbas(new InclusaoCarteiraDigitalAbaViewModel(new InclusaoCarteiraDigitalViewModel(dto)));
        }

        #endregion
    }
}
