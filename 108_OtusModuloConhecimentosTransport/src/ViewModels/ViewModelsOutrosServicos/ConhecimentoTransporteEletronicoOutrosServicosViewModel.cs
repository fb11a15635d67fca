/*
 * Specializes the base CT-e view model for the other-services document. Projection forces the
 * taker choice to Outros and makes sure some service type is selected. DTO updates attach a new
 * other-services sub-DTO before the base update runs. Validation and pendencies add the taker view
 * model's own checks to the base results.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.ConhecimentosTransporteEletronico.Interfaces;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Base;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsOutrosServicos
{
    public class ConhecimentoTransporteEletronicoOutrosServicosViewModel : ConhecimentoTransporteEletronicoBaseViewModel
    {
        public ConhecimentoTransporteEletronicoOutrosServicosViewModel(ConhecimentoTransporteEletronicoDto dto)
            : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // The taker is fixed to Outros after the base projection has run, and
            // AlterouTipoTomador is then called with that same value.
            Tomadores.Posicionar(x => x.Value == TipoTomador.Outros);
            AlterouTipoTomador(TipoTomador.Outros);

            // A service type already selected, for example from the loaded DTO, is kept. Only an
            // empty selection falls back to the first item.
            if (!TiposServico.PossuiItemSelecionado)
            {
                TiposServico.PosicionarNoPrimeiro();
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            if ((dto as ConhecimentoTransporteEletronicoDto).IsNull())
            {
                return;
            }

            var dtoInterno = dto as ConhecimentoTransporteEletronicoDto;
            // Replaces any existing other-services sub-DTO with a new empty one on every update.
            // Whatever base.AtualizarDto does not write again is lost.
            dtoInterno.ConhecimentoTransporteEletronicoOutrosServicos = new ConhecimentoTransporteEletronicoOutrosServicosDto();

            base.AtualizarDto(ref dtoInterno);
        }

        public override string[] Pendencies
        {
            get
            {
                // Taker pendencies are appended under the label "Tomador" whichever taker is
                // selected. Only Valido makes the taker check depend on Outros.
                var pendencies = base.Pendencies.ToListEmptyWhenNull();
                
                pendencies.AddRange(ObterPendencias(TomadorViewModel, "Tomador"));

                return pendencies.ToArray();
            }
        }

        public override bool Valido
        {
            get
            {
                var valid = base.Valido;

                // The taker's validity counts only when Outros is selected, and a null
                // TomadorViewModel counts as valid. For example, if base is true and the taker is
                // invalid under Outros, the result is false.
                if (Tomadores?.ItemSelecionado.Value == TipoTomador.Outros)
                {
                    valid = valid && (TomadorViewModel?.Valido ?? true);
                }

                return valid;
            }
        }
    }
}
