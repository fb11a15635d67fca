/*
 * Turns the financial section of a configuration DTO into editable wrapper objects and later
 * copies their values back into a DTO. ProjectedAsViewModel reads Dto.Financeiro and builds one
 * wrapper per setting: decimals, integers, a combo box, booleans, email and WhatsApp template
 * selections, a default contract observation, and a list of status options. It then runs the base
 * class projection. AtualizarDto goes the other way, writing each wrapper's Dto into
 * ConfiguracaoDto.Financeiro before handing the same object to the base class.
 * ProjectedAsViewModel has to run before AtualizarDto, because the wrapper properties stay null
 * until the projection assigns them, and AtualizarDto reads .Dto from every one of them.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;
using BoleanoViewModel = Otus.Infraestrutura.ViewModels.Tipos.BoleanoViewModel;
using ComboBoxViewModel = Otus.Infraestrutura.ViewModels.Tipos.ComboBoxViewModel;
using DecimalViewModel = Otus.Modulo.Configuracoes.ViewModels.Tipos.DecimalViewModel;
using InteiroDto = MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto;
using InteiroViewModel = Otus.Modulo.Configuracoes.ViewModels.Tipos.InteiroViewModel;
using TextoViewModel = Otus.Infraestrutura.ViewModels.Tipos.TextoViewModel;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    /// <summary>
    /// Extends FinanceiroVersaoComercialViewModel with more financial settings and chains both
    /// projection and write-back to it. Because of that chaining, this class's settings and the
    /// inherited ones travel through the same ConfiguracaoDto instance.
    /// </summary>
    public class FinanceiroVersaoGerencialViewModel : FinanceiroVersaoComercialViewModel
    {
        /// <summary>
        /// Leaves every property declared here unassigned, so ProjectedAsViewModel must be called
        /// before the properties are read or AtualizarDto is used.
        /// </summary>
        public FinanceiroVersaoGerencialViewModel()
        {
        }

        /// <summary>
        /// Only passes the configuration DTO and client settings on to the base constructor and
        /// does no extra work here.
        /// </summary>
        public FinanceiroVersaoGerencialViewModel(ConfiguracaoDto dto, ConfiguracaoClient configuracaoClientDto) :
            base(dto, configuracaoClientDto)
        {
        }

        #region Interface

        /// <summary>
        /// Like every property in this region, it is stored and read through the inherited
        /// GetProperty/SetProperty helpers, with an expression that names the property itself, and
        /// it holds null until ProjectedAsViewModel sets it.
        /// </summary>
        public DecimalViewModel PercentualJuro
        {
            get { return GetProperty(() => PercentualJuro); }
            set { SetProperty(() => PercentualJuro, value); }
        }

        /// <summary>
        /// Built from Dto.Financeiro.PercentualMulta and written back to the same field in
        /// AtualizarDto.
        /// </summary>
        public DecimalViewModel PercentualMulta
        {
            get { return GetProperty(() => PercentualMulta); }
            set { SetProperty(() => PercentualMulta, value); }
        }

        /// <summary>
        /// Wraps the integer DiasCarenciaJuroMulta. Its Dto is copied back unchanged, so any range
        /// checking has to be done in the wrapper or elsewhere.
        /// </summary>
        public InteiroViewModel DiasCarenciaJuroMulta
        {
            get { return GetProperty(() => DiasCarenciaJuroMulta); }
            set { SetProperty(() => DiasCarenciaJuroMulta, value); }
        }

        /// <summary>
        /// The combo box wrapper is built from the stored TipoCalculoJuro and returns it through
        /// its Dto property.
        /// </summary>
        public ComboBoxViewModel TipoCalculoJuro
        {
            get { return GetProperty(() => TipoCalculoJuro); }
            set { SetProperty(() => TipoCalculoJuro, value); }
        }

        /// <summary>
        /// The first of four email template selections. All four are built with the same list view
        /// name, "EmailModeloListaView", and with mostrarPesquisar set to true.
        /// </summary>
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto>
            ModeloEmailRecibo
        {
            get { return GetProperty(() => ModeloEmailRecibo); }
            set { SetProperty(() => ModeloEmailRecibo, value); }
        }

        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto>
            ModeloEmailBoleto
        {
            get { return GetProperty(() => ModeloEmailBoleto); }
            set { SetProperty(() => ModeloEmailBoleto, value); }
        }

        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto>
            ModeloEmailCobrancaInadimplente
        {
            get { return GetProperty(() => ModeloEmailCobrancaInadimplente); }
            set { SetProperty(() => ModeloEmailCobrancaInadimplente, value); }
        }

        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto>
            ModeloEmailCobrancaAdimplente
        {
            get { return GetProperty(() => ModeloEmailCobrancaAdimplente); }
            set
            {
                SetProperty(() => ModeloEmailCobrancaAdimplente, value);
            }
        }

        /// <summary>
        /// Printing and attachment options come next, each one a boolean wrapper built with an
        /// empty second constructor argument.
        /// </summary>
        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel ImprimirRecibo40Colunas
        {
            get { return GetProperty(() => ImprimirRecibo40Colunas); }
            set { SetProperty(() => ImprimirRecibo40Colunas, value); }
        }

        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel ImprimirUmReciboPorDocumentoQuitado
        {
            get { return GetProperty(() => ImprimirUmReciboPorDocumentoQuitado); }
            set { SetProperty(() => ImprimirUmReciboPorDocumentoQuitado, value); }
        }

        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel ImprimirCarne40Colunas
        {
            get { return GetProperty(() => ImprimirCarne40Colunas); }
            set { SetProperty(() => ImprimirCarne40Colunas, value); }
        }

        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel ImprimirSaldoDevedorRecibo
        {
            get { return GetProperty(() => ImprimirSaldoDevedorRecibo); }
            set { SetProperty(() => ImprimirSaldoDevedorRecibo, value); }
        }

        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel AnexarBoletoEmailAdimplenteInadimplente
        {
            get { return GetProperty(() => AnexarBoletoEmailAdimplenteInadimplente); }
            set
            {
                SetProperty(() => AnexarBoletoEmailAdimplenteInadimplente, value);
            }
        }

        /// <summary>
        /// Holds every Situacao value. Only the Codigo of the selected item is saved, as
        /// OpcaoSituacaoPadrao.
        /// </summary>
        public Lista<Situacao> OpcoesSituacaoPadrao
        {
            get { return GetProperty(() => OpcoesSituacaoPadrao); }
            set { SetProperty(() => OpcoesSituacaoPadrao, value); }
        }

        /// <summary>
        /// Boolean wrapper for UtilizarDataQuitacaoAoEstornar, copied one-to-one between the DTO
        /// and this view model.
        /// </summary>
        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel UtilizarDataQuitacaoAoEstornar
        {
            get { return GetProperty(() => UtilizarDataQuitacaoAoEstornar); }
            set
            {
                SetProperty(() => UtilizarDataQuitacaoAoEstornar, value);
            }
        }

        /// <summary>
        /// The first of four WhatsApp message template selections. All of them share the
        /// "MensagemWhatsappModeloListaView" list view name.
        /// </summary>
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto>
            ModeloMensagemRecibo
        {
            get { return GetProperty(() => ModeloMensagemRecibo); }
            set { SetProperty(() => ModeloMensagemRecibo, value); }
        }

        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto>
            ModeloMensagemBoleto
        {
            get { return GetProperty(() => ModeloMensagemBoleto); }
            set { SetProperty(() => ModeloMensagemBoleto, value); }
        }

        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto>
            ModeloMensagemCobrancaInadimplente
        {
            get { return GetProperty(() => ModeloMensagemCobrancaInadimplente); }
            set
            {
                SetProperty(() => ModeloMensagemCobrancaInadimplente, value);
            }
        }

        public SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto>
            ModeloMensagemCobrancaAdimplente
        {
            get { return GetProperty(() => ModeloMensagemCobrancaAdimplente); }
            set
            {
                SetProperty(() => ModeloMensagemCobrancaAdimplente, value);
            }
        }

        /// <summary>
        /// Selection for the default contract observation, using the ObservacaoDadoAdicionalDto
        /// type and its own list view name.
        /// </summary>
        public SelecaoViewModel<MelriRa.Application.Main.Dto.Movimentacoes.ObservacaoDadoAdicionalDto>
            ObservacaoContratoPadrao
        {
            get { return GetProperty(() => ObservacaoContratoPadrao); }
            set { SetProperty(() => ObservacaoContratoPadrao, value); }
        }

        /// <summary>
        /// Boolean wrapper for EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado,
        /// projected and written back like the other booleans.
        /// </summary>
        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel
            EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado
        {
            get { return GetProperty(() => EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado); }
            set
            {
                SetProperty(() => EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado, value);
            }
        }

        #endregion

        /// <summary>
        /// Builds a fresh wrapper for every setting on each call, replacing any previous instances.
        /// Edits made in the old wrappers are lost unless AtualizarDto ran first.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PercentualJuro = new DecimalViewModel(Dto.Financeiro.PercentualJuro);
            PercentualMulta = new DecimalViewModel(Dto.Financeiro.PercentualMulta);

            // The integer and combo box wrappers take the current DTO value plus an empty string,
            // the same pattern the boolean wrappers below use.
            DiasCarenciaJuroMulta = new InteiroViewModel(Dto.Financeiro.DiasCarenciaJuroMulta, "");
            TipoCalculoJuro = new ComboBoxViewModel(Dto.Financeiro.TipoCalculoJuro, "");
            // Each selection is built with the stored DTO value, a list view name and
            // mostrarPesquisar: true. Renaming the view means changing all four email
            // constructions.
            ModeloEmailRecibo =
                new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto>(
                    Dto.Financeiro.ModeloEmailRecibo, "EmailModeloListaView", mostrarPesquisar: true);
            ModeloEmailBoleto =
                new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto>(
                    Dto.Financeiro.ModeloEmailBoleto, "EmailModeloListaView", mostrarPesquisar: true);
            ModeloEmailCobrancaInadimplente =
                new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto>(
                    Dto.Financeiro.ModeloEmailCobrancaInadimplente, "EmailModeloListaView", mostrarPesquisar: true);
            ModeloEmailCobrancaAdimplente =
                new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo.EmailModeloDto>(
                    Dto.Financeiro.ModeloEmailCobrancaAdimplente, "EmailModeloListaView", mostrarPesquisar: true);
            // Each boolean wrapper is seeded directly from the matching Dto.Financeiro field.
            ImprimirRecibo40Colunas = new Infraestrutura.ViewModels.Tipos.BoleanoViewModel(
                Dto.Financeiro.ImprimirRecibo40Colunas, "");
            ImprimirUmReciboPorDocumentoQuitado = new Infraestrutura.ViewModels.Tipos.BoleanoViewModel(
                Dto.Financeiro.ImprimirUmReciboPorDocumentoQuitado, "");
            ImprimirCarne40Colunas = new Infraestrutura.ViewModels.Tipos.BoleanoViewModel(
                Dto.Financeiro.ImprimirCarne40Colunas, "");
            ImprimirSaldoDevedorRecibo = new Infraestrutura.ViewModels.Tipos.BoleanoViewModel(
                Dto.Financeiro.ImprimirSaldoDevedorRecibo, "");
            AnexarBoletoEmailAdimplenteInadimplente = new Infraestrutura.ViewModels.Tipos.BoleanoViewModel(
                Dto.Financeiro.AnexarBoletoEmailAdimplenteInadimplente, "");

            // Builds a new list, fills it with every Situacao from ValueObjectService, and then
            // positions it on the stored code. For example, a stored OpcaoSituacaoPadrao.Valor of
            // 2 selects the Situacao whose Codigo is 2. AtualizarDto later reads
            // ItemSelecionado.Codigo from this list.
            OpcoesSituacaoPadrao = new Lista<Situacao>();
            OpcoesSituacaoPadrao.Adicionar(ValueObjectService<Situacao, SituacaoValueObjectRepository>.ObterTodos());
            OpcoesSituacaoPadrao.Posicionar(x => x.Codigo == Dto.Financeiro.OpcaoSituacaoPadrao.Valor);

            UtilizarDataQuitacaoAoEstornar = new Infraestrutura.ViewModels.Tipos.BoleanoViewModel(
                Dto.Financeiro.UtilizarDataQuitacaoAoEstornar, "");
            // Same construction as the email selections, but typed to MensagemWhatsappModeloDto
            // and pointing at the WhatsApp template list view.
            ModeloMensagemRecibo =
                new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.
                    MensagemWhatsappModeloDto>(Dto.Financeiro.ModeloMensagemRecibo, "MensagemWhatsappModeloListaView",
                    mostrarPesquisar: true);
            ModeloMensagemBoleto =
                new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.
                    MensagemWhatsappModeloDto>(Dto.Financeiro.ModeloMensagemBoleto, "MensagemWhatsappModeloListaView",
                    mostrarPesquisar: true);
            ModeloMensagemCobrancaInadimplente =
                new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.
                    MensagemWhatsappModeloDto>(Dto.Financeiro.ModeloMensagemCobrancaInadimplente,
                    "MensagemWhatsappModeloListaView", mostrarPesquisar: true);
            ModeloMensagemCobrancaAdimplente =
                new SelecaoViewModel<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.
                    MensagemWhatsappModeloDto>(Dto.Financeiro.ModeloMensagemCobrancaAdimplente,
                    "MensagemWhatsappModeloListaView", mostrarPesquisar: true);
            // The observation selection uses "ObservacaoDadoAdicionalListaView" and also has
            // search enabled.
            ObservacaoContratoPadrao =
                new SelecaoViewModel<MelriRa.Application.Main.Dto.Movimentacoes.ObservacaoDadoAdicionalDto>(
                    Dto.Financeiro.ObservacaoContratoPadrao, "ObservacaoDadoAdicionalListaView",
                    mostrarPesquisar: true);

            EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado =
                new Infraestrutura.ViewModels.Tipos.BoleanoViewModel(
                    Dto.Financeiro.EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado, "");

            // The base projection is called last, after every property of this class has been
            // assigned.
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// Writes the wrapper values back into dto. If dto is null or is not a ConfiguracaoDto, the
        /// cast yields null and the method returns without writing anything, including the base
        /// class fields.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var configuracao = dto as ConfiguracaoDto;

            // This single check covers both a null input and an input of the wrong type, because
            // the "as" cast returns null in either case.
            if (HelperObject.IsNull(configuracao))
            {
                return;
            }

            // Each line copies one wrapper's Dto into a different Financeiro field, so the order
            // of these assignments does not change the result.
            configuracao.Financeiro.PercentualMulta = PercentualMulta.Dto;
            configuracao.Financeiro.PercentualJuro = PercentualJuro.Dto;
            configuracao.Financeiro.DiasCarenciaJuroMulta = DiasCarenciaJuroMulta.Dto;
            configuracao.Financeiro.TipoCalculoJuro = TipoCalculoJuro.Dto;
            configuracao.Financeiro.ModeloEmailRecibo = ModeloEmailRecibo.Dto;
            configuracao.Financeiro.ModeloEmailBoleto = ModeloEmailBoleto.Dto;
            
            // These four planning and cost-center defaults come from properties declared outside
            // this class. They are copied here before the base write-back runs.
            configuracao.Financeiro.PlanoContaEntradaPadrao = PlanoContaEntradaPadrao.Dto;
            configuracao.Financeiro.CentroCustoEntradaPadrao = CentroCustoEntradaPadrao.Dto;
            configuracao.Financeiro.PlanoContaSaidaPadrao = PlanoContaSaidaPadrao.Dto;
            configuracao.Financeiro.CentroCustoSaidaPadrao = CentroCustoSaidaPadrao.Dto; 
            
            configuracao.Financeiro.ModeloEmailCobrancaInadimplente = ModeloEmailCobrancaInadimplente.Dto;
            configuracao.Financeiro.ModeloEmailCobrancaAdimplente = ModeloEmailCobrancaAdimplente.Dto;
            configuracao.Financeiro.ImprimirRecibo40Colunas = ImprimirRecibo40Colunas.Dto;
            configuracao.Financeiro.ImprimirUmReciboPorDocumentoQuitado = ImprimirUmReciboPorDocumentoQuitado.Dto;
            configuracao.Financeiro.ImprimirCarne40Colunas = ImprimirCarne40Colunas.Dto;
            configuracao.Financeiro.ImprimirSaldoDevedorRecibo = ImprimirSaldoDevedorRecibo.Dto;
            configuracao.Financeiro.AnexarBoletoEmailAdimplenteInadimplente = AnexarBoletoEmailAdimplenteInadimplente.Dto;
            // Wraps the selected Situacao's Codigo in a new InteiroDto. For example, selecting the
            // item with Codigo 3 stores Valor = 3. The list must have a selected item, because
            // ItemSelecionado is dereferenced directly.
            configuracao.Financeiro.OpcaoSituacaoPadrao =
                new InteiroDto() { Valor = OpcoesSituacaoPadrao.ItemSelecionado.Codigo };
            configuracao.Financeiro.UtilizarDataQuitacaoAoEstornar = UtilizarDataQuitacaoAoEstornar.Dto;

            // The WhatsApp templates are written back in a different order from their projection,
            // which is harmless because each assignment targets its own field.
            configuracao.Financeiro.ModeloMensagemCobrancaInadimplente = ModeloMensagemCobrancaInadimplente.Dto;
            configuracao.Financeiro.ModeloMensagemCobrancaAdimplente = ModeloMensagemCobrancaAdimplente.Dto;
            configuracao.Financeiro.ModeloMensagemRecibo = ModeloMensagemRecibo.Dto;
            configuracao.Financeiro.ModeloMensagemBoleto = ModeloMensagemBoleto.Dto;

            // Saves the selected default contract observation as its ObservacaoDadoAdicionalDto.
            configuracao.Financeiro.ObservacaoContratoPadrao = ObservacaoContratoPadrao.Dto;
          
            configuracao.Financeiro.EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado = EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado.Dto;

            // Passes the local configuracao by ref. If the base method reassigns the reference,
            // only this local changes and the caller's dto does not; field changes still reach the
            // caller, because both refer to the same object.
            base.AtualizarDto(ref configuracao);
        }
    }
}
