/*
 * Edits the monophasic-tax item of an IBS/CBS percentage record. ProjectedAsViewModel wraps each
 * rate from the DTO in a labelled ValorViewModel, fills the classification list from the CST 620
 * set and selects the DTO's classification, then runs the base projection and copies the donation
 * flag. AtualizarDto writes the same values back into a PercentualReformaTributariaDto before
 * handing it to the base class. Informacao builds the one-line CST and classification summary.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Converters;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.TributacoesIs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class TributadoMonofasicaViewModel : SituacaoTributariaReformaTributariaItemViewModel
    {
        public TributadoMonofasicaViewModel(PercentualReformaTributariaDto dto) : base(dto) { }
        public override string Informacao
        {
            get
            {
                // With no tax situation chosen, the summary is an empty string.
                if(!HelperObject.IsNull(SituacaoTributariaDto))
                {
                    // When the codes are numeric, the custom formats pad them with leading zeros,
                    // e.g. 62 shows as 062 and 1 as 000001. If the list or its selected item is
                    // null, the classification part prints as empty text.
                    return $"CST {SituacaoTributariaDto?.Codigo:000} - Classificação: {ClassificacoesTributarias?.ItemSelecionado?.Codigo:000000}";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// These are plain auto-properties, unlike IndicadorDeDoacao, and stay null until
        /// ProjectedAsViewModel assigns them, so AtualizarDto must run only after the projection.
        /// </summary>
        public ValorViewModel AliquotaAdRemIbs { get; set; }
        public ValorViewModel AliquotaAdRemCbs { get; set; }
        public ValorViewModel AliquotaAdRemIbsSujeitoRetencao { get; set; }
        public ValorViewModel AliquotaAdRemCbsSujeitoRetencao { get; set; }
        public ValorViewModel AliquotaAdRemIbsRetidoAnteriormente { get; set; }
        public ValorViewModel AliquotaAdRemCbsRetidoAnteriormente { get; set; }
        public ValorViewModel PercentualDiferimentoImpostoMonofasicoIbs { get; set; }
        public ValorViewModel PercentualDiferimentoImpostoMonofasicoCbs { get; set; }
        public bool IndicadorDeDoacao { get => GetProperty(() => IndicadorDeDoacao); set => SetProperty(() => IndicadorDeDoacao, value); }

        public override void ProjectedAsViewModel()
        {
            AliquotaAdRemIbs = new ValorViewModel(Dto.AliquotaAdRemIbs, "Alíquota ad rem do IBS");
            AliquotaAdRemCbs = new ValorViewModel(Dto.AliquotaAdRemCbs, "Alíquota ad rem do CBS");
            AliquotaAdRemIbsSujeitoRetencao = new ValorViewModel(Dto.AliquotaAdRemIbsSujeitoRetencao, "Alíquota ad rem do IBS sujeito a retenção");
            AliquotaAdRemCbsSujeitoRetencao = new ValorViewModel(Dto.AliquotaAdRemCbsSujeitoRetencao, "Alíquota ad rem do CBS sujeito a retenção");
            AliquotaAdRemIbsRetidoAnteriormente = new ValorViewModel(Dto.AliquotaAdRemIbsRetidoAnteriormente, "Alíquota ad rem do IBS retido anteriormente");
            AliquotaAdRemCbsRetidoAnteriormente = new ValorViewModel(Dto.AliquotaAdRemCbsRetidoAnteriormente, "Alíquota ad rem do CBS retido anteriormente");
            PercentualDiferimentoImpostoMonofasicoIbs = new ValorViewModel(Dto.PercentualDiferimentoImpostoMonofasicoIbs, "Percentual do diferimento imposto monofásico IBS");
            PercentualDiferimentoImpostoMonofasicoCbs = new ValorViewModel(Dto.PercentualDiferimentoImpostoMonofasicoCbs, "Percentual do diferimento imposto monofásico CBS");

            // The list is rebuilt on every projection and holds only the classifications under CST
            // 620.
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST620));
            // Selection is matched by Codigo against the classification stored in the DTO.
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));

            // The rate wrappers and the classification list exist before the base projection runs,
            // and the donation flag is set only after it returns.
            base.ProjectedAsViewModel();

            IndicadorDeDoacao = Dto.IndicadorDeDoacao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // If the generic argument is not a PercentualReformaTributariaDto, the cast yields
            // null and the method returns without writing anything or calling the base.
            var percentual = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(percentual))
            {
                return;
            }

            percentual.AliquotaAdRemIbs = AliquotaAdRemIbs.Valor;
            percentual.AliquotaAdRemCbs = AliquotaAdRemCbs.Valor;
            percentual.AliquotaAdRemIbsSujeitoRetencao = AliquotaAdRemIbsSujeitoRetencao.Valor;
            percentual.AliquotaAdRemCbsSujeitoRetencao = AliquotaAdRemCbsSujeitoRetencao.Valor;
            percentual.AliquotaAdRemCbsRetidoAnteriormente = AliquotaAdRemCbsRetidoAnteriormente.Valor;
            percentual.AliquotaAdRemIbsRetidoAnteriormente = AliquotaAdRemIbsRetidoAnteriormente.Valor;
            percentual.PercentualDiferimentoImpostoMonofasicoIbs = PercentualDiferimentoImpostoMonofasicoIbs.Valor;
            percentual.PercentualDiferimentoImpostoMonofasicoCbs = PercentualDiferimentoImpostoMonofasicoCbs.Valor;
            percentual.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            percentual.IndicadorDeDoacao = IndicadorDeDoacao;

            // The base receives the same DTO object, already holding this item's rates,
            // classification and donation flag.
            base.AtualizarDto(ref percentual);
        }
    }
}
