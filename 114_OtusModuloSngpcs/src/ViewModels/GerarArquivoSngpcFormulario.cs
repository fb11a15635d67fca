/*
 * Editable form for a GerarArquivoSngpcDto with a single tab. That tab's view model is built over
 * the same DTO instance that is handed to the base class.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Application.Main.Dto.Vendas.Pedidos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class GerarArquivoSngpcFormulario : FormularioEditavel<GerarArquivoSngpcDto>
    {
        #region Constructors

        public GerarArquivoSngpcFormulario(GerarArquivoSngpcDto dto)
            : base(dto)
        {
            this.AdicionarProjetarAbas(new GerarArquivoSngpcAbaViewModel(new GerarArquivoSngpcViewModel(dto)));
        }

        #endregion
    }
}
