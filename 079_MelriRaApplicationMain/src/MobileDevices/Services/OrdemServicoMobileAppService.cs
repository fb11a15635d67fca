/*
 * Turns mobile requests for service-order sales documents into calls on the domain service, the
 * repositories and the document app service, and wraps each public operation's result or error
 * message in an ApiData. Creating or previewing a document first rewrites every item's JsonEstoque
 * into a typed Estoque holding only the lots, grid cells and serials actually chosen. Only then is
 * the DTO morphed and handed to the domain service. PDF printing and status updates load existing
 * movements by reference. Photo attachment calls share ObterDavOs and ObterObjetoDavOs to resolve
 * the order and check the object belongs to it before reading or writing images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm.Native;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosMobile;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Application.Main.MovimentacoesModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.StatusDavOs;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    /// <summary>
    /// Holds only the injected collaborators and a size constant, all assigned in the constructor
    /// and never changed afterwards.
    /// </summary>
    public class OrdemServicoMobileAppService : IOrdemServicoMobileAppService
    {
        private readonly IDocumentoAuxiliarVendaOrdemServicoMobileService _documentoAuxiliarVendaOrdemServicoMobileService;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IDocumentoAuxiliarVendaOrdemServicoAppService _documentoAuxiliarVendaOrdemServicoAppService;
        private readonly IImpressaoImagemAnexaDavOsService _impressaoImagemAnexaDavOsService;
        /// <summary>
        /// 10485760 bytes is 10 × 1024 × 1024, the 10 MB limit named in the error message. It is
        /// compared with the decoded byte array, not with the length of the base64 text.
        /// </summary>
        private const int TamanhoMaximoFoto = 10485760;

        public OrdemServicoMobileAppService(IDocumentoAuxiliarVendaOrdemServicoMobileService documentoAuxiliarVendaOrdemServicoMobileService,
                                          IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                          IPessoaRepositoryRead pessoaRepositoryRead,
                                          IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
                                          IDocumentoAuxiliarVendaOrdemServicoAppService documentoAuxiliarVendaOrdemServicoAppService,
                                          IImpressaoImagemAnexaDavOsService impressaoImagemAnexaDavOsService)
        {
            _documentoAuxiliarVendaOrdemServicoMobileService = documentoAuxiliarVendaOrdemServicoMobileService;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _documentoAuxiliarVendaOrdemServicoAppService = documentoAuxiliarVendaOrdemServicoAppService;
            _impressaoImagemAnexaDavOsService = impressaoImagemAnexaDavOsService;
        }

        /// <summary>
        /// Normalizes each item's stock selection, builds the document for the emitter of the
        /// user's company, and returns its mobile projection. Any exception, including one from
        /// malformed stock JSON, ends the whole call and only its message is returned.
        /// </summary>
        public ApiData<DadosMovimentacaoMobileDto> EfetivarDocumentoAuxiliarVendaOrdemServico(MovimentacaoMobileDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<DadosMovimentacaoMobileDto>();

            try
            {
                // Items whose JsonEstoque is null or empty are skipped and keep whatever Estoque
                // they already had.
                foreach (var item in dto.Itens.Where(item => !string.IsNullOrEmpty(item.JsonEstoque)))
                {
                    // Newtonsoft is used here only to read the _type discriminator. The JObject
                    // tree is kept so nested Estoque nodes can be deserialized again into the
                    // specific DTO type that matches their content.
                    var estoqueBase = JsonConvert.DeserializeObject<EstoqueMobileDto>(item.JsonEstoque);
                    var dadosBrutos = JObject.Parse(item.JsonEstoque);

                    switch (estoqueBase._type)
                    {
                        case "EstoqueLote":
                            {
                                var estoqueLote = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<EstoqueLoteMobileDto>(item.JsonEstoque);
                                // These are plain substring tests on the whole JSON text. A single
                                // lot containing "Grades" or "Seriais" anywhere, even inside a
                                // value, selects the branch for every lot of the item.
                                var possuiGrades = item.JsonEstoque.Contains("Grades");
                                var possuiSeriais = item.JsonEstoque.Contains("Seriais");

                                // Lots whose stock is a grid whose cells carry serial numbers.
                                // Each lot's grid is rebuilt, and every cell with serial data gets
                                // a serial stock.
                                if (possuiGrades && possuiSeriais)
                                {
                                    // One grid DTO per lot, in the same order as
                                    // estoqueLote.Lotes, so index i below always refers to lot i.
                                    var grades = dadosBrutos["Lotes"]
                                                    .Select(lote => JObject.Parse(lote["Estoque"].ToString()))
                                                    .Select(estoque =>
                                                        new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<EstoqueGradeMobileDto>(estoque.ToString())).ToList();
                                    // Flattens every grid cell of every lot that has Grades, in
                                    // document order, into one list of serial DTOs.
                                    // indexLoteSerial walks this list in that same order.
                                    var gradesSeriais =
                                        dadosBrutos["Lotes"]
                                            .Where(lote => lote["Estoque"]["Grades"] != null)
                                            .SelectMany(lote => (lote["Estoque"]["Grades"]))
                                            .Select(grade =>
                                                new System.Web.Script.Serialization.JavaScriptSerializer().
                                                Deserialize<EstoqueSerialMobileDto
                                                >(grade["Estoque"].ToString()))
                                            .ToList();

                                    // Keeps only serials marked Selecionado. A null Seriais stays
                                    // null, which later leaves that cell unchanged.
                                    gradesSeriais.ForEach(x => { x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList(); });

                                    // Running position in gradesSeriais across all lots. With two
                                    // EstoqueGrade lots of 2 and 3 cells, the first lot's cells
                                    // use 0 and 1 and the second lot's use 2, 3 and 4. Alignment
                                    // holds only if the lots that have Grades are exactly those
                                    // typed EstoqueGrade.
                                    var indexLoteSerial = 0;
                                    foreach (var grade in grades.Where(grade => grade._type == "EstoqueGrade"))
                                    {
                                        foreach (var gradeEstoque in grade.Grades)
                                        {
                                            // A cell is replaced whenever the serial list exists,
                                            // even if filtering left it empty. The index advances
                                            // either way so the next cell stays aligned.
                                            if (HelperObject.IsNotNull(gradesSeriais[indexLoteSerial].Seriais))
                                            {
                                                gradeEstoque.Estoque = gradesSeriais[indexLoteSerial];
                                            }

                                            indexLoteSerial += 1;
                                        }
                                    }

                                    grades.Where(grade => grade._type == "EstoqueGrade").ForEach(eg =>
                                    {
                                        // Cells without a quantity are dropped, but a cell now
                                        // holding a serial stock is kept even when its
                                        // QuantidadeInformada is 0.
                                        eg.Grades = eg.Grades.Where(g => g.Estoque.QuantidadeInformada > 0 || g.Estoque is EstoqueSerialMobileDto).ToList();
                                    });

                                    // Attaches each rebuilt grid to its lot by position. This
                                    // needs the same number of entries in grades and in Lotes.
                                    estoqueLote.Lotes.ForEach((lote, index) =>
                                    {
                                        lote.Estoque = grades[index];
                                    });
                                }

                                // Grid lots without serials: each lot's grid is re-read and only
                                // cells with a positive quantity are kept.
                                if (possuiGrades && !possuiSeriais)
                                {
                                    var loteGrades =
                                        dadosBrutos["Lotes"]
                                            .Select(lote => JObject.Parse(lote["Estoque"].ToString()))
                                            .Select(estoque =>
                                                new System.Web.Script.Serialization.JavaScriptSerializer()
                                                    .Deserialize<EstoqueGradeMobileDto>(estoque.ToString())).
                                            ToList();
                                    loteGrades.Where(grade => grade._type == "EstoqueGrade").ForEach(eg =>
                                    {
                                        eg.Grades = eg.Grades.Where(g => g.Estoque.QuantidadeInformada > 0).ToList();
                                    });
                                    estoqueLote.Lotes.ForEach((lote, index) => { lote.Estoque = loteGrades[index]; });

                                }

                                // Lots whose stock is directly a serial list.
                                if (!possuiGrades && possuiSeriais)
                                {
                                    var loteSeriais = dadosBrutos["Lotes"].Select(estoque => new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(estoque["Estoque"].ToString())).ToList();

                                    loteSeriais.ForEach(x => { x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList(); });
                                    estoqueLote.Lotes.ForEach((lote, index) =>
                                    {
                                        // A lot's stock is replaced only when at least one serial
                                        // was selected. Otherwise the lot keeps the stock
                                        // deserialized with estoqueLote.
                                        if (loteSeriais[index]?.Seriais?.Any() == true)
                                        {
                                            lote.Estoque = loteSeriais[index];
                                        }
                                    });
                                }

                                // Final filter for every EstoqueLote path. It keeps only lots
                                // whose current stock, possibly replaced above, reports
                                // QuantidadeInformada > 0, so lots left at 0 disappear from the
                                // document.
                                var lotes = new List<LoteMobileDto>(estoqueLote.Lotes.Where(c => c.Estoque.QuantidadeInformada > 0));
                                estoqueLote.Lotes = new List<LoteMobileDto>(lotes);

                                item.Estoque = estoqueLote;
                                break;
                            }

                        // Grid item at top level. Each cell's stock may be swapped for its serial
                        // DTO before cells are filtered by quantity.
                        case "EstoqueGrade":
                            {
                                var estoqueGrade = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<EstoqueGradeMobileDto>(item.JsonEstoque);

                                if (item.JsonEstoque.Contains("Seriais"))
                                {
                                    // One serial DTO per cell, in the same order as
                                    // estoqueGrade.Grades, so the indexed ForEach below pairs them
                                    // by position.
                                    var gradesSeriais =
                                        dadosBrutos["Grades"]
                                            .Select(estoque => new System.Web.Script.Serialization.JavaScriptSerializer().
                                                Deserialize<EstoqueSerialMobileDto>(estoque["Estoque"].ToString()))
                                            .ToList();

                                    gradesSeriais.ForEach(x => { x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList(); });

                                    estoqueGrade.Grades.ForEach((grade, index) =>
                                    {
                                        // The cell is replaced only when it has at least one
                                        // selected serial.
                                        if (gradesSeriais[index]?.Seriais?.Any() == true)
                                        {
                                            grade.Estoque = gradesSeriais[index];
                                        }
                                    });
                                }

                                // Cells with QuantidadeInformada of 0 or less are removed. Unlike
                                // the lot branch, a serial cell is not kept when its quantity is
                                // 0.
                                estoqueGrade.Grades = estoqueGrade.Grades.Where(c => c.Estoque.QuantidadeInformada > 0).ToList();
                                item.Estoque = estoqueGrade;
                                break;
                            }

                        // Serial item: only the selected serials remain. If Seriais is null, the
                        // Where call throws and the whole request returns the exception message.
                        case "EstoqueSerial":
                            {
                                var estoqueSerialMobileDto = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(item.JsonEstoque);

                                var seriais =
                                    new List<SerialDto>(estoqueSerialMobileDto.Seriais.Where(c => c.Selecionado));

                                estoqueSerialMobileDto.Seriais = new List<SerialDto>(seriais);

                                item.Estoque = estoqueSerialMobileDto;
                                break;
                            }

                        // Any other _type is deserialized as the base stock DTO without filtering.
                        default:
                            {
                                item.Estoque =
                                new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<EstoqueMobileDto>(item.JsonEstoque);
                                break;
                            }
                    }
                }

                // The company Pessoa is looked up from the user's IdEmpresa. The `as Emitente`
                // cast yields null when that Pessoa is another kind, and that null is passed on as
                // is.
                var pessoa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
                // Morfar must run after the loop so the domain input sees the rewritten Estoque of
                // every item.
                var documentoAuxiliarVenda =
                    _documentoAuxiliarVendaOrdemServicoMobileService.CriarDocumentoAuxiliarVendaOrdemServico(pessoa as Emitente,
                        dto.Morfar(),
                        usuarioIdentity);

                result.Data =
                    DocumentoFiscalEletronicoMobileProjection.ProjectedAsMobileDto(documentoAuxiliarVenda);
            }
            catch (Exception x)
            {
                // Only the message is returned. The exception type, stack trace and inner
                // exceptions are dropped.
                result.Exception = x.Message;
            }

            return result;
        }

        /// <summary>
        /// Preview path: the same stock normalization as
        /// EfetivarDocumentoAuxiliarVendaOrdemServico, but it uses the domain service's SemEfetivar
        /// variant and returns the document's PDF as base64 instead of its projection.
        /// </summary>
        public ApiData<ArquivosDocumentoFiscalEletronicoMobileDto> ObterImpressoDocumentoAuxiliarVendaOrdemServicoSemEfetivar(MovimentacaoMobileDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>();

            try
            {
                // This loop mirrors the one in EfetivarDocumentoAuxiliarVendaOrdemServico, so a
                // change to one should be repeated in the other or the preview and the created
                // document will differ.
                foreach (var item in dto.Itens.Where(item => !string.IsNullOrEmpty(item.JsonEstoque)))
                {
                    var estoqueBase = JsonConvert.DeserializeObject<EstoqueMobileDto>(item.JsonEstoque);
                    var dadosBrutos = JObject.Parse(item.JsonEstoque);

                    switch (estoqueBase._type)
                    {
                        case "EstoqueLote":
                            {
                                var estoqueLote = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<EstoqueLoteMobileDto>(item.JsonEstoque);
                                var possuiGrades = item.JsonEstoque.Contains("Grades");
                                var possuiSeriais = item.JsonEstoque.Contains("Seriais");

                                if (possuiGrades && possuiSeriais)
                                {
                                    var grades = dadosBrutos["Lotes"]
                                                    .Select(lote => JObject.Parse(lote["Estoque"].ToString()))
                                                    .Select(estoque =>
                                                        new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<EstoqueGradeMobileDto>(estoque.ToString())).ToList();
                                    var gradesSeriais =
                                        dadosBrutos["Lotes"]
                                            .Where(lote => lote["Estoque"]["Grades"] != null)
                                            .SelectMany(lote => (lote["Estoque"]["Grades"]))
                                            .Select(grade =>
                                                new System.Web.Script.Serialization.JavaScriptSerializer().
                                                Deserialize<EstoqueSerialMobileDto
                                                >(grade["Estoque"].ToString()))
                                            .ToList();

                                    gradesSeriais.ForEach(x => { x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList(); });

                                    // Same flattened-order pairing as in the create path: cells of
                                    // EstoqueGrade lots consume gradesSeriais one by one, in lot
                                    // order and then cell order.
                                    var indexLoteSerial = 0;
                                    foreach (var grade in grades.Where(grade => grade._type == "EstoqueGrade"))
                                    {
                                        foreach (var gradeEstoque in grade.Grades)
                                        {
                                            if (HelperObject.IsNotNull(gradesSeriais[indexLoteSerial].Seriais))
                                            {
                                                gradeEstoque.Estoque = gradesSeriais[indexLoteSerial];
                                            }

                                            indexLoteSerial += 1;
                                        }
                                    }

                                    grades.Where(grade => grade._type == "EstoqueGrade").ForEach(eg =>
                                    {
                                        eg.Grades = eg.Grades.Where(g => g.Estoque.QuantidadeInformada > 0 || g.Estoque is EstoqueSerialMobileDto).ToList();
                                    });

                                    estoqueLote.Lotes.ForEach((lote, index) =>
                                    {
                                        lote.Estoque = grades[index];
                                    });
                                }

                                if (possuiGrades && !possuiSeriais)
                                {
                                    var loteGrades =
                                        dadosBrutos["Lotes"]
                                            .Select(lote => JObject.Parse(lote["Estoque"].ToString()))
                                            .Select(estoque =>
                                                new System.Web.Script.Serialization.JavaScriptSerializer()
                                                    .Deserialize<EstoqueGradeMobileDto>(estoque.ToString())).
                                            ToList();
                                    loteGrades.Where(grade => grade._type == "EstoqueGrade").ForEach(eg =>
                                    {
                                        eg.Grades = eg.Grades.Where(g => g.Estoque.QuantidadeInformada > 0).ToList();
                                    });
                                    estoqueLote.Lotes.ForEach((lote, index) => { lote.Estoque = loteGrades[index]; });

                                }

                                if (!possuiGrades && possuiSeriais)
                                {
                                    var loteSeriais = dadosBrutos["Lotes"].Select(estoque => new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(estoque["Estoque"].ToString())).ToList();

                                    loteSeriais.ForEach(x => { x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList(); });
                                    estoqueLote.Lotes.ForEach((lote, index) =>
                                    {
                                        if (loteSeriais[index]?.Seriais?.Any() == true)
                                        {
                                            lote.Estoque = loteSeriais[index];
                                        }
                                    });
                                }

                                // Lots left with no informed quantity are removed before the item
                                // is given its stock.
                                var lotes = new List<LoteMobileDto>(estoqueLote.Lotes.Where(c => c.Estoque.QuantidadeInformada > 0));
                                estoqueLote.Lotes = new List<LoteMobileDto>(lotes);

                                item.Estoque = estoqueLote;
                                break;
                            }

                        case "EstoqueGrade":
                            {
                                var estoqueGrade = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<EstoqueGradeMobileDto>(item.JsonEstoque);

                                if (item.JsonEstoque.Contains("Seriais"))
                                {
                                    var gradesSeriais =
                                        dadosBrutos["Grades"]
                                            .Select(estoque => new System.Web.Script.Serialization.JavaScriptSerializer().
                                                Deserialize<EstoqueSerialMobileDto>(estoque["Estoque"].ToString()))
                                            .ToList();

                                    gradesSeriais.ForEach(x => { x.Seriais = x.Seriais?.Where(s => s.Selecionado).ToList(); });

                                    estoqueGrade.Grades.ForEach((grade, index) =>
                                    {
                                        if (gradesSeriais[index]?.Seriais?.Any() == true)
                                        {
                                            grade.Estoque = gradesSeriais[index];
                                        }
                                    });
                                }

                                estoqueGrade.Grades = estoqueGrade.Grades.Where(c => c.Estoque.QuantidadeInformada > 0).ToList();
                                item.Estoque = estoqueGrade;
                                break;
                            }

                        case "EstoqueSerial":
                            {
                                var estoqueSerialMobileDto = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<EstoqueSerialMobileDto>(item.JsonEstoque);

                                var seriais =
                                    new List<SerialDto>(estoqueSerialMobileDto.Seriais.Where(c => c.Selecionado));

                                estoqueSerialMobileDto.Seriais = new List<SerialDto>(seriais);

                                item.Estoque = estoqueSerialMobileDto;
                                break;
                            }

                        default:
                            {
                                item.Estoque =
                                new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<EstoqueMobileDto>(item.JsonEstoque);
                                break;
                            }
                    }
                }

                // The emitter is resolved the same way as in the create path.
                var pessoa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
                var documentoAuxiliarVenda =
                    _documentoAuxiliarVendaOrdemServicoMobileService.CriarDocumentoAuxiliarVendaOrdemServicoSemEfetivar(pessoa as Emitente,
                        dto.Morfar(),
                        usuarioIdentity);

                var pessoaEmitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;
                // The cast throws InvalidCastException if the domain service returns a document of
                // another type, which the catch turns into a message. Passing null for the image
                // pages prints no attachment pages.
                var pdfBase64 = _documentoAuxiliarVendaOrdemServicoMobileService.ObterImpressaoBase64((DocumentoAuxiliarVendaOrdemServico)documentoAuxiliarVenda, pessoaEmitente, null);
                var arquivos = new ArquivosDocumentoFiscalEletronicoMobileDto()
                {
                    Pdf = pdfBase64,
                };
                result.Data = arquivos;
            }
            catch (Exception x)
            {
                result.Exception = x.Message;
            }

            return result;
        }

        /// <summary>
        /// Prints an existing service order. The reference may be a mobile order id or a movement
        /// id. When imprimirImagensAnexas is true, the attachment image pages are added to the PDF.
        /// </summary>
        public ApiData<ArquivosDocumentoFiscalEletronicoMobileDto> ObterPdfOrdemServico(string movimentacaoReferencia,bool imprimirImagensAnexas,
            IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>();

            try
            {
                // ObterMovimentacao throws when neither lookup finds a movement, and it returns
                // the movement with its payments and receipts filled in.
                var movimentacao = ObterMovimentacao(movimentacaoReferencia);

                // Null when the movement found is not a service-order document. That null then
                // reaches the page and print services.
                var documentoAuxiliarVendaOrdemServico = movimentacao as DocumentoAuxiliarVendaOrdemServico;
                var pessoaEmitente = _pessoaRepositoryRead.GetById(MelriRa.Domain.Core.HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;


                // Image pages are only built when requested. Otherwise null is passed, as in the
                // preview path.
                var paginasImagem = imprimirImagensAnexas ? _impressaoImagemAnexaDavOsService.RetornarPaginas(documentoAuxiliarVendaOrdemServico) : null;

                var pdfBase64 = _documentoAuxiliarVendaOrdemServicoMobileService.ObterImpressaoBase64((DocumentoAuxiliarVendaOrdemServico)documentoAuxiliarVendaOrdemServico,
                       pessoaEmitente, paginasImagem);

                var arquivos = new ArquivosDocumentoFiscalEletronicoMobileDto()
                {
                    Pdf = pdfBase64,
                };
                result.Data = arquivos;
            }
            catch (Exception x)
            {
                result.Exception = x.Message;
            }

            return result;
        }

        /// <summary>
        /// Returns the fixed catalog of status types projected to DTOs. The work runs through
        /// Task.Factory.StartNew, and errors are caught inside the task so the returned task itself
        /// completes normally.
        /// </summary>
        public async Task<ApiData<IEnumerable<TipoStatusDocumentoAuxiliarOrdemServicoDto>>> ObterTiposStatus()
        {
            var result = await Task.Factory.StartNew(() =>
            {
                var tiposStatusDocumentoAuxiliar = new ApiData<IEnumerable<TipoStatusDocumentoAuxiliarOrdemServicoDto>>();

                try
                {
                    tiposStatusDocumentoAuxiliar.Data =
                        TipoStatusDocumentoAuxiliarOrdemServicoProjection.ProjectedAsCollectionDto(
                            StatusDocumentosAuxiliaresOrdensServicos.Dados);
                }
                catch (Exception x)
                {
                    tiposStatusDocumentoAuxiliar.Exception = x.Message;
                }

                return tiposStatusDocumentoAuxiliar;
            });

            return result;
        }

        /// <summary>
        /// Appends a new status to a service order and saves it. The status comes from
        /// CodigoTipoStatusDocumentoAuxiliarOrdemServico, has an empty observation, uses the
        /// server's local time and takes the user name from the DTO, not from usuarioIdentity.
        /// </summary>
        public async Task<ApiData<MovimentacaoCompletaMobileDto>> AtualizarStatusOrdemServico(StatusOrdemServicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var result = await Task.Factory.StartNew(() =>
            {
                var ordemServico = new ApiData<MovimentacaoCompletaMobileDto>();

                try
                {
                    // A reference that matches no movement, or one that is not a service order,
                    // makes the calls below throw, and the message is returned.
                    var movimentacao = _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.MovimentacaoReferencia));

                    var novoStatusDocumentoAuxiliarOrdemServico =
                        StatusDocumentoAuxiliarOrdemServico
                            .Criar()
                            .ComObservacao(string.Empty)
                            .ComStatus(StatusDocumentosAuxiliaresOrdensServicos.ObterPorCodigo(dto
                                .CodigoTipoStatusDocumentoAuxiliarOrdemServico))
                            .ComDataHora(DateTime.Now)
                            .ComUsuario(dto.NomeUsuario)
                            .Build();

                    // The movement is converted to a service-order document, given the new status,
                    // and written back through the write repository in one step.
                    _movimentacaoRepositoryWrite.Update(movimentacao.To<DocumentoAuxiliarVendaOrdemServico>()
                        .SetarStatusDocumentoAuxiliarOrdemServico(novoStatusDocumentoAuxiliarOrdemServico));

                    // The response is projected from the movement instance loaded above.
                    ordemServico.Data = DocumentoFiscalEletronicoMobileProjection.ProjectedAsMovimentacaoCompletaMobileDto(movimentacao);

                }
                catch (Exception x)
                {
                    ordemServico.Exception = x.Message;
                }

                return ordemServico;
            });

            return result;
        }

        /// <summary>
        /// Checks the order and object once, then saves each photo in turn. A failure for one photo
        /// is recorded in that photo's result and does not stop the others. A null Fotos list gives
        /// an empty result, while a bad order or object reference fails the whole call.
        /// </summary>
        public async Task<ApiData<IEnumerable<ResultadoFotoAnexoMobileDto>>> AdicionarAnexosObjeto(AnexosObjetoMobileDto dto,
            IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<IEnumerable<ResultadoFotoAnexoMobileDto>>();

            try
            {
                var davOs = ObterDavOs(dto.MovimentacaoReferencia);
                var objeto = ObterObjetoDavOs(davOs, dto.ObjetoReferencia);

                var resultados = new List<ResultadoFotoAnexoMobileDto>();
                foreach (var foto in dto.Fotos ?? Enumerable.Empty<FotoAnexoMobileDto>())
                {
                    // Photos are awaited one at a time, so they are saved and reported in request
                    // order. Storage is keyed by the internal Ids of the order and the object, not
                    // by the references the client sent.
                    resultados.Add(await SalvarFoto(davOs.Id.ToString(), objeto.Objeto.Id.ToString(), foto));
                }

                result.Data = resultados;
            }
            catch (Exception x)
            {
                result.Exception = x.Message;
            }

            return result;
        }

        /// <summary>
        /// Lists the stored images for one object of a service order. Each summary gets a FotoId
        /// parsed back from its file name and a creation time formatted day-first with a 24-hour
        /// clock.
        /// </summary>
        public async Task<ApiData<IEnumerable<AnexoObjetoResumoMobileDto>>> ObterAnexosObjeto(string movimentacaoReferencia, string objetoReferencia,
            IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<IEnumerable<AnexoObjetoResumoMobileDto>>();

            try
            {
                var davOs = ObterDavOs(movimentacaoReferencia);
                var objeto = ObterObjetoDavOs(davOs, objetoReferencia);

                // The order and object are passed by their internal Ids, matching the keys used
                // when photos are saved.
                var anexos = await _documentoAuxiliarVendaOrdemServicoAppService.ObterResumoImagens(davOs.Id.ToString(), objeto.Objeto.Id.ToString());

                result.Data = anexos
                    .Select(anexo => new AnexoObjetoResumoMobileDto
                    {
                        FotoId = ObterFotoId(anexo.FileName),
                        FileName = anexo.FileName,
                        DataCriacao = anexo.DataCriacao.ToString("dd/MM/yyyy HH:mm:ss")
                    })
                    .ToList();
            }
            catch (Exception x)
            {
                result.Exception = x.Message;
            }

            return result;
        }

        /// <summary>
        /// Loads a single stored image by file name after checking the object belongs to the order,
        /// and returns its bytes as base64 along with the same FotoId and date format as the
        /// summary list.
        /// </summary>
        public async Task<ApiData<AnexoObjetoImagemMobileDto>> ObterAnexoObjetoImagem(string movimentacaoReferencia, string objetoReferencia,
            string fileName, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<AnexoObjetoImagemMobileDto>();

            try
            {
                var davOs = ObterDavOs(movimentacaoReferencia);
                var objeto = ObterObjetoDavOs(davOs, objetoReferencia);

                var anexo = await _documentoAuxiliarVendaOrdemServicoAppService.ObterImagemObjeto(
                    davOs.Id.ToString(),
                    objeto.Objeto.Id.ToString(),
                    fileName);

                result.Data = new AnexoObjetoImagemMobileDto
                {
                    FotoId = ObterFotoId(anexo.FileName),
                    FileName = anexo.FileName,
                    ImagemBase64 = Convert.ToBase64String(anexo.Image),
                    DataCriacao = anexo.DataCriacao.ToString("dd/MM/yyyy HH:mm:ss")
                };
            }
            catch (Exception x)
            {
                result.Exception = x.Message;
            }

            return result;
        }

        /// <summary>
        /// Validates and stores one photo. The result always echoes the caller's original FotoId.
        /// On success FileName is set, and on any failure Erro holds the message instead of the
        /// exception propagating.
        /// </summary>
        private async Task<ResultadoFotoAnexoMobileDto> SalvarFoto(string davOsReferencia, string objetoReferencia, FotoAnexoMobileDto foto)
        {
            var resultado = new ResultadoFotoAnexoMobileDto
            {
                FotoId = foto.FotoId
            };

            try
            {
                // The id is sanitized before decoding, so a request without a usable FotoId fails
                // before its image is read.
                var fotoId = SanitizarFotoId(foto.FotoId);
                // Convert.FromBase64String throws on text that is not valid base64, and on null;
                // either ends up in Erro.
                var imagem = Convert.FromBase64String(foto.ImagemBase64);
                if (imagem.Length == 0)
                {
                    throw new Exception("A foto está vazia.");
                }

                if (imagem.Length > TamanhoMaximoFoto)
                {
                    throw new Exception("A foto excede o tamanho máximo de 10 MB.");
                }

                // The extension is chosen from the image's leading bytes, not from anything the
                // client states. Content that is neither JPEG nor PNG fails here before anything
                // is stored.
                var extensao = ObterExtensaoImagem(imagem);
                resultado.FileName = await _documentoAuxiliarVendaOrdemServicoAppService.SalvarAnexoImagemObjeto(
                    davOsReferencia,
                    objetoReferencia,
                    fotoId,
                    imagem,
                    extensao);
            }
            catch (Exception x)
            {
                resultado.Erro = x.Message;
            }

            return resultado;
        }

        /// <summary>
        /// Loads a movement by reference and requires it to be a service-order document. A missing
        /// movement or one of another type throws with the reference in the message.
        /// </summary>
        private DocumentoAuxiliarVendaOrdemServico ObterDavOs(string movimentacaoReferencia)
        {
            var movimentacao = _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(movimentacaoReferencia));
            var davOs = movimentacao as DocumentoAuxiliarVendaOrdemServico;

            if (HelperObject.IsNull(davOs))
            {
                throw new Exception($"Nenhuma ordem de serviço localizada com o ID {movimentacaoReferencia}.");
            }

            return davOs;
        }

        /// <summary>
        /// Finds the order's object whose Objeto.Id equals the parsed reference. A null Objetos
        /// list is treated as empty, so an order with no objects also throws the "does not belong"
        /// error.
        /// </summary>
        private static ObjetoMovimentacao ObterObjetoDavOs(DocumentoAuxiliarVendaOrdemServico davOs, string objetoReferencia)
        {
            var objeto = (davOs.Objetos ?? Enumerable.Empty<ObjetoMovimentacao>())
                .FirstOrDefault(x => x.Objeto.Id.Equals(HelperObjectId.TryParseReferencia(objetoReferencia)));

            if (HelperObject.IsNull(objeto))
            {
                throw new Exception($"O objeto informado não pertence à ordem de serviço.");
            }

            return objeto;
        }

        /// <summary>
        /// Recovers the photo id from a stored file name by taking the third '-'-separated segment
        /// and cutting off everything from its last dot. "a-b-foto1.jpg" gives "foto1", "a-b" gives
        /// an empty string, and "a-b-c-d.png" gives "c".
        /// </summary>
        private static string ObterFotoId(string fileName)
        {
            var partes = (fileName ?? string.Empty).Split('-');
            if (partes.Length < 3)
            {
                return string.Empty;
            }

            var foto = partes[2];
            var indicePonto = foto.LastIndexOf('.');
            return indicePonto >= 0 ? foto.Substring(0, indicePonto) : foto;
        }

        /// <summary>
        /// Keeps only characters that char.IsLetterOrDigit accepts, in order, then truncates the
        /// result to 64. For example, "foto_01-A" becomes "foto01A". A null id, or one with no
        /// letters or digits, throws.
        /// </summary>
        private static string SanitizarFotoId(string fotoId)
        {
            var fotoIdLimpo = new string((fotoId ?? string.Empty).Where(char.IsLetterOrDigit).Take(64).ToArray());
            if (!fotoIdLimpo.Any())
            {
                throw new Exception("O campo 'FotoId' é obrigatório.");
            }

            return fotoIdLimpo;
        }

        /// <summary>
        /// Recognizes JPEG by its FF D8 FF start marker and PNG by the first four bytes of its
        /// signature. The strict length checks require more than 3 and more than 4 bytes, so a file
        /// consisting only of the marker is rejected.
        /// </summary>
        private static string ObterExtensaoImagem(byte[] imagem)
        {
            if (imagem.Length > 3 && imagem[0] == 0xFF && imagem[1] == 0xD8 && imagem[2] == 0xFF)
            {
                return "jpg";
            }

            if (imagem.Length > 4 && imagem[0] == 0x89 && imagem[1] == 0x50 && imagem[2] == 0x4E && imagem[3] == 0x47)
            {
                return "png";
            }

            throw new Exception("Formato de imagem não suportado. Envie JPEG ou PNG.");
        }

        /// <summary>
        /// Tries the reference first as a mobile order id through the specification, then as a
        /// movement Id. The found movement is then passed, as a one-element array, through
        /// PreencherPagamentosRecebimentos, and the first element of the result is returned.
        /// </summary>
        private Movimentacao ObterMovimentacao(string movimentacaoReferencia)
        {
            var movimentacao = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorIdPedidoMobile(movimentacaoReferencia)) ??
                              _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(movimentacaoReferencia));

            if (HelperObject.IsNull(movimentacao))
            {
                throw new Exception($"Nenhuma movimentação localizada com o ID {movimentacaoReferencia}.");
            }

            return _movimentacaoRepositoryRead.PreencherPagamentosRecebimentos(new[] { movimentacao }).FirstOrDefault();
        }
    }
}
