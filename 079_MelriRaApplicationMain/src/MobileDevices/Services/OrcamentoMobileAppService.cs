/*
 * Turns sale quotes sent by the mobile app into domain quotes and returns either the stored quote
 * or its printout as a PDF string. Each item's stock arrives as raw JSON in JsonEstoque; both
 * quote-building methods first rebuild it into a typed lot, grid or serial stock. While doing so
 * they keep only selected serial numbers and entries with an informed quantity, and store the
 * result on the item's Estoque. Only then is the mobile dto projected and passed to the domain
 * service, together with the Emitente loaded from the user's company id. Every public method
 * catches any exception and returns its message in ApiData.Exception instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosMobile;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web.Script.Serialization;
using DevExpress.Mvvm.Native;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class OrcamentoMobileAppService : IOrcamentoMobileAppService
    {
        /// <summary>
        /// Read side of the movements store, used only by ObterMovimentacao to locate a stored
        /// quote and fill its payments.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        /// <summary>
        /// Domain service that builds quotes, either effective or not, and renders their printout
        /// as Base64.
        /// </summary>
        private readonly IOrcamentoMobileService _orcamentoMobileService;
        /// <summary>
        /// Used to load the company of the calling user, which is cast to Emitente before it
        /// reaches the domain service.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        public OrcamentoMobileAppService(IMovimentacaoRepositoryRead movimentacaoRepositoryRead, 
                                     IOrcamentoMobileService orcamentoMobileService, IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _orcamentoMobileService = orcamentoMobileService;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        /// <summary>
        /// Rebuilds each item's stock from JsonEstoque, creates an effective quote through
        /// CriarOrcamento and returns its mobile projection in result.Data. Items with null or
        /// empty JsonEstoque are left untouched. On any failure result.Data keeps its default and
        /// result.Exception holds the message.
        /// </summary>
        public ApiData<DadosMovimentacaoMobileDto> EfetivarOrcamento(MovimentacaoMobileDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<DadosMovimentacaoMobileDto>();
            try
            {
                // Este bloco tem como objetivo converter o item de estoque
                // para estoque serial, lote ou grade para melhorar a performance na comunicação com o app já
                // reduzindo o tamanho das informações que será processado
                foreach (var item in dto.Itens.Where(item => !string.IsNullOrEmpty(item.JsonEstoque)))
                {
                    // Newtonsoft is used here only to read the _type discriminator, while the
                    // JObject below lets the nested Lotes and Grades arrays be walked by key.
                    var estoque = JsonConvert.DeserializeObject<EstoqueMobileDto>(item.JsonEstoque);
                    var estoqueJason = JObject.Parse(item.JsonEstoque);

                    // Each case replaces item.Estoque with a typed dto. An unknown or missing
                    // _type falls to default and becomes a plain EstoqueMobileDto.
                    switch (estoque._type)
                    {
                        case "EstoqueLote":
                            // This typed lot is the object finally stored on the item; the
                            // branches below only swap the Estoque of its lots.
                            var estoqueLote = new JavaScriptSerializer().Deserialize<EstoqueLoteMobileDto>(item.JsonEstoque);
                            // These are plain substring tests on the raw JSON, so the word
                            // anywhere in the text, even inside a value, selects a branch. When
                            // neither is found, no stock is swapped and only the final quantity
                            // filter applies.
                            var containsGrades = item.JsonEstoque.Contains("Grades");
                            var containsSeriais = item.JsonEstoque.Contains("Seriais");

                            if (containsGrades && containsSeriais)
                            {
                                // Gives one grid dto per lot, in the same order as
                                // estoqueLote.Lotes, so the positional assignment at the end of
                                // this branch pairs them by index.
                                var grades = estoqueJason["Lotes"].Select(lote => JObject.Parse(lote["Estoque"].ToString()))
                                                      .Select(estoque => new JavaScriptSerializer().Deserialize<EstoqueGradeMobileDto>(estoque.ToString()))
                                                      .ToList();
                                // Flattens the grids of every lot whose stock has Grades into one
                                // list of serial stocks. For two lots with 2 and 1 grids, the list
                                // has 3 entries: indexes 0 and 1 belong to the first lot and index
                                // 2 to the second.
                                var loteGradesSeriais = estoqueJason["Lotes"]
                                                        .Where(lote => lote["Estoque"]["Grades"] != null)
                                                        .SelectMany(lote => lote["Estoque"]["Grades"])
                                                        .Select(grade =>  new JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(grade["Estoque"].ToString()))
                                                        .ToList();
                                // Keeps only serials with Selecionado set; a null Seriais stays
                                // null, which the check below uses to skip that grid.
                                loteGradesSeriais.ForEach(x => x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList());

                                // indexAux is a running position into the flattened list. It
                                // advances once per grid visited, even when no serial stock is
                                // assigned, so it stays aligned with the flattening order above.
                                var indexAux = 0;
                                foreach (var grade in grades)
                                {
                                    // True only when the lot's stock type is EstoqueGrade; lots of
                                    // other types contribute no grids to this walk.
                                    if (!(grade._type != "EstoqueGrade"))
                                    {
                                        foreach (var g in grade.Grades)
                                        {
                                            if (loteGradesSeriais[indexAux].Seriais.IsNotNull())
                                            {
                                                // The grid's stock is replaced by its serial stock,
                                                // which already holds only the selected serials.
                                                g.Estoque = loteGradesSeriais[indexAux];
                                            }
                                            indexAux++;
                                        }
                                    }
                                }

                                grades.Where(grade => grade._type == "EstoqueGrade")
                                        .ForEach(eg => {
                                            // Drops grids with no informed quantity, but grids
                                            // whose stock was replaced by a serial stock above are
                                            // kept even when their quantity is zero.
                                            eg.Grades = eg.Grades.Where(g => g.Estoque.QuantidadeInformada > 0 || g.Estoque is EstoqueSerialMobileDto).ToList();
                                        });

                                // The lambda's second argument is the position, so lot 0 gets
                                // grades[0], lot 1 gets grades[1], and so on.
                                estoqueLote.Lotes.ForEach((lote, index) => lote.Estoque = grades[index]);
                            }

                            if (containsGrades && !containsSeriais)
                            {
                                // Same per-lot grid rebuilding as the branch above, but with no
                                // serial replacement.
                                var loteGrades = estoqueJason["Lotes"].Select(lote => JObject.Parse(lote["Estoque"].ToString()))
                                                                    .Select(estoque => new JavaScriptSerializer().Deserialize<EstoqueGradeMobileDto>(estoque.ToString()))
                                                                    .ToList();

                                        loteGrades.Where(grade => grade._type == "EstoqueGrade")
                                                  .ForEach(eg => {
                                                      // For example, a lot with grids of quantity 2, 0 and
                                                      // 1 keeps only the first and third.
                                                      eg.Grades = eg.Grades.Where(g => g.Estoque.QuantidadeInformada > 0).ToList();
                                                  });
                                                  
                                                estoqueLote.Lotes.ForEach((lote, index) => lote.Estoque = loteGrades[index]);
                            }

                            if (!containsGrades && containsSeriais)
                            {
                                // Here each lot's own stock is read as a serial stock, one per
                                // lot, in lot order.
                                var loteSeriais = estoqueJason["Lotes"].Select(estoque => new JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(estoque["Estoque"].ToString())).ToList();
                                loteSeriais.ForEach(x => x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList());
                                estoqueLote.Lotes.ForEach((lote, index) => {
                                    // A lot is switched to its serial stock only when at least one
                                    // selected serial remains. Null Seriais or no selected serials
                                    // leaves the lot with the stock it had from the typed
                                    // deserialization.
                                    if (loteSeriais[index]?.Seriais?.Any() == true)
                                    {
                                        lote.Estoque = loteSeriais[index];
                                    }
                                });
                            }

                            // Keeps only lots whose stock, after any replacement above, has an
                            // informed quantity above zero. The lots stay in their received order,
                            // since nothing here sorts them.
                            var LoteOrderDescendingQuantity = new List<LoteMobileDto>(estoqueLote.Lotes.Where(c => (c.Estoque.QuantidadeInformada > 0)));

                            estoqueLote.Lotes = new List<LoteMobileDto>(LoteOrderDescendingQuantity);

                            item.Estoque = estoqueLote;
                            break;

                        case "EstoqueGrade":
                            // A grid stock rebuilt the same way as the grids inside lots, but read
                            // from the top-level Grades array.
                            var estoqueGrade = new JavaScriptSerializer().Deserialize<EstoqueGradeMobileDto>(item.JsonEstoque);
                            if (item.JsonEstoque.Contains("Seriais"))
                            {
                                // One serial stock per grid, in the same order as
                                // estoqueGrade.Grades, so the positional pairing below lines up.
                                var gradesSeriais = estoqueJason["Grades"].Select(estoque => new JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(estoque["Estoque"].ToString()))
                                  .ToList();
                                gradesSeriais.ForEach(x => x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList());
                                estoqueGrade.Grades.ForEach((grade, index) => {
                                    // As with lots, the grid keeps its original stock unless at
                                    // least one selected serial remains.
                                    if (gradesSeriais[index]?.Seriais?.Any() == true)
                                    {
                                        grade.Estoque = gradesSeriais[index];
                                    }
                                });
                            }

                            // Keeps only grids with an informed quantity above zero, so a grid
                            // switched to a serial stock is dropped if that stock reports no
                            // quantity.
                            var GradeOrderDescendingQuantity = new List<GradeMobileDto>(estoqueGrade.Grades.Where(c => (c.Estoque.QuantidadeInformada > 0)));
                            estoqueGrade.Grades = new List<GradeMobileDto>(GradeOrderDescendingQuantity);

                            item.Estoque = estoqueGrade;
                            break;

                        case "EstoqueSerial":
                            var estoqueSerial = new JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(item.JsonEstoque);

                            // Only serials marked Selecionado are kept. The list order is
                            // unchanged, and an empty result leaves an empty list rather than
                            // null.
                            var SerialOrderDescendingQuantity = new List<SerialDto>(estoqueSerial.Seriais.Where(c => (c.Selecionado == true)));

                            estoqueSerial.Seriais = new List<SerialDto>(SerialOrderDescendingQuantity);

                            item.Estoque = estoqueSerial;
                            break;

                        default:
                           // For any other _type the stock is deserialized as the base dto with no
                           // filtering.
                           item.Estoque = new JavaScriptSerializer().Deserialize<EstoqueMobileDto>(item.JsonEstoque);
                            break;
                    }
                }

                // The user's company id is parsed into a reference and loaded as a person. The
                // "as" cast gives null when that person is not an Emitente, and that null is what
                // CriarOrcamento receives.
                var pessoa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
                // Morfar reads the dto after every item's Estoque has been set above, so the
                // filtered stocks are what the projection sees.
                var orcamento = _orcamentoMobileService.CriarOrcamento(pessoa as Emitente, DocumentoAuxiliarVendaMobileProjection.Morfar(dto), usuarioIdentity);

                result.Data = orcamento.ProjectedAsMobileDto();
            }
            catch(Exception ex)
            {
                // Only the message is kept; the stack trace and exception type are not returned to
                // the caller.
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Same stock rebuilding as EfetivarOrcamento, but the quote is built with
        /// CriarOrcamentoSemEfetivar and only its printout is returned. result.Data carries just
        /// the Pdf field.
        /// </summary>
        public ApiData<ArquivosDocumentoFiscalEletronicoMobileDto> ObterImpressoOrcamentoSemEfetivar(
            MovimentacaoMobileDto dto,
            IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>();
            try
            {
                // Este bloco tem como objetivo converter o item de estoque
                // para estoque serial, lote ou grade para melhorar a performance na comunicação com o app já
                // reduzindo o tamanho das informações que será processado
              foreach (var item in dto.Itens.Where(item => !string.IsNullOrEmpty(item.JsonEstoque)))
                {
                    // From here to the end of the loop the steps match EfetivarOrcamento, so a
                    // change to one copy must be made in both to keep the effective quote and its
                    // preview alike.
                    var estoque = JsonConvert.DeserializeObject<EstoqueMobileDto>(item.JsonEstoque);
                    var estoqueJason = JObject.Parse(item.JsonEstoque);
                    switch (estoque._type)
                    {
                        case "EstoqueLote":
                            var estoqueLote = new JavaScriptSerializer().Deserialize<EstoqueLoteMobileDto>(item.JsonEstoque);
                            var containsGrades = item.JsonEstoque.Contains("Grades");
                            var containsSeriais = item.JsonEstoque.Contains("Seriais");

                            if (containsGrades && containsSeriais)
                            {
                                var grades = estoqueJason["Lotes"].Select(lote => JObject.Parse(lote["Estoque"].ToString()))
                                                      .Select(estoque => new JavaScriptSerializer().Deserialize<EstoqueGradeMobileDto>(estoque.ToString()))
                                                      .ToList();
                                var loteGradesSeriais = estoqueJason["Lotes"]
                                                        .Where(lote => lote["Estoque"]["Grades"] != null)
                                                        .SelectMany(lote => lote["Estoque"]["Grades"])
                                                        .Select(grade => new JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(grade["Estoque"].ToString()))
                                                        .ToList();

                                // Unselected serials are dropped before being matched to grids, so
                                // the preview lists the same serials the effective quote would.
                                loteGradesSeriais.ForEach(x => x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList());

                                // Running index into the flattened grid serials; it must advance
                                // once per grid of every EstoqueGrade lot to stay aligned.
                                var indexAux = 0;
                                foreach (var grade in grades)
                                {
                                    if (!(grade._type != "EstoqueGrade"))
                                    {
                                        foreach (var g in grade.Grades)
                                        {
                                            if (loteGradesSeriais[indexAux].Seriais.IsNotNull())
                                            {
                                                g.Estoque = loteGradesSeriais[indexAux];
                                            }
                                            indexAux++;
                                        }
                                    }
                                }

                                grades.Where(grade => grade._type == "EstoqueGrade")
                                        .ForEach(eg => {
                                            eg.Grades = eg.Grades.Where(g => g.Estoque.QuantidadeInformada > 0 || g.Estoque is EstoqueSerialMobileDto).ToList();
                                        });

                                estoqueLote.Lotes.ForEach((lote, index) => lote.Estoque = grades[index]);
                            }

                            if (containsGrades && !containsSeriais)
                            {
                                var loteGrades = estoqueJason["Lotes"].Select(lote => JObject.Parse(lote["Estoque"].ToString()))
                                                                    .Select(estoque => new JavaScriptSerializer().Deserialize<EstoqueGradeMobileDto>(estoque.ToString()))
                                                                    .ToList();

                                loteGrades.Where(grade => grade._type == "EstoqueGrade")
                                          .ForEach(eg => {
                                              eg.Grades = eg.Grades.Where(g => g.Estoque.QuantidadeInformada > 0).ToList();
                                          });

                                estoqueLote.Lotes.ForEach((lote, index) => lote.Estoque = loteGrades[index]);
                            }

                            if (!containsGrades && containsSeriais)
                            {
                                var loteSeriais = estoqueJason["Lotes"].Select(estoque => new JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(estoque["Estoque"].ToString())).ToList();
                                loteSeriais.ForEach(x => x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList());
                                estoqueLote.Lotes.ForEach((lote, index) => {
                                    if (loteSeriais[index]?.Seriais?.Any() == true)
                                    {
                                        lote.Estoque = loteSeriais[index];
                                    }
                                });
                            }

                            // Lots without an informed quantity are removed from the preview.
                            var LoteOrderDescendingQuantity = new List<LoteMobileDto>(estoqueLote.Lotes.Where(c => (c.Estoque.QuantidadeInformada > 0)));

                            estoqueLote.Lotes = new List<LoteMobileDto>(LoteOrderDescendingQuantity);

                            item.Estoque = estoqueLote;
                            break;

                        case "EstoqueGrade":
                            var estoqueGrade = new JavaScriptSerializer().Deserialize<EstoqueGradeMobileDto>(item.JsonEstoque);
                            if (item.JsonEstoque.Contains("Seriais"))
                            {
                                var gradesSeriais = estoqueJason["Grades"].Select(estoque => new JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(estoque["Estoque"].ToString()))
                                  .ToList();

                                gradesSeriais.ForEach(x => x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList());

                                estoqueGrade.Grades.ForEach((grade, index) => {
                                    if (gradesSeriais[index]?.Seriais?.Any() == true)
                                    {
                                        grade.Estoque = gradesSeriais[index];
                                    }
                                });
                            }

                            var GradeOrderDescendingQuantity = new List<GradeMobileDto>(estoqueGrade.Grades.Where(c => (c.Estoque.QuantidadeInformada > 0)));

                            estoqueGrade.Grades = new List<GradeMobileDto>(GradeOrderDescendingQuantity);

                            item.Estoque = estoqueGrade;
                            break;

                        case "EstoqueSerial":
                            var estoqueSerial = new JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(item.JsonEstoque);

                            // Keeps only serials marked as selected for the preview.
                            var SerialOrderDescendingQuantity = new List<SerialDto>(estoqueSerial.Seriais.Where(c => (c.Selecionado == true)));
                            estoqueSerial.Seriais = new List<SerialDto>(SerialOrderDescendingQuantity);

                            item.Estoque = estoqueSerial;
                            break;

                        default:
                            item.Estoque = new JavaScriptSerializer().Deserialize<EstoqueMobileDto>(item.JsonEstoque);
                            break;
                    }
                }

                // Loads the company as the emitter passed to the quote builder; a non-Emitente
                // person becomes null.
                var pessoa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
                var orcamento = _orcamentoMobileService.CriarOrcamentoSemEfetivar(pessoa as Emitente, DocumentoAuxiliarVendaMobileProjection.Morfar(dto), usuarioIdentity);
                // The company is loaded a second time here for the printout, with the same "as"
                // cast to Emitente.
                var emitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;

                // The direct cast throws InvalidCastException if the built quote is not an
                // Orcamento; the catch below turns that into result.Exception.
                var pdf = _orcamentoMobileService.ObterImpressaoBase64((Orcamento)orcamento, emitente);

                var arquivos = new ArquivosDocumentoFiscalEletronicoMobileDto
                {
                    Pdf = pdf,
                };

                result.Data = arquivos;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Finds an existing quote by mobile order id or by stored id and returns its printout as a
        /// Base64 PDF in result.Data.
        /// </summary>
        public ApiData<ArquivosDocumentoFiscalEletronicoMobileDto> ObterPdfOrcamento(
            string movimentacaoReferencia,
            IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>();
            try
            {
                // The "as" cast gives null when the movement found is not an Orcamento, and that
                // null is passed on to ObterImpressaoBase64.
                var movimentacao = ObterMovimentacao(movimentacaoReferencia) as Orcamento;
                var emitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa))as Emitente;

                // The PDF is returned as a Base64 string inside the dto rather than as raw bytes.
                var pdf = _orcamentoMobileService.ObterImpressaoBase64(movimentacao, emitente);
                var arquivos = new ArquivosDocumentoFiscalEletronicoMobileDto
                {
                    Pdf = pdf,
                };

                result.Data = arquivos;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Looks up a movement by reference and returns it with payments and receipts filled in. It
        /// throws when nothing matches, and that throw reaches the caller's catch as
        /// result.Exception.
        /// </summary>
        private Movimentacao ObterMovimentacao(string movimentacaoReferencia)
        {
            // The mobile order id is tried first; only when that finds nothing is the same string
            // parsed as a stored id and looked up directly.
            var pedidos = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorIdPedidoMobile(movimentacaoReferencia))
                                                   ?? _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(movimentacaoReferencia));

            if (pedidos.IsNull())
            {
                // The message includes the reference received, so the app sees which id failed.
                throw new Exception($"Nenhuma movimentação localizada com o ID {movimentacaoReferencia}.");
            }

            // The repository method takes a collection, so the single movement is wrapped in an
            // array and the first result is taken back.
            return _movimentacaoRepositoryRead.PreencherPagamentosRecebimentos(new[] { pedidos }).FirstOrDefault();
        }
    }
}
