/*
 * Main tab view model for an encargo social. It projects the DTO's item list and its available
 * incidences into Lista collections, plus a fixed Não/Sim choice for Producao. The user picks an
 * incidence, either in the list or through the search command, and enters a percentage;
 * AdicionarItemCommand then appends a new ItemEncargoSocialDto to Incidencias, and
 * RemoverItemCommand removes one. AtualizarDto writes the item list back into the DTO.
 * ProjectedAsViewModel creates all three lists, so adding, selecting and Dispose all expect it to
 * have run.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Industrias.EncargosSocial;
using MelriRa.Application.Main.Dto.Industrias.IncidenciasEncargoSocial;
using Prism.Commands;

namespace Otus.Modulo.EncargosSocial.ViewModels
{
    public class EncargoSocialViewModel : ViewModelDtoBase<EncargoSocialDto>, IViewModelPrincipal
    {
        #region Public Constructors

        /// <summary>
        /// Creates no commands; only the DTO constructor wires AdicionarItemCommand and
        /// RemoverItemCommand.
        /// </summary>
        public EncargoSocialViewModel()
        {
        }

        public EncargoSocialViewModel(EncargoSocialDto dto) : base(dto)
        {
            AdicionarItemCommand = new DelegateCommand(AdicionarItemEncargoSocial, PodeAdicionarItemEncargoSocial);
            RemoverItemCommand = new DelegateCommand<object>(RemoverItemEncargoSocial, PodeRemoverItemEncargoSocial);
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Every read builds a new parameter that opens "IncidenciaEncargoSocialListaView" and
        /// receives the chosen DTO. An incidence whose Id is already in the list is not added
        /// again, only selected.
        /// </summary>
        public ISelecaoCommandParameter PesquisarIncidenciaEncargoSocialCommand => new SelecaoCommandParameter<IncidenciaEncargoSocialDto>("IncidenciaEncargoSocialListaView", dto =>
        {
            if (!IncidenciasEncargoSocial.Existe(x => x.Id.Equals(dto.Id)))
            {
                IncidenciasEncargoSocial.Adicionar(dto);
            }

            IncidenciasEncargoSocial.Posicionar(x => x.Id.Equals(dto.Id));
            // After a 100 ms delay, focus moves to the percentage field. The flag is toggled
            // rather than set to true, so its value changes on every selection even if it was
            // already true.
            DormirAsync(100, x =>
            {
                FocoPercentualItemEncargoSocial = !FocoPercentualItemEncargoSocial;
            });
        }, true);

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Builds the item from the selected incidence (its Id as the reference, plus its
        /// description) and the typed percentage. Producao is true only when the selected option's
        /// description is exactly "Sim", so picking "Não" (Codigo 1) gives false.
        /// </summary>
        private void AdicionarItemEncargoSocial()
        {
            var dto = new ItemEncargoSocialDto
            {
                IncidenciaEncargoSocialReferencia = IncidenciasEncargoSocial.ItemSelecionado.Id,
                Descricao = IncidenciasEncargoSocial.ItemSelecionado.Descricao,
                Percentual = PercentualItemEncargoSocial,
                Producao = Producao.ItemSelecionado.Descricao.Equals("Sim")
            };

            Incidencias.Adicionar(dto);

            // Going through the setter re-checks AdicionarItemCommand, and with 0 it becomes
            // disabled until a positive percentage is typed again.
            PercentualItemEncargoSocial = 0;
            DormirAsync(100, o =>
            {
                FocoDescricaoItemEncargoSocial = !FocoDescricaoItemEncargoSocial;
            });
        }

        /// <summary>
        /// Enabled only when the incidence list exists, has a selection, and the percentage is
        /// above zero. For example, 0 or -5 keeps the command disabled.
        /// </summary>
        private bool PodeAdicionarItemEncargoSocial()
        {
            return HelperObject.IsNotNull(IncidenciasEncargoSocial) && IncidenciasEncargoSocial.PossuiItemSelecionado &&
                   PercentualItemEncargoSocial > 0;
        }

        private void RemoverItemEncargoSocial(object obj)
        {
            // Yields null for anything that is not an ItemEncargoSocialDto.
            // PodeRemoverItemEncargoSocial rejects such arguments before this runs.
            var incidenciaEncargoSocial = obj as ItemEncargoSocialDto;

            ThreadPrincipal.Executar(() =>
            {
                Incidencias.Remover(incidenciaEncargoSocial);
            });
        }

        private bool PodeRemoverItemEncargoSocial(object obj)
        {
            return obj is ItemEncargoSocialDto;
        }

        #endregion Private Methods

        #region Public Properties

        public Lista<ItemEncargoSocialDto> Incidencias { get; set; }

        public Lista<IncidenciaEncargoSocialDto> IncidenciasEncargoSocial { get; set; }

        public Lista<CodigoDescricaoDto> Producao { get; set; }

        public decimal PercentualItemEncargoSocial
        {
            get { return GetProperty(() => PercentualItemEncargoSocial); }
            set
            {
                // The callback re-evaluates AdicionarItemCommand, because its can-execute check
                // depends on this value.
                SetProperty(() => PercentualItemEncargoSocial, value, () =>
                {
                    AdicionarItemCommand.RaiseCanExecuteChanged();
                });
            }
        }

        public bool FocoDescricaoItemEncargoSocial
        {
            get { return GetProperty(() => FocoDescricaoItemEncargoSocial); }
            set
            {
                SetProperty(() => FocoDescricaoItemEncargoSocial, value);
            }
        }

        public bool FocoPercentualItemEncargoSocial
        {
            get { return GetProperty(() => FocoPercentualItemEncargoSocial); }
            set
            {
                SetProperty(() => FocoPercentualItemEncargoSocial, value);
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Builds fresh lists from the DTO and selects the first entry of each. Producao always
        /// holds two options, and "Não" is first, so new items default to Producao false.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Incidencias = new Lista<ItemEncargoSocialDto>();
            Incidencias.Adicionar((Dto.Incidencias));
            Incidencias.PosicionarNoPrimeiro();

            IncidenciasEncargoSocial = new Lista<IncidenciaEncargoSocialDto>();
            IncidenciasEncargoSocial.Adicionar((Dto.IncidenciasEncargoSocial));
            IncidenciasEncargoSocial.PosicionarNoPrimeiro();

            Producao = new Lista<CodigoDescricaoDto>();
            Producao.Adicionar(new CodigoDescricaoDto { Descricao = "Não", Codigo = 1 });
            Producao.Adicionar(new CodigoDescricaoDto { Descricao = "Sim", Codigo = 2 });
            Producao.PosicionarNoPrimeiro();
        }
        /// <summary>
        /// If dto is not an EncargoSocialDto, the as-cast gives null and the method returns without
        /// changes. Otherwise the DTO's Incidencias is replaced by the current items before the
        /// base update runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (HelperObject.IsNull(dto as EncargoSocialDto))
            {
                return;
            }

            var parametroFiscalDto = dto as EncargoSocialDto;
            parametroFiscalDto.Incidencias = Incidencias.Itens;

            base.AtualizarDto(ref parametroFiscalDto);
        }
        #endregion Public Methods

        #region Public Properties

        public DelegateCommand AdicionarItemCommand { get; set; }

        public ICommand RemoverItemCommand { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// The new form wraps this view model's current Dto, not a copy made here.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new EncargoSocialFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Encargos sociais";
        }

        public string ToTituloFicha()
        {
            return "Encargo Social";
        }

        /// <summary>
        /// This view model never reports itself invalid.
        /// </summary>
        public override bool Valido => true;

        #endregion Public Methods

        #region Public Methods

        /// <summary>
        /// Releases the three lists created in ProjectedAsViewModel, then the base.
        /// </summary>
        public override void Dispose()
        {
            Incidencias.Dispose();
            IncidenciasEncargoSocial.Dispose();
            Producao.Dispose();
            base.Dispose();
        }

        #endregion Public Methods
    }
}
