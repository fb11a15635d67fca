/*
 * Holds the view model for one return (devolução). ProjectedAsViewModel loads state from the DTO
 * and builds the return-type combo, and its selection event rebuilds the inner view model.
 * AtualizarDto writes the state back, and Dispose releases the combo.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Helpers.AcessoModuloHelper;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Devolucoes.Interfaces;
using Otus.Modulo.Devolucoes.ViewModels.Tipos;
using MelriRa.Infrastructure.Crosscutting.Helper;


namespace Otus.Modulo.Devolucoes.ViewModels
{
    public class DevolucaoViewModel : ViewModelAtivoBase<DevolucaoDto>, IDevolucaoViewModel
    {
        #region Contrutor

        public DevolucaoViewModel()
        {
            
        }

        public DevolucaoViewModel(DevolucaoDto dto)
            : base(dto)
        {            
           
        }

        #endregion

        #region Properties

        public TiposDevolucaoComboboxViewModel TiposDevolucao
        {
            get { return GetProperty(() => TiposDevolucao); }
            set { SetProperty(() => TiposDevolucao, value); }
        }

        #endregion

        /// <summary>
        /// The return type can be changed only while Dto.IsTransient() is true.
        /// </summary>
        public bool PodeAlterarTipoDevolucao => Dto.IsTransient();

        public override void ProjectedAsListaViewModel()
        {
            
        }

        /// <summary>
        /// Call this before Valido or AtualizarDto. AtualizarDto dereferences TiposDevolucao, which
        /// is set only here.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;

            TiposDevolucao = new TiposDevolucaoComboboxViewModel(Dto);
            // Selects the combo item whose Codigo equals the DTO's stored type. For example, a
            // stored type of 2 selects the item with Codigo 2.
            TiposDevolucao.Posicionar(x => x.Codigo.Equals(Dto.TipoDevolucao));
            TiposDevolucao.AlterouItemSelecionadoEvent += TiposDevolucaoOnAlterouItemSelecionadoEvent;
            // Builds the inner view model for the selected item by hand. The event handler covers
            // only later selection changes.
            TiposDevolucao.CriarViewModel(TiposDevolucao.ItemSelecionado);
            TiposDevolucao.ViewModel.ProjectedAsViewModel();
        }

        /// <summary>
        /// Each flag below is true when that DTO part is not its Null-object type.
        /// </summary>
        public bool DavDevolvido => !(Dto.HistoricoDavDevolvido is HistoricoDavDevolvidoDtoNull);
        public bool NFeDevolucaoGerada => !(Dto.NotaDevolucao is NotaDevolucaoDtoNull);
        public bool CreditoGerado => !(Dto.Credito is CreditoDevolucaoDtoNull);
        public bool AjustouEstoqueMei => !(Dto.AjusteEstoqueMei is AjusteEstoqueMeiDtoNull);
        public bool Cancelado => Dto.Cancelado;

        /// <summary>
        /// Replaces the inner view model for the newly chosen type and projects it, so the
        /// type-specific data follows the combo.
        /// </summary>
        private void TiposDevolucaoOnAlterouItemSelecionadoEvent(object sender, Tipos.TipoDevolucao tipoDevolucao)
        {
            TiposDevolucao.CriarViewModel(tipoDevolucao);
            TiposDevolucao.ViewModel.ProjectedAsViewModel();
        }

        public IFormulario CriarFormulario()
        {
            return new DevolucaoFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return ("Devolução");
        }

        public string ToTituloFicha()
        {
            return ("Devolução");
        }

        #region Metodos

        /// <summary>
        /// `null != false` is true, so the return counts as valid when there is no combo or no
        /// inner view model. It is invalid only when the inner model reports false.
        /// </summary>
        public override bool Valido => TiposDevolucao?.ViewModel?.Valido != false;

        public override void AtualizarDto<T>(ref T dto)
        {
            var devolucaoDto = dto as DevolucaoDto;
            // Any dto that is not a DevolucaoDto is left unchanged.
            if (devolucaoDto == null) return;

            devolucaoDto.Ativo = Ativo;
            // With no selected item, the type is stored as 0.
            devolucaoDto.TipoDevolucao = TiposDevolucao?.ItemSelecionado?.Codigo ?? 0;

            // Lets the combo and its inner view model write their type-specific fields before the
            // base class runs.
            TiposDevolucao.AtualizarDto(ref devolucaoDto);

            base.AtualizarDto(ref devolucaoDto);
        }


        #endregion

        public override void Dispose()
        {
            // Releases the combo first, then the base resources.
            TiposDevolucao?.Dispose();
            base.Dispose();
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }

        }

        /// <summary>
        /// Each call flips the selection, so two calls restore the original state.
        /// </summary>
        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }
    }
}
