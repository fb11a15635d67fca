/*
 * Handles a mobile client's sales-order requests: creating and effectivating an auxiliary sales
 * document, rendering its PDF without effectivating, fetching a stored order by number, and
 * printing a stored order. The two creating methods first rebuild each item's stock from its JSON
 * text, keeping only lots or grades with a positive informed quantity and serials marked as
 * selected. They then resolve the user's company as an Emitente and pass the morphed DTO to the
 * document service. Every public method wraps its result in ApiData and catches any exception,
 * returning only its message, so callers must check Exception instead of expecting a throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using DevExpress.Mvvm.Native;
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
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class PedidoVendaMobileAppService : IPedidoVendaMobileAppService
    {
        /// <summary>
        /// Domain service that creates auxiliary sales documents, either effectivated or not, and
        /// renders a document's print as a base64 string.
        /// </summary>
        private readonly IDocumentoAuxiliarVendaMobileService _documentoAuxiliarVendaMobileService;
        /// <summary>
        /// Read repository for movements, used to find orders by specification or id and to fill in
        /// their payments and receipts before projection or printing.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        /// <summary>
        /// Read repository for persons; the user's company id is resolved through it and cast to
        /// Emitente for document creation and printing.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public PedidoVendaMobileAppService(
            IDocumentoAuxiliarVendaMobileService documentoAuxiliarVendaMobileService,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _documentoAuxiliarVendaMobileService = documentoAuxiliarVendaMobileService;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;

        }

        /// <summary>
        /// Rewrites each item's Estoque from its JsonEstoque in place on the dto, then creates the
        /// document from the morphed dto. The returned data is the created document projected back
        /// to the mobile DTO.
        /// </summary>
        public ApiData<DadosMovimentacaoMobileDto> EfetivarDocumentoAuxiliarVenda(
            MovimentacaoMobileDto dto,
            IUsuarioIdentity usuarioIdentity)
        {
            var apiData = new ApiData<DadosMovimentacaoMobileDto>();
            try
            {
                // Items with null or empty JsonEstoque are skipped and keep whatever Estoque they
                // already had when morphed.
                foreach (MovimentacaoItemMobileDto item in dto.Itens.Where(item => !string.IsNullOrEmpty(item.JsonEstoque)))
                {
                    // Newtonsoft is used here only to read the _type discriminator. The JObject
                    // gives raw access to nested nodes, which the branches below deserialize one
                    // at a time into the concrete stock types.
                    var estoqueMobile = JsonConvert.DeserializeObject<EstoqueMobileDto>(item.JsonEstoque);
                    var objEstoque = JObject.Parse(item.JsonEstoque);
                    switch (estoqueMobile._type)
                    {
                        case "EstoqueLote":
                            var estoqueLote = new JavaScriptSerializer().Deserialize<EstoqueLoteMobileDto>(item.JsonEstoque);
                            // Both flags test the whole JSON text as a substring, so a "Grades" or
                            // "Seriais" key nested in any lot sets them. The three branches below
                            // exclude one another; with neither flag set, the lots keep the stock
                            // from the first deserialization.
                            var isLoteGrades = item.JsonEstoque.Contains("Grades");
                            var isLoteSerial = item.JsonEstoque.Contains("Seriais");
                            if (isLoteGrades && isLoteSerial)
                            {
                                // Produces one grade DTO per lot, in lot order, so grades[i] pairs
                                // with estoqueLote.Lotes[i] in the assignment further down.
                                var grades = objEstoque["Lotes"]
                                    .Select(lote => JObject.Parse(lote["Estoque"].ToString()))
                                    .Select(estoque => new JavaScriptSerializer()
                                    .Deserialize<EstoqueGradeMobileDto>(estoque.ToString())).ToList();
                                // Flattens the grades of every lot that has a Grades node into a
                                // single list, in document order, and reads each grade's Estoque
                                // as a serial DTO.
                                var gradesSeriais = objEstoque["Lotes"]
                                    .Where(lote => lote["Estoque"]["Grades"] != null)
                                    .SelectMany(lote => lote["Estoque"]["Grades"])
                                    .Select(grade => new JavaScriptSerializer()
                                    .Deserialize<EstoqueSerialMobileDto>(grade["Estoque"].ToString())).ToList();
                                // Keeps only selected serials. A null Seriais stays null, which
                                // the loop below uses to decide whether a grade's stock is
                                // replaced.
                                gradesSeriais.ForEach(x => x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList());
                                // indexGrade walks the flat gradesSeriais list in step with the
                                // nested loop. For example, lot A with 2 grades and lot B with 3
                                // grades map to indices 0–1 and 2–4.
                                var indexGrade = 0;
                                foreach (var eg in grades)
                                {
                                    if (eg._type != "EstoqueGrade") continue;
                                    foreach (var grade in eg.Grades)
                                    {
                                        // The serial DTO replaces the grade's stock whenever
                                        // Seriais is non-null, even if the selection filter left
                                        // it empty.
                                        if (gradesSeriais[indexGrade].Seriais.IsNotNull())
                                        {
                                            grade.Estoque = gradesSeriais[indexGrade];
                                        }
                                        indexGrade++;
                                    }
                                }

                                grades.Where(grade => grade._type == "EstoqueGrade")
                                    .ForEach(eg =>
                                    {
                                        // A grade survives if its quantity is positive or its
                                        // stock was replaced by a serial DTO, so serial grades are
                                        // kept here even at zero quantity.
                                        eg.Grades = eg.Grades.Where(g => g.Estoque.QuantidadeInformada > 0 || g.Estoque is EstoqueSerialMobileDto).ToList();
                                    });
                                // Lot i receives grades[i], replacing the stock it got from the
                                // first deserialization.
                                estoqueLote.Lotes.ForEach((lote, index) =>
                                {
                                    lote.Estoque = grades[index];
                                });
                            }
                            // Lots with grades but no serials: grades with a non-positive informed
                            // quantity are dropped, then each lot takes its rebuilt grade stock by
                            // position.
                            if (isLoteGrades && !isLoteSerial)
                            {
                                var loteGrades = objEstoque["Lotes"]
                                    .Select(lote => JObject.Parse(lote["Estoque"].ToString()))
                                    .Select(estoque => new JavaScriptSerializer()
                                    .Deserialize<EstoqueGradeMobileDto>(estoque.ToString())).ToList();
                                loteGrades.Where(grade => grade._type == "EstoqueGrade")
                                    .ForEach(eg =>
                                    {
                                        eg.Grades = eg.Grades.Where(g => g.Estoque.QuantidadeInformada > 0).ToList();
                                    });
                                estoqueLote.Lotes.ForEach((lote, index) =>
                                {
                                    lote.Estoque = loteGrades[index];
                                });
                            }

                            // Lots with serials but no grades: a lot's stock is replaced only when
                            // at least one serial is selected. Otherwise it keeps its original
                            // stock.
                            if (!isLoteGrades && isLoteSerial)
                            {
                                var loteSeriais = objEstoque["Lotes"].Select(estoque =>
                                        new JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(estoque["Estoque"].ToString())).ToList();
                                loteSeriais.ForEach(x => x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList());
                                estoqueLote.Lotes.ForEach((lote, index) =>
                                 {
                                     if(loteSeriais[index]?.Seriais?.Any() == true)
                                         lote.Estoque = loteSeriais[index];
                                 });
                            }

                            // Runs after whichever branch applied. Any lot whose stock has
                            // QuantidadeInformada of zero or less is removed, so a lot with 0
                            // units is dropped while one with 2 stays.
                            var lotess = new List<LoteMobileDto>(estoqueLote.Lotes.Where(c => c.Estoque.QuantidadeInformada > 0));
                            estoqueLote.Lotes = new List<LoteMobileDto>(lotess);
                            // The rebuilt stock is stored on the item so that Morfar(dto) below
                            // sees the filtered version.
                            item.Estoque = estoqueLote;
                            break;
                        case "EstoqueGrade":
                            // Grade stock outside a lot. When serials appear anywhere in the text,
                            // each grade's Estoque node is also read as a serial DTO, matched to
                            // Grades by position.
                            var estoqueGrade = new JavaScriptSerializer().Deserialize<EstoqueGradeMobileDto>(item.JsonEstoque);
                            if (item.JsonEstoque.Contains("Seriais"))
                            {
                                var gradesSeriais = objEstoque["Grades"].Select(estoque =>
                                        new JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(estoque["Estoque"].ToString())).ToList();
                                gradesSeriais.ForEach(x => x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList());
                                estoqueGrade.Grades.ForEach((grade, index) =>
                                {
                                    // A grade takes the serial stock only when at least one serial
                                    // remains selected.
                                    if (gradesSeriais[index]?.Seriais?.Any() == true)
                                        grade.Estoque = gradesSeriais[index];
                                });
                            }
                            // Grades with QuantidadeInformada of zero or less are removed after
                            // the serial substitution.
                            estoqueGrade.Grades = estoqueGrade.Grades.Where(c => c.Estoque.QuantidadeInformada > 0).ToList();
                            item.Estoque = estoqueGrade;
                            break;
                        case "EstoqueSerial":
                            var serial = new JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(item.JsonEstoque);
                            // Plain serial stock keeps only the serials marked Selecionado.
                            var seriais = new List<SerialDto>(serial.Seriais.Where(c => c.Selecionado));
                            serial.Seriais = new List<SerialDto>(seriais);
                            item.Estoque = serial;
                            break;
                        default:
                            // Any other _type is deserialized as the base stock DTO, without
                            // filtering.
                            item.Estoque = new JavaScriptSerializer().Deserialize<EstoqueMobileDto>(item.JsonEstoque);
                            break;
                    }
                }

                // IdEmpresa is parsed into a reference and the person is looked up. The "as
                // Emitente" below passes null on if the person is not an Emitente.
                var emitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
                // Morfar converts the preprocessed dto into the domain input that the service uses
                // to create and effectivate the document.
                var documentoAuxiliar = _documentoAuxiliarVendaMobileService.CriarDocumentoAuxiliarVenda(emitente as Emitente, DocumentoAuxiliarVendaMobileProjection.Morfar(dto), usuarioIdentity);
                apiData.Data = DocumentoFiscalEletronicoMobileProjection.ProjectedAsMobileDto(documentoAuxiliar);
            }
            catch (Exception exception)
            {
                // Only the message is kept; the stack and the exception type are not returned to
                // the client.
                apiData.Exception = exception.Message;
            }

            return apiData;
        }

        /// <summary>
        /// Runs the same per-item stock rebuilding as EfetivarDocumentoAuxiliarVenda. It then
        /// creates the document without effectivating it and returns its print as a base64 PDF
        /// instead of the projected document.
        /// </summary>
        public ApiData<ArquivosDocumentoFiscalEletronicoMobileDto> ObterImpressoDocumentoAuxiliarVendaSemEfetivar(
            MovimentacaoMobileDto dto,
            IUsuarioIdentity usuarioIdentity)
        {
            var apiData = new ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>();
            try
            {
                // Same filter as in the effectivating method: only items carrying stock JSON are
                // rebuilt.
                foreach (MovimentacaoItemMobileDto item in dto.Itens.Where(item => !string.IsNullOrEmpty(item.JsonEstoque)))
                {
                    var estoqueMobile = JsonConvert.DeserializeObject<EstoqueMobileDto>(item.JsonEstoque);
                    var objEstoque = JObject.Parse(item.JsonEstoque);
                    switch (estoqueMobile._type)
                    {
                        case "EstoqueLote":
                            var estoqueLote = new JavaScriptSerializer().Deserialize<EstoqueLoteMobileDto>(item.JsonEstoque);
                            var isLoteGrades = item.JsonEstoque.Contains("Grades");
                            var isLoteSerial = item.JsonEstoque.Contains("Seriais");
                            // Lots with both grades and serials follow the same positional
                            // matching as above: per-lot grade DTOs, plus one flat serial list
                            // walked by indexGrade.
                            if (isLoteGrades && isLoteSerial)
                            {
                                var grades = objEstoque["Lotes"]
                                    .Select(lote => JObject.Parse(lote["Estoque"].ToString()))
                                    .Select(estoque => new JavaScriptSerializer()
                                        .Deserialize<EstoqueGradeMobileDto>(estoque.ToString())).ToList();
                                var gradesSeriais = objEstoque["Lotes"]
                                    .Where(lote => lote["Estoque"]["Grades"] != null)
                                    .SelectMany(lote => lote["Estoque"]["Grades"])
                                    .Select(grade => new JavaScriptSerializer()
                                        .Deserialize<EstoqueSerialMobileDto>(grade["Estoque"].ToString())).ToList();
                                gradesSeriais.ForEach(x => x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList());
                                var indexGrade = 0;
                                foreach (var eg in grades)
                                {
                                    if (eg._type != "EstoqueGrade") continue;
                                    foreach (var grade in eg.Grades)
                                    {
                                        if (gradesSeriais[indexGrade].Seriais.IsNotNull())
                                        {
                                            grade.Estoque = gradesSeriais[indexGrade];
                                        }
                                        indexGrade++;
                                    }
                                }

                                grades.Where(grade => grade._type == "EstoqueGrade")
                                    .ForEach(eg =>
                                    {
                                        eg.Grades = eg.Grades.Where(g => g.Estoque.QuantidadeInformada > 0 || g.Estoque is EstoqueSerialMobileDto).ToList();
                                    });
                                estoqueLote.Lotes.ForEach((lote, index) =>
                                {
                                    lote.Estoque = grades[index];
                                });
                            }
                            if (isLoteGrades && !isLoteSerial)
                            {
                                var loteGrades = objEstoque["Lotes"]
                                    .Select(lote => JObject.Parse(lote["Estoque"].ToString()))
                                    .Select(estoque => new JavaScriptSerializer().Deserialize<EstoqueGradeMobileDto>(estoque.ToString())).ToList();
                                loteGrades.Where(grade => grade._type == "EstoqueGrade")
                                    .ForEach(eg =>
                                    {
                                        eg.Grades = eg.Grades.Where(g => g.Estoque.QuantidadeInformada > 0).ToList();
                                    });
                                estoqueLote.Lotes.ForEach((lote, index) =>
                                {
                                    lote.Estoque = loteGrades[index];
                                });
                            }

                            // Serial-only lots keep their original stock unless at least one
                            // serial is selected.
                            if (!isLoteGrades && isLoteSerial)
                            {
                                var loteSeriais = objEstoque["Lotes"].Select(estoque =>
                                    new JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(estoque["Estoque"].ToString())).ToList();
                                loteSeriais.ForEach(x => x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList());
                                estoqueLote.Lotes.ForEach((lote, index) =>
                                {
                                    if (loteSeriais[index]?.Seriais?.Any() == true)
                                        lote.Estoque = loteSeriais[index];
                                });
                            }

                            // Lots whose stock quantity is zero or less are removed, the same as
                            // in the effectivating path.
                            var lotess = new List<LoteMobileDto>(estoqueLote.Lotes.Where(c => c.Estoque.QuantidadeInformada > 0));
                            estoqueLote.Lotes = new List<LoteMobileDto>(lotess);
                            item.Estoque = estoqueLote;
                            break;
                        case "EstoqueGrade":
                            var estoqueGrade = new JavaScriptSerializer().Deserialize<EstoqueGradeMobileDto>(item.JsonEstoque);
                            if (item.JsonEstoque.Contains("Seriais"))
                            {
                                var gradesSeriais = objEstoque["Grades"].Select(estoque =>
                                    new JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(estoque["Estoque"].ToString())).ToList();
                                gradesSeriais.ForEach(x => x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList());
                                estoqueGrade.Grades.ForEach((grade, index) =>
                                {
                                    if (gradesSeriais[index]?.Seriais?.Any() == true)
                                        grade.Estoque = gradesSeriais[index];
                                });
                            }
                            estoqueGrade.Grades = estoqueGrade.Grades.Where(c => c.Estoque.QuantidadeInformada > 0).ToList();
                            item.Estoque = estoqueGrade;
                            break;
                        case "EstoqueSerial":
                            var serial = new JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(item.JsonEstoque);
                            var seriais = new List<SerialDto>(serial.Seriais.Where(c => c.Selecionado));
                            serial.Seriais = new List<SerialDto>(seriais);
                            item.Estoque = serial;
                            break;
                        default:
                            item.Estoque = new JavaScriptSerializer().Deserialize<EstoqueMobileDto>(item.JsonEstoque);
                            break;
                    }
                }
                var emitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
                // Builds the document through the non-effectivating creation call, with the same
                // Morfar input as the effectivating path.
                var documentoAuxiliar = _documentoAuxiliarVendaMobileService.CriarDocumentoAuxiliarVendaSemEfetivar(emitente as Emitente, DocumentoAuxiliarVendaMobileProjection.Morfar(dto), usuarioIdentity);
                // Looks up the company again and casts it to Emitente for the print call.
                var emit = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;
                // The created document is cast directly to DocumentoAuxiliarVenda, so a different
                // runtime type throws here and the failure comes back as the ApiData message.
                var base64 = _documentoAuxiliarVendaMobileService.ObterImpressaoBase64((DocumentoAuxiliarVenda)documentoAuxiliar, emit);

                // The base64 string is returned in the Pdf property.
                var arquivo = new ArquivosDocumentoFiscalEletronicoMobileDto { Pdf = base64 };
                apiData.Data = arquivo;
            }
            catch (Exception exception)
            {
                apiData.Exception = exception.Message;
            }

            return apiData;
        }
        /// <summary>
        /// Looks up a stored auxiliary sales document by its number within the user's company and
        /// projects it with its payments and receipts filled in.
        /// </summary>
        public ApiData<DadosMovimentacaoMobileDto> ObterPedidoVenda(long numero, IUsuarioIdentity usuarioIdentity)
        {
            var apiData = new ApiData<DadosMovimentacaoMobileDto>();
            try
            {
                // Criteria are composed from the inside out: all movements, then restricted to the
                // company, then to the number, then to origin 1.
                var criteria = MovimentacaoSpecification.PorOrigem
                    (MovimentacaoSpecification.PorNumero(MovimentacaoSpecification.PorEmpresa(EntitySpecification<Movimentacao>.All(), usuarioIdentity.IdEmpresa), numero), 1);
                // The "as" cast makes a match of another movement type count as not found.
                var docAuxVendaExistente = _movimentacaoRepositoryRead.FindOne(criteria) as DocumentoAuxiliarVenda;
                if (docAuxVendaExistente.IsNull())
                {
                    // Thrown inside the try, so the client receives this message in
                    // ApiData.Exception.
                    throw new Exception(string.Format("Pedido de venda #{0} não encontrado.", numero));
                }
                // Payments and receipts are filled onto the found document before projection, so
                // the mobile DTO includes them.
                _movimentacaoRepositoryRead.PreencherPagamentosRecebimentos(docAuxVendaExistente);

                apiData.Data = DocumentoFiscalEletronicoMobileProjection.ProjectedAsMobileDto(docAuxVendaExistente);
            }
            catch (Exception exception)
            {
                apiData.Exception = exception.Message;
            }

            return apiData;
        }

        /// <summary>
        /// Prints a stored order identified either by its mobile order id or by a movement
        /// reference, returning the PDF as base64.
        /// </summary>
        public ApiData<ArquivosDocumentoFiscalEletronicoMobileDto> ObterImpressoPedidoVenda(
            string movimentacaoReferencia,
            IUsuarioIdentity usuarioIdentity)
        {
            var apiData = new ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>();
            try
            {
                // ObterMovimentacao throws when nothing matches, and that message reaches the
                // client through the catch below.
                var movimentacao = ObterMovimentacao(movimentacaoReferencia) as DocumentoAuxiliarVenda;
                // The issuing company comes from the requesting user's IdEmpresa, not from the
                // movement.
                var emit = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;
                var base64 = _documentoAuxiliarVendaMobileService.ObterImpressaoBase64(movimentacao, emit);
                
                var arquivo = new ArquivosDocumentoFiscalEletronicoMobileDto {Pdf = base64};
                apiData.Data = arquivo;
            }
            catch (Exception exception)
            {
                apiData.Exception = exception.Message;
            }

            return apiData;
        }
        /// <summary>
        /// Resolves a movement reference. The mobile order id is tried first, and only if that
        /// returns null is the string parsed as an id and looked up directly.
        /// </summary>
        private Movimentacao ObterMovimentacao(string movimentacaoReferencia)
        {
            Movimentacao movimentacao = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorIdPedidoMobile(movimentacaoReferencia)) ??
                                           _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(movimentacaoReferencia));

            // Null from both lookups ends here with an exception naming the reference given.
            if (movimentacao.IsNull())
            {
                throw new Exception(string.Format("Nenhuma movimentação localizada com o ID {0}.", movimentacaoReferencia));
            }
            // PreencherPagamentosRecebimentos returns a sequence; its first element is returned as
            // the filled movement.
            return _movimentacaoRepositoryRead.PreencherPagamentosRecebimentos(movimentacao).FirstOrDefault();
        }
    }
}
