/*
 * Backs the editing of an ICMS substitution-tax row. It loads a PercentualDto's percentages and
 * its computed ST and poverty-fund amounts. Only when the Dto's SituacaoTributaria.Codigo is 30
 * does it also load an ICMS relief motive and amount. Several setters copy their value into Dto at
 * once, while the rest reach a Dto only through AtualizarDto. Totalizar refreshes the computed
 * amounts from a given PercentualDto, and AtualizarDto writes everything back, zeroing relief and
 * substituting an empty motive when relief does not apply.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualSubstituicaoTributariaViewModel : ViewModelDtoBase<PercentualDto>, IPercentualViewModel, ICodigoEspecificadorSubstituicaoTributaria
    {
        #region construtor

        public PercentualSubstituicaoTributariaViewModel(PercentualDto dto) : base(dto)
        {
        }

        #endregion

        #region propriedades

        /// <summary>
        /// Setters that pass a callback to SetProperty, like this one, copy the new value into the
        /// matching Dto field. PercentualIcms maps to Dto.Percentual.
        /// </summary>
        public decimal PercentualBaseCalculoSt
        {
            get { return GetProperty(() => PercentualBaseCalculoSt); }
            set
            {
                SetProperty(() => PercentualBaseCalculoSt, value, () =>
                {
                    Dto.PercentualBaseCalculoSt = PercentualBaseCalculoSt;

                });
            }
        }

        public decimal ValorBaseCalculoSt
        {
            get { return GetProperty(() => ValorBaseCalculoSt); }
            set
            {
                SetProperty(() => ValorBaseCalculoSt, value, () =>
                {
                    Dto.ValorBaseCalculoSt = ValorBaseCalculoSt;
                });
            }
        }

        public decimal ValorSt
        {
            get { return GetProperty(() => ValorSt); }
            set
            {
                SetProperty(() => ValorSt, value, () =>
                {
                    Dto.ValorSt = ValorSt;

                });
            }
        }

        public decimal PercentualInterno
        {
            get { return GetProperty(() => PercentualInterno); }
            set
            {
                SetProperty(() => PercentualInterno, value, () =>
                {
                    Dto.PercentualInterno = PercentualInterno;

                });
            }
        }

        public decimal PercentualMva
        {
            get { return GetProperty(() => PercentualMva); }
            set
            {
                SetProperty(() => PercentualMva, value, () =>
                {
                    Dto.PercentualMva = PercentualMva;

                });
            }
        }

        public string CodigoEspecificadorSubstituicaoTributaria
        {
            get { return GetProperty(() => CodigoEspecificadorSubstituicaoTributaria); }
            set { SetProperty(() => CodigoEspecificadorSubstituicaoTributaria, value); }
        }

        /// <summary>
        /// This property and the other poverty-fund properties below pass no callback, so Dto sees
        /// their values only when AtualizarDto runs.
        /// </summary>
        public decimal PercentualFundoCombatePobrezaStInterno
        {
            get { return GetProperty(() => PercentualFundoCombatePobrezaStInterno); }
            set
            {
                SetProperty(() => PercentualFundoCombatePobrezaStInterno, value);
            }
        }

        public decimal ValorFundoCombatePobrezaStInterno
        {
            get { return GetProperty(() => ValorFundoCombatePobrezaStInterno); }
            set { SetProperty(() => ValorFundoCombatePobrezaStInterno, value); }
        }

        public decimal PercentualIcms
        {
            get { return GetProperty(() => PercentualIcms); }
            set
            {
                SetProperty(() => PercentualIcms, value, () =>
                {
                    Dto.Percentual = PercentualIcms;
                });
            }
        }

        public decimal ValorBaseCalculoFundoCombatePobrezaStInterno
        {
            get { return GetProperty(() => ValorBaseCalculoFundoCombatePobrezaStInterno); }
            set { SetProperty(() => ValorBaseCalculoFundoCombatePobrezaStInterno, value); }
        }

        /// <summary>
        /// Plain auto-property that does not go through GetProperty or SetProperty like the others.
        /// </summary>
        public TipoBaseCalculoFcpSt TipoBaseCalculoFcpSt { get; set; }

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
        /// Stays null unless PodeMostrarDesoneracaoIcms was true during ProjectedAsViewModel.
        /// AtualizarDto covers the null case with ?. and ??.
        /// </summary>
        public MotivoDesoneracaoIcmsComboBoxViewModel MotivoDesoneracaoIcms { get; set; }

        /// <summary>
        /// Evaluated on each read from the Dto's current SituacaoTributaria, so it follows later
        /// changes to that Dto. Any Codigo other than 30 hides relief.
        /// </summary>
        public bool PodeMostrarDesoneracaoIcms => Dto.SituacaoTributaria.Codigo.Equals(30);
        #endregion

        #region metodos

        /// <summary>
        /// Copies each Dto value into its property; any callback only writes back the value just
        /// read. Only for code 30 is the motive combo built and subscribed. The stored relief is
        /// loaded before the check, so a motive with Codigo 0 clears it.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PercentualBaseCalculoSt = Dto.PercentualBaseCalculoSt;
            PercentualInterno = Dto.PercentualInterno;
            PercentualMva = Dto.PercentualMva;
            PercentualFundoCombatePobrezaStInterno = Dto.PercentualFundoCombatePobrezaStInterno;
            PercentualIcms = Dto.Percentual;
            ValorBaseCalculoSt = Dto.ValorBaseCalculoSt;
            ValorSt = Dto.ValorSt;
            ValorFundoCombatePobrezaStInterno = Dto.ValorFundoCombatePobrezaStInterno;
            ValorBaseCalculoFundoCombatePobrezaStInterno = Dto.ValorBaseCalculoFundoCombatePobrezaStInterno;
            TipoBaseCalculoFcpSt = Dto.TipoBaseCalculoFcpSt;
            if (PodeMostrarDesoneracaoIcms)
            {
                MotivoDesoneracaoIcms = new MotivoDesoneracaoIcmsComboBoxViewModel(Dto.MotivoDesoneracaoIcms, Dto.SituacaoTributaria);
                MotivoDesoneracaoIcms.AlterouItemSelecionadoEvent += MotivoDesoneracaoIcmsOnAlterouItemSelecionadoEvent;
                ValorICMSDesonerado = Dto.ValorICMSDesonerado;
                VerificarAlteracaoValorIcmsDesonerado(MotivoDesoneracaoIcms.ItemSelecionado);
            }
        }

        private void MotivoDesoneracaoIcmsOnAlterouItemSelecionadoEvent(object sender, MotivoDesoneracaoICMS motivoDesoneracaoIcms)
        {
            VerificarAlteracaoValorIcmsDesonerado(motivoDesoneracaoIcms);
        }

        /// <summary>
        /// Example: selecting a motive with Codigo 0 disables entry and sets ValorICMSDesonerado to
        /// 0, which its callback copies into Dto. A non-zero Codigo enables entry without touching
        /// the amount.
        /// </summary>
        private void VerificarAlteracaoValorIcmsDesonerado(MotivoDesoneracaoICMS motivoDesoneracaoIcms)
        {
            PodeInformarValorICMSDesonerado = !motivoDesoneracaoIcms.Codigo.Equals(0);
            if (!PodeInformarValorICMSDesonerado)
                ValorICMSDesonerado = decimal.Zero;

        }

        /// <summary>
        /// Returns without writing when dto is not a PercentualDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as PercentualDto;

            if (dtoConvertido.IsNull()) return;

            dtoConvertido.PercentualBaseCalculoSt = PercentualBaseCalculoSt;
            dtoConvertido.ValorBaseCalculoSt = ValorBaseCalculoSt;
            dtoConvertido.ValorSt = ValorSt;
            dtoConvertido.PercentualInterno = PercentualInterno;
            dtoConvertido.Percentual = PercentualIcms;

            dtoConvertido.PercentualMva = PercentualMva;
            dtoConvertido.PercentualFundoCombatePobrezaStInterno = PercentualFundoCombatePobrezaStInterno;
            dtoConvertido.ValorFundoCombatePobrezaStInterno = ValorFundoCombatePobrezaStInterno;
            dtoConvertido.ValorBaseCalculoFundoCombatePobrezaStInterno = ValorBaseCalculoFundoCombatePobrezaStInterno;
            dtoConvertido.TipoBaseCalculoFcpSt = TipoBaseCalculoFcpSt;
            // With any SituacaoTributaria code other than 30, relief is written as 0 whatever the
            // view model holds.
            dtoConvertido.ValorICMSDesonerado = PodeMostrarDesoneracaoIcms ? ValorICMSDesonerado : decimal.Zero;

            // When no combo was built, the motive becomes a new CodigoDescricaoDto instead of
            // null.
            dtoConvertido.MotivoDesoneracaoIcms = MotivoDesoneracaoIcms?.Dto() ?? new CodigoDescricaoDto();


            // The base class writes last, after this level's fields.
            base.AtualizarDto(ref dtoConvertido);
        }

        /// <summary>
        /// Refreshes only the computed amounts, not the percentages.
        /// ValorFundoCombatePobrezaStInterno has no callback, so it reaches Dto only through
        /// AtualizarDto. ValorICMSDesonerado is copied even when relief is hidden and is zeroed
        /// later by AtualizarDto. Subclasses override this method to add their own totals and then
        /// call it.
        /// </summary>
        public virtual void Totalizar(PercentualDto percentualDto)
        {
            ValorBaseCalculoSt = percentualDto.ValorBaseCalculoSt;
            ValorSt = percentualDto.ValorSt;
            ValorFundoCombatePobrezaStInterno = percentualDto.ValorFundoCombatePobrezaStInterno;
            ValorICMSDesonerado = percentualDto.ValorICMSDesonerado;
        }

        #endregion

    }
}
