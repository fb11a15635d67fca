/*
 * Edits the agricultural-data group of an electronic invoice with nested view models. The outer
 * model turns the group on and off: switching it on builds a DadosAgropecuariosViewModel over the
 * same DTO, and switching it off unhooks and disposes that model. The inner model lists the
 * agricultural types and holds a DefensivoViewModel or a GuiaTransitoViewModel that matches the
 * selected type. AtualizarDto runs outer then inner: the outer writes a fresh or Null group into
 * the MovimentacaoDto, and the inner fills the Defensivo or the GuiaTransito part and sets the
 * other to its Null object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reactive.Disposables;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class NotaFiscalEletronicaAgropecuarioViewModel : ViewModelDtoBase<DadosAgropecuariosDto>
    {
        public NotaFiscalEletronicaAgropecuarioViewModel(DadosAgropecuariosDto dto) : base(dto)
        {
        }

        public bool GerarGrupoAgropecuario
        {
            get { return GetProperty(() => GerarGrupoAgropecuario); }
            // AlterouGerarGrupoZ is passed as the change callback, so toggling this flag is what
            // creates or tears down the inner view model.
            set { SetProperty(() => GerarGrupoAgropecuario,value, AlterouGerarGrupoZ); }
        }

        private void AlterouGerarGrupoZ()
        {
            if (GerarGrupoAgropecuario)
                CriarViewModel();
            else
            {
                // Unhooks before disposing, so the discarded model can no longer trigger
                // revalidation of the form.
                ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
                ViewModel.Dispose();
                // With no inner model, Valid falls back to true.
                ViewModel = null;
            }
        }

        public DadosAgropecuariosViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Copies the DTO flag through the property, so a DTO that already has the group on
            // builds its inner model here via the callback.
            GerarGrupoAgropecuario = Dto.GerarGrupoAgropecuario;
            RaisePropertiesChanged(() => Valid, () => Pendencies);
        }

        private void CriarViewModel()
        {
            ViewModel = new DadosAgropecuariosViewModel(Dto);
            ViewModel.ProjectedAsViewModel();
            ViewModel.PropertyChanged += ViewModelOnPropertyChanged;

            // Revalidates right after creation so a new, empty inner model's pendencies appear at
            // once.
            ForcarValidarFicha();
        }

        /// <summary>
        /// Any property change in the inner model, whatever its name, refreshes Valid and
        /// Pendencies.
        /// </summary>
        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ForcarValidarFicha();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Precondition: dto must be a MovimentacaoDto; otherwise the cast yields null and the
            // next assignment throws.
            var dtoMovimentacao = dto as MovimentacaoDto;
            // When on, only the flag is set here and the inner model fills in the rest. When off,
            // the Null object replaces any earlier agricultural data.
            dtoMovimentacao.DadosAgropecuarios = GerarGrupoAgropecuario ? new DadosAgropecuariosDto {
                GerarGrupoAgropecuario = GerarGrupoAgropecuario
            } : (DadosAgropecuariosDto)new DadosAgropecuariosDtoNull();
            
            // Must follow the assignment above, because the inner model writes into
            // dtoMovimentacao.DadosAgropecuarios, which is the object just created.
            ViewModel?.AtualizarDto(ref dtoMovimentacao);

            base.AtualizarDto(ref dtoMovimentacao);
        }

        public override void Dispose()
        {
            ViewModel?.Dispose();
            base.Dispose();
        }

        private void ForcarValidarFicha()
        {
            // Hands DormirAsync the value 100 and a callback that re-raises Valid and Pendencies,
            // so the refresh happens outside the change notification that triggered it.
            DormirAsync(100, o => RaisePropertiesChanged(() => Valid, () => Pendencies));
        }

        public override bool Valid => ViewModel?.Valid ?? true;

        /// <summary>
        /// An empty array when the group is off. When it is on, the inner model's list is returned,
        /// or null if no inner model exists.
        /// </summary>
        public override string[] Pendencies
        {
            get
            {
                if (!GerarGrupoAgropecuario)
                    return new string[0];
                return ViewModel?.Pendencies;
            } 
        }
    }

    public class DadosAgropecuariosViewModel : ViewModelDtoBase<DadosAgropecuariosDto>
    {
        /// <summary>
        /// Holds the selection-change subscription so Dispose can end it.
        /// </summary>
        private IDisposable _disposable;

        public Lista<KeyValuePair<string, TipoAgropecuario>> TiposAgropecuarios { get; protected set; } 
            = new Lista<KeyValuePair<string, TipoAgropecuario>>();

        public DadosAgropecuariosViewModel(DadosAgropecuariosDto dto) : base(dto)
        {
        }

        public DefensivoViewModel DefensivoViewModel
        {
            get { return GetProperty(() => DefensivoViewModel); }
            set { SetProperty(() => DefensivoViewModel, value); }
        }

        public GuiaTransitoViewModel GuiaTransitoViewModel
        {
            get { return GetProperty(() => GuiaTransitoViewModel); }
            set { SetProperty(() => GuiaTransitoViewModel, value); }
        }

        public override void ProjectedAsViewModel()
        {
            TiposAgropecuarios.Adicionar(HelperEnum.ObterParDeValores<TipoAgropecuario>());
            // Each time the user picks a different type, the child view model is rebuilt for it.
            _disposable = TiposAgropecuarios.WhenAlterouItemSelecionado.Subscribe(TipoAgropecuarioWhenAlterouItemSelecionado);
            TiposAgropecuarios.Posicionar(x => x.Value.Equals(Dto.TipoAgropecuario));

            // A real DTO gets its child built from the stored type. A DadosAgropecuariosDtoNull
            // gets a child only once the selection changes.
            if (HelperObject.IsNot<DadosAgropecuariosDtoNull>(Dto))
                CriarViewModel(Dto.TipoAgropecuario);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;
            // Requires a selected item and a non-null DadosAgropecuarios, which the outer model
            // assigns before calling this.
            movimentacaoDto.DadosAgropecuarios.TipoAgropecuario = TiposAgropecuarios.ItemSelecionado.Value;
            // Only Defensivo fills DefensivoDto. Every other type takes the else branch and fills
            // a guia.
            if (TiposAgropecuarios.ItemSelecionado.Value.Equals(TipoAgropecuario.Defensivo))
            {
                movimentacaoDto.DadosAgropecuarios.GuiaTransito = new GuiaTransitoDtoNull();
                movimentacaoDto.DadosAgropecuarios.Defensivo = new DefensivoDto
                {
                    NumeroReceituario = DefensivoViewModel.NumeroReceituario,
                    CpfResponsavelTecnico = DefensivoViewModel.CpfResponsavel.RemoveDiacritics().ToStringEmptyWhenNull()
                };
            }
            else
            {
                movimentacaoDto.DadosAgropecuarios.Defensivo = new DefensivoDtoNull();
                movimentacaoDto.DadosAgropecuarios.GuiaTransito = new GuiaTransitoDto
                {
                    TipoGuiaTransito = GuiaTransitoViewModel.TiposGuiaTransito.ItemSelecionado.Value,
                    UfEmissao = GuiaTransitoViewModel.UfGuiaEmissao,
                    SerieGuia = GuiaTransitoViewModel.SerieGuia,
                    NumeroGuia = GuiaTransitoViewModel.NumeroGuia
                };
            }

            base.AtualizarDto(ref movimentacaoDto);
        }

        private void TipoAgropecuarioWhenAlterouItemSelecionado(KeyValuePair<string, TipoAgropecuario> itemSelecionado)
        {
            CriarViewModel(itemSelecionado.Value);
        }

        /// <summary>
        /// Keeps at most one child. The unused one is set to null so the view shows only the fields
        /// for the chosen type. Both children read their starting values from the shared Dto.
        /// </summary>
        public void CriarViewModel(TipoAgropecuario tipo)
        {
            if (tipo == TipoAgropecuario.Defensivo)
            {
                GuiaTransitoViewModel = null;
                DefensivoViewModel = new DefensivoViewModel(Dto);
                DefensivoViewModel.ProjectedAsViewModel();
            }
            else
            {
                DefensivoViewModel = null;
                GuiaTransitoViewModel = new GuiaTransitoViewModel(Dto);
                GuiaTransitoViewModel.ProjectedAsViewModel();
            }
        }

        public override void Dispose()
        {
            _disposable?.Dispose();
            _disposable = null;
            base.Dispose();
        }
    }

    public class DefensivoViewModel : ViewModelDtoBase<DadosAgropecuariosDto>
    {
        public DefensivoViewModel(DadosAgropecuariosDto dto) : base(dto)
        {
        }

        /// <summary>
        /// With AllowEmptyStrings = false, null, empty and whitespace-only values all fail this
        /// check.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Número do receituário' é obrigatório.")]
        public string NumeroReceituario
        {
            get { return GetProperty(() => NumeroReceituario); }
            set { SetProperty(() => NumeroReceituario, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CPF' é obrigatório.")]
        public string CpfResponsavel
        {
            get { return GetProperty(() => CpfResponsavel); }
            set { SetProperty(() => CpfResponsavel, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // A null receipt number becomes empty, which the Required check then reports as
            // missing. The CPF is copied as it stands.
            NumeroReceituario = Dto.Defensivo.NumeroReceituario.ToStringEmptyWhenNull();
            CpfResponsavel = Dto.Defensivo.CpfResponsavelTecnico;
        }
    }

    public class GuiaTransitoViewModel : ViewModelDtoBase<DadosAgropecuariosDto>
    {
        public Lista<KeyValuePair<string, TipoGuiaTransito>> TiposGuiaTransito { get; protected set; }
            = new Lista<KeyValuePair<string, TipoGuiaTransito>>();

        public GuiaTransitoViewModel(DadosAgropecuariosDto dto) : base(dto)
        {
        }

        public UFDto UfGuiaEmissao
        {
            get { return GetProperty(() => UfGuiaEmissao); }
            // The callback re-raises NomeUfGuiaEmissao so its display and Required validation
            // follow the chosen UF.
            set { SetProperty(() => UfGuiaEmissao,value, AlterouUfGuiaEmissao); }
        }

        void AlterouUfGuiaEmissao()
        {
             RaisePropertyChanged(()=>NomeUfGuiaEmissao);
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'UF de emissão' é obrigatório.")]
        public string NomeUfGuiaEmissao
        {
            // Returns empty when no UF is chosen. That fails the Required check, so a missing UF
            // appears as a pendency through this derived property.
            get { if (!HelperObject.IsNull(UfGuiaEmissao)) return UfGuiaEmissao.Nome; return string.Empty; }
        }

        /// <summary>
        /// Builds a new parameter on every read: it names the "UFListaView" list and assigns the UF
        /// picked there to UfGuiaEmissao.
        /// </summary>
        public SelecaoCommandParameter<UFDto> UfSaidaPaisCommandParameter => 
            new SelecaoCommandParameter<UFDto>("UFListaView", u => UfGuiaEmissao = u, true);

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Série' é obrigatório.")]
        public string SerieGuia
        {
            get { return GetProperty(() => SerieGuia); }
            set { SetProperty(() => SerieGuia, value); }
        }

        /// <summary>
        /// Has no validation attribute, so 0 is accepted.
        /// </summary>
        public int NumeroGuia
        {
            get { return GetProperty(() => NumeroGuia); }
            set { SetProperty(() => NumeroGuia, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Loads the guia fields from Dto.GuiaTransito, then fills the type list and preselects
            // the DTO's stored TipoGuiaTransito.
            UfGuiaEmissao = Dto.GuiaTransito.UfEmissao;
            SerieGuia = Dto.GuiaTransito.SerieGuia.ToStringEmptyWhenNull();
            NumeroGuia = Dto.GuiaTransito.NumeroGuia;

            TiposGuiaTransito.Adicionar(HelperEnum.ObterParDeValores<TipoGuiaTransito>());
            TiposGuiaTransito.Posicionar(x => x.Value.Equals(Dto.GuiaTransito.TipoGuiaTransito));
        }
    }
}
