/*
 * Manages the multimodal service entries of a CT-e through a list view model and a form view
 * model. The current service type arrives through CteAlterouTipoServicoCTe. When it is MultiModal,
 * list mode requires at least one entry. AtualizarDto assigns the edited list to the CT-e's
 * ServicosMultimodal.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes
{
    public class ServicoMultimodalViewModel : ViewModelDetalheBase<ServicoMultimodalDto, ServicoMultimodalListaViewModel, ServicoMultimodalFichaViewModel>
    {
        /// <summary>
        /// Until the first notification this is the enum's default value.
        /// </summary>
        private TipoServicoCTe _tipoServico;

        public ServicoMultimodalViewModel(List<ServicoMultimodalDto> dto) : base(dto) { }

        public override void AtualizarDto<T>(ref T dto)
        {
            var conhecimento = dto as ConhecimentoTransporteEletronicoDto;
            if (conhecimento == null) return;
            // The CT-e receives this view model's Dto list itself.
            conhecimento.ServicosMultimodal = this.Dto;
            base.AtualizarDto(ref conhecimento);
        }

        public void CteAlterouTipoServicoCTe(ConhecimentoTransporteEletronicoDto dto)
        {
            AlterouTipoServicoCTe(dto);
        }

        /// <summary>
        /// Stores the type and raises change notifications so bindings recompute Pendencies and
        /// Valido.
        /// </summary>
        private void AlterouTipoServicoCTe(ConhecimentoTransporteEletronicoDto dto)
        {
            _tipoServico = dto.TipoServico;
            RaisePropertyChanged(() => Pendencies);
            RaisePropertyChanged(() => Valido);
        }

        /// <summary>
        /// Only for MultiModal in list mode does this add a message when Numero is 0, to the list
        /// pendencies or an empty list if those are null. For example, MultiModal with Numero 0 and
        /// no other pendencies yields one message.
        /// </summary>
        public override string[] Pendencies
        {
            get
            {
                if (IsLista)
                {
                    switch (_tipoServico)
                    {
                        case TipoServicoCTe.MultiModal:
                            var pendencies = ListaDetalheViewModel.Pendencies.ToListEmptyWhenNull();
                            if (ListaDetalheViewModel.Numero == 0)
                            { pendencies.Add("É necessário informar CT-e multimodal."); }
                            return pendencies.ToArray();                            
                    }
                }

                return IsLista ? ListaDetalheViewModel.Pendencies : FichaDetalheViewModel.Pendencies;
            }
        }

        /// <summary>
        /// In list mode any service type other than MultiModal returns true without consulting the
        /// list view model. MultiModal needs a non-zero Numero and a valid list. Form mode uses
        /// base.Valido.
        /// </summary>
        public override bool Valido
        {
            get
            {
                if (IsLista)
                {
                    switch (_tipoServico)
                    {
                        case TipoServicoCTe.MultiModal:
                            return ListaDetalheViewModel.Numero != 0 && ListaDetalheViewModel.Valido;
                        default:
                            return true;
                    }
                }

                return base.Valido;
            }
        }
    }
}
