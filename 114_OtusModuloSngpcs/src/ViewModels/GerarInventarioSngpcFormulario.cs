/*
 * Editable form for a GerarInventarioSngpcDto with one tab. The tab's view model is built over the
 * same DTO instance that is given to the base class.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Application.Main.Dto.Vendas.Pedidos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class GerarInventarioSngpcFormulario : FormularioEditavel<GerarInventarioSngpcDto>
    {
        #region Constructors

        public GerarInventarioSngpcFormulario(GerarInventarioSngpcDto dto)
            : base(dto)
        {
            this.AdicionarProjetarAbas(new GerarInventarioSngpcAbaViewModel(new GerarInventarioSngpcViewModel(dto)));
        }

        #endregion
    }
}
