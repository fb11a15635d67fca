/*
 * Models a sale still being built at the point of sale: items, customer, seller, discounts,
 * payments and the emitter's counters. It writes itself to a repository through Salvar after most
 * changes. The constructor wires repositories and the emitter service first, reads the emitter's
 * counters, loads ledger and interest defaults from DadosSistema, and saves. Efetivar(tipo) turns
 * the document into the Movimentacao that matches the emitter type, stores it, calls DeleteAll on
 * the pre-document repository and notifies the emitter. ProcessarPromocoesScanntech applies
 * Scanntech promotion discounts to items by barcode group and pushes each discount to the emitter.
 */
using Akka.Util.Internal;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Enum.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.TermoCompromisso;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates.Scanntech;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class PreDocumentoFiscal : EntityBase, IPreDocumentoFiscal
    {
        /// <summary>
        /// Not persisted to BSON. Only SetarPagamentos fills it, and Troco and Efetivar(tipo) read
        /// it.
        /// </summary>
        [BsonIgnore]
        public IEnumerable<ItemPagamentoViewModel> Pagamentos { get; protected set; } = new List<ItemPagamentoViewModel>();

        /// <summary>
        /// Not persisted to BSON. SetarPagamentosIfood sets it and turns null into an empty list.
        /// </summary>
        [BsonIgnore]
        public IEnumerable<MetodoPagamentoIfoodDto> PagamentosIfood { get; protected set; } = Enumerable.Empty<MetodoPagamentoIfoodDto>();

        /// <summary>
        /// Salvar updates this document through this repository. Efetivar(Movimentacao) and the
        /// NFC-e path call its DeleteAll once a sale is finished.
        /// </summary>
        protected IRepositoryBaseWrite<PreDocumentoFiscal> _preDocumentoFiscalRepositoryWrite;
        /// <summary>
        /// Receives the finished Movimentacao in Efetivar(Movimentacao).
        /// </summary>
        protected IRepositoryWrite<Movimentacao> _movimentacaoRepositoryWrite;
        /// <summary>
        /// Supplies counters, numbers, dates, series and XML, and receives every promotion
        /// discount. Its runtime type decides whether CFeDto is filled, whether the NFC-e cast
        /// succeeds and whether the 0.01 ISS adjustment applies in promotions.
        /// </summary>
        protected IEmissorService _emissorService;
        /// <summary>
        /// Read only by ObterOperacaoFiscalCombustivel.
        /// </summary>
        protected IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        /// <summary>
        /// Read only by the two Scanntech promotion lookup methods.
        /// </summary>
        protected IRepositoryRead<PromocaoScanntech> _promocaoScanntechRepositoryRead;

        /// <summary>
        /// Reset each time ProcessarPromocoesScanntech finds promotions to apply, and filled by
        /// AplicarDescontoPromocaoScanntech. It must be non-null before that private method runs.
        /// </summary>
        private List<string> _acrescimosRemovidos;

        /// <summary>
        /// Assigned only when the sale is finished or cancelled. The nota manual path overwrites it
        /// after its inner cupom fiscal step.
        /// </summary>
        public TipoMovimentacao TipoMovimentacao { get; protected set; }

        /// <summary>
        /// AtualizarDadosEmissor fills this and the emitter fields below (fabrication number,
        /// access key, model, user, sequence, COO, CCF, issue start date, series) from the emitter
        /// service.
        /// </summary>
        public DateTime DataMovimento { get; protected set; }

        public string NumeroFabricacao { get; protected set; }

        public string ChaveAcesso { get; protected set; }

        public string MFAdicional { get; protected set; }

        public string ModeloEcf { get; protected set; }

        public int NumeroUsuario { get; protected set; }

        public int NumeroSequencialEcf { get; protected set; }

        /// <summary>
        /// Passed as the first CupomFiscal argument and compared by CompararContadorOrdemOperacao.
        /// </summary>
        public int Coo { get; protected set; }

        /// <summary>
        /// Reads through Consumidor, so it throws NullReferenceException if SetarConsumidor was
        /// given null.
        /// </summary>
        public Pessoa Pessoa => Consumidor.Pessoa;

        public int Ccf { get; protected set; }

        /// <summary>
        /// Comes from the emitter, or from SetarDataEmissaoNotaManual. RetornarDataInicioEmissao
        /// returns it only for a CupomFiscal emitter.
        /// </summary>
        public DateTime DataInicioEmissao { get; protected set; }

        /// <summary>
        /// Taken from the session in the constructor. It is stamped on cheques and on every
        /// movement built here.
        /// </summary>
        public string NomeUsuario { get; protected set; }

        /// <summary>
        /// The issuing company. Its principal address seeds the default consumer, and its Id
        /// filters the Scanntech promotion queries.
        /// </summary>
        public Pessoa Empresa { get; protected set; }

        /// <summary>
        /// Never null after construction unless SetarConsumidor is given null. The constructor
        /// creates an anonymous Consumidor person when none is passed.
        /// </summary>
        public ConsumidorLocal Consumidor { get; protected set; }

        public VendedorLocal Vendedor { get; protected set; }

        public TabelaPrecoLocal TabelaPreco { get; protected set; }

        public DadosVeiculoMaquinaEquipamento DadosVeiculoMaquinaEquipamento { get; protected set; }

        /// <summary>
        /// AdicionarItens replaces the whole sequence. The promotion methods change the items
        /// themselves in place through ComDesconto and the flag setters.
        /// </summary>
        public IEnumerable<ItemDocumentoFiscal> Itens { get; protected set; }

        /// <summary>
        /// Document-level discount. SetarAcrescimoDesconto sets it and RemoverAcrescimoDesconto
        /// clears it. Total subtracts it.
        /// </summary>
        public decimal Desconto { get; protected set; }

        /// <summary>
        /// Document-level increase. It is set by SetarAcrescimoDesconto or SetarOutrasDespesas and
        /// added to Total.
        /// </summary>
        public decimal OutrasDespesas { get; protected set; }

        public string Observacao { get; protected set; }

        public int GnfCcd { get; protected set; }

        public bool MovimentacaoItemFinanceiro { get; protected set; }

        /// <summary>
        /// Not persisted. Any positive value makes TotalTrocoDinheiro zero.
        /// </summary>
        [BsonIgnore]
        public decimal ContraVale { get; protected set; }

        /// <summary>
        /// This account plan, and the cost centre and account below, come from DadosSistema. They
        /// fill gaps in the relation returned by ObterRelacaoEspecieConta.
        /// </summary>
        public PlanoConta PlanoConta { get; protected set; }

        public CentroCusto CentroCusto { get; protected set; }

        public Conta Conta { get; protected set; }

        /// <summary>
        /// Loaded from DadosSistema in the constructor. It may be null, which is why every lookup
        /// uses ?. .
        /// </summary>
        public IEnumerable<RelacaoEspecieConta> RelacoesEspecieConta { get; protected set; }

        /// <summary>
        /// Finds the account relation for a payment species, optionally narrowed by card
        /// administrator, and always returns a usable relation. It tries species plus administrator
        /// first, then species alone, and if nothing matches it builds a new relation from the
        /// logged company and this document's Conta, PlanoConta and CentroCusto. Example: species 3
        /// with administrator "X", where only a species-3 relation without administrator exists.
        /// The first lookup finds nothing, the fallback returns that relation, and any missing plan
        /// or centre is filled in.
        /// </summary>
        public RelacaoEspecieConta ObterRelacaoEspecieConta(int codigoEspeciePagamento, string administradoraCartao)
        {
            // The administrator string is turned into a reference with
            // HelperObjectId.TryParseReferencia before it is compared with each relation's
            // AdministradoraCartaoReferencia.
            var relacao = administradoraCartao.IsNotNullOrEmpty() ?
                RelacoesEspecieConta?.FirstOrDefault(x => x.CodigoEspeciePagamento.Equals(codigoEspeciePagamento) && x.AdministradoraCartaoReferencia.Equals(HelperObjectId.TryParseReferencia(administradoraCartao))) :
                RelacoesEspecieConta?.FirstOrDefault(x => x.CodigoEspeciePagamento.Equals(codigoEspeciePagamento));

            // When the administrator match fails, fall back to the first relation for the species
            // alone. When no administrator was given this repeats the same query.
            var relacaoPreenchida = relacao ?? RelacoesEspecieConta?.FirstOrDefault(x => x.CodigoEspeciePagamento.Equals(codigoEspeciePagamento));

            // No relation exists for this species (or RelacoesEspecieConta is null), so a new
            // relation is built that is not added to RelacoesEspecieConta.
            if (relacaoPreenchida.IsNull())
                return RelacaoEspecieContaFactory.Init()
                                                 .SetarEmpresaReferencia(HelperObjectId.TryParseReferencia(DadosSistema.EmpresaLogada.Id))
                                                 .SetarConta(Conta)
                                                 .SetarPlanoConta(PlanoConta)
                                                 .SetarCentroCusto(CentroCusto)
                                                 .Criar();

            // Fills the plan, and the cost centre below, on the relation object that sits in
            // RelacoesEspecieConta, so later lookups see the filled values.
            if (relacaoPreenchida.PlanoConta.IsNull())
                relacaoPreenchida.PreencherPlanoConta(PlanoConta);

            if (relacaoPreenchida.CentroCusto.IsNull())
                relacaoPreenchida.PreencherCentroCusto(CentroCusto);

            return relacaoPreenchida;
        }

        /// <summary>
        /// Interest setting read from DadosSistema when the document is built.
        /// </summary>
        public IJuro Juro { get; protected set; }

        /// <summary>
        /// Fine setting read from DadosSistema when the document is built.
        /// </summary>
        public Multa Multa { get; protected set; }

        /// <summary>
        /// Asks the emitter each time. Nothing is cached here.
        /// </summary>
        public long RetornarNumeroDocumento() => _emissorService.RetornarNumeroDocumento();

        /// <summary>
        /// For any emitter type other than CupomFiscal, returns the current local clock cut to
        /// whole seconds and labelled as Utc without converting it. For example, 14:03:27.845
        /// becomes 14:03:27 with Kind Utc. A CupomFiscal emitter gets the stored DataInicioEmissao
        /// instead.
        /// </summary>
        public DateTime RetornarDataInicioEmissao()
        {
            var data = DateTime.Now;

            if (_emissorService.Tipo.NotIn(TipoMovimentacao.CupomFiscal))
                return new DateTime(data.Year, data.Month, data.Day, data.Hour, data.Minute, data.Second, DateTimeKind.Utc);

            return DataInicioEmissao;
        }

        /// <summary>
        /// Has a public setter. SetarEmPagamento also sets it and saves.
        /// </summary>
        public bool EmPagamento { get; set; }

        /// <summary>
        /// Set by Cancelar to true when the document is cancelled with no items.
        /// </summary>
        public bool CanceladoSemItens { get; protected set; }

        /// <summary>
        /// Amount paid minus Total. It is negative while the customer still owes money. Example:
        /// payments 50 and 20 against a total of 65.40 give 4.60.
        /// </summary>
        public decimal Troco => Pagamentos.Sum(x => x.Valor) - Total;

        /// <summary>
        /// Sums TotalLiquido over every item, with no Ativo filter.
        /// </summary>
        public decimal SubTotal => Itens.Sum(x => x.TotalLiquido);

        /// <summary>
        /// Only product items count toward this base. Other item kinds are left out.
        /// </summary>
        public decimal ValorIcmsBase => Itens.OfType<ItemDocumentoFiscalProduto>().Sum(x => x.TotalLiquido);

        /// <summary>
        /// Example: SubTotal 100, OutrasDespesas 5, Desconto 10 and freight 7 give 102.
        /// ModalidadeFrete must be non-null, which the constructor ensures.
        /// </summary>
        public decimal Total => SubTotal + OutrasDespesas - Desconto + ModalidadeFrete.Valor;

        /// <summary>
        /// When a credit voucher (ContraVale) is in play, no cash change is reported. Otherwise
        /// this equals Troco.
        /// </summary>
        public decimal TotalTrocoDinheiro => ContraVale > decimal.Zero ? decimal.Zero : Troco;

        /// <summary>
        /// Set by SetarParcelas. It is not saved and not passed to any movement built in this
        /// class.
        /// </summary>
        public IEnumerable<IParcela> Parcelas { get; protected set; }

        public EspeciePagamentoCheque Cheque { get; protected set; }

        /// <summary>
        /// Starts null. AdicionarAutorizacao replaces it with a new list, and readers wrap it with
        /// ToListEmptyWhenNull.
        /// </summary>
        public IEnumerable<AutorizacaoDto> Autorizacoes { get; protected set; }

        /// <summary>
        /// Set by SetarNumero and used only when building the manual nota fiscal.
        /// </summary>
        public long Numero { get; protected set; }

        /// <summary>
        /// Copied from DadosSistema in the constructor and passed to the CupomFiscal, CF-e and
        /// RegistroVenda movements.
        /// </summary>
        public int NumeroPdvScanntech { get; protected set; }

        public TimeSpan VersaoMovimentacao { get; protected set; }

        /// <summary>
        /// Null until the first SetarMovimentacaoReferenciada call. It is passed unchanged to the
        /// movements.
        /// </summary>
        public IEnumerable<MovimentacaoReferenciada> MovimentacoesReferenciadas { get; protected set; }

        public string IdFarmaciaPopular { get; protected set; }

        /// <summary>
        /// Sums the subsidised price over every Farmácia Popular item. Unlike the two repasse
        /// totals below it has no Ativo filter.
        /// </summary>
        public decimal SubsidioMinisterioSaude => Itens.OfType<ItemDocumentoFiscalFarmaciaPopular>().Sum(x => x.ItemFarmaciaPopularDto.ValorPrecoSubsidiadoMs);

        /// <summary>
        /// Only active PBM items count.
        /// </summary>
        public decimal ValorRepassePbm => Itens.OfType<ItemDocumentoFiscalPbm>().Where(x => x.Ativo).Sum(x => x.ValorRepassePbm);

        /// <summary>
        /// Sums RepassePortalDrogaria over all active items of any kind.
        /// </summary>
        public decimal ValorRepassePortalDrogaria => Itens.Where(x => x.Ativo).Sum(x => x.RepassePortalDrogaria);

        /// <summary>
        /// Filled only when the emitter implements ICFeService. Otherwise it is null.
        /// </summary>
        public MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.CFeDto CFeDto { get; protected set; }

        /// <summary>
        /// Null when SetarConvenio receives the default ConvenioLocalPadrao, so ObterConvenio then
        /// yields no history.
        /// </summary>
        public ConvenioLocal Convenio { get; protected set; }

        /// <summary>
        /// Its Operadora and NumeroAutorizacao go into the CF-e movement when it is set.
        /// </summary>
        public IRetornoConsulta RetornoConsultaPbm { get; protected set; }

        public IEnumerable<string> ComprovantePortalDrogaria { get; protected set; }

        /// <summary>
        /// The constructor creates a mutable List so AdicionarTicket can append. LimparTickets
        /// swaps in a fresh list.
        /// </summary>
        public IList<string> Tickets { get; protected set; }

        public string Serie { get; protected set; }

        /// <summary>
        /// Starts with code 9 and no value, and SetarFrete replaces it. Its Valor feeds Total and
        /// RegistroVenda.
        /// </summary>
        public ModalidadeFrete ModalidadeFrete { get; protected set; }

        /// <summary>
        /// Set to Nao_utilizado in the constructor. SetarDadosIntermediadorTransacao changes it
        /// without saving.
        /// </summary>
        public IndicadorIntermediador IndicadorIntermediadorTransacao { get; protected set; }

        public string CnpjIntermediadorTransacao { get; protected set; }

        public string IdentificaoIntermediadorTransacao { get; protected set; }

        public bool UtilizouCashback { get; protected set; }

        public decimal ValorCashbackUtilizado { get; protected set; }

        public bool ComissaoSubsidiada { get; protected set; }

        /// <summary>
        /// These imported table and account numbers, and the two collections below, are set without
        /// calling Salvar.
        /// </summary>
        public IEnumerable<long> NumerosMesasContasClientesImportadas { get; protected set; }

        public IEnumerable<long> NumerosMesasContasClientesPedirMenuImportadas { get; protected set; }

        public IEnumerable<string> ReferenciasCreditoMesaConta { get; protected set; }

        public string ObservacaoFormaPagamento { get; protected set; }

        public IndicadorPresencaComprador IndicadorPresencaComprador { get; protected set; }

        public OperacaoComEntregaDomicilio OperacaoComEntregaDomicilio { get; protected set; }

        /// <summary>
        /// True only when delivery data exists and the presence indicator has code 4, which
        /// SetarDadosEntregador chooses for Cpmt_Propria.
        /// </summary>
        public bool PossuiEntregaDomicilio => OperacaoComEntregaDomicilio.IsNotNull() && IndicadorPresencaComprador?.Codigo.Equals(4) == true;

        public bool OptouPorEmitirNFe { get; set; }

        /// <summary>
        /// The order matters. Repositories and the emitter are attached first because
        /// AtualizarDadosEmissor reads the emitter and the final Salvar writes through the
        /// repository. A failure while building the company or consumer is rethrown with a fixed
        /// message. A failure while loading defaults or saving is rethrown with its message
        /// prefixed. Neither keeps the original exception as inner.
        /// </summary>
        public PreDocumentoFiscal(IRepositoryBaseWrite<PreDocumentoFiscal> preDocumentoFiscalRepositoryWrite,
                                  IRepositoryWrite<Movimentacao> movimentacaoRepositoryWrite,
                                  IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
                                  IRepositoryRead<PromocaoScanntech> promocaoScanntechRepositoryRead,
                                  IEmissorService emissorService,
                                  ISessaoService sessaoService,
                                  IEnumerable<ItemDocumentoFiscal> itens,
                                  Pessoa empresa,
                                  ConsumidorLocal pessoa = null,
                                  VendedorLocal vendedor = null,
                                  TabelaPrecoLocal tabelaPreco = null,
                                  DadosVeiculoMaquinaEquipamento dadosVeiculoMaquinaEquipamento = null)
                                  : base(ObjectId.GenerateNewId())
        {
            SetarRepositorios(preDocumentoFiscalRepositoryWrite,
                              movimentacaoRepositoryWrite,
                              operacaoFiscalRepositoryRead,
                              promocaoScanntechRepositoryRead);

            SetarEmissorService(emissorService);

            // Copies every emitter counter onto the document before anything else reads them.
            AtualizarDadosEmissor();

            // Throws outside the try blocks if the session is missing, so that error is not
            // rewrapped.
            NomeUsuario = sessaoService.Sessao.NomeUsuario;

            try
            {
                Empresa = empresa;

                // The default consumer reads Empresa.Carteira, so a null company ends up in the
                // catch below. When a consumer is passed in, a null company is not detected here.
                Consumidor = pessoa ?? ConsumidorLocal.Criar()
                                                 .ComPessoa(MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Consumidor.Criar()
                                                                      .ComEndereco(Empresa.Carteira.EnderecoPrincipalNacional)
                                                                      .Build());
            }
            catch (Exception)
            {
                throw new Exception("Falha ao gerar pré documento fiscal: Emitente não localizado na base local.");
            }

            Itens = itens;

            Vendedor = vendedor;

            TabelaPreco = tabelaPreco;

            DadosVeiculoMaquinaEquipamento = dadosVeiculoMaquinaEquipamento;

            // The as cast yields null for emitters that are not CF-e services.
            CFeDto = (_emissorService as ICFeService)?.ObterCFeDto();

            // Default freight modality built from code 9 with no value. SetarFrete replaces it.
            ModalidadeFrete = ModalidadeFreteFactory.Init().Criar(9);

            IndicadorIntermediadorTransacao = IndicadorIntermediador.Nao_utilizado;

            // Default presence indicator code 1. SetarDadosEntregador and
            // SetarIndicadorPresencaComprador can change it.
            IndicadorPresencaComprador = IndicadoresPresencaComprador.Dados.FirstOrDefault(x => x.Codigo.Equals(1));

            Tickets = new List<string>();

            try
            {
                // These DadosSistema reads run inside the try, so a missing configuration is
                // reported as a failure to build the pre-document.
                NumeroPdvScanntech = DadosSistema.NumeroPdvScanntech;

                PlanoConta = DadosSistema.ObterPlanoContaPontoDeVenda();

                CentroCusto = DadosSistema.ObterCentroCustoPontoDeVenda();

                Conta = DadosSistema.ObterContaLivroCaixa();

                RelacoesEspecieConta = DadosSistema.ObterRelacaoEspecieConta();

                Juro = DadosSistema.ObterConfiguracao<TipoCalculoJuro, IJuro>();

                Multa = DadosSistema.ObterConfiguracao<PercentualMulta, Multa>();

                // First write of the new document, under the Id generated in the base constructor
                // call.
                Salvar();
            }
            catch (Exception exception)
            {
                throw new Exception($"Falha ao gerar pré documento fiscal: {exception.Message}");
            }
        }

        /// <summary>
        /// Static factory that only forwards to the constructor, including the optional arguments.
        /// </summary>
        public static PreDocumentoFiscal Criar(IRepositoryBaseWrite<PreDocumentoFiscal> preDocumentoFiscalRepositoryWrite,
                                             IRepositoryWrite<Movimentacao> movimentacaoRepositoryWrite,
                                             IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
                                             IRepositoryRead<PromocaoScanntech> promocaoScanntechRepositoryRead,
                                             IEmissorService emissorService,
                                             ISessaoService sessaoService,
                                             IEnumerable<ItemDocumentoFiscal> itens,
                                             Pessoa empresa,
                                             ConsumidorLocal pessoa = null,
                                             VendedorLocal vendedor = null,
                                             TabelaPrecoLocal tabelaPreco = null,
                                             DadosVeiculoMaquinaEquipamento dadosVeiculoMaquinaEquipamento = null)
        {
            return new PreDocumentoFiscal(preDocumentoFiscalRepositoryWrite,
                                          movimentacaoRepositoryWrite,
                                          operacaoFiscalRepositoryRead,
                                          promocaoScanntechRepositoryRead,
                                          emissorService,
                                          sessaoService,
                                          itens,
                                          empresa,
                                          pessoa,
                                          vendedor,
                                          tabelaPreco,
                                          dadosVeiculoMaquinaEquipamento);
        }

        #region SETAR REPOSIOTORIO

        /// <summary>
        /// Replaces the emitter without refreshing the counters. Call AtualizarDadosEmissor
        /// afterwards to pick up the new emitter's values.
        /// </summary>
        public void SetarEmissorService(IEmissorService emissorService) => _emissorService = emissorService;

        /// <summary>
        /// Re-reads every emitter-derived field, overwriting any DataInicioEmissao set by
        /// SetarDataEmissaoNotaManual. It does not save.
        /// </summary>
        public void AtualizarDadosEmissor()
        {
            DataMovimento = _emissorService.RetornarDataMovimento();

            NumeroFabricacao = _emissorService.RetornarNumeroFabricacao();

            ChaveAcesso = _emissorService.RetornarChaveAcesso();

            MFAdicional = _emissorService.RetornarMfAdicional();

            ModeloEcf = _emissorService.RetornarModelo();

            NumeroUsuario = _emissorService.RetornarNumeroUsuario();

            NumeroSequencialEcf = _emissorService.RetornarNumeroSequencialEcf();

            Coo = _emissorService.RetornarContadorOrdemOperacao();

            Ccf = _emissorService.RetornarContadorCupomFiscal();

            DataInicioEmissao = _emissorService.RetornarDataEmissao();

            Serie = _emissorService.RetornarSerie();
        }

        /// <summary>
        /// Must run before Salvar, Efetivar or the promotion methods are used. The constructor
        /// calls it first.
        /// </summary>
        public void SetarRepositorios(IRepositoryBaseWrite<PreDocumentoFiscal> preDocumentoFiscalRepositoryWrite,
                                              IRepositoryWrite<Movimentacao> movimentacaoRepositoryWrite,
                                              IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
                                              IRepositoryRead<PromocaoScanntech> promocaoScanntechRepositoryRead)
        {
            _preDocumentoFiscalRepositoryWrite = preDocumentoFiscalRepositoryWrite;

            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;

            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;

            _promocaoScanntechRepositoryRead = promocaoScanntechRepositoryRead;
        }

        #endregion

        /// <summary>
        /// Each Setar method that ends in Salvar writes the whole document at once. Those that
        /// return without Salvar (tables, items, payments, increases, parcels, cheque and others)
        /// change only memory until the next saving call.
        /// </summary>
        public PreDocumentoFiscal SetarConsumidor(ConsumidorLocal consumidor)
        {
            Consumidor = consumidor;

            Salvar();

            return this;
        }

        public PreDocumentoFiscal SetarVendedor(VendedorLocal vendedor)
        {
            Vendedor = vendedor;

            Salvar();

            return this;
        }

        public PreDocumentoFiscal SetarTabelaPreco(TabelaPrecoLocal tabelaPreco)
        {
            TabelaPreco = tabelaPreco;

            Salvar();

            return this;
        }

        public PreDocumentoFiscal SetarDadosVeiculoMaquinaEquipamento(DadosVeiculoMaquinaEquipamento dadosVeiculoMaquinaEquipamento)
        {
            DadosVeiculoMaquinaEquipamento = dadosVeiculoMaquinaEquipamento;

            Salvar();

            return this;
        }

        public PreDocumentoFiscal SetarUtilizouCashback(bool utilizouCashback, decimal valorCashbackUtilizado)
        {
            UtilizouCashback = utilizouCashback;

            ValorCashbackUtilizado = valorCashbackUtilizado;

            Salvar();

            return this;
        }

        public PreDocumentoFiscal SetarComissaoSubsidiada(bool comissaoSubsidiada)
        {
            ComissaoSubsidiada = comissaoSubsidiada;

            Salvar();

            return this;
        }

        public PreDocumentoFiscal SetarObservacao(string observacao)
        {
            Observacao = observacao;

            Salvar();

            return this;
        }

        public PreDocumentoFiscal SetarMovimentacaoItemFinanceiro(bool movimentacaoItemFinanceiro)
        {
            MovimentacaoItemFinanceiro = movimentacaoItemFinanceiro;

            Salvar();

            return this;
        }

        /// <summary>
        /// Not saved. It is persisted only when a later method calls Salvar.
        /// </summary>
        public PreDocumentoFiscal SetarNumerosMesasContasClienteImportadas(IEnumerable<long> numerosMesasContasImportadas)
        {
            NumerosMesasContasClientesImportadas = numerosMesasContasImportadas;

            return this;
        }

        public PreDocumentoFiscal SetarNumerosMesasContasClientePedirMenuImportadas(IEnumerable<long> numerosMesasContasPedirMenuImportadas)
        {
            NumerosMesasContasClientesPedirMenuImportadas = numerosMesasContasPedirMenuImportadas;

            return this;
        }

        public PreDocumentoFiscal SetarReferenciasCreditoMesaConta(IEnumerable<string> referenciasCreditoMesaConta)
        {
            ReferenciasCreditoMesaConta = referenciasCreditoMesaConta;

            return this;
        }

        /// <summary>
        /// Replaces the items rather than appending to them, and does not save.
        /// </summary>
        public PreDocumentoFiscal AdicionarItens(IEnumerable<ItemDocumentoFiscal> itens)
        {
            Itens = itens;

            return this;
        }

        /// <summary>
        /// Marks the sale as in payment and saves at once, unlike SetarPagamentos.
        /// </summary>
        public PreDocumentoFiscal SetarEmPagamento()
        {
            EmPagamento = true;

            Salvar();

            return this;
        }

        /// <summary>
        /// Replaces all payments and keeps only those with a positive value. Example: 30, 0 and -5
        /// leave just 30. With no payments the list is empty. It does not save.
        /// </summary>
        public PreDocumentoFiscal SetarPagamentos(decimal contraVale = 0, params ItemPagamentoViewModel[] pagamentos)
        {
            ContraVale = contraVale;

            Pagamentos = pagamentos.Where(x => x.Valor > decimal.Zero).ToList();

            return this;
        }

        /// <summary>
        /// Assigns Desconto through the Desconto type and OutrasDespesas through the Acrescimo
        /// type. Setting one does not clear the other, so use RemoverAcrescimoDesconto to reset
        /// both. Any attached authorization is recorded.
        /// </summary>
        public PreDocumentoFiscal SetarAcrescimoDesconto(AcrescimoDesconto acrescimoDesconto)
        {
            acrescimoDesconto.ToDo<Desconto>(desconto => Desconto = desconto.Valor);

            acrescimoDesconto.ToDo<Acrescimo>(acrescimo => OutrasDespesas = acrescimo.Valor);

            AdicionarAutorizacao(acrescimoDesconto?.Autorizacao);

            return this;
        }

        /// <summary>
        /// Clears both document-level values but leaves any authorization already added.
        /// </summary>
        public PreDocumentoFiscal RemoverAcrescimoDesconto()
        {
            Desconto = decimal.Zero;

            OutrasDespesas = decimal.Zero;

            return this;
        }

        /// <summary>
        /// Stores the parcels without saving.
        /// </summary>
        public PreDocumentoFiscal SetarParcelas(IEnumerable<IParcela> parcelas)
        {
            Parcelas = parcelas;

            return this;
        }

        /// <summary>
        /// The GNF/CCD counter is passed to the CupomFiscal movement. Saves.
        /// </summary>
        public PreDocumentoFiscal SetarGnfCcd(int gnfCcd)
        {
            GnfCcd = gnfCcd;

            Salvar();

            return this;
        }

        /// <summary>
        /// Stamps the user name and the company reference onto the cheque factory before creating
        /// it. Not saved.
        /// </summary>
        public void SetarCheque(ChequeFactory cheque) => Cheque = new EspeciePagamentoCheque(cheque.SetarNomeUsuario(NomeUsuario).SetarEmpresaReferencia(PessoaChequeReferencia.Criar(Empresa)).Criar());

        public PreDocumentoFiscal SetarComprovantePortalDrogaria(IEnumerable<string> comprovante)
        {
            ComprovantePortalDrogaria = comprovante;

            Salvar();

            return this;
        }

        /// <summary>
        /// Appends to the list built in the constructor or in LimparTickets, then saves.
        /// </summary>
        public PreDocumentoFiscal AdicionarTicket(string ticket)
        {
            Tickets.Add(ticket);

            Salvar();

            return this;
        }

        public PreDocumentoFiscal LimparTickets()
        {
            Tickets = new List<string>();

            Salvar();

            return this;
        }

        /// <summary>
        /// Stored only in memory. DadosCartaoConvenio also has a public setter.
        /// </summary>
        public void SetarDadosCartaoConvenio(string dadosCartaoConvenio) => DadosCartaoConvenio = dadosCartaoConvenio;

        public string DadosCartaoConvenio { get; set; }
        /// <summary>
        /// The default convention is stored as null so that ObterConvenio treats the sale as having
        /// none.
        /// </summary>
        public void SetarConvenio(ConvenioLocal convenio) => Convenio = convenio.Is<ConvenioLocalPadrao>() ? null : convenio;

        /// <summary>
        /// Builds a new list from the current one (or an empty one) plus the new entry. Null is
        /// ignored and duplicates are kept. Not saved.
        /// </summary>
        public PreDocumentoFiscal AdicionarAutorizacao(AutorizacaoDto autorizacao)
        {
            if (autorizacao == null)
                return this;

            Autorizacoes = new List<AutorizacaoDto>(Autorizacoes.ToListEmptyWhenNull()) { autorizacao };

            return this;
        }

        /// <summary>
        /// Builds one PagamentoRecebimentoFactory and links every item payment to it, then creates
        /// the receipt inside the branch for the emitter type. The payments are materialised with
        /// ToList so each is created once. A type not listed leaves TipoMovimentacao set but stores
        /// nothing.
        /// </summary>
        public void Efetivar(TipoMovimentacao emissorServiceTipo)
        {
            TipoMovimentacao = emissorServiceTipo;

            var recebimento = PagamentoRecebimentoFactory.Init();

            var pagamentos = Pagamentos.Select(itemPagamentoViewModel => ItemPagamentoFactory.Init()
                                                                                             .SetarItemPagamentoViewModel(itemPagamentoViewModel)
                                                                                             .SetarPreDocumentoFiscal(this)
                                                                                             .SetarRecebimento(recebimento)
                                                                                             .Criar()).ToList();

            switch (emissorServiceTipo)
            {
                case TipoMovimentacao.CupomFiscal:
                    // Builds a CupomFiscal from the stored counters and stores it.
                    Efetivar(ProcessarCupomFiscal(recebimento.Criar(), pagamentos));
                    break;
                case TipoMovimentacao.NotaFiscalManual:
                    // The argument is built before the call. ProcessarNotaManual first stores a
                    // CupomFiscal through a nested Efetivar, then the manual nota movement is
                    // stored.
                    Efetivar(ProcessarNotaManual(recebimento.Criar()));
                    break;
                case TipoMovimentacao.NotaFiscalConsumidorEletronica:
                    // No Efetivar(Movimentacao) on success. The NFC-e service finalises the sale
                    // and the pre-documents are deleted inside the method.
                    ProcessarNotaFiscalConsumidorEletronica(recebimento.Criar(), pagamentos);
                    break;
                case TipoMovimentacao.CupomFiscalEletronico:
                    // Builds the CF-e movement from values the emitter returns right now.
                    Efetivar(ProcessarCupomFiscalEletronico(recebimento.Criar(), pagamentos));
                    break;
                case TipoMovimentacao.RegistroVenda:
                    // Builds the RegistroVenda, which leaves out cancelled items.
                    Efetivar(ProcessarRegistroVenda(recebimento.Criar(), pagamentos));
                    break;
            }
        }

        /// <summary>
        /// Converts every item, active or not, through ObterItem(this). Null Itens gives an empty
        /// list.
        /// </summary>
        private IEnumerable<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.IItemDocumentoFiscal> ProcessarItens()
        {
            return Itens.Select(itemDocumentoFiscal => itemDocumentoFiscal.ObterItem(this)).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Gathers the constructor arguments in order. The fabrication number, access key, document
        /// number, XML and session number are read from the emitter now rather than from the fields
        /// AtualizarDadosEmissor filled. Only active items go in.
        /// </summary>
        private Movimentacao ProcessarCupomFiscalEletronico(IPagamentoRecebimento recebimento, IEnumerable<ItemPagamento> pagamentos)
        {
            var numeroUnicoDocumento = _emissorService.RetornarNumeroFabricacao();

            var chaveAcesso = _emissorService.RetornarChaveAcesso();

            var numeroDocumento = _emissorService.RetornarNumeroDocumento();

            var dataHoraEmissao = DataInicioEmissao;

            // Pessoa goes through Consumidor, so a null consumer throws here.
            var pessoaHistorico = Pessoa.ObterPessoaHistorico();

            var empresaHistorico = Empresa.ObterPessoaHistorico();

            var itens = ProcessarItensCfe();

            var desconto = Desconto;

            var outrasDespesas = OutrasDespesas;

            var nomeUsuario = NomeUsuario;

            var observacao = Observacao;

            var utilizouCashback = UtilizouCashback;

            var valorCashbackUtilizado = ValorCashbackUtilizado;

            var modelo = new MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal.CupomFiscalEletronico();

            var recebimentoConvert = recebimento;

            var movimentacoesReferenciadas = MovimentacoesReferenciadas;

            var xml = _emissorService.RetornarXmlAutorizadoTexto();

            var autorizacoes = AutorizacaoProjection.MorfarCollection(Autorizacoes.ToListEmptyWhenNull());

            var itensPagamentoConvert = pagamentos;

            var numeroSessao = _emissorService.RetornarNumeroSessao();

            var convenio = ObterConvenio();

            var veiculo = DadosVeiculoMaquinaEquipamento;

            var numeroPdvScanntech = NumeroPdvScanntech;

            var comissaoSubistiada = ComissaoSubsidiada;

            var codigoOperadora = RetornoConsultaPbm?.Operadora;

            var numeroAutorizacaoPbm = RetornoConsultaPbm?.NumeroAutorizacao;

            var tickets = Tickets;

            // Series is sent as null, the XML authorization flag as true and the elapsed time as
            // zero.
            string serie = null;

            var autorizacaoXmlSat = true;

            var tempoDecorrido = new TimeSpan();

            // The new movement reuses this pre-document's Id.
            var idMovimentacao = Id;

            return new MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.CupomFiscalEletronico(numeroUnicoDocumento,
                                             chaveAcesso,
                                             numeroDocumento,
                                             dataHoraEmissao,
                                             pessoaHistorico,
                                             empresaHistorico,
                                             itens,
                                             desconto,
                                             outrasDespesas,
                                             nomeUsuario,
                                             observacao,
                                             utilizouCashback,
                                             valorCashbackUtilizado,
                                             modelo,
                                             recebimentoConvert,
                                             movimentacoesReferenciadas,
                                             xml,
                                             autorizacoes,
                                             itensPagamentoConvert,
                                             numeroSessao,
                                             convenio,
                                             veiculo,
                                             numeroPdvScanntech,
                                             comissaoSubistiada,
                                             codigoOperadora,
                                             numeroAutorizacaoPbm,
                                             tickets,
                                             serie,
                                             autorizacaoXmlSat,
                                             tempoDecorrido,
                                             idMovimentacao);
        }

        /// <summary>
        /// Like ProcessarItens, but inactive items are dropped before conversion.
        /// </summary>
        private IEnumerable<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.IItemDocumentoFiscal> ProcessarItensCfe()
        {
            return Itens.Where(i => i.Ativo).Select(itemDocumentoFiscal => itemDocumentoFiscal.ObterItem(this)).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Null when no convention is set. Otherwise the convention's person DTO is projected to a
        /// Pessoa and its history taken.
        /// </summary>
        private PessoaHistorico ObterConvenio()
        {
            return Convenio.IsNull() ? null : PessoaProjection.Morfar(Convenio.PessoaDto).ObterPessoaHistorico();
        }

        /// <summary>
        /// Uses the stored emitter counters and all items, inactive ones included. The company
        /// history is cast with as, so any other history type becomes null. Cancelar passes null
        /// payments.
        /// </summary>
        private Movimentacao ProcessarCupomFiscal(IPagamentoRecebimento recebimento, IEnumerable<ItemPagamento> pagamentos)
        {
            var consumidor = Consumidor.Pessoa;

            var emitent = Empresa;

            return new CupomFiscal(Coo,
                                   DataInicioEmissao,
                                   consumidor.ObterPessoaHistorico(),
                                   emitent.ObterPessoaHistorico() as EmpresaHistorico,
                                   ProcessarItens(),
                                   Desconto,
                                   OutrasDespesas,
                                   NomeUsuario,
                                   Observacao,
                                   UtilizouCashback,
                                   ValorCashbackUtilizado,
                                   recebimento,
                                   DataMovimento,
                                   NumeroFabricacao,
                                   MFAdicional,
                                   ModeloEcf,
                                   NumeroUsuario,
                                   NumeroSequencialEcf,
                                   Ccf,
                                   GnfCcd,
                                   pagamentos,
                                   AutorizacaoProjection.MorfarCollection(Autorizacoes.ToListEmptyWhenNull()),
                                   MovimentacoesReferenciadas,
                                   ObterConvenio(),
                                   DadosVeiculoMaquinaEquipamento,
                                   NumeroPdvScanntech,
                                   ComissaoSubsidiada,
                                   Tickets);
        }

        /// <summary>
        /// Stores a CupomFiscal first through the nested Efetivar, which also calls DeleteAll on
        /// the pre-documents and notifies the emitter. It then switches TipoMovimentacao back and
        /// builds the manual nota from the same in-memory data.
        /// </summary>
        private Movimentacao ProcessarNotaManual(IPagamentoRecebimento recebimento)
        {
            Efetivar(TipoMovimentacao.CupomFiscal);

            TipoMovimentacao = TipoMovimentacao.NotaFiscalManual;

            var consumidor = Consumidor.Pessoa;

            // The fabrication number is read from the emitter now. The number comes from
            // SetarNumero, and 0 and string.Empty are passed in their positions as they stand.
            return new NotaFiscalManualPafEcf(_emissorService.RetornarNumeroFabricacao(),
                                              Numero,
                                              DataInicioEmissao,
                                              consumidor.ObterPessoaHistorico(),
                                              Empresa.ObterPessoaHistorico(),
                                              ProcessarItens(),
                                              Desconto,
                                              OutrasDespesas,
                                              NomeUsuario,
                                              0,
                                              Observacao,
                                              UtilizouCashback,
                                              ValorCashbackUtilizado,
                                              recebimento as Recebimento,
                                              string.Empty,
                                              ComissaoSubsidiada,
                                              AutorizacaoProjection.MorfarCollection(Autorizacoes.ToListEmptyWhenNull()),
                                              tickets: Tickets);
        }

        /// <summary>
        /// The cast throws if the emitter is not an INfceService. DeleteAll runs only after
        /// finalisation succeeds. An offline-contingency exception switches to the emitter's
        /// offline movement, which goes through the normal store path. Any other exception
        /// propagates with the pre-document kept.
        /// </summary>
        private void ProcessarNotaFiscalConsumidorEletronica(IPagamentoRecebimento recebimento, IEnumerable<ItemPagamento> pagamentos)
        {
            try
            {
                ((INfceService)_emissorService).FinalizarNfce(this, recebimento, pagamentos);

                _preDocumentoFiscalRepositoryWrite.DeleteAll();
            }
            catch (ExceptionContingenciaOffline)
            {
                Efetivar(((INfceService)_emissorService).RetornarMovimentacaoNfceOffline(this, recebimento, pagamentos));
            }
        }

        /// <summary>
        /// Drops cancelled items after conversion and uses RetornarDataInicioEmissao, so the clock
        /// time applies for non-cupom emitters. Cash change, freight value and cashback are passed
        /// as well.
        /// </summary>
        private Movimentacao ProcessarRegistroVenda(IPagamentoRecebimento recebimento, IEnumerable<ItemPagamento> pagamentos)
        {
            var itensMovimentacao = ProcessarItens().Where(x => !x.Cancelado).ToListEmptyWhenNull();

            var convenio = ObterConvenio();

            return new RegistroVenda(_emissorService.RetornarNumeroDocumento(),
                                     RetornarDataInicioEmissao(),
                                     Consumidor.Pessoa.ObterPessoaHistorico(),
                                     Empresa.ObterPessoaHistorico() as EmpresaHistorico,
                                     itensMovimentacao,
                                     Desconto,
                                     OutrasDespesas,
                                     NomeUsuario,
                                     pagamentos,
                                     recebimento,
                                     MovimentacoesReferenciadas,
                                     convenio,
                                     Observacao,
                                     TotalTrocoDinheiro,
                                     ModalidadeFrete.Valor,
                                     UtilizouCashback,
                                     ValorCashbackUtilizado,
                                     numeroPdvScanntech: NumeroPdvScanntech,
                                     comissaoSubsidiada: ComissaoSubsidiada,
                                     autorizacoes: AutorizacaoProjection.MorfarCollection(Autorizacoes.ToListEmptyWhenNull()),
                                     tickets: Tickets);
        }

        /// <summary>
        /// Acts only for CupomFiscal. Any other type returns with nothing changed. The document is
        /// saved with CanceladoSemItens first, so an empty item list (for example after all lines
        /// were removed) is recorded before the movement is built. The CupomFiscal is then built
        /// with an empty receipt and no payments, and stored.
        /// </summary>
        public void Cancelar(TipoMovimentacao emissorServiceTipo, AutorizacaoDto autorizacao = null)
        {
            if (emissorServiceTipo != TipoMovimentacao.CupomFiscal)
                return;

            TipoMovimentacao = emissorServiceTipo;

            AdicionarAutorizacao(autorizacao);

            CanceladoSemItens = !Itens.Any();

            Salvar();

            var movimentacao = ProcessarCupomFiscal(PagamentoRecebimentoFactory.Init().Criar(), null);

            Efetivar(movimentacao);
        }

        /// <summary>
        /// Order: log, JSON dump, add the movement, delete the pre-documents, notify the emitter.
        /// If Add fails the pre-document survives for a retry. If the notification fails, the
        /// movement is already stored and the pre-documents gone. Every failure is logged and
        /// rethrown.
        /// </summary>
        private void Efetivar(Movimentacao movimentacao)
        {
            try
            {
                PreDocumentoFiscalLogService.CriarLog("------");

                PreDocumentoFiscalLogService.CriarLog($"Antes de efetivar movimentação #{movimentacao.Numero}");

                MovimentacaoJsonService.CriarJson(movimentacao);

                _movimentacaoRepositoryWrite.Add(movimentacao);

                PreDocumentoFiscalLogService.CriarLog("Movimentação adicionada na base");

                _preDocumentoFiscalRepositoryWrite.DeleteAll();

                PreDocumentoFiscalLogService.CriarLog("Pré documento fiscal excluído");

                _emissorService.EfetivouPreDocumentoFiscal(movimentacao);

                PreDocumentoFiscalLogService.CriarLog("Movimentação efetivada");
            }
            catch (Exception exception)
            {
                PreDocumentoFiscalLogService.CriarLog($"Erro ao efetivar movimentação: {exception.Message}", true);

                throw exception;
            }
        }

        /// <summary>
        /// Writes the whole aggregate through the pre-document repository. Needs SetarRepositorios
        /// to have run.
        /// </summary>
        public void Salvar() => _preDocumentoFiscalRepositoryWrite.Update(this);

        /// <summary>
        /// True when the given COO equals the one read from the emitter.
        /// </summary>
        public bool CompararContadorOrdemOperacao(int coo) => Coo.Equals(coo);

        /// <summary>
        /// Stored only in memory and read by the manual nota path.
        /// </summary>
        public void SetarNumero(long numero) => Numero = numero;

        /// <summary>
        /// Overwritten again if AtualizarDadosEmissor runs later.
        /// </summary>
        public void SetarDataEmissaoNotaManual(DateTime dataHora) => DataInicioEmissao = dataHora;

        /// <summary>
        /// Null or empty input keeps the current Id. A malformed string makes ObjectId.Parse throw.
        /// </summary>
        public void SetarId(string id)
        {
            if (string.IsNullOrEmpty(id))
                return;

            Id = ObjectId.Parse(id);
        }

        /// <summary>
        /// Stored only in memory.
        /// </summary>
        public void SetarVersaoMovimentacao(TimeSpan versaoMovimentacao) => VersaoMovimentacao = versaoMovimentacao;

        /// <summary>
        /// Appends a reference built from a stored movement to a copy of the current list, then
        /// saves. Pessoa and its principal address must be non-null. A missing municipality becomes
        /// an empty name.
        /// </summary>
        public void SetarMovimentacaoReferenciada(MovimentacaoDto movimentacao)
        {
            var referencias = new List<MovimentacaoReferenciada>(MovimentacoesReferenciadas.ToListEmptyWhenNull())
            {
                MovimentacaoReferenciadaFactory.Init()
                                               .SetarTipo(movimentacao.Tipo)
                                               .SetarDataHoraEmissao(movimentacao.DataHoraEmissao)
                                               .SetarMovimentacaoReferencia(movimentacao.Id)
                                               .SetarNomePessoa(movimentacao.Pessoa.Nome)
                                               .SetarMunicipioPessoa(movimentacao.Pessoa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty)
                                               .SetarBairroPessoa(movimentacao.Pessoa.EnderecoPrincipal.Bairro)
                                               .SetarNumero(movimentacao.Numero)
                                               .SetarTotal(movimentacao.Total)
                                               .Criar()
            };

            MovimentacoesReferenciadas = referencias;

            Salvar();
        }

        /// <summary>
        /// Appends an iFood order as a NotaFiscal-type reference. Without delivery data the
        /// municipality and neighbourhood are null rather than empty. The order number is converted
        /// with ToLong. Saves.
        /// </summary>
        public void SetarMovimentacaoReferenciada(PedidoIfoodDto pedidoIfoodDto)
        {
            var referencias = new List<MovimentacaoReferenciada>(MovimentacoesReferenciadas.ToListEmptyWhenNull())
            {
                MovimentacaoReferenciadaFactory.Init()
                                               .SetarTipo(TipoMovimentacao.NotaFiscal)
                                               .SetarDataHoraEmissao(pedidoIfoodDto.DataHora)
                                               .SetarMovimentacaoReferencia(pedidoIfoodDto.Id)
                                               .SetarNomePessoa(pedidoIfoodDto.NomeCliente)
                                               .SetarMunicipioPessoa(pedidoIfoodDto.Entrega?.Endereco.Municipio)
                                               .SetarBairroPessoa(pedidoIfoodDto.Entrega?.Endereco.Bairro)
                                               .SetarNumero(pedidoIfoodDto.Numero.ToLong())
                                               .SetarTotal(pedidoIfoodDto.Total)
                                               .Criar()
            };

            MovimentacoesReferenciadas = referencias;

            Salvar();
        }

        /// <summary>
        /// Saves at once.
        /// </summary>
        public void SetarIdFarmaciaPopular(string idFarmaciaPopular)
        {
            IdFarmaciaPopular = idFarmaciaPopular;

            Salvar();
        }

        /// <summary>
        /// Saves at once. The CF-e movement reads Operadora and NumeroAutorizacao from it.
        /// </summary>
        public void SetarRetornoConsultaPbm(IRetornoConsulta retornoConsulta)
        {
            RetornoConsultaPbm = retornoConsulta;

            Salvar();
        }

        /// <summary>
        /// Asked of the emitter on each call.
        /// </summary>
        public bool ObterPermiteDescontoIss() => _emissorService.RetornarPermiteDescontoIss();

        /// <summary>
        /// Compares the state code of the consumer's principal address with the company's. A match
        /// selects the operation with CFOP 5656, otherwise 5667. Any exception in that chain, such
        /// as a missing address or municipality, falls back to 5656.
        /// </summary>
        public OperacaoFiscal ObterOperacaoFiscalCombustivel()
        {
            try
            {
                return Consumidor.Pessoa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla.Equals(Empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla) ? _operacaoFiscalRepositoryRead.FindOne(OperacaoFiscalSpecification.PorCfop(5656)) :
                                                                                                                                                                     _operacaoFiscalRepositoryRead.FindOne(OperacaoFiscalSpecification.PorCfop(5667));
            }
            catch (Exception)
            {
                return _operacaoFiscalRepositoryRead.FindOne(OperacaoFiscalSpecification.PorCfop(5656));
            }
        }

        /// <summary>
        /// Comes from the current emitter, not from the TipoMovimentacao field set at finish.
        /// </summary>
        public TipoMovimentacao ObterTipoDocumentoFiscal()
        {
            return _emissorService.Tipo;
        }

        /// <summary>
        /// Only the DTO's Codigo is used. The value is set before Criar, and the document is saved.
        /// </summary>
        public void SetarFrete(CodigoDescricaoDto movimentacaoModalidadeFrete, decimal movimentacaoTotalFrete)
        {
            ModalidadeFrete = ModalidadeFreteFactory.Init().SetarValor(movimentacaoTotalFrete).Criar(movimentacaoModalidadeFrete.Codigo);

            Salvar();
        }

        /// <summary>
        /// Stored only in memory.
        /// </summary>
        public void SetarDadosIntermediadorTransacao(IndicadorIntermediador indicadorIntermediador, string cnpjIntermediadorTransacao, string identificacaoIntermediadorTransacao)
        {
            IndicadorIntermediadorTransacao = indicadorIntermediador;

            CnpjIntermediadorTransacao = cnpjIntermediadorTransacao;

            IdentificaoIntermediadorTransacao = identificacaoIntermediadorTransacao;
        }

        /// <summary>
        /// Cpmt_Propria selects presence code 4 and any other value code 1. Together with the
        /// delivery object this decides PossuiEntregaDomicilio. Not saved.
        /// </summary>
        public void SetarDadosEntregador(IndicadorIntermediador indicadorIntermediador, string cpfEntregador, string nomeEntregador, Endereco endereco)
        {
            IndicadorPresencaComprador = indicadorIntermediador == IndicadorIntermediador.Cpmt_Propria ? IndicadoresPresencaComprador.Dados.FirstOrDefault(x => x.Codigo.Equals(4)) : IndicadoresPresencaComprador.Dados.FirstOrDefault(x => x.Codigo.Equals(1));

            OperacaoComEntregaDomicilio = OperacaoComEntregaDomicilio.Criar().ComCpfEntregador(cpfEntregador).ComNomeEntregador(nomeEntregador).ComEndereco(endereco);
        }

        /// <summary>
        /// An unknown code keeps the current indicator.
        /// </summary>
        public void SetarIndicadorPresencaComprador(int codigoIndicadorPresencaComprador)
        {
            IndicadorPresencaComprador = IndicadoresPresencaComprador.Dados.FirstOrDefault(x => x.Codigo.Equals(codigoIndicadorPresencaComprador)) ?? IndicadorPresencaComprador;
        }

        /// <summary>
        /// Null becomes an empty list.
        /// </summary>
        public void SetarPagamentosIfood(IEnumerable<MetodoPagamentoIfoodDto> pagamentosIfood)
        {
            PagamentosIfood = pagamentosIfood.ToListEmptyWhenNull();
        }

        /// <summary>
        /// Stored only in memory.
        /// </summary>
        public void SetarObservacaoFormaPagamento(string observacaoFormaPagamento)
        {
            ObservacaoFormaPagamento = observacaoFormaPagamento;
        }

        /// <summary>
        /// Builds the filter from the inside out: active, in force today, for this company, with a
        /// payment method. An empty result becomes null, so callers must check for it.
        /// </summary>
        public IEnumerable<PromocaoScanntech> RetornarPromocoesScanntechMeioPagamento()
        {
            var lista = _promocaoScanntechRepositoryRead.Find(PromocaoScanntechSpecifications.PorMeioPagamentoNotNull(
                        PromocaoScanntechSpecifications.PorEmpresa(
                        PromocaoScanntechSpecifications.PorVigenteDataAtual(EntitySpecification<PromocaoScanntech>.Ativo()),
                        Empresa.Id)));

            if (lista.Any())
                return lista;

            return null;
        }

        /// <summary>
        /// Uses the eligible list when it is non-empty, otherwise the promotions without a payment
        /// method that are not ticket-only. Each barcode group gets the first promotion listing
        /// that barcode, and a switch on its type computes discounts. Every discount goes to the
        /// emitter, any per-item increase on that line is removed, and the lines are flagged so
        /// later groups skip them. A dialog at the end lists the increases removed.
        /// </summary>
        public void ProcessarPromocoesScanntech(IList<PromocaoScanntech> promocoesScanntechElegiveis)
        {
            IEnumerable<PromocaoScanntech> promocoesScanntech;

            // A null or empty eligible list falls back to the general lookup.
            if (promocoesScanntechElegiveis.IsNotNull() && promocoesScanntechElegiveis.Any())
                promocoesScanntech = promocoesScanntechElegiveis;

            else
                promocoesScanntech = RetornarPromocoesScanntech()?.Where(x => !x.AtivadaSomenteNaLeituraDeTicket).ToListEmptyWhenNull();

            // Nothing applies, so the method returns before touching items or the removed-increase
            // list.
            if (promocoesScanntech.IsNull() || !promocoesScanntech.Any())
                return;

            // Only an EcfService emitter gets a 0.01 offset. The Leve M branches subtract it from
            // some discounts.
            var descontoIss = _emissorService is EcfService ? 0.01m : 0;

            // Groups active, not yet promoted, barcoded, undiscounted lines by barcode and sums
            // their quantities. Example: 2 and 1 units of barcode 789 form one group of 3. The
            // query is deferred. GroupBy reads Itens when each enumeration starts, so the lookups
            // inside the loop see lines already promoted drop out.
            var itensAgrupadosPorBarras = Itens.Where(x => x.Ativo &&
                                                         !x.AplicouPromocaoScanntech &&
                                                         !string.IsNullOrEmpty(x.ProdutoServicoLocal.Barras) &&
                                                          x.Desconto == decimal.Zero)
                                               .GroupBy(x => x.ProdutoServicoLocal.Barras)
                                               .Select(x => new ItemPromocaoScanntech(x.Key, x.Sum(c => c.Quantidade)));

            // Reset for this pass only.
            _acrescimosRemovidos = new List<string>();

            foreach (var item in itensAgrupadosPorBarras)
            {
                // Only the first promotion whose condition lists the barcode is considered for
                // this group.
                var promocaoScanntech = promocoesScanntech.FirstOrDefault(x => x.Detalhe.Condicao.Itens.Any(y => y.Produtos.Any(a => a.CodigoBarras.Equals(item.CodigoBarras))));

                if (promocaoScanntech.IsNull())
                    continue;

                // Promotions for registered customers are skipped while the consumer person is a
                // Consumidor, the kind the constructor creates by default.
                if (promocaoScanntech.SomentePessoaCadastrada && Consumidor.Pessoa.Is<Consumidor>())
                    continue;

                if (!promocaoScanntech.PodeAplicarPromocao)
                    continue;

                switch (promocaoScanntech.Tipo)
                {
                    // Pay N, take M. Sets = truncated units / condition quantity, capped by Limite
                    // when nonzero. Example: condition 3, pay 2, 7 units at 4.00 gives 2 sets and
                    // a target discount of 2 × 4 × (3 − 2) = 8.
                    case TipoPromocao.Pague_N__Leve_M:
                        var item1 = item;

                        foreach (var detalheCondicao in promocaoScanntech.Detalhe.Condicao.Itens.Where(y => y.Produtos.Any(a => a.CodigoBarras.Equals(item1.CodigoBarras))))
                        {
                            var quantidadeItensCondicao = detalheCondicao.Produtos.Sum(produtoCondicao => itensAgrupadosPorBarras.FirstOrDefault(x => x.CodigoBarras.Equals(produtoCondicao.CodigoBarras))?.Quantidade ?? decimal.Zero);

                            var codigosBarrasDaPromocao = detalheCondicao.Produtos.Select(produtoCondicao => produtoCondicao.CodigoBarras).ToArray();

                            // Truncation counts complete sets only. 7 units with a condition of 3
                            // give 2.
                            var quantidade = Math.Truncate(quantidadeItensCondicao / detalheCondicao.Quantidade);

                            // A nonzero Limite caps the number of sets. Zero means no cap.
                            if (promocaoScanntech.Limite != 0 && quantidade > promocaoScanntech.Limite)
                                quantidade = decimal.Parse(promocaoScanntech.Limite.ToString());

                            if (quantidade > decimal.Zero)
                            {
                                // Picks the highest-total active line with these barcodes that has
                                // no promotion id yet.
                                var itemDaVenda = RetornarItemDaVenda(codigosBarrasDaPromocao);

                                // When that one line is worth more than the whole target, for
                                // example 7 units at 4.00 = 28 > 8, the full discount goes on it.
                                if (itemDaVenda.Total > quantidade * itemDaVenda.PrecoUnitario * (detalheCondicao.Quantidade - promocaoScanntech.Detalhe.Paga))
                                {
                                    itemDaVenda.ComDesconto(quantidade * itemDaVenda.PrecoUnitario * (detalheCondicao.Quantidade - promocaoScanntech.Detalhe.Paga));

                                    AplicarDescontoPromocaoScanntech(itemDaVenda);

                                    itemDaVenda.ComIdPromocaoScanntech(promocaoScanntech.IdPromocao);
                                }

                                else
                                {
                                    // Otherwise each set discounts the next highest-total line
                                    // that still has no promotion id. The 0.01 offsets are added
                                    // up for one more line.
                                    var descontoIss2 = decimal.Zero;

                                    for (var i = 0; i < quantidade; i++)
                                    {
                                        var itemDaPromocao = RetornarItemDaVenda(codigosBarrasDaPromocao);

                                        if (itemDaPromocao.Total > (itemDaPromocao.PrecoUnitario * promocaoScanntech.Detalhe.Paga))
                                            itemDaPromocao.ComDesconto(itemDaPromocao.PrecoUnitario * (detalheCondicao.Quantidade - promocaoScanntech.Detalhe.Paga));

                                        else
                                        {
                                            // The line is not worth more than the paid units, so
                                            // the emitter's offset is taken off this discount and
                                            // added to the running total.
                                            itemDaPromocao.ComDesconto((itemDaPromocao.PrecoUnitario * (detalheCondicao.Quantidade - promocaoScanntech.Detalhe.Paga)) - descontoIss);

                                            descontoIss2 += descontoIss;
                                        }

                                        AplicarDescontoPromocaoScanntech(itemDaPromocao);

                                        itemDaPromocao.ComIdPromocaoScanntech(promocaoScanntech.IdPromocao);
                                    }

                                    // The accumulated offsets go as a discount on the next line
                                    // that still has no promotion id.
                                    if (descontoIss2 > decimal.Zero)
                                    {
                                        var itemDaPromocao = RetornarItemDaVenda(codigosBarrasDaPromocao);

                                        itemDaPromocao.ComDesconto(descontoIss2);

                                        AplicarDescontoPromocaoScanntech(itemDaPromocao);

                                        itemDaPromocao.ComIdPromocaoScanntech(promocaoScanntech.IdPromocao);
                                    }
                                }

                                // Flags every matching line not yet flagged, so they leave later
                                // groups and promotions.
                                foreach (var item2 in Itens.Where(x => x.ProdutoServicoLocal.Barras.In(codigosBarrasDaPromocao) && !x.AplicouPromocaoScanntech).OrderByDescending(x => x.Total))
                                    item2.ComAplicouPromocaoScanntech(true);

                                promocaoScanntech.IncrementarPromocaoAplicada();
                            }
                        }
                        break;
                    // For each full condition set, the first unflagged active benefit line gets
                    // price × benefit quantity × percent / 100 × sets, rounded to 2 places away
                    // from zero. Example: price 10, benefit 1, 50 %, 2 sets gives 10.00. Then the
                    // count is zeroed and all benefit lines are flagged.
                    case TipoPromocao.Em_N__Em_Cada_M__Ganhe_H_Porcento_De_Desconto:
                        var item2_ = item;

                        foreach (var detalheCondicao in promocaoScanntech.Detalhe.Condicao.Itens.Where(y => y.Produtos.Any(a => a.CodigoBarras.Equals(item2_.CodigoBarras))))
                        {
                            var codigosBarrasDosBeneficios = promocaoScanntech.Detalhe.Beneficio.Itens.SelectMany(x => x.Produtos.Select(produtoCondicao => produtoCondicao.CodigoBarras)).ToArray();

                            var quantidade2 = Math.Truncate(detalheCondicao.Produtos.Sum(x => itensAgrupadosPorBarras.FirstOrDefault(y => y.CodigoBarras.Equals(x.CodigoBarras))?.Quantidade ?? decimal.Zero) / detalheCondicao.Quantidade);

                            if (promocaoScanntech.Limite != 0 && quantidade2 > promocaoScanntech.Limite)
                                quantidade2 = decimal.Parse(promocaoScanntech.Limite.ToString());

                            // Deferred query, so flagging inside the loop removes lines from later
                            // enumerations.
                            var itemDocumentoFiscals = Itens.Where(x => x.ProdutoServicoLocal.Barras.In(codigosBarrasDosBeneficios) && !x.AplicouPromocaoScanntech && x.Ativo);

                            foreach (var itemDocumentoFiscal in itemDocumentoFiscals)
                            {
                                if (quantidade2 <= 0)
                                    break;

                                itemDocumentoFiscal.ComDesconto(
                                    Math.Round(itemDocumentoFiscal.PrecoUnitario * promocaoScanntech.Detalhe.Beneficio.Itens.FirstOrDefault(x => x.Produtos.Any(y => y.CodigoBarras.Equals(itemDocumentoFiscal.ProdutoServicoLocal.Barras))).Quantidade * promocaoScanntech.Detalhe.Desconto / 100 * quantidade2, 2, MidpointRounding.AwayFromZero)
                                );

                                AplicarDescontoPromocaoScanntech(itemDocumentoFiscal);

                                itemDocumentoFiscal.ComIdPromocaoScanntech(promocaoScanntech.IdPromocao);

                                // Zeroing the set count stops the loop after the first benefit
                                // line has taken the whole discount.
                                quantidade2 = 0;

                                foreach (var item3 in itemDocumentoFiscals)
                                    item3.ComAplicouPromocaoScanntech(true);

                                promocaoScanntech.IncrementarPromocaoAplicada();
                            }
                        }
                        break;
                    // Walks the benefit lines with the set count. A line holding at least that
                    // many units takes price × benefit quantity × sets minus the offset and ends
                    // the walk. A smaller line takes one set's worth and the count drops by one.
                    // Example: 2 sets, benefit 1, price 5, a line of 3 units give 10 − 0.01 on
                    // ECF.
                    case TipoPromocao.Em_N__Leve_M:
                        var item3_ = item;

                        foreach (var detalheCondicao in promocaoScanntech.Detalhe.Condicao.Itens.Where(y => y.Produtos.Any(a => a.CodigoBarras.Equals(item3_.CodigoBarras))))
                        {
                            var quantidadeItensCondicao = detalheCondicao.Produtos.Sum(produtoCondicao => itensAgrupadosPorBarras.FirstOrDefault(x => x.CodigoBarras.Equals(produtoCondicao.CodigoBarras))?.Quantidade ?? decimal.Zero);

                            var codigosBarrasDaPromocao = detalheCondicao.Produtos.Select(produtoCondicao => produtoCondicao.CodigoBarras).ToArray();

                            // Deferred. It is evaluated when the condition lines are flagged
                            // below, after the benefit line was flagged.
                            var itensDaPromocao = Itens.Where(x => x.ProdutoServicoLocal.Barras.In(codigosBarrasDaPromocao) && !x.AplicouPromocaoScanntech && x.Ativo);

                            var quantidade = Math.Truncate(quantidadeItensCondicao / detalheCondicao.Quantidade);

                            if (promocaoScanntech.Limite != 0 && quantidade > promocaoScanntech.Limite)
                                quantidade = decimal.Parse(promocaoScanntech.Limite.ToString());

                            var codigosBarrasDosBeneficios = promocaoScanntech.Detalhe.Beneficio.Itens.SelectMany(x => x.Produtos.Select(produtoCondicao => produtoCondicao.CodigoBarras)).ToArray();

                            foreach (var itemDocumentoFiscal in Itens.Where(x => x.ProdutoServicoLocal.Barras.In(codigosBarrasDosBeneficios) && !x.AplicouPromocaoScanntech && x.Ativo))
                            {
                                if (quantidade <= decimal.Zero)
                                    break;

                                var quantidadeBeneficio = promocaoScanntech.Detalhe.Beneficio.Itens.FirstOrDefault(x => x.Produtos.Any(y => y.CodigoBarras.Equals(itemDocumentoFiscal.ProdutoServicoLocal.Barras))).Quantidade;

                                // This line holds enough units for all remaining sets.
                                if (itemDocumentoFiscal.Quantidade >= quantidade)
                                {
                                    itemDocumentoFiscal.ComDesconto(itemDocumentoFiscal.PrecoUnitario * quantidadeBeneficio * quantidade - descontoIss);

                                    quantidade = decimal.Zero;
                                }

                                else
                                {
                                    itemDocumentoFiscal.ComDesconto(itemDocumentoFiscal.PrecoUnitario * quantidadeBeneficio - descontoIss);

                                    quantidade -= decimal.One;
                                }

                                AplicarDescontoPromocaoScanntech(itemDocumentoFiscal);

                                itemDocumentoFiscal.ComIdPromocaoScanntech(promocaoScanntech.IdPromocao);

                                itemDocumentoFiscal.ComAplicouPromocaoScanntech(true);

                                foreach (var itemDaPromocao in itensDaPromocao)
                                    itemDaPromocao.ComAplicouPromocaoScanntech(true);

                                promocaoScanntech.IncrementarPromocaoAplicada();
                            }
                        }
                        break;
                    // Fixed price for N units. Covered units = sets × condition quantity, and the
                    // unit promo price = Preco / condition quantity. Each line gets (unit price −
                    // promo price) × covered units on it, and only when it costs more than the
                    // promo price. Example: 2 for 6.00 with 5 units at 4.00 gives 2 sets, 4 units
                    // covered and a discount of 16 − 12 = 4.
                    case TipoPromocao.Em_N__Pague_H_Reais:
                        var itemPreco = item;

                        foreach (var detalheCondicao in promocaoScanntech.Detalhe.Condicao.Itens.Where(y => y.Produtos.Any(a => a.CodigoBarras.Equals(itemPreco.CodigoBarras))))
                        {
                            var quantidadeItensCondicao = detalheCondicao.Produtos.Sum(produtoCondicao => itensAgrupadosPorBarras.FirstOrDefault(x => x.CodigoBarras.Equals(produtoCondicao.CodigoBarras))?.Quantidade ?? decimal.Zero);

                            var codigosBarrasDaPromocao = detalheCondicao.Produtos.Select(produtoCondicao => produtoCondicao.CodigoBarras).ToArray();

                            var quantidade = Math.Truncate(quantidadeItensCondicao / detalheCondicao.Quantidade);

                            if (promocaoScanntech.Limite != 0 && quantidade > promocaoScanntech.Limite)
                                quantidade = decimal.Parse(promocaoScanntech.Limite.ToString());

                            var qtd = quantidade * detalheCondicao.Quantidade;

                            var allItens = Itens.Where(x => x.ProdutoServicoLocal.Barras.In(codigosBarrasDaPromocao) && !x.AplicouPromocaoScanntech && x.Ativo);

                            var preco = promocaoScanntech.Detalhe.Preco / detalheCondicao.Quantidade;

                            foreach (var itemDocumentoFiscal in allItens)
                            {
                                if (qtd <= decimal.Zero)
                                    break;

                                if (itemDocumentoFiscal.Quantidade >= qtd)
                                {
                                    // A line already at or below the promo price gets no discount
                                    // but is still flagged and counted below.
                                    if (itemDocumentoFiscal.PrecoUnitario > preco)
                                    {
                                        itemDocumentoFiscal.ComDesconto(itemDocumentoFiscal.PrecoUnitario * qtd - preco * qtd);

                                        AplicarDescontoPromocaoScanntech(itemDocumentoFiscal);

                                        itemDocumentoFiscal.ComIdPromocaoScanntech(promocaoScanntech.IdPromocao);
                                    }
                                }

                                else
                                {
                                    if (itemDocumentoFiscal.PrecoUnitario > preco)
                                    {
                                        itemDocumentoFiscal.ComDesconto(itemDocumentoFiscal.PrecoUnitario * itemDocumentoFiscal.Quantidade - preco * itemDocumentoFiscal.Quantidade);

                                        AplicarDescontoPromocaoScanntech(itemDocumentoFiscal);

                                        itemDocumentoFiscal.ComIdPromocaoScanntech(promocaoScanntech.IdPromocao);
                                    }
                                }

                                // Deducts the whole line quantity even when only part of it was
                                // covered. The loop ends once the count is zero or below.
                                qtd -= itemDocumentoFiscal.Quantidade;

                                itemDocumentoFiscal.ComAplicouPromocaoScanntech(true);

                                promocaoScanntech.IncrementarPromocaoAplicada();
                            }
                        }
                        break;
                    // Percent off N units. Each line up to the covered units gets unit price ×
                    // covered units × percent / 100, rounded by the helper. Example: 20 % with
                    // price 5 and 3 covered units in a 4-unit line gives 3.00. After the loop
                    // every matching unflagged line is flagged, including those past the covered
                    // units.
                    case TipoPromocao.Em_N__Ganhe_H_Porcento_De_Desconto:
                        var item4 = item;

                        foreach (var detalheCondicao in promocaoScanntech.Detalhe.Condicao.Itens.Where(y => y.Produtos.Any(a => a.CodigoBarras.Equals(item4.CodigoBarras))))
                        {
                            var quantidadeItensCondicao = detalheCondicao.Produtos.Sum(produtoCondicao => itensAgrupadosPorBarras.FirstOrDefault(x => x.CodigoBarras.Equals(produtoCondicao.CodigoBarras))?.Quantidade ?? decimal.Zero);

                            var codigosBarrasDaPromocao = detalheCondicao.Produtos.Select(produtoCondicao => produtoCondicao.CodigoBarras).ToArray();

                            var quantidade2 = Math.Truncate(quantidadeItensCondicao / detalheCondicao.Quantidade);

                            if (promocaoScanntech.Limite != 0 && quantidade2 > promocaoScanntech.Limite)
                                quantidade2 = decimal.Parse(promocaoScanntech.Limite.ToString());

                            var qtd = quantidade2 * detalheCondicao.Quantidade;

                            var allItens = Itens.Where(x => x.ProdutoServicoLocal.Barras.In(codigosBarrasDaPromocao) && !x.AplicouPromocaoScanntech && x.Ativo);

                            foreach (var itemDocumentoFiscal in allItens)
                            {
                                if (qtd <= decimal.Zero)
                                    break;

                                if (itemDocumentoFiscal.Quantidade >= qtd)
                                {
                                    itemDocumentoFiscal.ComDesconto(HelperDecimal.ArredondarParaDuasCasasDecimais(itemDocumentoFiscal.PrecoUnitario * qtd * promocaoScanntech.Detalhe.Desconto / 100));

                                    AplicarDescontoPromocaoScanntech(itemDocumentoFiscal);

                                    itemDocumentoFiscal.ComIdPromocaoScanntech(promocaoScanntech.IdPromocao);
                                }

                                else
                                {
                                    itemDocumentoFiscal.ComDesconto(
                                        HelperDecimal.ArredondarParaDuasCasasDecimais(itemDocumentoFiscal.PrecoUnitario * itemDocumentoFiscal.Quantidade * promocaoScanntech.Detalhe.Desconto / 100)
                                    );

                                    AplicarDescontoPromocaoScanntech(itemDocumentoFiscal);

                                    itemDocumentoFiscal.ComIdPromocaoScanntech(promocaoScanntech.IdPromocao);
                                }

                                qtd -= itemDocumentoFiscal.Quantidade;
                            }

                            // Re-runs the deferred query. Lines discounted above are not yet
                            // flagged, so they are included.
                            foreach (var itemDocumentoFiscal in allItens)
                                itemDocumentoFiscal.ComAplicouPromocaoScanntech(true);

                            promocaoScanntech.IncrementarPromocaoAplicada();
                        }
                        break;
                    // Fixed amount off per set. The per-unit share is the discount / condition
                    // quantity rounded to 2 places, and calc is the rounding remainder. Example:
                    // 10.00 over 3 gives 3.33 with calc 0.01. For 2 sets (6 units on one line) the
                    // discount is 3.33 × 6 − 0.01 × 2 = 19.96.
                    case TipoPromocao.Em_N__Ganhe_H__Reais_De_Desconto:
                        var item5 = item;

                        foreach (var detalheCondicao in promocaoScanntech.Detalhe.Condicao.Itens.Where(y => y.Produtos.Any(a => a.CodigoBarras.Equals(item5.CodigoBarras))))
                        {
                            var quantidadeItensCondicao = detalheCondicao.Produtos.Sum(produtoCondicao => itensAgrupadosPorBarras.FirstOrDefault(x => x.CodigoBarras.Equals(produtoCondicao.CodigoBarras))?.Quantidade ?? decimal.Zero);

                            var codigosBarrasDaPromocao = detalheCondicao.Produtos.Select(produtoCondicao => produtoCondicao.CodigoBarras).ToArray();

                            var quantidade = Math.Truncate(quantidadeItensCondicao / detalheCondicao.Quantidade);

                            if (promocaoScanntech.Limite != 0 && quantidade > promocaoScanntech.Limite)
                                quantidade = decimal.Parse(promocaoScanntech.Limite.ToString());

                            var qtd = quantidade * detalheCondicao.Quantidade;

                            var valorDesconto = Math.Round(promocaoScanntech.Detalhe.Desconto / detalheCondicao.Quantidade, 2, MidpointRounding.AwayFromZero);

                            var calc = promocaoScanntech.Detalhe.Desconto - (valorDesconto * detalheCondicao.Quantidade);

                            var allItens = Itens.Where(x => x.ProdutoServicoLocal.Barras.In(codigosBarrasDaPromocao) && !x.AplicouPromocaoScanntech && x.Ativo);

                            // Since qtd = sets × condition quantity, this equals the set count.
                            var multiplicador = qtd / detalheCondicao.Quantidade;

                            foreach (var itemDocumentoFiscal in allItens)
                            {
                                if (qtd <= decimal.Zero)
                                    break;

                                if (itemDocumentoFiscal.Quantidade >= qtd)
                                {
                                    // The absolute remainder times the set count is subtracted,
                                    // whatever its sign. For 5.00 over 3, calc is −0.01 and the
                                    // 2-set subtraction is 0.02.
                                    itemDocumentoFiscal.ComDesconto((valorDesconto * qtd) - (calc < decimal.Zero ? calc * decimal.MinusOne * multiplicador : calc * multiplicador));

                                    AplicarDescontoPromocaoScanntech(itemDocumentoFiscal);

                                    itemDocumentoFiscal.ComIdPromocaoScanntech(promocaoScanntech.IdPromocao);
                                }

                                else
                                {
                                    // Partial lines get only the per-unit share times their
                                    // quantity, with no remainder adjustment.
                                    itemDocumentoFiscal.ComDesconto(valorDesconto * itemDocumentoFiscal.Quantidade);

                                    AplicarDescontoPromocaoScanntech(itemDocumentoFiscal);

                                    itemDocumentoFiscal.ComIdPromocaoScanntech(promocaoScanntech.IdPromocao);
                                }

                                qtd -= itemDocumentoFiscal.Quantidade;
                            }

                            foreach (var itemDocumentoFiscal in allItens)
                                itemDocumentoFiscal.ComAplicouPromocaoScanntech(true);

                            promocaoScanntech.IncrementarPromocaoAplicada();
                        }
                        break;
                }
            }

            // Shows one dialog listing each line whose increase was dropped during this pass.
            if (_acrescimosRemovidos.Any())
                DialogoFactory.MostrarDialogoConfirma($"O acréscimo dos itens abaixo relacionados foram removidos para ativação da promoção Scanntech:\n{HelperString.LinhasParaTexto(_acrescimosRemovidos.ToArray())}");
        }

        /// <summary>
        /// Same filter as the payment-method lookup but requires no payment method. It also returns
        /// null instead of an empty result.
        /// </summary>
        public IEnumerable<PromocaoScanntech> RetornarPromocoesScanntech()
        {
            var lista = _promocaoScanntechRepositoryRead.Find(PromocaoScanntechSpecifications.PorMeioPagamentoNull(
                        PromocaoScanntechSpecifications.PorEmpresa(
                        PromocaoScanntechSpecifications.PorVigenteDataAtual(EntitySpecification<PromocaoScanntech>.Ativo()),
                        Empresa.Id)));

            if (lista.Any())
                return lista;

            return null;
        }

        /// <summary>
        /// Sends the line's current Desconto to the emitter. If the line had an increase, its
        /// description is recorded and the increase is zeroed on the item and in the emitter.
        /// </summary>
        private void AplicarDescontoPromocaoScanntech(ItemDocumentoFiscal itemDaVenda)
        {
            _emissorService.AplicarDesconto(itemDaVenda, itemDaVenda.Desconto);

            if (itemDaVenda.Acrescimo > decimal.Zero)
            {
                _acrescimosRemovidos.Add($"{itemDaVenda.Descricao}\n");

                itemDaVenda.ComAcrescimo(decimal.Zero);

                _emissorService.AplicarAcrescimo(itemDaVenda, decimal.Zero);
            }
        }

        /// <summary>
        /// Highest-total active line with these barcodes that has no promotion id. Null when none
        /// is left.
        /// </summary>
        private ItemDocumentoFiscal RetornarItemDaVenda(string[] codigosBarrasDaPromocao)
        {
            return Itens.Where(x => x.ProdutoServicoLocal.Barras.In(codigosBarrasDaPromocao) && string.IsNullOrEmpty(x.IdPromocaoScanntech) && x.Ativo)
                        .OrderByDescending(x => x.Total)
                        .FirstOrDefault();
        }

        /// <summary>
        /// Clears the discount, the applied flag and the promotion id on every line. It does not
        /// call the emitter, restore removed increases or touch promotion counters.
        /// </summary>
        public void DesfazerAplicacaoPromocoesScanntech()
        {
            foreach (var itemDocumentoFiscal in Itens)
                itemDocumentoFiscal.ComDesconto(0).ComAplicouPromocaoScanntech(false).ComIdPromocaoScanntech(string.Empty);
        }

        /// <summary>
        /// Stored without saving. It is applied to Total at once.
        /// </summary>
        public void SetarOutrasDespesas(decimal outrasDespesas) => OutrasDespesas = outrasDespesas;
    }
}
