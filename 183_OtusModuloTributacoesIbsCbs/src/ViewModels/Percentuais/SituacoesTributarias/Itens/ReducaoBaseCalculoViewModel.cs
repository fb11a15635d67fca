/*
 * Extends the fully-taxed item view model with IBS and CBS base-reduction percentages and limits
 * the classification choices to the CST222 value-object collection. ProjectedAsViewModel must run
 * first: it calls the base projection, wraps the DTO's two reduction percentages in ValorViewModel
 * instances, and loads and positions the classification list. AtualizarDto then copies the
 * inherited rates, the ICMS percentage, the two reductions and the selected classification into
 * the DTO, and finally hands it to the base.
 */
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class ReducaoBaseCalculoViewModel : TributadoIntegralmenteViewModel
    {
        public ReducaoBaseCalculoViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
        }

        public override string Informacao
        {
            get
            {
                if (!HelperObject.IsNull(SituacaoTributariaDto))
                    return
                        $"CST {SituacaoTributariaDto?.Codigo:000} - Classificação: {ClassificacoesTributarias?.ItemSelecionado?.Codigo:000000}";
                return string.Empty;
            }
        }

        public ValorViewModel PercentualReducaoIbs { get; set; }
        public ValorViewModel PercentualReducaoCbs { get; set; }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // These wrappers start without an OnAlterouValor action, and until this runs the
            // properties are null, so calling AtualizarDto earlier would throw on Valor.
            PercentualReducaoIbs = new ValorViewModel(Dto.PercentualReducaoBaseCalculoIbs, "% Redução base de cálculo IBS");
            PercentualReducaoCbs = new ValorViewModel(Dto.PercentualReducaoBaseCalculoCbs, "% Redução base de cálculo CBS");

            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST222));
            // Requires Dto.ClassificacaoTributariaIbsCbs to be non-null, since its Codigo is read
            // inside the predicate.
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(dtoConvertido))
                return;

            ((TributacaoBaseDto)dtoConvertido).Percentual = PercentualIcms.Valor;
            dtoConvertido.AliquotaIbsUf = AliquotaIbsUf.Valor;
            dtoConvertido.AliquotaCbs = AliquotaCbs.Valor;
            ((TributacaoBaseDto)dtoConvertido).Percentual = PercentualIcms.Valor;
            // Each field is copied from the wrapper's current Valor, so values the user entered
            // since projection replace the DTO's originals.
            dtoConvertido.PercentualReducaoBaseCalculoCbs = PercentualReducaoCbs.Valor;
            dtoConvertido.PercentualReducaoBaseCalculoIbs = PercentualReducaoIbs.Valor;
            dtoConvertido.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;

            base.AtualizarDto(ref dtoConvertido);
        }
    }
}
