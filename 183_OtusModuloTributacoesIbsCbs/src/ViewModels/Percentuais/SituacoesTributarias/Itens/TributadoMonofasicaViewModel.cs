/*
 * Lets the user edit one tax situation item that stores a PercentualReformaTributariaDto.
 * ProjectedAsViewModel wraps eight rate and deferral fields of that DTO in labelled ValorViewModel
 * instances. It then fills the classification list from the CST620 set and selects the DTO's saved
 * classification. ObterValoresEscondidos reads the selected classification's flags to hide value
 * pairs, and AtualizarDto copies the values and selection back into a DTO. Both of those read the
 * properties that projection creates, so ProjectedAsViewModel must run first or they dereference
 * nulls.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using System.Collections.Generic;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
	public class TributadoMonofasicaViewModel : SituacaoTributariaReformaTributariaItemViewModel
	{
		public TributadoMonofasicaViewModel(PercentualReformaTributariaDto dto) : base(dto)
		{
		}

        /// <summary>
        /// Returns empty when SituacaoTributariaDto is null. The 000 and 000000 formats zero-pad
        /// numeric codes, so a code of 20 prints as 020. A null selected classification
        /// interpolates as nothing after "Classificação: ".
        /// </summary>
        public override string Informacao =>
            !HelperObject.IsNull(SituacaoTributariaDto)
                    ? $"CST {SituacaoTributariaDto?.Codigo:000} - Classificação: {ClassificacoesTributarias?.ItemSelecionado?.Codigo:000000}"
					: string.Empty;

		public ValorViewModel AliquotaAdRemIbs { get; set; }

		public ValorViewModel AliquotaAdRemCbs { get; set; }

        public ValorViewModel AliquotaAdRemIbsSujeitoRetencao { get; set; }

        public ValorViewModel AliquotaAdRemCbsSujeitoRetencao { get; set; }

        public ValorViewModel AliquotaAdRemIbsRetidoAnteriormente { get; set; }

        public ValorViewModel AliquotaAdRemCbsRetidoAnteriormente { get; set; }

        public ValorViewModel PercentualDiferimentoImpostoMonofasicoIbs { get; set; }

        public ValorViewModel PercentualDiferimentoImpostoMonofasicoCbs { get; set; }

		public override void ProjectedAsViewModel()
		{
            base.ProjectedAsViewModel();

			// Each wrapper pairs the DTO's current value with its screen label, and it is replaced
			// on every projection. AtualizarDto later reads Valor from these instances, so edits
			// made to older instances are not written back.
			AliquotaAdRemIbs = new ValorViewModel(Dto.AliquotaAdRemIbs, "Alíquota ad rem do IBS");
			AliquotaAdRemCbs = new ValorViewModel(Dto.AliquotaAdRemCbs, "Alíquota ad rem do CBS");
			AliquotaAdRemIbsSujeitoRetencao = new ValorViewModel(Dto.AliquotaAdRemIbsSujeitoRetencao, "Alíquota ad rem do IBS sujeito a retenção");
			AliquotaAdRemCbsSujeitoRetencao = new ValorViewModel(Dto.AliquotaAdRemCbsSujeitoRetencao, "Alíquota ad rem do CBS sujeito a retenção");
			AliquotaAdRemIbsRetidoAnteriormente = new ValorViewModel(Dto.AliquotaAdRemIbsRetidoAnteriormente, "Alíquota ad rem do IBS retido anteriormente");
			AliquotaAdRemCbsRetidoAnteriormente = new ValorViewModel(Dto.AliquotaAdRemCbsRetidoAnteriormente, "Alíquota ad rem do CBS retido anteriormente");
			PercentualDiferimentoImpostoMonofasicoIbs = new ValorViewModel(Dto.PercentualDiferimentoImpostoMonofasicoIbs, "% Diferimento imposto monofásico IBS");
			PercentualDiferimentoImpostoMonofasicoCbs = new ValorViewModel(Dto.PercentualDiferimentoImpostoMonofasicoCbs, "% Diferimento imposto monofásico CBS");

            // The list is rebuilt from scratch and filled only from the CST620 set, whatever CST
            // the DTO holds.
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST620));
            // Selects the entry whose code equals the DTO's saved classification, so
            // Dto.ClassificacaoTributariaIbsCbs must not be null here.
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));

            base.ProjectedAsViewModel();
		}

        /// <summary>
        /// Each display flag that is false on the selected classification hides both its IBS and
        /// CBS values. For example, if only ExibirPercentuaisMonofasicaPadrao is true, the other
        /// three pairs, six values in all, are returned. ItemSelecionado must be set, because its
        /// flags are read without a null check.
        /// </summary>
        protected override IEnumerable<ValorViewModel> ObterValoresEscondidos()
        {
            var classificacaoSelecionada = ClassificacoesTributarias.ItemSelecionado;
            var valoresEscondidos = new List<ValorViewModel>();

            if (!classificacaoSelecionada.ExibirPercentuaisMonofasicaPadrao)
                valoresEscondidos.AddRange(new[] { AliquotaAdRemIbs, AliquotaAdRemCbs });
            if (!classificacaoSelecionada.ExibirPercentuaisMonofasicaSujeitaRetencao)
                valoresEscondidos.AddRange(new[] { AliquotaAdRemIbsSujeitoRetencao, AliquotaAdRemCbsSujeitoRetencao });
            if (!classificacaoSelecionada.ExibirPercentuaisMonofasicaRetida)
                valoresEscondidos.AddRange(new[] { AliquotaAdRemIbsRetidoAnteriormente, AliquotaAdRemCbsRetidoAnteriormente });
            if (!classificacaoSelecionada.ExibirPercentuaisMonofasicaDiferimento)
                valoresEscondidos.AddRange(new[] { PercentualDiferimentoImpostoMonofasicoIbs, PercentualDiferimentoImpostoMonofasicoCbs });

            return valoresEscondidos;
        }

        public override void AtualizarDto<T>(ref T dto)
		{
			// Any DTO that is not a PercentualReformaTributariaDto, or that is null, is left
			// untouched.
			if (!(dto is PercentualReformaTributariaDto dtoMonofasica) || HelperObject.IsNull(dtoMonofasica))
				return;

			dtoMonofasica.AliquotaAdRemIbs = AliquotaAdRemIbs.Valor;
			dtoMonofasica.AliquotaAdRemCbs = AliquotaAdRemCbs.Valor;
            dtoMonofasica.AliquotaAdRemIbsSujeitoRetencao = AliquotaAdRemIbsSujeitoRetencao.Valor;
            dtoMonofasica.AliquotaAdRemCbsSujeitoRetencao = AliquotaAdRemCbsSujeitoRetencao.Valor;
			dtoMonofasica.AliquotaAdRemCbsRetidoAnteriormente = AliquotaAdRemCbsRetidoAnteriormente.Valor;
			dtoMonofasica.AliquotaAdRemIbsRetidoAnteriormente = AliquotaAdRemIbsRetidoAnteriormente.Valor;
			dtoMonofasica.PercentualDiferimentoImpostoMonofasicoIbs = PercentualDiferimentoImpostoMonofasicoIbs.Valor;
			dtoMonofasica.PercentualDiferimentoImpostoMonofasicoCbs = PercentualDiferimentoImpostoMonofasicoCbs.Valor;
            // Writes back whichever classification is currently selected in the list, which may
            // differ from the one the DTO was loaded with.
            dtoMonofasica.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;

			// The base class receives the same object, so its fields are added to the values just
			// written.
			base.AtualizarDto(ref dtoMonofasica);
		}
	}
}
