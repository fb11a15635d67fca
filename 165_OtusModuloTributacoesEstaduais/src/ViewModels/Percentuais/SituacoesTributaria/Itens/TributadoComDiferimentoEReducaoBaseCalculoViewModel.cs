/*
 * Maps a percentage entry with deferral and a reduced calculation base between PercentualDto and
 * editable wrappers. These cover the base modality combo box, a selectable deferral base type, the
 * ICMS, FCP, base and deferral percentages, and a tax-benefit code. ProjectedAsViewModel must run
 * before AtualizarDto, because the latter dereferences each wrapper it created, and both finish by
 * calling SituacaoTributariaItemViewModel. Informacao adds only the base and deferral percentages
 * to the base summary.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoComDiferimentoEReducaoBaseCalculoViewModel : SituacaoTributariaItemViewModel
    {
        public TributadoComDiferimentoEReducaoBaseCalculoViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Only this class or its subclasses can replace it. It is rebuilt from
        /// Dto.ModalidadeBaseCalculo on every projection and turned back into a DTO by its Dto()
        /// method.
        /// </summary>
        public ModalidadeBaseCalculoComboBoxViewModel ModalidadesBaseCalculo { get; protected set; }

        /// <summary>
        /// Virtual, so a subclass can supply its own wrapper. It reads and writes the DTO's general
        /// Percentual field.
        /// </summary>
        [Valid]
        public virtual ValorIgualOuMaiorQueZero PercentualIcms { get; set; }

        [Valid]
        public ValorViewModel PercentualFundoCombatePobrezaInterno { get; set; }

        [Valid]
        public ValorIgualOuMaiorQueZero PercentualBaseCalculo { get; set; }

        [Valid]
        public ValorIgualOuMaiorQueZero PercentualDiferimento { get; set; }

        /// <summary>
        /// Kept as a plain string through GetProperty/SetProperty rather than in a value wrapper.
        /// It carries no [Valid] attribute and is copied to and from the DTO unchanged.
        /// </summary>
        public string CodigoBeneficioFiscal
        {
            get { return GetProperty(() => CodigoBeneficioFiscal); }
            set { SetProperty(() => CodigoBeneficioFiscal, value); }
        }

        /// <summary>
        /// Filled with every enum pair on projection; on save, its selected Value becomes
        /// Dto.TipoBaseCalculoDiferimento.
        /// </summary>
        public Lista<KeyValuePair<string, TipoBaseCalculoDiferimento>> TiposBaseCalculoDiferimento { get; set; }

        public override string Informacao
        {
            get
            {
                // Example: base "A", base-calculation "60" and deferral "33" give "A - Perc. BC:
                // 60 - Perc. Diferimento: 33". The ICMS and FCP percentages are not shown.
                return HelperObject.IsNull(PercentualBaseCalculo) || HelperObject.IsNull(PercentualDiferimento)
                    ? base.Informacao
                    : string.Format("{0} - Perc. BC: {1} - Perc. Diferimento: {2}", base.Informacao,
                                    PercentualBaseCalculo.Informacao, PercentualDiferimento.Informacao);
            }
        }

        public override void ProjectedAsViewModel()
        {
            // Rebuilt on each projection, so the selection always starts again from the value
            // stored in Dto.
            TiposBaseCalculoDiferimento = new Lista<KeyValuePair<string, TipoBaseCalculoDiferimento>>();
            TiposBaseCalculoDiferimento.Adicionar(HelperEnum.ObterParDeValores<TipoBaseCalculoDiferimento>());
            TiposBaseCalculoDiferimento.Posicionar(x => x.Value == Dto.TipoBaseCalculoDiferimento);

            ModalidadesBaseCalculo = new ModalidadeBaseCalculoComboBoxViewModel(Dto.ModalidadeBaseCalculo);
            PercentualIcms = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.Percentual,
                                                          "Percentual de ICMS");
            PercentualFundoCombatePobrezaInterno = new ValorViewModel(Dto.PercentualFundoCombatePobrezaInterno,
                                                                      "Percentual do FCP");
            PercentualBaseCalculo = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualBaseCalculo,
                                                                 "Percentual da base de cálculo");
            PercentualDiferimento = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualDiferimento,
                                                                 "Percentual do diferimento");
            CodigoBeneficioFiscal = Dto.CodigoBeneficioFiscal;

            // Runs after all local wrappers are set; subclasses assign their own fields before
            // reaching this point.
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoProjetado = dto as PercentualDto;
            if (HelperObject.IsNull(dtoProjetado))
            {
                return;
            }

            // Needs the list built by ProjectedAsViewModel and reads the Value of its current
            // selection.
            dtoProjetado.TipoBaseCalculoDiferimento = TiposBaseCalculoDiferimento.ItemSelecionado.Value;
            dtoProjetado.ModalidadeBaseCalculo = ModalidadesBaseCalculo.Dto();
            dtoProjetado.Percentual = PercentualIcms.Valor;
            dtoProjetado.PercentualFundoCombatePobrezaInterno = PercentualFundoCombatePobrezaInterno.Valor;
            dtoProjetado.PercentualBaseCalculo = PercentualBaseCalculo.Valor;
            dtoProjetado.PercentualDiferimento = PercentualDiferimento.Valor;
            dtoProjetado.CodigoBeneficioFiscal = CodigoBeneficioFiscal;

            // The caller's PercentualDto is passed on through the local reference, so the base
            // fields are set on the same object.
            base.AtualizarDto(ref dtoProjetado);
        }

    }
}
