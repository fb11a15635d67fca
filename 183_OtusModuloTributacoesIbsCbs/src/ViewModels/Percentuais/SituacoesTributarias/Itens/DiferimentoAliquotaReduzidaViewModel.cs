/*
 * Extends the fully-taxed item view model for deferral combined with reduced rates. On top of the
 * inherited rate fields, it edits deferral and rate-reduction percentages for IBS UF, IBS
 * município and CBS, plus presumed-credit percentages and a presumed-credit code.
 * ProjectedAsViewModel calls the base projection, wraps each DTO percentage in a titled
 * ValorViewModel, and builds two selection lists: classifications from the CST515 collection and
 * presumed-credit codes, each positioned on the DTO's stored code. AtualizarDto copies every
 * wrapper's Valor and both selections back into the DTO and then calls the base, so it depends on
 * projection having run first.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Crosscutting.Projection;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class DiferimentoAliquotaReduzidaViewModel : TributadoIntegralmenteViewModel
    {
        public DiferimentoAliquotaReduzidaViewModel(PercentualReformaTributariaDto dto) : base(dto)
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

        /// <summary>
        /// These six wrappers are null until ProjectedAsViewModel assigns them; reading Valor
        /// earlier, as AtualizarDto does, would throw.
        /// </summary>
        public ValorViewModel PercentualDiferimentoIbs { get; set; }
        public ValorViewModel PercentualDiferimentoCbs { get; set; }
        public ValorViewModel PercentualDiferimentoIbsMunicipio { get; set; }
        public ValorViewModel PercentualReducaoAliquotaIbs { get; set; }
        public ValorViewModel PercentualReducaoAliquotaCbs { get; set; }
        public ValorViewModel PercentualReducaoAliquotaIbsMunicipio { get; set; }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            PercentualDiferimentoIbs = new ValorViewModel(Dto.PercentualDiferimentoIbs, "% Diferimento IBS UF");
            PercentualDiferimentoIbsMunicipio = new ValorViewModel(Dto.PercentualDiferimentoIbsMunicipio, "% Diferimento IBS Município");
            PercentualDiferimentoCbs = new ValorViewModel(Dto.PercentualDiferimentoCbs, "% Diferimento CBS");
            PercentualReducaoAliquotaIbs = new ValorViewModel(Dto.PercentualReducaoAliquotaIbs, "% Redução alíquota IBS UF");
            PercentualReducaoAliquotaIbsMunicipio = new ValorViewModel(Dto.PercentualReducaoAliquotaIbsMunicipio, "% Redução alíquota IBS Município");
            PercentualReducaoAliquotaCbs = new ValorViewModel(Dto.PercentualReducaoAliquotaCbs, "% Redução alíquota CBS");
            // PercentualCreditoPresumidoIbs and PercentualCreditoPresumidoCbs are inherited.
            // Assigning them after the base call leaves these fresh instances in place, and any
            // OnAlterouValor action registered on earlier instances does not carry over, because
            // new wrappers start with none.
            PercentualCreditoPresumidoIbs = new ValorViewModel(Dto.PercentualCreditoPresumidoIbs, "% Crédito presumido IBS");
            PercentualCreditoPresumidoCbs = new ValorViewModel(Dto.PercentualCreditoPresumidoCbs, "% Crédito presumido CBS");

            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST515));
            // Dto.ClassificacaoTributariaIbsCbs and, below, Dto.CodigoCreditoPresumidoIbsCbs are
            // dereferenced, so both must be non-null when projection runs.
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));

            CodigosCreditoPresumido = new Lista<CodigoCreditoPresumidoIbsCbsDto>();
            CodigosCreditoPresumido.Adicionar(CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto(CodigoCreditoPresumidoIbsCbsValueObjectRepository.CodigoCreditoPresumidoIbsCbs));
            CodigosCreditoPresumido.Posicionar(x => x.Codigo.Equals(Dto.CodigoCreditoPresumidoIbsCbs.Codigo));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(dtoConvertido))
                return;

            // Reads every wrapper's current Valor, so the inherited rate wrappers and the ones
            // created in projection must all exist. For example, a user edit of % Diferimento CBS
            // from 0 to 40 reaches PercentualDiferimentoCbs here as 40.
            dtoConvertido.AliquotaIbsUf = AliquotaIbsUf.Valor;
            dtoConvertido.AliquotaCbs = AliquotaCbs.Valor;
            dtoConvertido.PercentualDiferimentoIbs = PercentualDiferimentoIbs.Valor;
            dtoConvertido.PercentualDiferimentoCbs = PercentualDiferimentoCbs.Valor;
            ((TributacaoBaseDto)dtoConvertido).Percentual = PercentualIcms.Valor;
            dtoConvertido.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            dtoConvertido.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs.Valor;
            dtoConvertido.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs.Valor;
            dtoConvertido.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumido.ItemSelecionado;
            dtoConvertido.AliquotaIbsMunicipio = AliquotaIbsMunicipio.Valor;
            dtoConvertido.PercentualDiferimentoIbsMunicipio = PercentualDiferimentoIbsMunicipio.Valor;
            dtoConvertido.PercentualReducaoAliquotaIbs = PercentualReducaoAliquotaIbs.Valor;
            dtoConvertido.PercentualReducaoAliquotaCbs = PercentualReducaoAliquotaCbs.Valor;
            dtoConvertido.PercentualReducaoAliquotaIbsMunicipio = PercentualReducaoAliquotaIbsMunicipio.Valor;

            // The base receives a ref to the local variable, so it works on the same DTO object
            // already filled above; a reassignment inside it would not reach the caller's
            // variable.
            base.AtualizarDto(ref dtoConvertido);
        }
    }
}
