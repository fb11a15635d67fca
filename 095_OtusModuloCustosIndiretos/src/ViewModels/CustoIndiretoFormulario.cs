using MelriRa.Application.Main.Dto.Industrias.CustosIndiretos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.CustosIndiretos.ViewModels
{
    /// <summary>
    /// Formulario principal do custo indireto.
    /// </summary>
    public class CustoIndiretoFormulario : FormularioEntity<CustoIndiretoDto>
    {
        #region [ Construtor ]

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="CustoIndiretoFormulario"/>.
        /// </summary>
        /// <param name="dto">Objeto de transferencia.</param>
        public CustoIndiretoFormulario(CustoIndiretoDto dto)
            : base(dto)
        {
            // Passes the base class's Dto, so the tab's view model edits the same object the form
            // holds.
            AdicionarProjetarAbas(new CustoIndiretoAbaViewModel(new CustoIndiretoViewModel(Dto)));
        }

        #endregion
    }
}
