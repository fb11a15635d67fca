/*
 * Detail view model over the list of documents a CT-e references; AtualizarDto writes this list
 * into the CT-e's Nfes. The CT-e reports service type changes through CteAlterouTipoServicoCTe,
 * and the stored type controls validation. Pendencies and Valido follow the same rules: in list
 * mode, the VistaComponenteComplementar and MultiModal service types skip all checks; otherwise,
 * items whose selected movement types are of mixed classes fail; in every other case the result
 * comes from the list or form view model.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exceptions;

using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes
{
    public class MovimentacaoReferenciadaViewModel : ViewModelDetalheBase<ConhecimentoTransporteEletronicoNfeDto, MovimentacaoReferenciadaListaViewModel, MovimentacaoReferenciadaFichaViewModel>
    {
        public MovimentacaoReferenciadaViewModel(List<ConhecimentoTransporteEletronicoNfeDto> dto) : base(dto)
        {
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is ConhecimentoTransporteEletronicoDto cteDto)) return;
            // The dto is accepted only when it is a ConhecimentoTransporteEletronicoDto; any other
            // type returns before the base update.
            cteDto.Nfes = Dto;

            base.AtualizarDto(ref cteDto);
        }

        /// <summary>
        /// This keeps the enum default until the first notification, so checks are not skipped
        /// before the CT-e reports its service type.
        /// </summary>
        private TipoServicoCTe _tipoServico;

        public void CteAlterouTipoServicoCTe(ConhecimentoTransporteEletronicoDto dto)
            => AlterouTipoServicoCTe(dto);

        private void AlterouTipoServicoCTe(ConhecimentoTransporteEletronicoDto dto)
        {
            _tipoServico = dto.TipoServico;
            // Both properties are raised because their results depend on _tipoServico, which the
            // bindings cannot observe.
            RaisePropertyChanged(() => Pendencies);
            RaisePropertyChanged(() => Valido);
        }

        public override string[] Pendencies
        {
            get
            {
                if (IsLista && (_tipoServico == TipoServicoCTe.VistaComponenteComplementar ||
                                _tipoServico == TipoServicoCTe.MultiModal))
                    return new string[0];

                if (IsLista)
                {
                    // The selected movement types of all items are gathered without duplicates,
                    // giving the set used for the mixed-type check.
                    var tiposItensLista = ListaDetalheViewModel?.Itens?.Select(x => x.TipoMovimentacao.ItemSelecionado).Distinct();

                    // Each selected type's runtime class is compared with the first one; for
                    // example, one item of an NF-e type and one of the "other" type have different
                    // classes and produce this pendency.
                    if (tiposItensLista != null && tiposItensLista.Any(x => x.GetType() != tiposItensLista.FirstOrDefault()?.GetType()))
                        return new []{"Documentos referenciados devem ser do mesmo tipo"};
                    return ListaDetalheViewModel.Pendencies;
                }
                return FichaDetalheViewModel.Pendencies;
            }
        }

        public override bool Valido
        {
            get
            {
                if (IsLista && (_tipoServico == TipoServicoCTe.VistaComponenteComplementar ||
                                _tipoServico == TipoServicoCTe.MultiModal))
                    return true;

                if (IsLista)
                {
                    var tiposItensLista = ListaDetalheViewModel?.Itens?.Select(x => x.TipoMovimentacao.ItemSelecionado).Distinct();

                    if (tiposItensLista != null && tiposItensLista.Any(x => x.GetType() != tiposItensLista.FirstOrDefault()?.GetType()))
                        return false;

                    // A missing list or form view model counts as invalid rather than valid.
                    return ListaDetalheViewModel?.Valido ?? false;
                }
                return FichaDetalheViewModel?.Valido??false;
            }
        }
    }
}
