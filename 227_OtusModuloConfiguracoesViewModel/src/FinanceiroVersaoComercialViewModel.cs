/*
 * Edits the financial settings of a configuration DTO through bindable wrapper properties.
 * ProjectedAsViewModel reads the Dto's Financeiro section into plan-account and cost-center
 * selectors and boolean wrappers. It also asks two local-output sub-view-models, built by the
 * second constructor from client configuration, to project themselves. AtualizarDto walks the same
 * fields in the same order to write the edited values back into a ConfiguracaoDto, and then hands
 * off to the base. It reads each wrapper's Dto, so the wrappers must already be assigned, as
 * ProjectedAsViewModel does, before it is called.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ValidationRules;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Infrastructure.Crosscutting.Config;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class FinanceiroVersaoComercialViewModel : ViewModelDtoBase<MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoDto>
    {
        /// <summary>
        /// Leaves PlanoContaSaidaLocal and CentroCustoSaidaLocal null, so the null-conditional
        /// calls in ProjectedAsViewModel and AtualizarDto simply skip them for an instance built
        /// this way.
        /// </summary>
        public FinanceiroVersaoComercialViewModel()
        {
        }

        /// <summary>
        /// configuracaoClientDto is dereferenced directly, so it must not be null; only its two
        /// local settings may be null.
        /// </summary>
        public FinanceiroVersaoComercialViewModel(MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoDto dto, ConfiguracaoClient configuracaoClientDto)
            : base(dto)
        {
            // When the client has no saved local setting, a fresh one from Criar() is used, so
            // these two sub-view-models always exist after this constructor.
            PlanoContaSaidaLocal = new PlanoContaSaidaLocalViewModel(configuracaoClientDto.ConfiguracaoPlanoContaSaidaLocal ?? ConfiguracaoPlanoContaLocal.Criar());
            CentroCustoSaidaLocal = new CentroCustoSaidaLocalViewModel(configuracaoClientDto.ConfiguracaoCentroCustoSaidaLocal ?? ConfiguracaoCentroCustoLocal.Criar());
        }

        /// <summary>
        /// Each wrapper property is stored through the base's GetProperty/SetProperty pair, keyed
        /// by the property expression, rather than in a backing field.
        /// </summary>
        public SelecaoPlanoContaViewModel PlanoContaEntradaPadrao
        {
            get { return GetProperty(() => PlanoContaEntradaPadrao); }
            set { SetProperty(() => PlanoContaEntradaPadrao, value); }
        }

        public SelecaoCentroCustoViewModel CentroCustoEntradaPadrao
        {
            get { return GetProperty(() => CentroCustoEntradaPadrao); }
            set { SetProperty(() => CentroCustoEntradaPadrao, value); }
        }

        public SelecaoPlanoContaViewModel PlanoContaSaidaPadrao
        {
            get { return GetProperty(() => PlanoContaSaidaPadrao); }
            set { SetProperty(() => PlanoContaSaidaPadrao, value); }
        }

        public SelecaoCentroCustoViewModel CentroCustoSaidaPadrao
        {
            get { return GetProperty(() => CentroCustoSaidaPadrao); }
            set { SetProperty(() => CentroCustoSaidaPadrao, value); }
        }

        public SelecaoPlanoContaViewModel PlanoContaOrigemTransferencia
        {
            get { return GetProperty(() => PlanoContaOrigemTransferencia); }
            set { SetProperty(() => PlanoContaOrigemTransferencia, value); }
        }

        public SelecaoCentroCustoViewModel CentroCustoOrigemTransferencia
        {
            get { return GetProperty(() => CentroCustoOrigemTransferencia); }
            set { SetProperty(() => CentroCustoOrigemTransferencia, value); }
        }

        public SelecaoPlanoContaViewModel PlanoContaDestinoTransferencia
        {
            get { return GetProperty(() => PlanoContaDestinoTransferencia); }
            set { SetProperty(() => PlanoContaDestinoTransferencia, value); }
        }

        public SelecaoCentroCustoViewModel CentroCustoDestinoTransferencia
        {
            get { return GetProperty(() => CentroCustoDestinoTransferencia); }
            set { SetProperty(() => CentroCustoDestinoTransferencia, value); }
        }

        /// <summary>
        /// Boolean options are held as BoleanoViewModel wrappers; AtualizarDto copies their Dto
        /// values back into the matching Financeiro fields.
        /// </summary>
        public BoleanoViewModel EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento
        {
            get { return GetProperty(() => EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento); }
            set { SetProperty(() => EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento, value); }
        }

        public BoleanoViewModel QuitarParcelaAVistaAutomaticamente
        {
            get { return GetProperty(() => QuitarParcelaAVistaAutomaticamente); }
            set { SetProperty(() => QuitarParcelaAVistaAutomaticamente, value); }
        }

        public BoleanoViewModel GerarMovimentacaoFinanceiraCreditoLoja
        {
            get { return GetProperty(() => GerarMovimentacaoFinanceiraCreditoLoja); }
            set { SetProperty(() => GerarMovimentacaoFinanceiraCreditoLoja, value); }
        }

        /// <summary>
        /// The setter is protected, and this class assigns it only in the second constructor.
        /// </summary>
        public PlanoContaSaidaLocalViewModel PlanoContaSaidaLocal { get; protected set; }

        public CentroCustoSaidaLocalViewModel CentroCustoSaidaLocal { get; protected set; }

        /// <summary>
        /// Every call replaces all wrappers with new ones built from the current Dto, so any edits
        /// held in the previous wrappers are discarded. Plan-account selectors all receive one
        /// list-view name and cost-center selectors another.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PlanoContaEntradaPadrao = new SelecaoPlanoContaViewModel(Dto.Financeiro.PlanoContaEntradaPadrao, "PlanoContaListaView");
            CentroCustoEntradaPadrao = new SelecaoCentroCustoViewModel(Dto.Financeiro.CentroCustoEntradaPadrao, "CentroCustoListaView");
            PlanoContaSaidaPadrao = new SelecaoPlanoContaViewModel(Dto.Financeiro.PlanoContaSaidaPadrao, "PlanoContaListaView");
            CentroCustoSaidaPadrao = new SelecaoCentroCustoViewModel(Dto.Financeiro.CentroCustoSaidaPadrao, "CentroCustoListaView");
            PlanoContaOrigemTransferencia = new SelecaoPlanoContaViewModel(Dto.Financeiro.PlanoContaOrigemTransferencia, "PlanoContaListaView");
            CentroCustoOrigemTransferencia = new SelecaoCentroCustoViewModel(Dto.Financeiro.CentroCustoOrigemTransferencia, "CentroCustoListaView");
            PlanoContaDestinoTransferencia = new SelecaoPlanoContaViewModel(Dto.Financeiro.PlanoContaDestinoTransferencia, "PlanoContaListaView");
            CentroCustoDestinoTransferencia = new SelecaoCentroCustoViewModel(Dto.Financeiro.CentroCustoDestinoTransferencia, "CentroCustoListaView");
            EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento = new BoleanoViewModel(Dto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento);
            // The local-output sub-view-models project from the client data they were built with,
            // not from Dto.Financeiro.
            PlanoContaSaidaLocal?.ProjectedAsViewModel();
            CentroCustoSaidaLocal?.ProjectedAsViewModel();
            QuitarParcelaAVistaAutomaticamente = new BoleanoViewModel(Dto.Financeiro.QuitarParcelaAVistaAutomaticamente);
            GerarMovimentacaoFinanceiraCreditoLoja = new BoleanoViewModel(Dto.Financeiro.GerarMovimentacaoFinanceiraCreditoLoja);
        }

        /// <summary>
        /// If dto is not a ConfiguracaoDto, the method returns without writing any field and
        /// without calling the base implementation.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var configuracaoDto = dto as MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoDto;
            if (HelperObject.IsNull(configuracaoDto))
                return;
            configuracaoDto.Financeiro.PlanoContaEntradaPadrao = PlanoContaEntradaPadrao.Dto;
            configuracaoDto.Financeiro.CentroCustoEntradaPadrao = CentroCustoEntradaPadrao.Dto;
            configuracaoDto.Financeiro.PlanoContaSaidaPadrao = PlanoContaSaidaPadrao.Dto;
            configuracaoDto.Financeiro.CentroCustoSaidaPadrao = CentroCustoSaidaPadrao.Dto;
            configuracaoDto.Financeiro.PlanoContaOrigemTransferencia = PlanoContaOrigemTransferencia.Dto;
            configuracaoDto.Financeiro.CentroCustoOrigemTransferencia = CentroCustoOrigemTransferencia.Dto;
            configuracaoDto.Financeiro.PlanoContaDestinoTransferencia = PlanoContaDestinoTransferencia.Dto;
            configuracaoDto.Financeiro.CentroCustoDestinoTransferencia = CentroCustoDestinoTransferencia.Dto;
            configuracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento = EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Dto;
            // The sub-view-models receive the local variable by ref. They write their local
            // settings into the same DTO, but reassigning it would change only this local, which
            // is what base.AtualizarDto then receives, not the caller's dto.
            PlanoContaSaidaLocal?.AtualizarDto(ref configuracaoDto);
            CentroCustoSaidaLocal?.AtualizarDto(ref configuracaoDto);
            configuracaoDto.Financeiro.QuitarParcelaAVistaAutomaticamente = QuitarParcelaAVistaAutomaticamente.Dto;
            configuracaoDto.Financeiro.GerarMovimentacaoFinanceiraCreditoLoja = GerarMovimentacaoFinanceiraCreditoLoja.Dto;
            // The base update runs last, after every financial field has been written.
            base.AtualizarDto(ref configuracaoDto);
        }

        public override bool Valido
        {
            get
            {
                // The view model is reported as valid whatever its wrappers contain.
                return true;
            }
        }
    }
}
