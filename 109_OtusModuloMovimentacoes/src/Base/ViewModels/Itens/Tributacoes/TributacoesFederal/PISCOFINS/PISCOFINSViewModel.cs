/*
 * Shared base for PIS and COFINS item view models. ViewModel holds the CST view model, and both
 * projection and DTO writing are delegated to it. Subclasses must assign ViewModel before calling
 * the base ProjectedAsViewModel. AtualizarDto acts only on a PISCOFINSDto, which the PIS and
 * COFINS subclasses pass in.
 */
#region

using System.Linq.Expressions;

using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

#endregion

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    public abstract class PISCOFINSViewModel : ViewModelDtoBase<ItemDto>
    {
        protected PISCOFINSViewModel(ItemDto dto) : base(dto)
        {}

        #region Métodos Sobrescritos

        public CSTPISCOFINSViewModel ViewModel
        {
            get
            {
                return GetProperty(() => ViewModel);
            }
            set
            {
                SetProperty(() => ViewModel, value);
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var value = dto as PISCOFINSDto;

            if (HelperObject.IsNull(value))
            {
                return;
            }

            ViewModel.AtualizarDto(ref value);
        }

        public override void ProjectedAsViewModel()
        {
            ViewModel.ProjectedAsViewModel();
        }

        #endregion
    }
}
