using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    /// <summary>
    /// Classe auxiliar com a descrição e o tipo do motivo da descontinudade de encerrante
    /// </summary>
    public class MotivoDescontinuidadeEncerrante : BindableBase
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="motivoDescontinuidade">Tipo de <see cref="MotivoDescontinuidade"/></param>
        public MotivoDescontinuidadeEncerrante(MotivoDescontinuidade motivoDescontinuidade)
        {
            // The displayed text comes from the enum's description, so a wrong description shows
            // up on screen.
            Descricao = HelperEnum.RetornarDescricao(motivoDescontinuidade);
            MotivoDescontinuidade = motivoDescontinuidade;
        }

        /// <summary>
        /// Get e Set da descrição do motivo da descontinuidade do encerrante
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Get e Set do tipo do motivo da descontinuidade do encerrante
        /// </summary>
        public MotivoDescontinuidade MotivoDescontinuidade { get; set; }
    }
}
