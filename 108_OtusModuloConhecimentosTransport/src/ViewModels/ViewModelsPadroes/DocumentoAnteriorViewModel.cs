/*
 * Manages the previous-document entries of a CT-e through a list view model and a form view model.
 * Whether entries are required depends on the CT-e service type, which reaches this class only
 * through CteAlterouTipoServicoCTe. Pendencies and Valido apply that rule in list mode and
 * otherwise defer to the sub view models or the base class. AtualizarDto hands the edited list
 * back to the CT-e DTO.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes
{
    public class DocumentoAnteriorViewModel : ViewModelDetalheBase<DocumentoAnteriorDto, DocumentoAnteriorListaViewModel, DocumentoAnteriorFichaViewModel>
    {
        /// <summary>
        /// Holds the enum's default value until CteAlterouTipoServicoCTe is first called.
        /// </summary>
        private TipoServicoCTe _tipoServico;
        public DocumentoAnteriorViewModel(List<DocumentoAnteriorDto> dto) : base(dto) { }

        public override void AtualizarDto<T>(ref T dto)
        {
            var conhecimento = dto as ConhecimentoTransporteEletronicoDto;
            if (conhecimento == null) return;
            // The CT-e receives this view model's Dto list itself, which is the collection the
            // detail view models edit.
            conhecimento.DocumentosAnteriores = this.Dto;
            base.AtualizarDto(ref conhecimento);
        }

        public void CteAlterouTipoServicoCTe(ConhecimentoTransporteEletronicoDto dto) { AlterouTipoServicoCTe(dto); }
        /// <summary>
        /// Raising both notifications makes bindings re-read Pendencies and Valido under the new
        /// service type.
        /// </summary>
        private void AlterouTipoServicoCTe(ConhecimentoTransporteEletronicoDto dto)
        {
            _tipoServico = dto.TipoServico;
            RaisePropertyChanged(() => Pendencies);
            RaisePropertyChanged(() => Valido);
        }

        /// <summary>
        /// For the three types redespacho, intermediate redespacho and subcontracting, a null list
        /// of pendencies becomes an empty list, and a message is appended when Numero is 0. For
        /// example, Subcontratacao with Numero 0 and no other pendencies returns just that one
        /// message. Any other type leaves the switch and uses the final line.
        /// </summary>
        public override string[] Pendencies
        {
            get
            {
                if (this.IsLista)
                {
                    switch (_tipoServico)
                    {
                        case TipoServicoCTe.Redespacho:
                        case TipoServicoCTe.RedespachoIntermediario:
                        case TipoServicoCTe.Subcontratacao:
                            var pendencies = ListaDetalheViewModel.Pendencies.ToListEmptyWhenNull();
                            if (ListaDetalheViewModel.Numero == 0)
                            { pendencies.Add("É necessário informar documento anterior para tipo do serviço redespacho, redespacho intermediário ou subcontratação."); }
                            return pendencies.ToArray();
                    }
                }

                return IsLista ? ListaDetalheViewModel.Pendencies : FichaDetalheViewModel.Pendencies;
            }
        }

        /// <summary>
        /// In list mode the three service types also require Numero to be non-zero. For the other
        /// types, a null list view model gives false.
        /// </summary>
        public override bool Valido
        {
            get
            {
                if (this.IsLista)
                {
                    switch (_tipoServico)
                    {
                        case TipoServicoCTe.Redespacho:
                        case TipoServicoCTe.RedespachoIntermediario:
                        case TipoServicoCTe.Subcontratacao:
                            return ListaDetalheViewModel.Numero != 0 && ListaDetalheViewModel.Valido;
                        default:
                            return ListaDetalheViewModel?.Valido ?? false;
                    }
                }

                return base.Valido;
            }
        }
    }
}
