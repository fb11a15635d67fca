/*
 * Builds the Shipay digital-wallet form: the constructor creates an
 * InclusaoCarteiraDigitalShipayViewModel over the same dto, wraps it in the Shipay tab and
 * registers that tab through AdicionarProjetarAbas.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public class InclusaoCarteiraDigitalShipayFormulario : FormularioEntity<TransacaoCarteiraDigitalDto>
    {
        #region Construtores

        public InclusaoCarteiraDigitalShipayFormulario(TransacaoCarteiraDigitalDto dto) : base(dto)
        {
            this.AdicionarProjetarAbas(new InclusaoCarteiraDigitalShipayAbaViewModel(new InclusaoCarteiraDigitalShipayViewModel(dto)));
        }

        #endregion
    }
}
