/*
 * Builds the card-entry form around a CartaoDto: the constructor creates an
 * InclusaoCartaoViewModel over the same dto, wraps it in the card tab and registers that tab
 * through AdicionarProjetarAbas.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public class InclusaoCartaoFormulario : FormularioEntity<CartaoDto>
    {
        #region Construtores

        public InclusaoCartaoFormulario(CartaoDto dto) : base(dto)
        {
            this.AdicionarProjetarAbas(new InclusaoCartaoAbaViewModel(new InclusaoCartaoViewModel(dto)));
        }

        #endregion
    }
}
