/*
 * Turns a sale sent by the mobile point of sale into a fiscal document and answers the app's later
 * questions about stored movements: reading them, their files, their printouts, changing their
 * situation and cancelling them. EmitirDocumentoFiscalVendaNaoConsumidor first rewrites each
 * item's stock JSON into typed stock DTOs. It then hands the sale to
 * ProcessarDocumentoFiscalVendaNaoConsumidor, which picks a sale record, a SAT coupon, an NF-e or
 * an NFC-e, and reloads the stored movement through ObterMovimentacao, the lookup most readers
 * share. Public methods mostly catch errors and return the message in ApiData.Exception instead of
 * throwing. Printouts are DevExpress reports exported as 600 dpi PNG and sent as Base64.
 */
using DevExpress.Mvvm.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosMobile;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Application.Main.MovimentacoesModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.Impressao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    /// <summary>
    /// Holds only readonly injected services and repositories, so each call depends only on its
    /// arguments and on what those collaborators return.
    /// </summary>
    public class MovimentacaoMobileAppService : IMovimentacaoMobileAppService
    {
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRestauranteAppService _restauranteAppService;
        private readonly INotaFiscalConsumidorEletronicaAppService _notaFiscalConsumidorEletronicaAppService;
        private readonly IMovimentacaoSaidaAppService _movimentacaoSaidaAppService;
        private readonly IEnvioEmailMobileService _envioEmailMobileService;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IImpressaoImagemAnexaDavOsService _impressaoImagemAnexaDavOsService;
        private readonly IRegistroVendaMobileService _registroVendaMobileService;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly ICupomFiscalEletronicoMobileService _cupomFiscalEletronicoMobileService;
        private readonly INotaFiscalConsumidorEletronicaMobileService _notaFiscalConsumidorEletronicaMobileService;
        private readonly INotaFiscalEletronicaMobileService _notaFiscalEletronicaMobileService;
        private readonly IGeradorArquivoDocumentoFiscalEletronicoMobile _geradorArquivoDocumentoFiscalEletronicoMobile;
        private readonly IGerarBoletoDePagar _gerarBoletoDePagar;
        /// <summary>
        /// Restaurant table/account items that sale lines point to through IdItemMesaConta;
        /// ProcessarDocumentoFiscalVendaNaoConsumidor loads them by id before building the order.
        /// </summary>
        private readonly IRepositoryRead<ItemMesaConta> _itemMesaContaRepositoryRead;
        /// <summary>
        /// Read and write sides for table/account credits; UtilizarCreditosMesaConta loads the
        /// credits named by payments and writes them back marked as used.
        /// </summary>
        private readonly IRepositoryRead<MesaContaCredito> _mesaContaCreditoRepositoryRead;
        private readonly IRepositoryBaseWrite<MesaContaCredito> _mesaContaCreditoRepositoryWrite;
        /// <summary>
        /// Its DadosArquivoHabilitacao drives every MEI decision here: the global IsMei flag blocks
        /// e-mail and file download and selects the sale-record printout, and IsMeiPorCnpj decides
        /// per company whether a sale becomes a sale record.
        /// </summary>
        private readonly Habilitacao _habilitacao;

        /// <summary>
        /// Only stores each dependency in its field; nothing is checked for null, so a missing
        /// registration shows up later as a failure inside whichever method first uses that
        /// service.
        /// </summary>
        public MovimentacaoMobileAppService(IContaRepositoryRead contaRepositoryRead,
                                            IPessoaRepositoryRead pessoaRepositoryRead,
                                            IRestauranteAppService restauranteAppService,
                                            IEnvioEmailMobileService envioEmailMobileService,
                                            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                            IImpressaoImagemAnexaDavOsService impressaoImagemAnexaDavOsService,
                                            IRegistroVendaMobileService registroVendaMobileService,
                                            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
                                            ICupomFiscalEletronicoMobileService cupomFiscalEletronicoMobileService,
                                            INotaFiscalConsumidorEletronicaMobileService notaFiscalConsumidorEletronicaMobileService,
                                            IGeradorArquivoDocumentoFiscalEletronicoMobile geradorArquivoDocumentoFiscalEletronicoMobile,
                                            IGerarBoletoDePagar gerarBoletoDePagar,
                                            IRepositoryRead<ItemMesaConta> itemMesaContaRepositoryRead,
                                            IRepositoryRead<MesaContaCredito> mesaContaCreditoRepositoryRead,
                                            IRepositoryBaseWrite<MesaContaCredito> mesaContaCreditoRepositoryWrite,
                                            Habilitacao habilitacao,
        IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
        INotaFiscalEletronicaMobileService notaFiscalEletronicaMobileService,
        INotaFiscalConsumidorEletronicaAppService notaFiscalConsumidorEletronicaAppService,
        IMovimentacaoSaidaAppService movimentacaoSaidaAppService)
        {
            _contaRepositoryRead = contaRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _restauranteAppService = restauranteAppService;
            _envioEmailMobileService = envioEmailMobileService;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _impressaoImagemAnexaDavOsService = impressaoImagemAnexaDavOsService;
            _registroVendaMobileService = registroVendaMobileService;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _cupomFiscalEletronicoMobileService = cupomFiscalEletronicoMobileService;
            _notaFiscalConsumidorEletronicaMobileService = notaFiscalConsumidorEletronicaMobileService;
            _geradorArquivoDocumentoFiscalEletronicoMobile = geradorArquivoDocumentoFiscalEletronicoMobile;
            _gerarBoletoDePagar = gerarBoletoDePagar;
            _itemMesaContaRepositoryRead = itemMesaContaRepositoryRead;
            _mesaContaCreditoRepositoryRead = mesaContaCreditoRepositoryRead;
            _mesaContaCreditoRepositoryWrite = mesaContaCreditoRepositoryWrite;
            _habilitacao = habilitacao;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _notaFiscalEletronicaMobileService = notaFiscalEletronicaMobileService;
            _notaFiscalConsumidorEletronicaAppService = notaFiscalConsumidorEletronicaAppService;
            _movimentacaoSaidaAppService = movimentacaoSaidaAppService;
        }

        /// <summary>
        /// Runs on a Task.Factory.StartNew task and never throws to the caller. Every failure is
        /// logged, its message goes to Exception, and the method still tries to attach whatever
        /// movement exists under dto.Id, so the app can see a document that was partly created
        /// before the error.
        /// </summary>
        public async Task<ApiData<DadosMovimentacaoMobileDto>> EmitirDocumentoFiscalVendaNaoConsumidor(MovimentacaoMobileDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var result = await Task.Factory.StartNew(() =>
            {
                var novoResult = new ApiData<DadosMovimentacaoMobileDto>();

                try
                {
                    // Only items carrying stock JSON are rewritten; other items keep the Estoque
                    // they arrived with. Json.NET reads the `_type` discriminator that picks the
                    // case, while the raw JObject keeps the tree so that nested "Estoque" nodes
                    // can be turned one by one into their own concrete DTO types.
                    foreach (var item in dto.Itens.Where(item => !string.IsNullOrEmpty(item.JsonEstoque)))
                    {
                        var estoqueLote = JsonConvert.DeserializeObject<EstoqueMobileDto>(item.JsonEstoque);

                        JObject estoqueLoteJson = JObject.Parse(item.JsonEstoque);

                        switch (estoqueLote._type)
                        {
                            case "EstoqueLote":
                                // jsonLote supplies the lot list whose Estoque entries are
                                // replaced below. possuiGrade and possuiSerial are plain substring
                                // tests on the raw text, so the key appearing anywhere, at any
                                // depth, switches on the matching branch.
                                var jsonLote = (new JavaScriptSerializer()).Deserialize<EstoqueLoteMobileDto>(item.JsonEstoque);
                                var possuiGrade = item.JsonEstoque.Contains("Grades");
                                var possuiSerial = item.JsonEstoque.Contains("Seriais");

                                
                                // Lot → grade → serial. grades holds one grade DTO per lot, in lot
                                // order. serials flattens every grade entry of every lot whose
                                // Estoque has Grades, in document order, and keeps only serials
                                // marked Selecionado; a null serial list stays null.
                                if (possuiGrade && possuiSerial)
                                {
                                    List<EstoqueGradeMobileDto> grades = ((IEnumerable<JToken>)estoqueLoteJson["Lotes"])
                                            .Select(lote => JObject.Parse(lote["Estoque"].ToString()))
                                            .Select(estoque => (new JavaScriptSerializer()).Deserialize<EstoqueGradeMobileDto>(estoque.ToString()))
                                            .ToList();

                                    List<EstoqueSerialMobileDto> serials = ((IEnumerable<JToken>)estoqueLoteJson["Lotes"])
                                            .Where(lote => lote["Estoque"]["Grades"] != null)
                                            .SelectMany(lote => (IEnumerable<JToken>)lote["Estoque"]["Grades"])
                                            .Select(grade => (new JavaScriptSerializer()).Deserialize<EstoqueSerialMobileDto>(grade["Estoque"].ToString()))
                                            .ToList();

                                    serials.ForEach(x => x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList());

                                    // count walks the flat serial list in step with the nested
                                    // loop. For example, lot A with 2 grades and lot B with 3
                                    // pairs A with serials[0..1] and B with serials[2..4]. Only
                                    // lots whose grade DTO has _type "EstoqueGrade" advance count,
                                    // so the pairing holds when serial entries exist only for such
                                    // lots.
                                    int count = 0;
                                    foreach (var grade in grades)
                                    {
                                        if (grade._type == "EstoqueGrade")
                                        {
                                            foreach (var item2 in grade.Grades)
                                            {
                                                var Serial = serials[count];
                                                // When the matching serial list is null the grade
                                                // keeps its own stock; otherwise the stock becomes
                                                // the serial DTO, which already holds only selected
                                                // serials.
                                                if (Serial.Seriais.IsNotNull())
                                                {
                                                    item2.Estoque = Serial;
                                                }
                                                count++;
                                            }
                                        }
                                    }

                                    // A grade survives when its quantity is above zero or its
                                    // stock is now a serial DTO, so grades filled by serials are
                                    // kept even when their informed quantity is zero.
                                    grades.Where(grade => grade._type == "EstoqueGrade").ForEach(eg => {
                                        eg.Grades = eg.Grades.Where(g => g.Estoque.QuantidadeInformada > 0 || g.Estoque is EstoqueSerialMobileDto).ToList();
                                    });

                                    // Lot i receives grades[i]. The pairing by index works because
                                    // jsonLote.Lotes and the JObject "Lotes" array are read from
                                    // the same JSON text and so have the same length and order.
                                    jsonLote.Lotes.ForEach((lote, index) => {
                                        lote.Estoque = grades[index];
                                    });
                                }

                                // Lot → grade without serials: the same per-lot grade rebuild,
                                // keeping only grades with a positive informed quantity.
                                if (possuiGrade && !possuiSerial)
                                {
                                    List<EstoqueGradeMobileDto> loteGrades = ((IEnumerable<JToken>)estoqueLoteJson["Lotes"])
                                            .Select(lote => JObject.Parse(lote["Estoque"].ToString()))
                                            .Select(estoque => (new JavaScriptSerializer()).Deserialize<EstoqueGradeMobileDto>(estoque.ToString()))
                                            .ToList();

                                    loteGrades.Where(grade => grade._type == "EstoqueGrade").ForEach(eg => eg.Grades = eg.Grades.Where(g => g.Estoque.QuantidadeInformada > 0).ToList());

                                    jsonLote.Lotes.ForEach((lote, index) => {
                                        lote.Estoque = loteGrades[index];
                                    });
                                }

                                // Lot → serial: a lot's stock becomes its serial DTO only when at
                                // least one serial is selected; otherwise the lot keeps the stock
                                // JavaScriptSerializer produced.
                                if (!possuiGrade && possuiSerial)
                                {
                                    List<EstoqueSerialMobileDto> loteSeriais = ((IEnumerable<JToken>)estoqueLoteJson["Lotes"])
                                           .Select(estoque => (new JavaScriptSerializer()).Deserialize<EstoqueSerialMobileDto>(estoque["Estoque"].ToString()))
                                           .ToList();

                                    loteSeriais.ForEach(x => x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList());

                                    jsonLote.Lotes.ForEach((lote, index) =>
                                    {
                                        if (loteSeriais[index]?.Seriais?.Any() == true)
                                        {
                                            lote.Estoque = loteSeriais[index];
                                        }
                                    });
                                }

                                // Runs for every lot case, including JSON with neither grades nor
                                // serials: lots whose informed quantity is zero or less are
                                // dropped. Quantities 3, 0 and 2 leave two lots.
                                var listaLote = new List<LoteMobileDto>(jsonLote.Lotes.Where(c => c.Estoque.QuantidadeInformada > 0));
                                jsonLote.Lotes = new List<LoteMobileDto>(listaLote);

                                item.Estoque = jsonLote;
                                break;
                            // Grade at the top level. The optional serial swap works per grade
                            // index as above, but here the quantity filter that follows also
                            // removes grades whose stock became a serial DTO with quantity zero.
                            case "EstoqueGrade":
                                var jsonGrade = (new JavaScriptSerializer()).Deserialize<EstoqueGradeMobileDto>(item.JsonEstoque);

                                if (item.JsonEstoque.Contains("Seriais"))
                                {
                                    List<EstoqueSerialMobileDto> gradesSeriais = ((IEnumerable<JToken>)estoqueLoteJson["Grades"])
                                        .Select(estoque => (new JavaScriptSerializer()).Deserialize<EstoqueSerialMobileDto>(estoque["Estoque"].ToString()))
                                        .ToList();

                                    gradesSeriais.ForEach(x => x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList());

                                    jsonGrade.Grades.ForEach((grade, index) => {
                                        if (gradesSeriais[index]?.Seriais?.Any() == true)
                                        {
                                            grade.Estoque = gradesSeriais[index];
                                        }
                                    });
                                }

                                jsonGrade.Grades = jsonGrade.Grades.Where(c => c.Estoque.QuantidadeInformada > 0).ToList();

                                item.Estoque = jsonGrade;
                                break;
                            // Serial at the top level keeps only the selected serials. Seriais is
                            // filtered directly, so this case expects the list to be present.
                            case "EstoqueSerial":
                                var jsonSerial = (new JavaScriptSerializer()).Deserialize<EstoqueSerialMobileDto>(item.JsonEstoque);

                                var serial = new List<SerialDto>(jsonSerial.Seriais.Where(c => c.Selecionado));
                                jsonSerial.Seriais = new List<SerialDto>(serial);

                                item.Estoque = jsonSerial;
                                break;
                            // Any other _type is read as plain stock, with no filtering.
                            default:
                                item.Estoque = (new JavaScriptSerializer()).Deserialize<EstoqueMobileDto>(item.JsonEstoque);
                                break;
                        }
                    }

                    // Emission waits until every item has been rewritten, because the order
                    // projection reads item.Estoque.
                    var impresso = ProcessarDocumentoFiscalVendaNaoConsumidor(dto, usuarioIdentity);

                    // Waits one second, then reloads through ObterMovimentacao, which searches by
                    // mobile order id before ObjectId. The background thread that closes tables
                    // and uses credits runs separately, so the reloaded movement may or may not
                    // include its writes.
                    Thread.Sleep(1000);

                    var documentoFiscal = ObterMovimentacao(dto.Id);

                    novoResult.Data = DocumentoFiscalEletronicoMobileProjection.ProjectedAsMobileDto(documentoFiscal);
                    // The print data comes from the emission call itself, not from the reloaded
                    // movement.
                    novoResult.Data.Impressao = impresso;
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Erro ao efetivar venda", ex);

                    try
                    {
                        // Best effort only: if the movement can't be found or projected, that
                        // inner error is swallowed, Data stays null, and Exception still carries
                        // the original message.
                        novoResult.Data = DocumentoFiscalEletronicoMobileProjection.ProjectedAsMobileDto(ObterMovimentacao(dto.Id));
                    }
                    catch (Exception) { }

                    novoResult.Exception = ex.Message;
                }

                return novoResult;
            });

            return result;
        }
        /// <summary>
        /// Synchronous core of a sale. It loads the company as Emitente, applies the state rule,
        /// resolves linked table items, adds the observation text, morphs the DTO into a
        /// PedidoMobile and emits it. It then starts an unawaited thread to close the table items
        /// and mark credits used, and returns the printout without waiting for that thread.
        /// </summary>
        public Impressao ProcessarDocumentoFiscalVendaNaoConsumidor(MovimentacaoMobileDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The same GerarLog instance is used both here and inside the background thread.
            GerarLog log = new GerarLog();

            // `as Emitente` gives null when the company is stored as another Pessoa type.
            var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;
            ValidarEmitente(usuarioIdentity, empresa);

            // Ids are parsed and deduplicated, and default or empty ids are left out before GetIn,
            // so items without a table link add nothing to the query.
            var idsItemMesaConta = dto.Itens.Select(item => HelperObjectId.TryParseReferencia(item.IdItemMesaConta)).ToListEmptyWhenNull().Distinct();

            List<ItemMesaConta> itensMesaConta = _itemMesaContaRepositoryRead.GetIn(x => x.Id, idsItemMesaConta.Where(x => !HelperObjectId.IsDefaultOrEmpty(x))).ToListEmptyWhenNull();

            // Captured before the add-on step below blanks the ids. Each line with a table-item
            // reference that is not a restaurant add-on adds its reference and quantity. The list
            // is not deduplicated, and the test is against null only, so an empty-string reference
            // still produces an entry.
            var itensMesaContaParciais = dto.Itens
                                            .Where(    x => x.IdItemMesaConta != null 
                                                        && !x.AdicionalRestaurante     )
                                            .Select(   x => new ItemMesaContaParcialDto()
                                                            {
                                                                ItemMesaContaReferencia = x.IdItemMesaConta,
                                                                Quantidade = x.Quantidade
                                                            })
                                            .ToListEmptyWhenNull();

            // When any line is a restaurant add-on, IdItemMesaConta is blanked on every line, not
            // just add-ons. This changes the caller's dto, and the order is morphed without table
            // links, while itensMesaConta and the partial list built above are kept.
            if (dto.Itens.Any(x => x.AdicionalRestaurante))
            {
                dto.Itens = dto.Itens.Select(x => { x.IdItemMesaConta = ""; return x; }).ToListEmptyWhenNull();
            }

            if (itensMesaConta.Any())
            {
                // FirstOrDefault is safe here because Any was checked.
                log.GravarLog(string.Format("Possui {0} itens na mesa/conta número: {1}", itensMesaConta.Count, itensMesaConta.FirstOrDefault().NumeroMesaConta));
            }

            // All accounts are loaded unfiltered and passed to the projection, together with the
            // company configuration keyed by IdEmpresa.
            IEnumerable<Conta> contas = _contaRepositoryRead.Find(EntitySpecification<Conta>.All());
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

            string mensagem1 = configuracao.Saida.MensagemPromocionalTextoLivreLinha1?.Valor;
            string mensagem2 = (configuracao.Saida.MensagemPromocionalTextoLivreLinha2?.Valor);

            string mensagemConsumoConta = "";
            if (itensMesaConta.FirstOrDefault().IsNotNull())
                mensagemConsumoConta += string.Format("Consumo da Conta cliente {0}\n", itensMesaConta.FirstOrDefault()?.NumeroMesaConta);

            if (!string.IsNullOrWhiteSpace(mensagem1))
                mensagemConsumoConta += string.Format("{0}\n", mensagem1);

            if (!string.IsNullOrWhiteSpace(mensagem2))
                mensagemConsumoConta += string.Format("{0}\n", mensagem2);

            mensagemConsumoConta += string.Format("Operador: {0}", usuarioIdentity.NomeUsuario);

            dto.Observacao += mensagemConsumoConta;

            // Everything the emitters need is folded into a single PedidoMobile, built from the
            // rewritten dto, the loaded table items, the accounts and the configuration.
            PedidoMobile pedidoMobile = PedidoMobileProjection.Morfar(dto, itensMesaConta, contas, configuracao);

            // Picks the emitter. A company that is MEI by formatted CNPJ gets a sale record.
            // Otherwise a point of sale with any SAT gets a SAT coupon, and all others go to
            // EmitirNfeOuNfce. The receipt width is passed where the service takes one.
            var dadosImpressao = !_habilitacao.DadosArquivoHabilitacao.IsMeiPorCnpj(empresa.CpfCnpjFormatado) ?
                                    (empresa.PontoDeVenda.Sats.Any() ? _cupomFiscalEletronicoMobileService.CriarCupomFiscalEletronico(empresa, usuarioIdentity.NomeUsuario, pedidoMobile, dto.NumeroCaixa, dto.LarguraImpressoMobile) : EmitirNfeOuNfce(dto, usuarioIdentity, pedidoMobile, empresa))
                                    : _registroVendaMobileService.CriarRegistroVenda(empresa, usuarioIdentity, pedidoMobile, dto.LarguraImpressoMobile);

            // Started and not joined. A failure in FecharMesaConta is logged, but
            // UtilizarCreditosMesaConta runs outside the try block, so its failures are not logged
            // here.
            new Thread(() =>
            {
                if (itensMesaConta.Any())
                {
                    log.GravarLog(string.Format("Gerou o documento fiscal número: {0}", dadosImpressao.InformacaoDocumento.Numero));
                }

                try
                {
                    FecharMesaConta(usuarioIdentity, itensMesaContaParciais);
                }
                catch (Exception ex)
                {
                    log.GravarLog(string.Format("Erro ao fechar mesa/conta {0}: {1}", itensMesaConta.FirstOrDefault().NumeroMesaConta, ex.Message));
                }

                UtilizarCreditosMesaConta(dto);
            }).Start();


            return dadosImpressao;
        }

        /// <summary>
        /// Issues an NF-e only when the customer loads, is a legal entity and the app asked for
        /// NF-e. A missing or individual customer, or EmitirNfe false or null, leads to an NFC-e
        /// printed at the requested width.
        /// </summary>
        private Impressao EmitirNfeOuNfce(MovimentacaoMobileDto dto, IUsuarioIdentity usuarioIdentity, PedidoMobile pedidoMobile, Emitente empresa)
        {
            if (_pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.PessoaReferencia))?.IsJuridica == true && dto.EmitirNfe == true)
            {
                return _notaFiscalEletronicaMobileService.CriarNotaFiscalEletronica(empresa, usuarioIdentity, pedidoMobile);
            }
            else
            {
                return _notaFiscalConsumidorEletronicaMobileService.CriarNotaFiscalConsumidorEletronica(empresa, usuarioIdentity, pedidoMobile, dto.LarguraImpressoMobile);
            }
        }

        /// <summary>
        /// Rejects the call in MEI mode before doing anything else. Bills are generated from the
        /// movement id and sent together with the optional attached DAV/OS pages. Data becomes true
        /// only when every step completes; any failure leaves it false and fills Exception.
        /// </summary>
        public async Task<ApiData<bool>> EnviarEmail(MovimentacaoMobileEnvioEmailDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<bool>();

            try {
                ValidarMEI();
                var boletos = await _gerarBoletoDePagar.ObterBoletos(dto.Id, usuarioIdentity);

                await _envioEmailMobileService.EnviarEmail(dto.Email, dto.Id, usuarioIdentity.IdEmpresa, boletos, ObterPaginasAnexasDavOs(dto));

                result.Data = true;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Returns null when attached images were not asked for, or when the id does not resolve
        /// through GetById to a DocumentoAuxiliarVendaOrdemServico. This lookup does not try the
        /// mobile order id, unlike ObterMovimentacao.
        /// </summary>
        private PageList ObterPaginasAnexasDavOs(MovimentacaoMobileEnvioEmailDto dto)
        {
            if (!dto.ImprimirImagensAnexas)
            {
                return null;
            }

            var davOs = _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id)) as DocumentoAuxiliarVendaOrdemServico;

            if (!davOs.IsNull())
            {
                return _impressaoImagemAnexaDavOsService.RetornarPaginas(davOs);
            }

            return null;
        }

        /// <summary>
        /// Projects the document only once it has reached Concluido, Rejeitado, Cancelado or
        /// Contingencia. Any other situation is reported as pending through Exception, so the app
        /// can keep polling.
        /// </summary>
        public ApiData<DadosMovimentacaoMobileDto> ObterDadosDocumentoFiscal(string movimentacaoMobileReferencia)
        {
            var result = new ApiData<DadosMovimentacaoMobileDto>();

            try
            {
                var movimentacao = ObterMovimentacao(movimentacaoMobileReferencia);

                if (movimentacao.Situacao.IsNot<Concluido>() && movimentacao.Situacao.IsNot<Rejeitado>() && movimentacao.Situacao.IsNot<Cancelado>() && movimentacao.Situacao.IsNot<Contingencia>())
                {
                    throw new Exception("O documento fiscal está pendente.");
                }

                result.Data = DocumentoFiscalEletronicoMobileProjection.ProjectedAsMobileDto(movimentacao);
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Blocked in MEI mode. `as DocumentoFiscal` gives null for non-fiscal movements. The PDF,
        /// XML and bill generators return pairs whose Key is a file path; each file found is read
        /// whole and sent as Base64, and an empty path leaves that field null.
        /// </summary>
        public async Task<ApiData<DadosMovimentacaoMobileDto>> ObterArquivosDocumentoFiscalEletronico(string movimentacaoMobileReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<DadosMovimentacaoMobileDto>();

            try
            {
                ValidarMEI();

                var documentoFiscal = ObterMovimentacao(movimentacaoMobileReferencia) as DocumentoFiscal;

                var dadosPdf = _geradorArquivoDocumentoFiscalEletronicoMobile.GerarPdf(documentoFiscal);
                var dadosXml = _geradorArquivoDocumentoFiscalEletronicoMobile.GerarXml(documentoFiscal);
                var boletos = await _gerarBoletoDePagar.ObterBoletos(documentoFiscal, usuarioIdentity);

                var arquivos = new ArquivosDocumentoFiscalEletronicoMobileDto();

                if (!string.IsNullOrEmpty(dadosPdf.Key))
                {
                    // ToArray copies the whole stream whatever its Position, so the bytes sent
                    // equal the file's contents.
                    using (var memoryStream = new MemoryStream(File.ReadAllBytes(dadosPdf.Key)))
                    {
                        memoryStream.Position = 0;
                        arquivos.Pdf = Convert.ToBase64String(memoryStream.ToArray());
                    }
                }

                if (!string.IsNullOrEmpty(dadosXml.Key))
                {
                    using (var memoryStream = new MemoryStream(File.ReadAllBytes(dadosXml.Key)))
                    {
                        memoryStream.Position = 0;
                        arquivos.Xml = Convert.ToBase64String(memoryStream.ToArray());
                    }
                }

                if (!string.IsNullOrEmpty(boletos.Key))
                {
                    using (var memoryStream = new MemoryStream(File.ReadAllBytes(boletos.Key)))
                    {
                        memoryStream.Position = 0;
                        arquivos.Boleto = Convert.ToBase64String(memoryStream.ToArray());
                    }
                }

                var d = DocumentoFiscalEletronicoMobileProjection.ProjectedAsMobileDto(documentoFiscal);
                d.Arquivos = arquivos;

                result.Data = d;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Uses the global IsMei flag, not the per-company IsMeiPorCnpj used when emitting.
        /// </summary>
        private void ValidarMEI()
        {
            if (_habilitacao.DadosArquivoHabilitacao.IsMei)
            {
                throw new Exception("Função não suportada na versão MEI!");
            }
        }

        /// <summary>
        /// A plain read wrapped in a task. A lookup failure, including an unknown id, comes back as
        /// the Exception message.
        /// </summary>
        public async Task<ApiData<DadosMovimentacaoMobileDto>> ObterPorId(string id)
        {
            var result = await Task.Factory.StartNew(() => {

                var novoResult = new ApiData<DadosMovimentacaoMobileDto>();

                try
                {
                    var movimentacao = ObterMovimentacao(id);

                    novoResult.Data = DocumentoFiscalEletronicoMobileProjection.ProjectedAsMobileDto(movimentacao);
                }
                catch (Exception ex)
                {
                    novoResult.Exception = ex.Message;
                }

                return novoResult;
            });

            return result;
        }

        /// <summary>
        /// Collects the credit references named by payments, marks each loaded credit as used, and
        /// writes them all back with one Update call. With no such payment the id list is empty,
        /// and GetIn and Update receive whatever that produces.
        /// </summary>
        private void UtilizarCreditosMesaConta(MovimentacaoMobileDto dto)
        {
            var idsMesaContaCredito = dto.Pagamentos.Where(pagamento => !string.IsNullOrEmpty(pagamento.ItemCreditoMesaContaReferencia))
                .Select(pagamento => HelperObjectId.TryParseReferencia(pagamento.ItemCreditoMesaContaReferencia)).ToListEmptyWhenNull();

            var mesasContaCredito = _mesaContaCreditoRepositoryRead.GetIn(x => x.Id, idsMesaContaCredito);

            foreach (var mesaContaCredito in mesasContaCredito)
            {
                mesaContaCredito.SetarCreditoUtilizado();
            }

            _mesaContaCreditoRepositoryWrite.Update(mesasContaCredito);
        }

        /// <summary>
        /// Always writes the entry log line, but calls the restaurant service only when there is at
        /// least one partial item, passing company id and user name.
        /// </summary>
        private void FecharMesaConta(IUsuarioIdentity usuarioIdentity, IEnumerable<ItemMesaContaParcialDto> itensMesaConta)
        {
            new GerarLog().GravarLog("Chegou no fechar MesaConta.");

            if (itensMesaConta.Any())
            {
                _restauranteAppService.FecharItensMesasContas(itensMesaConta, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);
            }
        }

        /// <summary>
        /// Only companies whose main national address has UF IBGE code 42 are checked. For them,
        /// the server configuration must hold an NFC-e CSC value unless the company is MEI by its
        /// unformatted CpfCnpj; otherwise the sale is refused. The address chain is read without
        /// null checks.
        /// </summary>
        private void ValidarEmitente(IUsuarioIdentity usuarioIdentity, Pessoa empresa)
        {
            var ufEmitenteEhMT = empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge == 42;
            var emitenteMEI = _habilitacao.DadosArquivoHabilitacao.IsMeiPorCnpj(empresa.CpfCnpj);

            if (!ufEmitenteEhMT)
            {
                return;
            }

            if (string.IsNullOrEmpty(_configuracaoServidorRepositoryRead.Get(usuarioIdentity.IdEmpresa).NFe.CSCCodigoSegurancaContribuinteNFCe.Valor) && !emitenteMEI)
            {
                throw new Exception("Função não suportada na unidade federada!");
            }
        }

        /// <summary>
        /// Tries the mobile order id first and falls back to treating the reference as an ObjectId.
        /// When neither finds anything it throws with the reference in the message. The found
        /// movement then goes through PreencherPagamentosRecebimentos, and the first entry of the
        /// result is returned.
        /// </summary>
        private Movimentacao ObterMovimentacao(string movimentacaoReferencia)
        {
            var movimentacao = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorIdPedidoMobile(movimentacaoReferencia)) ??
                               _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(movimentacaoReferencia));

            if (movimentacao.IsNull())
            {
                throw new Exception(string.Format("Nenhuma movimentação localizada com o ID {0}.", movimentacaoReferencia));
            }

            return _movimentacaoRepositoryRead.PreencherPagamentosRecebimentos(new[] { movimentacao }).FirstOrDefault();
        }
        
        /// <summary>
        /// Runs one query for all ids. Ids with no match are simply absent, and the order is
        /// whatever the repository returns.
        /// </summary>
        private async Task<List<Movimentacao>> ObterListaMovimentacao(List<string> movimentacoesReferencia)
        {
            var specification = EntityEmpresaSpecification<Movimentacao>.PorIds(movimentacoesReferencia);

            return (await _movimentacaoRepositoryRead.FindAsync(specification)).ToList();
        }

        /// <summary>
        /// Runs on Task.Run. The movement's XML is taken from the authorized or cancellation folder
        /// according to its situation, parsed into NFeProc and rendered as a PNG DANFE. When the
        /// movement is a DocumentoFiscal, any bill file is added as Base64 too.
        /// </summary>
        public async Task<ApiData<DocumentoFiscalEletronicoImpressaoMobileDto>> ObterDadosImpressaoDFe(string documentoFiscalId, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Run(async () =>
            {
                var result = new ApiData<DocumentoFiscalEletronicoImpressaoMobileDto>();

                try
                {
                    var movimentacao = ObterMovimentacao(documentoFiscalId);

                    var geradorArquivos = new GeradorArquivos(movimentacao.Empresa.CpfCnpj);
                    var nfeProc = CriarProcNfe(ObterXml(movimentacao, geradorArquivos));
                    var configuracao = _configuracaoRepositoryRead.Get(movimentacao.EmpresaReferencia.ToString());

                    var danfe = ExportDanfeToPng(nfeProc, configuracao, usuarioIdentity);

                    result.Data = new DocumentoFiscalEletronicoImpressaoMobileDto
                    {
                        Danfe = Convert.ToBase64String(danfe)
                    };

                    DocumentoFiscal documentoFiscal = null;

                    movimentacao.ToDo<DocumentoFiscal>(doc => documentoFiscal = doc);

                    if (documentoFiscal != null)
                    {
                        var boletos = await _gerarBoletoDePagar.ObterBoletos(documentoFiscal, usuarioIdentity, true);

                        if (!string.IsNullOrEmpty(boletos.Key))
                        {
                            using (var memoryStream = new MemoryStream(File.ReadAllBytes(boletos.Key)))
                            {
                                memoryStream.Position = 0;
                                result.Data.Boletos = Convert.ToBase64String(memoryStream.ToArray());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    result.Exception = ex.Message;
                }

                return result;
            });
        }

        /// <summary>
        /// Searches origin 1 with situation codes 1, 13, 2 and 14 in that order, stopping at the
        /// first non-empty result. Only the first matching DAV is used, only its
        /// ItemDocumentoAuxiliar items are projected, and an empty sequence is returned when
        /// nothing is found.
        /// </summary>
        public async Task<ApiData<MesaContaMobileDto>> ObterItensDav(long numeroDav, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<MesaContaMobileDto>();

            try
            {
                IEnumerable<Movimentacao> davs = await _movimentacaoRepositoryRead.FindAsync(MovimentacaoSpecification.PorOrigemSituacaoNumero(1, 1, numeroDav));

                if (davs.IsNull() || !davs.Any())
                {
                    davs = await _movimentacaoRepositoryRead.FindAsync(MovimentacaoSpecification.PorOrigemSituacaoNumero(1, 13, numeroDav));
                }
                if (davs.IsNull() || !davs.Any())
                {
                    davs = await _movimentacaoRepositoryRead.FindAsync(MovimentacaoSpecification.PorOrigemSituacaoNumero(1, 2, numeroDav));
                }
                if (davs.IsNull() || !davs.Any())
                {
                    davs = await _movimentacaoRepositoryRead.FindAsync(MovimentacaoSpecification.PorOrigemSituacaoNumero(1, 14, numeroDav));
                }

                var itensDav = davs.FirstOrDefault()?.Itens;

                result.Data = new MesaContaMobileDto
                {
                    Itens = (itensDav == null ? null : RestauranteProjection.ProjectedAsCollectionMobileDto(itensDav.OfType<ItemDocumentoAuxiliar>())
                                                                            .ToListEmptyWhenNull())
                            ?? Enumerable.Empty<ItemMesaContaMobileDto>()
                };
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// The specification is built inside out, starting from active movements of the user's
        /// company. The waiting-situation, Aprovado, auxiliary-sale-document and pre-sale
        /// specifications are layered on top of it, and the results are sorted by customer name.
        /// </summary>
        public async Task<ApiData<IEnumerable<MovimentacaoSimplificadaMobileDto>>> ObterDocumentosAuxiliaresVendaPendentes(IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<IEnumerable<MovimentacaoSimplificadaMobileDto>>();

            try
            {
                var specification = MovimentacaoSpecification
                    .OrPorPreVenda(
                        MovimentacaoSpecification.PorDocumentoAuxiliarVenda(
                        MovimentacaoSpecification.OrPorSituacao<Aprovado>(
                        MovimentacaoSpecification.PorSituacaoAguardando(
                        EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)))));

                var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(specification);

                result.Data = DocumentoFiscalEletronicoMobileProjection.ProjectedAsCollectionMovimentacaoSimplificadaMobileDto(movimentacoes.OrderBy(movimentacao => movimentacao.Pessoa.Nome));
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Active auxiliary sale documents of the company, narrowed to the given origin code and
        /// sorted by customer name.
        /// </summary>
        public async Task<ApiData<IEnumerable<MovimentacaoSimplificadaMobileDto>>> ObterDocumentosAuxiliaresVendaPorTipo(int codigoOrigem, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<IEnumerable<MovimentacaoSimplificadaMobileDto>>();

            try
            {
                var specification =
                    MovimentacaoSpecification.PorOrigem(
                    MovimentacaoSpecification.PorDocumentoAuxiliarVenda(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)), codigoOrigem);

                var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(specification);

                result.Data = DocumentoFiscalEletronicoMobileProjection.ProjectedAsCollectionMovimentacaoSimplificadaMobileDto(movimentacoes.OrderBy(movimentacao => movimentacao.Pessoa.Nome));
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Same lookup as ObterPorId, but returns the complete mobile projection.
        /// </summary>
        public async Task<ApiData<MovimentacaoCompletaMobileDto>> ObterMovimentacaoCompletaMobilePorId(string movimentacaoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var result = await Task.Factory.StartNew(() =>
            {
                var novoResult = new ApiData<MovimentacaoCompletaMobileDto>();

                try
                {
                    var movimentacao = ObterMovimentacao(movimentacaoReferencia);

                    novoResult.Data = DocumentoFiscalEletronicoMobileProjection.ProjectedAsMovimentacaoCompletaMobileDto(movimentacao);
                }
                catch (Exception ex)
                {
                    novoResult.Exception = ex.Message;
                }

                return novoResult;
            });

            return result;
        }

        /// <summary>
        /// Batch status lookup through ObterListaMovimentacao; unknown ids are simply missing from
        /// the list.
        /// </summary>
        public async Task<ApiData<List<MovimentacaoStatusMobileDto>>> ObterMovimentacaoStatusMobilePorIds(List<string> movimentacaoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<List<MovimentacaoStatusMobileDto>>();

            try
            {
                var movimentacao = await ObterListaMovimentacao(movimentacaoReferencia);

                result.Data = DocumentoFiscalEletronicoMobileProjection.ProjectedAsMovimentacaoStatusMobileDto(movimentacao);
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// In MEI mode it first asks the sale-record service. When that yields nothing, or MEI is
        /// off, the SAT service is used if the point of sale has any SAT, and the NFC-e service
        /// otherwise. The width string is mapped by RetornarLarguraImpressoMobile, and the result
        /// waits one second before returning.
        /// </summary>
        public async Task<ApiData<DadosMovimentacaoMobileDto>> ObterDadosImpressaoDocumentoFiscalConsumidorFinal(string documentoFiscalId, string larguraBobinaImpressao, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var novoResult = new ApiData<DadosMovimentacaoMobileDto>();

                try
                {
                    var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;
                    Impressao dadosImpressao = null;

                    if (_habilitacao.DadosArquivoHabilitacao.IsMei)
                    {
                        dadosImpressao = _registroVendaMobileService.ObterImpressoPorDocumentoFiscalId(empresa, documentoFiscalId, RetornarLarguraImpressoMobile(larguraBobinaImpressao));
                    }

                    if (dadosImpressao.IsNull())
                    {
                        dadosImpressao = empresa.PontoDeVenda.Sats.Any() ? _cupomFiscalEletronicoMobileService.ObterImpressoPorDocumentoFiscalId(empresa, documentoFiscalId, RetornarLarguraImpressoMobile(larguraBobinaImpressao)) :
                         _notaFiscalConsumidorEletronicaMobileService.ObterImpressoPorDocumentoFiscalId(empresa, documentoFiscalId, RetornarLarguraImpressoMobile(larguraBobinaImpressao));
                    }

                    Thread.Sleep(1000);

                    novoResult.Data = new DadosMovimentacaoMobileDto
                    {
                        Impressao = dadosImpressao
                    };
                }
                catch (Exception ex)
                {
                    novoResult.Exception = ex.Message;
                }

                return novoResult;
            });
        }

        /// <summary>
        /// Looks the movement up by ObjectId only and appends a history built from the DTO's
        /// observation, user name and situation code, then saves it with Update. Any failure,
        /// including an id that finds nothing, comes back as the Exception message.
        /// </summary>
        public async Task<ApiData<MovimentacaoCompletaMobileDto>> AtualizarSituacao(SituacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<MovimentacaoCompletaMobileDto>();

                try
                {
                    var movimentacao = _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.MovimentacaoReferencia));

                    var historico = FluentFactory<HistoricoFactory>.Init()
                        .SetarObservacao(dto.Observacao)
                        .SetarNomeUsuario(dto.NomeUsuario)
                        .SetarSituacaoMovimentacao(SituacoesMovimentacao.ObterPorCodigo(dto.CodigoSituacao))
                        .Criar();

                    movimentacao.AdicionarHistorico(historico);

                    _movimentacaoRepositoryWrite.Update(movimentacao);

                    result.Data = DocumentoFiscalEletronicoMobileProjection.ProjectedAsMovimentacaoCompletaMobileDto(movimentacao);
                }
                catch (Exception ex)
                {
                    result.Exception = ex.Message;
                }

                return result;
            });
        }

        /// <summary>
        /// Unlike the other methods, the situation checks throw directly to the caller. Code 13
        /// gets its own wait-and-retry message, and any code other than 2 or 14 is refused. When
        /// the id finds nothing these checks are skipped.
        /// </summary>
        public async Task<ApiData<DadosMovimentacaoMobileDto>> CancelarDocumentoFiscal(string documentoFiscalId, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<DadosMovimentacaoMobileDto>();

            var movimentacao = _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(documentoFiscalId));
            if (movimentacao.IsNotNull() && movimentacao.Situacao.Codigo == 13)
            {
                throw new Exception("Esta venda não pode ser cancelada pois está com situação 'Autorizado'. Aguarde alguns instantes e tente novamente.");
            }
            if (movimentacao.IsNotNull() && movimentacao.Situacao.Codigo != 2 && movimentacao.Situacao.Codigo != 14)
            {
                throw new Exception("Esta venda não pode ser cancelada.");
            }

            MovimentacaoDto dtoAtualizado = null;

                await Task.Run(async () =>
                {
                    // NFC-e cancellation goes through the NFC-e service and NF-e is refused. Every
                    // other type goes through the outgoing-movement service, and both services are
                    // asked to record situation 4 with the user's name in the observation.
                    if (movimentacao.Tipo == Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalConsumidorEletronica)
                    {
                        dtoAtualizado = await _notaFiscalConsumidorEletronicaAppService.AdicionarHistorico(
                        new HistoricoDto
                        {
                            SituacaoMovimentacao = SituacaoMovimentacaoProjection.ProjectedAsDto(SituacoesMovimentacao.ObterPorCodigo(4)),
                            MovimentacaoReferencia = movimentacao.Id.ToString(),
                            Observacao = string.Format("Cancelamento de NFC-e autorizado por {0}", usuarioIdentity.NomeUsuario)
                        },
                        usuarioIdentity);
                    }
                    else if (movimentacao.Tipo == Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalEletronica)
                    {
                        throw new Exception("Cancelamento não disponível");
                    }
                    else
                    {
                        dtoAtualizado = (MovimentacaoDto)await _movimentacaoSaidaAppService.AdicionarHistorico(
                        new HistoricoDto
                        {
                            SituacaoMovimentacao = SituacaoMovimentacaoProjection.ProjectedAsDto(SituacoesMovimentacao.ObterPorCodigo(4)),
                            MovimentacaoReferencia = movimentacao.Id.ToString(),
                            Observacao = string.Format("Cancelamento de NF-e autorizado por {0}", usuarioIdentity.NomeUsuario)
                        },
                        usuarioIdentity);
                    }
                })
                .ContinueWith(task =>
                {
                    try
                    {
                        // task.Exception is an AggregateException, so the service's message is
                        // read from InnerException. A message containing "Duplicidade" gets
                        // guidance appended about checking the document from the outgoing
                        // movements screen.
                        if (task.Exception.IsNotNull())
                        {
                            if (task.Exception.InnerException.Message.Contains("Duplicidade"))
                            {
                                throw new Exception($"{task.Exception.InnerException.Message}." +
                                $"\nAcesse 'Movimentações de saída' e realize a consulta da situação do documento fiscal eletrônico.");
                            }
                            else
                            {
                                throw new Exception(task.Exception.InnerException.Message);
                            }
                        }

                        // The service may return without throwing yet not reach situation 4; the
                        // last history entry's observation then becomes the error shown to the
                        // app.
                        if (dtoAtualizado.Situacao.Codigo != 4)
                        {
                            throw new Exception(dtoAtualizado.Historicos.LastOrDefault().Observacao);
                        }

                        var dfe = _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(documentoFiscalId));

                        result.Data = DocumentoFiscalEletronicoMobileProjection.ProjectedAsMobileDto(dfe);
                        // After the document is reloaded, the cancellation receipt is built, and
                        // .Result blocks this continuation until the printout is ready.
                        result.Data.Impressao = ObterImpresso(dfe, usuarioIdentity).Result;
                    }
                    catch (Exception ex)
                    {
                        result.Exception = ex.Message;
                    }
                });

            return result;
        }

        /// <summary>
        /// Chains the DFe lookup, XML parsing and receipt rendering. For sale records and SAT
        /// coupons the first three steps return null and only the receipt step produces output. The
        /// number and series are added, with an empty series for non-fiscal types.
        /// </summary>
        private async Task<Impressao> ObterImpresso(Movimentacao movimentacao, IUsuarioIdentity usuarioIdentity)
        {
            var impressaoDfe = await ObterImpressaoDfe(movimentacao, usuarioIdentity);
            var procEventoNFe = ObterProcEventoNFe(movimentacao, impressaoDfe?.XmlEventoCancelamento);
            var nfeProc = ObterNfeProc(movimentacao, impressaoDfe?.DFe);
            var comprovanteCancelamentoNfce = ObterComprovanteCancelamento(movimentacao, nfeProc, procEventoNFe, usuarioIdentity);

            var impresso = new Impressao
            {
                RelatorioBase64 = comprovanteCancelamentoNfce
            };

            impresso.ComInformacaoDocumento(InformacaoDocumento.Criar().ComNumero(movimentacao.Numero).ComSerie((movimentacao as DocumentoFiscal)?.Serie ?? string.Empty));

            return impresso;
        }

        /// <summary>
        /// Returns null for RegistroVenda and CupomFiscalEletronico as matched by IsExactlyObject,
        /// since those do not go through the DANFE service. For other types the service must return
        /// DFe XML, or this throws.
        /// </summary>
        protected async Task<ImpressaoDFeDto> ObterImpressaoDfe(Movimentacao movimentacao, IUsuarioIdentity usuarioIdentity)
        {
            if (movimentacao.IsExactlyObject<RegistroVenda>() || movimentacao.IsExactlyObject<CupomFiscalEletronico>())
            {
                return null;
            }

            ImpressaoDFeDto impressaoDFeDto = await _movimentacaoSaidaAppService.ObterDanfeParaImpressao(movimentacao.Id.ToString(), usuarioIdentity);

            if (string.IsNullOrEmpty(impressaoDFeDto.DFe))
            {
                throw new Exception("XML da nota não encontrado na pasta DFe");
            }

            return impressaoDFeDto;
        }

        /// <summary>
        /// Parses the cancellation event XML; skipped with null for the same two types as
        /// ObterImpressaoDfe.
        /// </summary>
        protected ProcEventoNFe ObterProcEventoNFe(Movimentacao movimentacao, string xmlProcEventoNfe)
        {
            if (movimentacao.IsExactlyObject<RegistroVenda>() || movimentacao.IsExactlyObject<CupomFiscalEletronico>())
            {
                return null;
            }

            return HelperXml.StringXmlToObject(xmlProcEventoNfe, typeof(ProcEventoNFe)).To<ProcEventoNFe>();
        }

        /// <summary>
        /// Parses the authorized NF-e XML; skipped with null for the same two types.
        /// </summary>
        protected NFeProc ObterNfeProc(Movimentacao movimentacao, string xmlNfeProc)
        {

            if (movimentacao.IsExactlyObject<RegistroVenda>() || movimentacao.IsExactlyObject<CupomFiscalEletronico>())
            {
                return null;
            }

            return HelperXml.StringXmlToObject(xmlNfeProc, typeof(NFeProc)).To<NFeProc>();
        }

        /// <summary>
        /// Chooses the cancellation report by movement type. An NFC-e needs a history with
        /// situation 4, whose protocol and authorization date become report parameters. A sale
        /// record prints its own stored impression. A SAT coupon uses the stored cancellation XML
        /// or fetches it from the service. Anything else follows tpImp: 3 gives the simplified
        /// receipt and other values the portrait receipt.
        /// </summary>
        protected string ObterComprovanteCancelamento(Movimentacao movimentacao, NFeProc nfeProc, ProcEventoNFe nfeProcEventoNfe, IUsuarioIdentity usuarioIdentity)
        {
            var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;

            var builder = Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ImpressaoDfe.Criar()
                .ComNFeProc(nfeProc)
                .ComProcEventoNFe(nfeProcEventoNfe).Build();

            IRelatorio relatorio = null;

            if (movimentacao.Is<NotaFiscalConsumidorEletronica>())
            {
                var historicoCancelado = movimentacao.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao.Codigo == 4);

                // When no situation-4 history exists, relatorio stays null.
                if (historicoCancelado.IsNotNull())
                {
                    var parametros = new Parametros
                    {
                        ListaDeParametros = new List<IParametro>
                        {
                            new Infrastructure.Crosscutting.Report.Models.Parametro() { Tipo = typeof(int), Titulo = "Via", Valor = 0 },
                            new Infrastructure.Crosscutting.Report.Models.Parametro() { Tipo = typeof(string), Titulo = "ProtocoloCancelamento", Valor = historicoCancelado.To<HistoricoCancelado>().NumeroProtocolo },
                            new Infrastructure.Crosscutting.Report.Models.Parametro() { Tipo = typeof(DateTime), Titulo = "DataAutorizacao", Valor = historicoCancelado.To<HistoricoCancelado>().DataAutorizacao }
                        },
                        Objeto = nfeProc
                    };

                    relatorio = new Infrastructure.Crosscutting.Report.DanfeNFCe.RelatorioDanfeNfceCancelado79Mm80Mm(nfeProc, false, 0, empresa.Imagem, true)
                    {
                        Parametros = parametros
                    };
                }
            }
            else if (movimentacao.Is<RegistroVenda>())
            {
                relatorio = new Infrastructure.Crosscutting.Report.RegistroVenda.RelatorioRegistroVenda79Mm80Mm(movimentacao.To<RegistroVenda>().ObterImpresso(), false, 0, true, empresa.Imagem);
            }
            else if (movimentacao.Is<CupomFiscalEletronico>())
            {
                string cfeCancelamento = movimentacao.To<CupomFiscalEletronico>().XmlTextoCancelamento;

                CFeCancDto cfeCancDto = string.IsNullOrEmpty(cfeCancelamento) ?
                    CFeCancProjections.ProjectedAsCFeCancDto(_movimentacaoSaidaAppService.ObterXmlTextoSatImpressao(movimentacao.Id.ToString(), usuarioIdentity))
                    : CFeCancProjections.ProjectedAsCFeCancDto(cfeCancelamento);

                var cfeCanc = (CFeCancDto)cfeCancDto;

                // The state IBGE code comes from the company's main address and falls back to 35
                // when any step of that chain is missing.
                var codigoIbgeUf = empresa.To<Juridica>()?.Carteira?.EnderecoPrincipal?.To<EnderecoNacional>()?.Municipio?.Uf?.CodigoIbge;

                relatorio = Infrastructure.Crosscutting.Report.ExtratoSat.ExtratoCfeSatCancelado79Mm80Mm.Criar()
                        .ComCFeCanc(cfeCanc)
                        .ComEmpresaLogadaImagemComprimida(empresa.Imagem)
                        .ComCodigoIbgeUf(codigoIbgeUf ?? 35)
                        .Build();
            }
            else
            {
                relatorio = nfeProc.NFe.InfNFe.Ide.tpImp == 3 ?
                    new Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificado.RelatorioDanfeSimplificadoComprovanteCancelamento()
                                            .ComImpressaoDfe(builder)
                    : new Infrastructure.Crosscutting.Report.Danfe.DanfeRetrato.RelatorioDanfeRetratoComprovanteCancelamento()
                            .ComImpressaoDfe(builder)
                            .ComCpfCnpj(empresa.CpfCnpj)
                            .ComImagem(empresa.Imagem);
            }

            // The report is exported at 600 dpi as PNG, a test copy may be saved, and the stream's
            // internal buffer is encoded as Base64.
            var memoryStream = new MemoryStream();
            relatorio.Processar().ExportToImage(memoryStream, new ImageExportOptions { Resolution = 600, Format = ImageFormat.Png });
            SalvarImagem(memoryStream);
            return Convert.ToBase64String(memoryStream.GetBuffer());
        }

        /// <summary>
        /// Writes nothing unless AmbienteTeste.IsValid. Files go to Logs/ImpressaoMobile beside the
        /// running executable, named by date and hour-minute, so images saved in the same minute
        /// share a file name. Every error is swallowed, so printing never fails because of this
        /// copy.
        /// </summary>
        private static void SalvarImagem(Stream memoryStream)
        {
            try
            {
                if (!AmbienteTeste.IsValid)
                {
                    return;
                }

                var image = Image.FromStream(memoryStream);

                var caminhoPasta = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName).ToStringEmptyWhenNull(), "Logs", "ImpressaoMobile");

                if (!Directory.Exists(caminhoPasta))
                {
                    Directory.CreateDirectory(caminhoPasta);
                }

                image.Save($"{caminhoPasta}\\{DateTime.Now:dd-MM-yyyy}_{DateTime.Now:HHmm}.jpeg");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// "0" maps to 58 mm roll, "1" to 80 mm roll, and anything else, null included, to the
        /// standard printout.
        /// </summary>
        public Infrastructure.Crosscutting.Enum.LarguraImpressoMobile RetornarLarguraImpressoMobile(string larguraBobinaImpressao)
        {
            switch (larguraBobinaImpressao)
            {
                case "0":
                    return Infrastructure.Crosscutting.Enum.LarguraImpressoMobile.BobinaTermica58MM;
                case "1":
                    return Infrastructure.Crosscutting.Enum.LarguraImpressoMobile.BobinaTermica80MM;
                default:
                    return Infrastructure.Crosscutting.Enum.LarguraImpressoMobile.ImpressoPadrao;
            }
        }

        /// <summary>
        /// Concluido and Contingencia read from the authorized folder and Cancelado from the
        /// cancellation folder, both keyed by the access key. Any other situation, or a file that
        /// isn't found, gives an empty string and this throws.
        /// </summary>
        private static string ObterXml(Movimentacao movimentacao, GeradorArquivos geradorArquivos)
        {
            var xml =
                movimentacao.Situacao.Is<Concluido>() || movimentacao.Situacao.Is<Contingencia>() ?
                                geradorArquivos.ObterXmlPastaAutorizado(movimentacao.ObterChaveAcesso())
                            : movimentacao.Situacao.Is<Cancelado>() ? geradorArquivos.ObterXmlPastaCancelamento(movimentacao.ObterChaveAcesso())
                            : string.Empty;

            if (string.IsNullOrEmpty(xml))
            {
                throw new Exception("Arquivo XML não localizado.");
            }

            return xml;
        }

        /// <summary>
        /// Selects the DANFE layout from tpImp. Value 1 gives portrait and 2 landscape, both with
        /// margins of 50 and the full set of output flags from configuracao. Value 6 gives the
        /// type-2 simplified report with a "Via" 1 parameter. Any other value gives the simplified
        /// report, whose decimal places default to 2 when configuracao or the setting is missing.
        /// The PNG is returned from the stream's buffer.
        /// </summary>
        private byte[] ExportDanfeToPng(NFeProc nfeProc, Configuracao configuracao, IUsuarioIdentity usuarioIdentity)
        {
            using (var mem = new MemoryStream())
            {
                var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;
                var casasDecimaisQuantidade = configuracao?.Geral?.CasasDecimaisQuantidade?.Valor ?? 2;

                var suprimirTotaisReformaTributaria = Configuracao.SuprimirTotaisReformaTributariaDanfeNfe(configuracao, _configuracaoServidorRepositoryRead.Get(usuarioIdentity.IdEmpresa));

                var parametros = new List<IParametro>
                {
                    new Infrastructure.Crosscutting.Report.Models.Parametro { Tipo = typeof(int), Titulo = "Via", Valor = 1 }
                };

                var novosParametros = new Parametros { ListaDeParametros = parametros, Objeto = nfeProc };

                XtraReport danfe;
                switch (nfeProc.NFe.InfNFe.Ide.tpImp)
                {
                    case 1:
                        danfe = new Infrastructure.Crosscutting.Report.Danfe.DanfeRetrato.RelatorioDanfeRetrato()
                            .ComNfeProc(nfeProc)
                            .ComCpfCnpj(empresa.CpfCnpj)
                            .ComImagem(empresa.Imagem)
                            .ComImagemMarcaAgua(empresa.ImagemMarcaAgua)
                            .ComTransparenciaMarcaAgua(empresa.TransparenciaMarcaAgua)
                            .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(50)
                            .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(50)
                            .ComExibirAssinaturaDataRecebimentoTodasPaginase(configuracao.Saida.ExibirAssinaturaDataRecebimentoTodasPaginas.Valor)
                            .ComImprimirItemResumidoDanfeNfe(configuracao.Saida.ImprimirItemResumidoDanfeNfe.Valor)
                            .ComCasasDecimaisQuantidade(configuracao.Geral.CasasDecimaisQuantidade.Valor)
                            .ComImprimirCodigoBarrasItemDanfeNfe(configuracao.Saida.ImprimirCodigoBarrasItemDanfeNfe.Valor)
                            .ComImprimirFcpItemDanfeNfe(configuracao.Saida.ImprimirFcpItemDanfeNfe.Valor)
                            .ComImprimirStItemDanfeNfe(configuracao.Saida.ImprimirStItemDanfeNfe.Valor)
                            .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(configuracao.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Valor)
                            .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(configuracao.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Valor)
                            .ComSuprimirTotaisReformaTributariaDanfeNfe(suprimirTotaisReformaTributaria)
                            .Processar();
                        break;
                    case 2:
                        danfe = new Infrastructure.Crosscutting.Report.Danfe.DanfePaisagem.RelatorioDanfePaisagem()
                            .ComNfeProc(nfeProc)
                            .ComCpfCnpj(empresa.CpfCnpj)
                            .ComImagem(empresa.Imagem)
                            .ComImagemMarcaAgua(empresa.ImagemMarcaAgua)
                            .ComTransparenciaMarcaAgua(empresa.TransparenciaMarcaAgua)
                            .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(50)
                            .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(50)
                            .ComImprimirItemResumidoDanfeNfe(configuracao.Saida.ImprimirItemResumidoDanfeNfe.Valor)
                            .ComCasasDecimaisQuantidade(configuracao.Geral.CasasDecimaisQuantidade.Valor)
                            .ComImprimirCodigoBarrasItemDanfeNfe(configuracao.Saida.ImprimirCodigoBarrasItemDanfeNfe.Valor)
                            .ComImprimirFcpItemDanfeNfe(configuracao.Saida.ImprimirFcpItemDanfeNfe.Valor)
                            .ComImprimirStItemDanfeNfe(configuracao.Saida.ImprimirStItemDanfeNfe.Valor)
                            .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(configuracao.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Valor)
                            .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(configuracao.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Valor)
                            .ComSuprimirTotaisReformaTributariaDanfeNfe(suprimirTotaisReformaTributaria)
                            .Processar();
                        break;
                    case 6:
                        danfe = new Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificadoTipo2.RelatorioDanfeSimplificadoTipo2
                            (
                                nfeProc,
                                configuracao.Saida.ImprimirDanfeNfceResumido.Valor,
                                50,
                                empresa.Imagem
                            )
                        {
                            Parametros = novosParametros
                        }.Processar();
                        break;
                    default:
                        danfe = new Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificado.RelatorioDanfeSimplificado()
                            .ComNfeProc(nfeProc)
                            .ComCasasDecimaisQuantidade(casasDecimaisQuantidade)
                            .ComSuprimirTotaisReformaTributariaDanfeNfe(suprimirTotaisReformaTributaria)
                            .Processar();
                        break;
                }

                danfe.ExportToImage(mem, new ImageExportOptions { Resolution = 600, Format = ImageFormat.Png });

                return mem.GetBuffer();
            }
        }

        /// <summary>
        /// Parses the XML into NFeProc first and then checks that the text was not empty, throwing
        /// a not-found error when it was.
        /// </summary>
        private static NFeProc CriarProcNfe(string xml)
        {
            var result = HelperObject.To<NFeProc>(HelperXml.StringXmlToObject(xml, typeof(NFeProc)));

            if (string.IsNullOrEmpty(xml))
            {
                throw new Exception("Arquivo ProcNFe não localizado.");
            }

            return result;
        }
    }
}
