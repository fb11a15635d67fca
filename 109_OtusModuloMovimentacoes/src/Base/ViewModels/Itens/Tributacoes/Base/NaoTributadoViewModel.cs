/*
 * Abstract base for tax view models with nothing to compute. ProjectedAsViewModel is empty, so no
 * TributacaoBaseDto values are copied into properties.
 */
#region

using MelriRa.Application.Main.Dto.Cadastros;
using Otus.Infraestrutura.ViewModels;

#endregion

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.Base
{
    public abstract class NaoTributadoViewModel : ViewModelDtoBase<TributacaoBaseDto>
    {
        protected NaoTributadoViewModel(TributacaoBaseDto dto) : base(dto)
        {}

        #region Métodos Sobreescritos

        public override void ProjectedAsViewModel()
        {
        }

        #endregion
    }
}
