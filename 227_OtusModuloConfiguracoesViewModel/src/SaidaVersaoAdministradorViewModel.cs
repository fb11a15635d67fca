/*
 * Holds the administrator-level output settings as bindable wrapper view models, extending the
 * gerencial variant. ProjectedAsViewModel builds each wrapper from Dto.Saida, from option lists on
 * Dto, and from the local offline configuration read by ConfiguracaoOffline.Carregar. AtualizarDto
 * later copies the wrapper values back into a ConfiguracaoDto and writes the offline settings
 * again through ConfiguracaoOffline's builder. The freight-mode combo raises a selection event
 * that this class handles; ProjectedAsViewModel subscribes to it and Dispose unsubscribes, so
 * ProjectedAsViewModel must run before Dispose. Both overrides set up or copy this class's own
 * values first and only then call the base method.
 */
using System.Collections.Generic;
using System.Linq;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Rejeicoes;
using MelriRa.Infrastructure.Crosscutting.Model.TiposAmbiente;
using MelriRa.Infrastructure.Crosscutting.Model.TiposEmissao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using System.Linq.Expressions;
using System.Windows;
using ConfiguracaoDto = MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoDto;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    /// <summary>
    /// Adds order, freight, MDF-e, offline NFC-e, messaging and consumption-ticket settings on top
    /// of the gerencial settings. All wrapper properties stay null until ProjectedAsViewModel
    /// assigns them, so nothing here may be read before that call.
    /// </summary>
    public class SaidaVersaoAdministradorViewModel : SaidaVersaoGerencialViewModel
    {
        /// <summary>
        /// Passes both arguments to the base constructor and keeps no state of its own. Building
        /// the wrappers is left to ProjectedAsViewModel.
        /// </summary>
        public SaidaVersaoAdministradorViewModel(ConfiguracaoDto dto, ConfiguracaoClient configuracaoClientDto)
            : base(dto, configuracaoClientDto)
        { }

        /// <summary>
        /// Like every wrapper property in this class, the value lives in the base class's property
        /// store and is read and written through GetProperty and SetProperty, keyed by the property
        /// expression.
        /// </summary>
        public SelecaoViewModel<EmailModeloDto> ModeloEmailOrcamento
        {
            get { return GetProperty(() => ModeloEmailOrcamento); }
            set { SetProperty(() => ModeloEmailOrcamento, value); }
        }

        public TextoViewModel MensagemRodapeOrcamento
        {
            get { return GetProperty(() => MensagemRodapeOrcamento); }
            set { SetProperty(() => MensagemRodapeOrcamento, value); }
        }

        /// <summary>
        /// The selected account is persisted only by its Descricao text, both when it is read in
        /// ProjectedAsViewModel and when it is written in AtualizarDto.
        /// </summary>
        public Lista<ContaDto> OpcoesContasPadrao
        {
            get { return GetProperty(() => OpcoesContasPadrao); }
            set { SetProperty(() => OpcoesContasPadrao, value); }
        }

        public Lista<EspeciePagamentoDto> OpcoesEspeciesPadrao
        {
            get { return GetProperty(() => OpcoesEspeciesPadrao); }
            set { SetProperty(() => OpcoesEspeciesPadrao, value); }
        }

        public ComboBoxViewModel ModalidadeFretePadrao
        {
            get { return GetProperty(() => ModalidadeFretePadrao); }
            set { SetProperty(() => ModalidadeFretePadrao, value); }
        }

        /// <summary>
        /// Runs on every selection change of the freight-mode combo and ignores both arguments,
        /// reading the combo's current item instead. When the selected code is 9, the transporter's
        /// reference and description are cleared so no carrier is kept. The visibility property is
        /// then raised because it is computed and would not refresh on its own.
        /// </summary>
        private void ComboBoxOnAlterouItemSelecionadoEvent(object sender, CodigoDescricaoDto codigoDescricaoDto)
        {
            if (ModalidadeFretePadrao.ComboBox.ItemSelecionado.Codigo == 9)
            {
                // SEM FRETE
                TransportadoraPadrao.Referencia = string.Empty;
                TransportadoraPadrao.DescricaoReferencia = null;
            }
            RaisePropertyChanged(() => TransportadoraPadraoVisivel);
        }

        /// <summary>
        /// Computed on each read and never stored. Bindings see a new value only when the freight
        /// handler raises its change, so the handler and this expression must use the same code.
        /// </summary>
        public bool TransportadoraPadraoVisivel => ModalidadeFretePadrao.ComboBox.ItemSelecionado.Codigo != 9;

        /// <summary>
        /// Declared with the base selection type but assigned a SelecaoValidacaoViewModel in
        /// ProjectedAsViewModel, so the transporter-type validation applies to whatever is chosen
        /// here.
        /// </summary>
        public SelecaoViewModel<PessoaDto> TransportadoraPadrao
        {
            get { return GetProperty(() => TransportadoraPadrao); }
            set { SetProperty(() => TransportadoraPadrao, value); }
        }

        public SelecaoMunicipioViewModel MunicipioCarregamentoPadraoMdfe
        {
            get { return GetProperty(() => MunicipioCarregamentoPadraoMdfe); }
            // This is the only setter here that passes a callback. It raises Valido, so replacing
            // the municipality wrapper makes bindings re-read the overall validity.
            set { SetProperty(() => MunicipioCarregamentoPadraoMdfe, value, () => RaisePropertyChanged(() => Valido)); }
        }

        public Lista<NaturezaOperacaoDto> OpcoesNaturezasOperacaoPadrao
        {
            get { return GetProperty(() => OpcoesNaturezasOperacaoPadrao); }
            set { SetProperty(() => OpcoesNaturezasOperacaoPadrao, value); }
        }

        public BoleanoViewModel CriarAgendamentoParaPrevisaoEntregaDavOs
        {
            get { return GetProperty(() => CriarAgendamentoParaPrevisaoEntregaDavOs); }
            set { SetProperty(() => CriarAgendamentoParaPrevisaoEntregaDavOs, value); }
        }

        public InteiroViewModel ValidadePadraoOrcamento
        {
            get { return GetProperty(() => ValidadePadraoOrcamento); }
            set { SetProperty(() => ValidadePadraoOrcamento, value); }
        }

        public InteiroViewModel DiasPrazoPadraoDavDavOs
        {
            get { return GetProperty(() => DiasPrazoPadraoDavDavOs); }
            set { SetProperty(() => DiasPrazoPadraoDavDavOs, value); }
        }

        /// <summary>
        /// This wrapper and the next four are not backed by Dto.Saida. They are filled from
        /// ConfiguracaoOffline and written back through its builder. The series is capped at 3
        /// characters when it is built.
        /// </summary>
        public TextoMaxLenghtViewModel SerieNumeracaoNotaFiscalConsumidorEletronicaOffline
        {
            get { return GetProperty(() => SerieNumeracaoNotaFiscalConsumidorEletronicaOffline); }
            set { SetProperty(() => SerieNumeracaoNotaFiscalConsumidorEletronicaOffline, value); }
        }

        public InteiroViewModel SequenciaNumeracaoNotaFiscalConsumidorEletronicaOffline
        {
            get { return GetProperty(() => SequenciaNumeracaoNotaFiscalConsumidorEletronicaOffline); }
            set { SetProperty(() => SequenciaNumeracaoNotaFiscalConsumidorEletronicaOffline, value); }
        }

        public ComboBoxViewModel TipoEmissaoNotaFiscalConsumidorEletronicaOffline
        {
            get { return GetProperty(() => TipoEmissaoNotaFiscalConsumidorEletronicaOffline); }
            set { SetProperty(() => TipoEmissaoNotaFiscalConsumidorEletronicaOffline, value); }
        }

        public ComboBoxViewModel TipoAmbienteNotaFiscalConsumidorEletronicaOffline
        {
            get { return GetProperty(() => TipoAmbienteNotaFiscalConsumidorEletronicaOffline); }
            set { SetProperty(() => TipoAmbienteNotaFiscalConsumidorEletronicaOffline, value); }
        }

        public BoleanoViewModel TransmitirNotaFiscalConsumidorEletronicaOfflineEmContingenciaAutomaticamente
        {
            get { return GetProperty(() => TransmitirNotaFiscalConsumidorEletronicaOfflineEmContingenciaAutomaticamente); }
            set { SetProperty(() => TransmitirNotaFiscalConsumidorEletronicaOfflineEmContingenciaAutomaticamente, value); }
        }

        public SelecaoViewModel<MensagemWhatsappModeloDto> ModeloMensagemOrcamento
        {
            get { return GetProperty(() => ModeloMensagemOrcamento); }
            set { SetProperty(() => ModeloMensagemOrcamento, value); }
        }

        public SelecaoViewModel<MensagemWhatsappModeloDto> ModeloMensagemPreVenda
        {
            get { return GetProperty(() => ModeloMensagemPreVenda); }
            set { SetProperty(() => ModeloMensagemPreVenda, value); }
        }

        public BoleanoViewModel EnviarBoletoCTeNoMesmoEmail
        {
            get { return GetProperty(() => EnviarBoletoCTeNoMesmoEmail); }
            set { SetProperty(() => EnviarBoletoCTeNoMesmoEmail, value); }
        }

        public BoleanoViewModel ImprimirImagemProdutoOrcamento
        {
            get { return GetProperty(() => ImprimirImagemProdutoOrcamento); }
            set { SetProperty(() => ImprimirImagemProdutoOrcamento, value); }
        }

        public BoleanoViewModel UtilizarValidacaoTicketConsumo
        {
            get { return GetProperty(() => UtilizarValidacaoTicketConsumo); }
            set { SetProperty(() => UtilizarValidacaoTicketConsumo, value); }
        }

        public InteiroViewModel DiasValidadeTicketConsumo
        {
            get { return GetProperty(() => DiasValidadeTicketConsumo); }
            set { SetProperty(() => DiasValidadeTicketConsumo, value); }
        }

        public HoraViewModel HoraFinalValidadeTicketConsumo
        {
            get { return GetProperty(() => HoraFinalValidadeTicketConsumo); }
            set { SetProperty(() => HoraFinalValidadeTicketConsumo, value); }
        }

        public BoleanoViewModel UtilizarFuncionalidadeSegmentacaoItensOrcamento
        {
            get { return GetProperty(() => UtilizarFuncionalidadeSegmentacaoItensOrcamento); }
            set { SetProperty(() => UtilizarFuncionalidadeSegmentacaoItensOrcamento, value); }
        }

        /// <summary>
        /// Builds every wrapper in turn. Each default that is stored as description text selects a
        /// matching list item, or the first item when the text is empty. The freight handler is
        /// attached here, and the base projection runs last.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            ModeloEmailOrcamento = new SelecaoViewModel<EmailModeloDto>(Dto.Saida.ModeloEmailOrcamento, "EmailModeloListaView");
            ModeloMensagemOrcamento = new SelecaoViewModel<MensagemWhatsappModeloDto>(Dto.Saida.ModeloMensagemOrcamento, "MensagemWhatsappModeloListaView");
            MensagemRodapeOrcamento = new TextoViewModel(Dto.Saida.MensagemRodapeOrcamento);
            OpcoesNaturezasOperacaoPadrao = new Lista<NaturezaOperacaoDto>();
            // Only natures of operation flagged IsSaida are offered as defaults.
            OpcoesNaturezasOperacaoPadrao.Adicionar(Dto.OpcoesNaturezaOperacao.Where(x => x.IsSaida));
            // The saved default is a description, matched with string.Equals, which is ordinal and
            // case-sensitive. For example, a saved "Venda" selects only an item whose Descricao is
            // exactly "Venda". An empty or null value falls back to the first item.
            if (!string.IsNullOrEmpty(Dto.Saida.NaturezaOperacaoPadrao.Valor))
                OpcoesNaturezasOperacaoPadrao.Posicionar(x => x.Descricao.Equals(Dto.Saida.NaturezaOperacaoPadrao.Valor));
            else
                OpcoesNaturezasOperacaoPadrao.PosicionarNoPrimeiro();
            OpcoesContasPadrao = new Lista<ContaDto>();
            OpcoesContasPadrao.Adicionar(Dto.OpcoesContas);
            if (!string.IsNullOrEmpty(Dto.Saida.ContaPadrao.Valor))
                OpcoesContasPadrao.Posicionar(x => x.Descricao.Equals(Dto.Saida.ContaPadrao.Valor));
            else
                OpcoesContasPadrao.PosicionarNoPrimeiro();
            OpcoesEspeciesPadrao = new Lista<EspeciePagamentoDto>();
            // Sorts the species by receipt code, then keeps only codes 1, 6 and 8 and concatenates
            // them in that order. For example, input codes [8, 1, 3, 6] give [1, 6, 8], and code 3
            // is dropped. Entries that share a code keep their source order because OrderBy is
            // stable.
            var opcoes = Dto.OpcoesEspecies.OrderBy(x => x.EspecieRecebimento.Codigo).ToListEmptyWhenNull();
            var opcoesDinheiro = opcoes.Where(x => x.EspecieRecebimento.Codigo == 1).ToList();
            var opcoesCartao = opcoes.Where(x => x.EspecieRecebimento.Codigo == 6).ToList();
            var opcoesCrediario = opcoes.Where(x => x.EspecieRecebimento.Codigo == 8).ToList();
            OpcoesEspeciesPadrao.Adicionar(opcoesDinheiro.Concat(opcoesCartao).Concat(opcoesCrediario));
            if (!string.IsNullOrEmpty(Dto.Saida.EspeciePagamentoPadrao.Valor))
                OpcoesEspeciesPadrao.Posicionar(x => x.Descricao.Equals(Dto.Saida.EspeciePagamentoPadrao.Valor));
            else
                OpcoesEspeciesPadrao.PosicionarNoPrimeiro();
            // The freight combo is built from Dto.Saida. Its selection event is then hooked so
            // that choosing code 9 clears the transporter.
            ModalidadeFretePadrao = new ComboBoxViewModel(Dto.Saida.ModalidadeFretePadrao);
            ModalidadeFretePadrao.ComboBox.AlterouItemSelecionadoEvent += ComboBoxOnAlterouItemSelecionadoEvent;
            // The validator accepts a person only when its Transportadora is not a
            // TransportadoraDtoNull instance. Otherwise it shows the given message, and it passes
            // TipoPessoaCadastro.Transportadora along to the selection.
            TransportadoraPadrao = new SelecaoValidacaoViewModel<PessoaDto>(Dto.Saida.TransportadoraPadrao, "PessoaListaView",
                new ValidateParameterPessoa<PessoaDto>(x => !x.Transportadora.Is<TransportadoraDtoNull>(), "Selecione uma pessoa do tipo 'Transportadora'!", TipoPessoaCadastro.Transportadora));
            MunicipioCarregamentoPadraoMdfe = new SelecaoMunicipioViewModel(Dto.Saida.MunicipioCarregamentoPadraoMdfe, "MunicipioListaView");
            CriarAgendamentoParaPrevisaoEntregaDavOs = new BoleanoViewModel(Dto.Saida.CriarAgendamentoParaPrevisaoEntregaDavOs);
            ValidadePadraoOrcamento = new InteiroViewModel(Dto.Saida.ValidadePadraoOrcamento);
            DiasPrazoPadraoDavDavOs = new InteiroViewModel(Dto.Saida.DiasPrazoPadraoDavDavOs);
            // The offline configuration is loaded once and feeds the series, sequence, emission
            // type, environment and automatic-contingency wrappers.
            var configuracaoOffline = ConfiguracaoOffline.Carregar();
            // The series becomes a text field titled "Série", with the stored value and a maximum
            // length of 3.
            SerieNumeracaoNotaFiscalConsumidorEletronicaOffline = new TextoMaxLenghtViewModel(new TextoDto { Titulo = "Série", Valor = configuracaoOffline.Serie }, 3);
            SequenciaNumeracaoNotaFiscalConsumidorEletronicaOffline = new InteiroViewModel(new InteiroDto { Titulo = "Sequência", Valor = configuracaoOffline.Sequencia });
            var opcoesTiposEmissao = new List<CodigoDescricaoDto>();
            // Copies each TiposEmissao entry into a new CodigoDescricaoDto for the combo. Valor
            // then preselects the stored emission type from the offline configuration.
            opcoesTiposEmissao.AddRange(TiposEmissao.Dados.Select(x => new CodigoDescricaoDto { Codigo = x.Codigo, Descricao = x.Descricao }));
            TipoEmissaoNotaFiscalConsumidorEletronicaOffline = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Tipo de emissão", Opcoes = opcoesTiposEmissao, Valor = configuracaoOffline.TipoEmissaoNotaFiscalConsumidorEletronicaOffline });
            var opcoesTipoAmbientes = new List<CodigoDescricaoDto>();
            // Same projection as for emission types, applied to TiposAmbiente, with the stored
            // environment preselected.
            opcoesTipoAmbientes.AddRange(TiposAmbiente.Dados.Select(x => new CodigoDescricaoDto { Codigo = x.Codigo, Descricao = x.Descricao }));
            TipoAmbienteNotaFiscalConsumidorEletronicaOffline = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Tipo de ambiente", Opcoes = opcoesTipoAmbientes, Valor = configuracaoOffline.TipoAmbienteNotaFiscalConsumidorEletronicaOffline });
            // The hint text lists the known rejections joined by "/". For example, entries "A" and
            // "B" render as "A/B" after the "** Rejeições:" label.
            TransmitirNotaFiscalConsumidorEletronicaOfflineEmContingenciaAutomaticamente = new BoleanoViewModel(
                new BoleanoDto
                {
                    Titulo = "Transmitir em contingência em caso de falha ou ocorrência das rejeições abaixo **",
                    Valor = configuracaoOffline.TransmitirNotaFiscalConsumidorEletronicaOfflineEmContingenciaAutomaticamente
                },
                "* Função disponível se o tipo de emissão estiver definido como 'Emissão normal'" + $"\n** Rejeições: {string.Join("/", Rejeicoes.RejeicoesConhecidas.ToArray())}");
            // The boolean is built with a two-line hint that is shown beside the option.
            EnviarBoletoCTeNoMesmoEmail = new BoleanoViewModel(
                Dto.Saida.EnviarBoletoCTeNoMesmoEmail,
                "* Função não suportada quando a pessoa possui endereço eletrônico de cobrança\n** Modelo de e-mail para boletos será ignorado");
            ImprimirImagemProdutoOrcamento = new BoleanoViewModel(Dto.Saida.ImprimirImagemProdutoOrcamento, "* Função não disponível para impresso padrão PAF-ECF, formato reduzido e 40 colunas");
            UtilizarValidacaoTicketConsumo = new BoleanoViewModel(Dto.Saida.UtilizarValidacaoTicketConsumo);
            DiasValidadeTicketConsumo = new InteiroViewModel(Dto.Saida.DiasValidadeTicketConsumo);
            HoraFinalValidadeTicketConsumo = new HoraViewModel(Dto.Saida.HoraFinalValidadeTicketConsumo);
            ModeloMensagemPreVenda = new SelecaoViewModel<MensagemWhatsappModeloDto>(Dto.Saida.ModeloMensagemPreVenda, "MensagemWhatsappModeloListaView");
            UtilizarFuncionalidadeSegmentacaoItensOrcamento = new BoleanoViewModel(Dto.Saida.UtilizarFuncionalidadeSegmentacaoItensOrcamento);

            // Runs after this class's own wrappers exist, so base work can rely on them.
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// Copies every wrapper value into the given DTO's Saida section, saves the offline
        /// configuration as a side effect, and then lets the base class copy its own fields.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            // The as cast yields null for a null or non-ConfiguracaoDto argument. In that case the
            // method returns before writing anything, including the offline configuration and the
            // base fields.
            var dtoEntity = dto as ConfiguracaoDto;
            if (dtoEntity.IsNull())
                return;

            dtoEntity.Saida.ModeloEmailOrcamento = ModeloEmailOrcamento.Dto;
            dtoEntity.Saida.ModeloMensagemOrcamento = ModeloMensagemOrcamento.Dto;
            dtoEntity.Saida.MensagemRodapeOrcamento = MensagemRodapeOrcamento.Dto;
            // Each of these three defaults is stored as a new TextoDto that carries only Valor,
            // the selected item's Descricao. This is the text that ProjectedAsViewModel matches on
            // the next load.
            dtoEntity.Saida.NaturezaOperacaoPadrao = new TextoDto { Valor = OpcoesNaturezasOperacaoPadrao.ItemSelecionado.Descricao };
            dtoEntity.Saida.ContaPadrao = new TextoDto { Valor = OpcoesContasPadrao.ItemSelecionado.Descricao };
            dtoEntity.Saida.EspeciePagamentoPadrao = new TextoDto { Valor = OpcoesEspeciesPadrao.ItemSelecionado.Descricao };
            dtoEntity.Saida.ModalidadeFretePadrao = ModalidadeFretePadrao.Dto;
            dtoEntity.Saida.TransportadoraPadrao = TransportadoraPadrao.Dto;
            dtoEntity.Saida.MunicipioCarregamentoPadraoMdfe = MunicipioCarregamentoPadraoMdfe.Dto;
            dtoEntity.Saida.CriarAgendamentoParaPrevisaoEntregaDavOs = CriarAgendamentoParaPrevisaoEntregaDavOs.Dto;
            dtoEntity.Saida.ValidadePadraoOrcamento = ValidadePadraoOrcamento.Dto;
            dtoEntity.Saida.DiasPrazoPadraoDavDavOs = DiasPrazoPadraoDavDavOs.Dto;
            dtoEntity.Saida.EnviarBoletoCTeNoMesmoEmail = EnviarBoletoCTeNoMesmoEmail.Dto;
            dtoEntity.Saida.ImprimirImagemProdutoOrcamento = ImprimirImagemProdutoOrcamento.Dto;
            dtoEntity.Saida.UtilizarValidacaoTicketConsumo = UtilizarValidacaoTicketConsumo.Dto;
            dtoEntity.Saida.DiasValidadeTicketConsumo = DiasValidadeTicketConsumo.Dto;
            dtoEntity.Saida.HoraFinalValidadeTicketConsumo = HoraFinalValidadeTicketConsumo.Dto;
            dtoEntity.Saida.UtilizarFuncionalidadeSegmentacaoItensOrcamento = UtilizarFuncionalidadeSegmentacaoItensOrcamento.Dto;

            // Builds a new offline configuration from Criar and saves it on every call. It
            // combines this view's series, sequence, contingency, emission type and environment
            // values with NFe values from ConfiguracaoServidorDto and with the two access keys
            // from the general configuration's Geral section. The series and sequence are read
            // from each wrapper's Valor, while the emission type and environment are read from
            // each wrapper's Dto.Valor.
            ConfiguracaoOffline.Criar()
                .ComSequencia(SequenciaNumeracaoNotaFiscalConsumidorEletronicaOffline.Valor)
                .ComSerie(SerieNumeracaoNotaFiscalConsumidorEletronicaOffline.Valor)
                .ComCSCCodigoSegurancaContribuinteNFCe(ConfiguracaoServidorDto.NFe.CSCCodigoSegurancaContribuinteNFCe.Valor)
                .ComIdentificadorCSCNFCe(ConfiguracaoServidorDto.NFe.IdentificadorCSCNFCe.Valor)
                .ComCertificadoDigitalNFeThumbPrint(ConfiguracaoServidorDto.NFe.CertificadoDigitalNFeThumbPrint.Valor)
                .ComGerarNovosCodigosPagamentoNt2020006(ConfiguracaoServidorDto.NFe.GerarNovosCodigosPagamentoNt2020006)
                .ComGerarQRVersao3Nt2025001(ConfiguracaoServidorDto.NFe.GerarQRVersao3Nt2025001)
                .ComGerarCamposReferenteReformaTributariaConsumo(ConfiguracaoServidorDto.NFe.GerarCamposReferenteReformaTributariaConsumo)
                .ComTransmitirNotaFiscalConsumidorEletronicaOfflineEmContingenciaAutomaticamente(TransmitirNotaFiscalConsumidorEletronicaOfflineEmContingenciaAutomaticamente.Valor)
                .ComTipoEmissaoNotaFiscalConsumidorEletronicaOffline(TipoEmissaoNotaFiscalConsumidorEletronicaOffline.Dto.Valor)
                .ComTipoAmbienteNotaFiscalConsumidorEletronicaOffline(TipoAmbienteNotaFiscalConsumidorEletronicaOffline.Dto.Valor)
                .ComAccessKeyShipay(Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.AccessKeyShipay.Valor)
                .ComSecretKeyShipay(Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.SecretKeyShipay.Valor)
                .Salvar();

            // This is assigned after the offline save, but it only touches Saida, so that ordering
            // does not affect what is saved.
            dtoEntity.Saida.ModeloMensagemPreVenda = ModeloMensagemPreVenda.Dto;

            // Hands over the cast local by ref, so the base class fills the same ConfiguracaoDto
            // instance that the lines above wrote into.
            base.AtualizarDto(ref dtoEntity);
        }

        /// <summary>
        /// Detaches the freight handler so the combo no longer holds a reference back to this view
        /// model. This needs ModalidadeFretePadrao to have been assigned by ProjectedAsViewModel
        /// first.
        /// </summary>
        public override void Dispose()
        {
            ModalidadeFretePadrao.ComboBox.AlterouItemSelecionadoEvent -= ComboBoxOnAlterouItemSelecionadoEvent;
            base.Dispose();
        }
    }
}
