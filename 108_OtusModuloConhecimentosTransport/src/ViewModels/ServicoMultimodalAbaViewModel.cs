/*
 * Holds the Serviços Multimodal tab plus the form and list used to edit ServicoMultimodalDto
 * entries, each holding one access key. The form loads ChaveAcesso from its Dto in
 * ProjectedAsViewModel and writes it back in AtualizarDto. The key can be typed in or taken from a
 * CT-e picked through CTeCommandParameter. The list counts as valid only while its inherited
 * Numero is above zero.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constants;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Attributes;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Views;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using Prism.Regions;
using System.Windows.Markup;

//ViewModelCreate.Ancestral

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    #region View Model
    /// <summary>
    /// ViewModel ServicoMultimodalAbaViewModel
    /// </summary>
    public class ServicoMultimodalAbaViewModel : AbaAuxiliarViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServicoMultimodalAbaViewModel"/> class
        /// </summary>
        public ServicoMultimodalAbaViewModel(IViewModelDtoBase viewModel) : base("Serviços Multimodal", "Chave de acesso", viewModel)
        {
        }
    }
    #endregion

    #region Tela Principal
    /// <summary>
    /// Each instance edits the one ServicoMultimodalDto given to its constructor.
    /// </summary>
    public class ServicoMultimodalFichaViewModel : FichaManutencaoDetalheBase<ServicoMultimodalDto>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServicoMultimodalFichaViewModel"/> class
        /// </summary>
        public ServicoMultimodalFichaViewModel(ServicoMultimodalDto baseDto) : base(baseDto)
        {

        }

        /// <summary>
        /// Expression-bodied, so every read builds a new parameter object; the string names the
        /// list view to select from.
        /// </summary>
        public ISelecaoCommandParameter CTeCommandParameter => new SelecaoCommandParameter<ConhecimentoTransporteEletronicoDto>("ConhecimentoTransporteEletronicoListaView", delegate (ConhecimentoTransporteEletronicoDto cte)
        {
            // The selected CT-e's access key goes through the property setter, the same path as a
            // typed value.
            this.ChaveAcesso = cte.ChaveAcesso;
        }, true);

        /// <summary>
        /// A null, empty or whitespace-only key fails validation.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo \'Chave de acesso\' é obrigatório!")]
        public string ChaveAcesso
        {
            get => GetProperty(() => ChaveAcesso);
            set => SetProperty(() => ChaveAcesso, value);
        }

        /// <inheritdoc />
        public override void ProjectedAsViewModel()
        {
            //ViewModelCreate.ProjectedAsViewModel
            this.ChaveAcesso = this.Dto.ChaveAcesso;
        }

        /// <summary>
        /// If dto is of another type it returns untouched; unlike the referenced-document view
        /// model, it makes no base call.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            //ViewModelCreate.AtualizarDto
            if (!(dto is ServicoMultimodalDto servicoMultimodalDto))
                return;

            // Copied as is, so a null key stays null in the DTO.
            servicoMultimodalDto.ChaveAcesso = this.ChaveAcesso;
            
        }
    }
    #endregion

    #region Tela Lista
    /// <summary>
    /// Lists ServicoMultimodalDto entries and opens ServicoMultimodalFichaViewModel to edit each
    /// one.
    /// </summary>
    public class ServicoMultimodalListaViewModel : ListaDetalheManutencaoBase<ServicoMultimodalDto, ServicoMultimodalFichaViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServicoMultimodalListaViewModel"/> class
        /// </summary>
        public ServicoMultimodalListaViewModel(IEnumerable<ServicoMultimodalDto> dtos) : base(dtos)
        {
        }

        /// <summary>
        /// Depends on nothing but Numero: a value of 0 makes the list invalid, while 1 or more
        /// makes it valid.
        /// </summary>
        public override bool Valido => this.Numero > 0;

        /// <inheritdoc />
        public override string[] Pendencies => base.Pendencies.ToListEmptyWhenNull().ToArray();
    }
    #endregion
}
