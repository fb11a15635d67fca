/*
 * Edits one percentage entry for the CST220 classification set on top of
 * TributadoIntegralmenteViewModel. It adds a classification list to the inherited rate fields and
 * copies the rates and the selection back into the DTO before the base writes its own part.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using NClone;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class AliquotaFixaViewModel : TributadoIntegralmenteViewModel
    {
        public AliquotaFixaViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
        }
        public override string Informacao => !HelperObject.IsNull(SituacaoTributariaDto) ?
        $"CST {SituacaoTributariaDto?.Codigo:000} - Classificação: {ClassificacoesTributarias?.ItemSelecionado?.Codigo:000000}" : string.Empty;

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // A new list is built on every projection, so any earlier selection held by this view
            // model is discarded and restored from the code stored on the DTO.
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST220));
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
        }
      
        public override void AtualizarDto<T>(ref T dto)
        {
            // A dto that is null or not a PercentualReformaTributariaDto makes the method return
            // without touching it and without calling the base.
            var dtoLocal = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(dtoLocal))
            {
                return;
            }
            // These inherited ValorViewModel fields are dereferenced directly, so they must
            // already exist when this runs.
            dtoLocal.Percentual = PercentualIcms.Valor;
            dtoLocal.AliquotaIbsUf = AliquotaIbsUf.Valor;
            dtoLocal.AliquotaCbs = AliquotaCbs.Valor;
            dtoLocal.Percentual = PercentualIcms.Valor;
            dtoLocal.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            base.AtualizarDto(ref dtoLocal);
        }
    }
}
