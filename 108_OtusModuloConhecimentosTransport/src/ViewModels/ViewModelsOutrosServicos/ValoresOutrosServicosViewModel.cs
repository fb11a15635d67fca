/*
 * Specializes the shared values view model for other-services documents. It limits the ICMS tax
 * situation choices to six codes. It also installs the other-services federal tax view model
 * before the base projection runs.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Base;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsOutrosServicos
{
    public class ValoresOutrosServicosViewModel : ValoresViewModel
    {
        #region Construtor

        public ValoresOutrosServicosViewModel(ConhecimentoTransporteEletronicoDto dto) : base(dto)
        {
        }

        #endregion

        /// <summary>
        /// A new list is built on every read. Each code is looked up through
        /// SituacaoTributariaValueObjectService and converted with ToCSTICMS, in the order listed
        /// here.
        /// </summary>
        public override IEnumerable<CSTICMS> ItensSituacoesTributarias => new List<CSTICMS>
        {
            SituacaoTributariaValueObjectService.ObterPorCodigo(SituacaoTributariaCodigo.N00).ToCSTICMS(),
            SituacaoTributariaValueObjectService.ObterPorCodigo(SituacaoTributariaCodigo.N20).ToCSTICMS(),
            SituacaoTributariaValueObjectService.ObterPorCodigo(SituacaoTributariaCodigo.N40).ToCSTICMS(),
            SituacaoTributariaValueObjectService.ObterPorCodigo(SituacaoTributariaCodigo.N41).ToCSTICMS(),
            SituacaoTributariaValueObjectService.ObterPorCodigo(SituacaoTributariaCodigo.N51).ToCSTICMS(),
            SituacaoTributariaValueObjectService.ObterPorCodigo(SituacaoTributariaCodigo.N90).ToCSTICMS()
        };

        #region Classes Parciais

        public override void ProjectedAsViewModel()
        {
            // The federal tax view model is assigned before the base call, so it is already in
            // place while the base projection runs.
            ImpostoFederal = new ImpostoFederalOutrosServicosViewModel(Dto);
            base.ProjectedAsViewModel();
        }

        #endregion
    }
}
