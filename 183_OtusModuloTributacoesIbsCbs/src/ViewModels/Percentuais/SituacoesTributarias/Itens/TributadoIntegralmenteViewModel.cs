/*
 * View model for a fully taxed IBS/CBS item. ProjectedAsViewModel wraps each rate and percentage
 * of the PercentualReformaTributariaDto in a ValorViewModel and builds two selectable lists, CST
 * 000 classifications and presumed-credit codes, each positioned on the dto's current code. A
 * change of classification can fill zero IBS UF and CBS rates with defaults unless the dto is
 * marked as saved. AtualizarDto copies the edited values and both selections back into a
 * PercentualReformaTributariaDto before handing it to the base class.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using NClone;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class TributadoIntegralmenteViewModel : SituacaoTributariaReformaTributariaItemViewModel
    {
        public TributadoIntegralmenteViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
        }

        public override string Informacao
        {
            get
            {
                if (HelperObject.IsNotNull(SituacaoTributariaDto))
                {
                    // The format specifiers pad numeric codes with zeros to three and six digits,
                    // so a CST code of 0 shows as "000".
                    return $"CST {SituacaoTributariaDto?.Codigo:000} - Classificação: {ClassificacoesTributarias?.ItemSelecionado?.Codigo:000000}";
                }
                
                return string.Empty;
            }
        }

        public ValorViewModel AliquotaIbsUf { get; set; }

        public ValorViewModel AliquotaIbsMunicipio { get; set; }

        public ValorViewModel AliquotaCbs { get; set; }

        public ValorViewModel PercentualIcms { get; set; }

        public Lista<CodigoCreditoPresumidoIbsCbsDto> CodigosCreditoPresumido
        {
            get { return GetProperty(() => CodigosCreditoPresumido); }
            set
            {
                SetProperty(() => CodigosCreditoPresumido, value);
                // Runs after the new list is stored, so the base cleanup sees the list that was
                // just assigned.
                LimparValoresEscondidosAoAlterarSelecao(value);
            }
        }

        public ValorViewModel PercentualCreditoPresumidoIbs { get; set; }

        public ValorViewModel PercentualCreditoPresumidoCbs { get; set; }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            
            // The rate view models are created before the classification list is positioned, so
            // the selection handler finds them non-null.
            AliquotaIbsUf = new ValorViewModel(Dto.AliquotaIbsUf, "Alíquota IBS UF");
            AliquotaIbsMunicipio = new ValorViewModel(Dto.AliquotaIbsMunicipio, "Alíquota IBS Município");
            AliquotaCbs = new ValorViewModel(Dto.AliquotaCbs, "Alíquota CBS");
            PercentualIcms = new ValorViewModel(Dto.Percentual, "% ICMS progressivo");
            
            PercentualCreditoPresumidoIbs = new ValorViewModel(Dto.PercentualCreditoPresumidoIbs, "% Crédito presumido IBS");
            PercentualCreditoPresumidoCbs = new ValorViewModel(Dto.PercentualCreditoPresumidoCbs, "% Crédito presumido CBS");
            
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            // Only classifications from the CST 000 repository set are offered, matching a fully
            // taxed situation.
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST000));
            ClassificacoesTributarias.AlterouItemSelecionadoEvent += ClassificacoesTributariasOnAlterouItemSelecionadoEvent;
            // The handler is subscribed before positioning, so selecting the dto's stored
            // classification reaches it as well if positioning raises the event.
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
            
            CodigosCreditoPresumido = new Lista<CodigoCreditoPresumidoIbsCbsDto>();
            CodigosCreditoPresumido.Adicionar(CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto(CodigoCreditoPresumidoIbsCbsValueObjectRepository.CodigoCreditoPresumidoIbsCbs));
            CodigosCreditoPresumido.Posicionar(x => x.Codigo.Equals(Dto.CodigoCreditoPresumidoIbsCbs.Codigo));
        }

        /// <summary>
        /// Leaves the rates alone once the dto is marked as saved; otherwise a zero or negative IBS
        /// UF rate becomes 0.1 and a zero or negative CBS rate becomes 0.9, so a rate of -1 ends up
        /// as 0.1.
        /// </summary>
        private void ClassificacoesTributariasOnAlterouItemSelecionadoEvent(object sender, ClassificacaoTributariaIbsCbsDto classificacaoTributariaIbsCbsDto)
        {
            if (HelperObject.IsNotNull(Dto.Gravou) && Dto.Gravou)
            {
                return ;
            }
            
            if (HelperObject.IsNotNull(AliquotaIbsUf) && AliquotaIbsUf.Valor <= decimal.Zero)
            {
                AliquotaIbsUf.Valor = 0.1M;
            }

            if (HelperObject.IsNotNull(AliquotaCbs) && AliquotaCbs.Valor <= decimal.Zero)
            {
                AliquotaCbs.Valor = 0.9M;
            }
        }
        
        protected override System.Collections.Generic.IEnumerable<ValorViewModel> ObterValoresEscondidos()
        {
            // Passes the presumed-credit code list and both presumed-credit percentages to the
            // base helper, which decides which of them count as hidden for the current selection.
            return ObterCreditoPresumidoEscondido(CodigosCreditoPresumido, PercentualCreditoPresumidoIbs, PercentualCreditoPresumidoCbs);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any other dto type is left unchanged, and the base update is skipped for it.
            if (!(dto is PercentualReformaTributariaDto percentualReformaTributariaDto))
            {
                return;
            }
            
            // The IBS UF rate is written as 0 when the selected classification does not show the
            // regular percentage, so an edited 0.1 is stored as 0 in that case.
            percentualReformaTributariaDto.AliquotaIbsUf = !ClassificacoesTributarias.ItemSelecionado.ExibirPercentualRegular ? 0 : AliquotaIbsUf.Valor;
            percentualReformaTributariaDto.AliquotaIbsMunicipio = AliquotaIbsMunicipio.Valor;
            percentualReformaTributariaDto.AliquotaCbs = AliquotaCbs.Valor;
            percentualReformaTributariaDto.Percentual = PercentualIcms.Valor;
            percentualReformaTributariaDto.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs.Valor;
            percentualReformaTributariaDto.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs.Valor;
            percentualReformaTributariaDto.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            percentualReformaTributariaDto.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumido.ItemSelecionado;
            
            // Runs last, after the fields of this item are copied, and receives the cast dto by
            // reference.
            base.AtualizarDto(ref percentualReformaTributariaDto);
        }
    }
}
