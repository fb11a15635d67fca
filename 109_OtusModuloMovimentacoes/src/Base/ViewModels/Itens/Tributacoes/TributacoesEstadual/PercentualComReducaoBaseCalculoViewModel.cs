/*
 * Lets a screen edit an ICMS row whose calculation base is reduced, keeping a PercentualDto in
 * step. ProjectedAsViewModel loads values from Dto and builds two motive combos, one for ICMS
 * relief and one for ICMS ST relief, and subscribes to their selection events. Each new selection
 * enables or clears the matching relief amount. AtualizarDto writes the edited values, the derived
 * reduction percentage and both motives back to the Dto before the base class runs. Dispose
 * detaches the handlers and disposes both combos.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualComReducaoBaseCalculoViewModel : PercentualTributadoViewModel
    {
        #region construtor

        public PercentualComReducaoBaseCalculoViewModel(PercentualDto dto) : base(dto)
        {
        }

        #endregion

        #region propriedades

        /// <summary>
        /// Share of the base that is kept. Its callback copies it into Dto, and AtualizarDto
        /// derives the reduction percentage from it.
        /// </summary>
        public decimal PercentualBaseCalculo
        {
            get { return GetProperty(() => PercentualBaseCalculo); }
            set
            {
                SetProperty(() => PercentualBaseCalculo, value,
                    () =>
                    {
                        Dto.PercentualBaseCalculo = PercentualBaseCalculo;
                    });
            }
        }

        /// <summary>
        /// Forced to zero whenever the selected ICMS motive has Codigo 0.
        /// </summary>
        public decimal ValorICMSDesonerado
        {
            get { return GetProperty(() => ValorICMSDesonerado); }
            set
            {
                SetProperty(() => ValorICMSDesonerado, value, () =>
                {
                    Dto.ValorICMSDesonerado = ValorICMSDesonerado;
                });
            }
        }

        public bool PodeInformarValorICMSDesonerado
        {
            get { return GetProperty(() => PodeInformarValorICMSDesonerado); }
            set { SetProperty(() => PodeInformarValorICMSDesonerado, value); }
        }

        /// <summary>
        /// Built in ProjectedAsViewModel, which must run before AtualizarDto or Dispose, since both
        /// use it without a null check.
        /// </summary>
        public MotivoDesoneracaoIcmsComboBoxViewModel MotivoDesoneracaoIcms { get; set; }

        #region icmssub

        public MotivoDesoneracaoIcmsSubstituicaoTributariaComboBoxViewModel MotivoDesoneracaoIcmsSt { get; set; }
        /// <summary>
        /// Copied into Dto.ValorICMSStDesonerado and controlled by the ST motive in the same way.
        /// </summary>
        public decimal ValorICMSDesoneradoSt
        {
            get { return GetProperty(() => ValorICMSDesoneradoSt); }
            set
            {
                SetProperty(() => ValorICMSDesoneradoSt, value, () =>
                {
                    Dto.ValorICMSStDesonerado = ValorICMSDesoneradoSt;
                });
            }
        }

        public bool PodeInformarValorICMSDesoneradoSt
        {
            get { return GetProperty(() => PodeInformarValorICMSDesoneradoSt); }
            set { SetProperty(() => PodeInformarValorICMSDesoneradoSt, value); }
        }
        #endregion


        #endregion

        #region metodos

        /// <summary>
        /// The combo must exist before the check reads ItemSelecionado. The stored relief is loaded
        /// first so that a loaded motive with Codigo 0 clears it. The same steps repeat for ST, and
        /// the base projection runs last.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            MotivoDesoneracaoIcms = new MotivoDesoneracaoIcmsComboBoxViewModel(Dto.MotivoDesoneracaoIcms, Dto.SituacaoTributaria);
            MotivoDesoneracaoIcms.AlterouItemSelecionadoEvent += MotivoDesoneracaoIcmsOnAlterouItemSelecionadoEvent;

            PercentualBaseCalculo = Dto.PercentualBaseCalculo;
            ValorICMSDesonerado = Dto.ValorICMSDesonerado;
            VerificarAlteracaoValorIcmsDesonerado(MotivoDesoneracaoIcms.ItemSelecionado);


            PodeInformarValorICMSDesonerado = !MotivoDesoneracaoIcms.ItemSelecionado.Codigo.Equals(0);

            MotivoDesoneracaoIcmsSt = new MotivoDesoneracaoIcmsSubstituicaoTributariaComboBoxViewModel(Dto.MotivoDesoneracaoIcmsSt, Dto.SituacaoTributaria);
            MotivoDesoneracaoIcmsSt.AlterouItemSelecionadoEvent += MotivoDesoneracaoIcmsStOnAlterouItemSelecionadoEvent;

            ValorICMSDesoneradoSt = Dto.ValorICMSStDesonerado;
            VerificarAlteracaoValorIcmsDesoneradoSt(MotivoDesoneracaoIcmsSt.ItemSelecionado);


            PodeInformarValorICMSDesoneradoSt = !MotivoDesoneracaoIcmsSt.ItemSelecionado.Codigo.Equals(0);


            base.ProjectedAsViewModel();

        }

        private void MotivoDesoneracaoIcmsOnAlterouItemSelecionadoEvent(object sender, MotivoDesoneracaoICMS motivoDesoneracaoIcms)
        {
            VerificarAlteracaoValorIcmsDesonerado(motivoDesoneracaoIcms);
        }

        /// <summary>
        /// Example: selecting a motive with Codigo 0 sets PodeInformarValorICMSDesonerado to false
        /// and ValorICMSDesonerado to 0, which its callback writes into Dto. A non-zero Codigo
        /// enables entry and keeps the amount.
        /// </summary>
        private void VerificarAlteracaoValorIcmsDesonerado(MotivoDesoneracaoICMS motivoDesoneracaoIcms)
        {
            PodeInformarValorICMSDesonerado = !motivoDesoneracaoIcms.Codigo.Equals(0);
            if (!PodeInformarValorICMSDesonerado)
                ValorICMSDesonerado = decimal.Zero;

        }

        /// <summary>
        /// ST counterpart of the ICMS handler, applying the same rule to ValorICMSDesoneradoSt.
        /// </summary>
        private void MotivoDesoneracaoIcmsStOnAlterouItemSelecionadoEvent(object sender, MotivoDesoneracaoICMS motivoDesoneracaoIcmsSt)
        {
            VerificarAlteracaoValorIcmsDesoneradoSt(motivoDesoneracaoIcmsSt);
        }

        private void VerificarAlteracaoValorIcmsDesoneradoSt(MotivoDesoneracaoICMS motivoDesoneracaoIcmsSt)
        {
            PodeInformarValorICMSDesoneradoSt = !motivoDesoneracaoIcmsSt.Codigo.Equals(0);
            if (!PodeInformarValorICMSDesoneradoSt)
                ValorICMSDesoneradoSt = decimal.Zero;

        }

        /// <summary>
        /// A dto that is not a PercentualDto is left untouched, base fields included.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as PercentualDto;

            if (dtoConvertido == null) return;

            dtoConvertido.ValorICMSDesonerado = ValorICMSDesonerado;
            dtoConvertido.ValorICMSStDesonerado = ValorICMSDesoneradoSt;
            dtoConvertido.PercentualBaseCalculo = PercentualBaseCalculo;
            // Complement of the kept share: a PercentualBaseCalculo of 70 gives a
            // PercentualReducaoBaseCalculo of 30.
            dtoConvertido.PercentualReducaoBaseCalculo = 100M - PercentualBaseCalculo;
            dtoConvertido.MotivoDesoneracaoIcms = MotivoDesoneracaoIcms.Dto();
            dtoConvertido.MotivoDesoneracaoIcmsSt = MotivoDesoneracaoIcmsSt.Dto();
            base.AtualizarDto(ref dtoConvertido);
        }

        /// <summary>
        /// Removing the handlers first drops the combos' references to this view model, and
        /// base.Dispose runs last.
        /// </summary>
        public override void Dispose()
        {
            MotivoDesoneracaoIcms.AlterouItemSelecionadoEvent -= MotivoDesoneracaoIcmsOnAlterouItemSelecionadoEvent;
            MotivoDesoneracaoIcmsSt.AlterouItemSelecionadoEvent -= MotivoDesoneracaoIcmsStOnAlterouItemSelecionadoEvent;

            MotivoDesoneracaoIcms.Dispose();
            MotivoDesoneracaoIcmsSt.Dispose();
            base.Dispose();
        }

        #endregion
    }
}
