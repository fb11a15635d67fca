/*
 * Adapts restaurant operations for mobile and self-service clients: it parses string arguments and
 * JSON payloads, delegates to the restaurant application service and the repositories, and wraps
 * the outcome in ResultadoDto or ApiData, so most failures return as a message instead of an
 * exception. Orders go through Salvar, which can assign a numbered sequence to menu-ordering
 * requests and save the items. It then starts a separate thread that keeps an external request
 * record in step with the table total. Check printing builds a line-by-line Impressao from the
 * table's items, optionally merging identical ones, then adds totals, extra charges and a
 * configurable footer. Credit registration attaches the card administrator and its rate to
 * whichever payment kind is present before saving, and per-company configuration drives the
 * sequences, limits, grouping, couvert and footer text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Cardapios;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Departamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.GruposMenu;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RequisicoesExternas;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.Impressao;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    /// <summary>
    /// Derives from MobileAppService, which receives the shared person, user, price table,
    /// subgroup, product, installment and department repositories; the remaining collaborators are
    /// held in the fields below.
    /// </summary>
    public class RestauranteMobileAppService : MobileAppService, IRestauranteMobileAppService
    {
        private readonly ICardapioRepositoryRead _cardapioRepositoryRead;
        private readonly IMenuRapidoRepositoryRead _menuRapidoRepositoryRead;
        private readonly IRepositoryRead<GrupoMenu> _grupoMenuRepositoryRead;
        private readonly IRestauranteAppService _restauranteAppService;
        private readonly INotaFiscalConsumidorEletronicaMobileService _notaFiscalConsumidorEletronicaMobileService;
        private readonly IRegistroVendaMobileService _registroVendaMobileService;
        private readonly ICupomFiscalEletronicoMobileService _cupomFiscalEletronicoMobileService;
        private readonly IEnvioEmailMobileService _envioEmailMobileService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        /// <summary>
        /// Write side of the external request records that GerarRequisicaoExterna keeps, one per
        /// company and table or account number; _requisicaoExternaRepositoryRead is the matching
        /// read side.
        /// </summary>
        private readonly IRequisicaoExternaRepositoryWrite _requisicaoExternaRepositoryWrite;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryRead<MesaContaCredito> _mesaContaCreditoRepositoryRead;
        private readonly IRepositoryEmpresaRead<RequisicaoExterna> _requisicaoExternaRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        /// <summary>
        /// Read only by EnviarEmail, which throws when DadosArquivoHabilitacao.IsMei is set, so
        /// that call ends as an error message.
        /// </summary>
        private readonly Habilitacao _habilitacao;
        /// <summary>
        /// Supplies the next counter value per company for ObterContadorSenha; the value is drawn
        /// before the matching SenhaDto is stored.
        /// </summary>
        private readonly IContadorSenhaRepositoryWrite _contadorSenhaRepositoryWrite;
        /// <summary>
        /// Protected, so derived classes can draw numbers too; here it feeds Salvar,
        /// ObterSequenciaTotemAutoatendimento and ObterSequenciaPedirMenu, each passing the
        /// ReferenciaObjectId of a sequence named in the company configuration.
        /// </summary>
        protected readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly ISenhaAppService _senhaAppService;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IGerarBoletoDePagar _gerarBoletoDePagar;
        private readonly IGeradorArquivoDocumentoFiscalEletronicoMobile _geradorArquivoDocumentoFiscalEletronicoMobile;

        /// <summary>
        /// Eight dependencies go to the base class; pessoaRepositoryRead is both forwarded there
        /// and kept in _pessoaRepositoryRead for this class's own lookups.
        /// </summary>
        public RestauranteMobileAppService(
            Sistema sistema,
            Habilitacao habilitacao,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IUsuarioRepositoryRead usuarioRepositoryRead,
            ITabelaPrecoRepositoryRead tabelaPrecoRepositoryRead,
            IRepositoryRead<SubGrupo> subGrupoRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            ICardapioRepositoryRead cardapioRepositoryRead,
            IRestauranteAppService restauranteAppService,
            IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead,
            INotaFiscalConsumidorEletronicaMobileService notaFiscalConsumidorEletronicaMobileService,
            ICupomFiscalEletronicoMobileService cupomFiscalEletronicoMobileService,
            IEnvioEmailMobileService envioEmailMobileService,
            IRequisicaoExternaRepositoryWrite requisicaoExternaRepositoryWrite,
            IRepositoryEmpresaRead<RequisicaoExterna> requisicaoExternaRepositoryRead,
            IRegistroVendaMobileService registroVendaMobileService,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IRepositoryRead<MesaContaCredito> mesaContaCreditoRepositoryRead,
            IContaRepositoryRead contaRepositoryRead,
            IRepositoryRead<Departamento> departamentoRepositoryRead,
            IContadorSenhaRepositoryWrite contadorSenhaRepositoryWrite,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IMenuRapidoRepositoryRead menuRapidoRepositoryRead,
            IRepositoryRead<GrupoMenu> grupoMenuRepositoryRead,
            ISenhaAppService senhaAppService,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IGerarBoletoDePagar gerarBoletoDePagar,
            IGeradorArquivoDocumentoFiscalEletronicoMobile geradorArquivoDocumentoFiscalEletronicoMobile)
            : base(sistema, pessoaRepositoryRead, usuarioRepositoryRead, tabelaPrecoRepositoryRead, subGrupoRepositoryRead, produtoServicoEmpresaRepositoryRead, parcelaRecebimentoRepositoryRead, departamentoRepositoryRead)
        {
            _habilitacao = habilitacao;
            _cardapioRepositoryRead = cardapioRepositoryRead;
            _restauranteAppService = restauranteAppService;
            _notaFiscalConsumidorEletronicaMobileService = notaFiscalConsumidorEletronicaMobileService;
            _cupomFiscalEletronicoMobileService = cupomFiscalEletronicoMobileService;
            _envioEmailMobileService = envioEmailMobileService;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _requisicaoExternaRepositoryWrite = requisicaoExternaRepositoryWrite;
            _requisicaoExternaRepositoryRead = requisicaoExternaRepositoryRead;
            _registroVendaMobileService = registroVendaMobileService;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _mesaContaCreditoRepositoryRead = mesaContaCreditoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _contadorSenhaRepositoryWrite = contadorSenhaRepositoryWrite;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _menuRapidoRepositoryRead = menuRapidoRepositoryRead;
            _grupoMenuRepositoryRead = grupoMenuRepositoryRead;
            _senhaAppService = senhaAppService;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _gerarBoletoDePagar = gerarBoletoDePagar;
            _geradorArquivoDocumentoFiscalEletronicoMobile = geradorArquivoDocumentoFiscalEletronicoMobile;
        }

        /// <summary>
        /// Returns one page of the company's products, shaped for the restaurant app. Page and size
        /// arrive as strings; a value that cannot be converted is reported through the catch block
        /// with ResultadoOk false.
        /// </summary>
        public async Task<ResultadoDto> ObterProdutosEmpresa(string pagina, string tamanho, string empresaReferencia)
        {
            var resultadoDto = new ResultadoDto();

            try
            {
                // Convert.ToInt16 turns a null string into 0 and throws on text such as "abc" or
                // on "40000", which exceeds the Int16 range.
                var paginaShort = Convert.ToInt16(pagina);
                var tamanhoInt = Convert.ToInt32(tamanho);

                var produtosEmpresa = await ProdutoServicoEmpresaRepositoryRead.FindRestauranteMobile(empresaReferencia, paginaShort, tamanhoInt);

                var produtosEmpresaMobile = produtosEmpresa.Lista.ToListEmptyWhenNull();

                // Pagina is always reported as 1 and Tamanho as the number of rows returned, not
                // the requested values; a request for page 3, size 50 that yields 12 rows reports
                // Pagina 1, Tamanho 12.
                resultadoDto.Pagina = 1;
                resultadoDto.Tamanho = produtosEmpresa.Lista.Count();
                resultadoDto.ResultadoOk = true;

                resultadoDto.Lista = ProdutoEmpresaMobileProjection.ProjectedAsMobileCollection(produtosEmpresaMobile, true).ToListEmptyWhenNull();
            }
            catch (Exception ex)
            {
                // The catch blocks in this class install a trace-source log factory before
                // logging; the route-like message records the arguments of the failed call.
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError($"/ObterProdutosEmpresa/{pagina}/{tamanho}/{empresaReferencia}", ex);

                resultadoDto.ResultadoOk = false;
                resultadoDto.Exception = ex.Message;
            }

            return resultadoDto;
        }

        /// <summary>
        /// Lists the company's menus for the app. The repository call is synchronous, and the
        /// already-built result is handed back through Task.Factory.StartNew in both the success
        /// and the failure branch, so callers receive the DTO either way.
        /// </summary>
        public async Task<ResultadoDto> ObterCardapios(string idEmpresa)
        {
            var resultadoDto = new ResultadoDto();

            try
            {
                var cardapios = CardapioProjection.ProjectedAsCollectionMobileDto(_cardapioRepositoryRead.ObterParaRestaurante(idEmpresa));

                resultadoDto.Pagina = 1;
                resultadoDto.Tamanho = cardapios.Count();
                resultadoDto.ResultadoOk = true;

                resultadoDto.Lista = cardapios.ToListEmptyWhenNull();

                return await Task.Factory.StartNew(() => { return resultadoDto; });
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError($"/ObterCardapios/{idEmpresa}", ex);

                resultadoDto.ResultadoOk = false;
                resultadoDto.Exception = ex.Message;

                return await Task.Factory.StartNew(() => { return resultadoDto; });
            }
        }

        /// <summary>
        /// Passes the table-map items from the restaurant service through unchanged, with Pagina 1
        /// and Tamanho equal to their count.
        /// </summary>
        public async Task<ResultadoDto> ObterItensMapaMesas(string idEmpresa)
        {
            var resultado = new ResultadoDto();

            try
            {
                var itensMapSMesaMobile = await _restauranteAppService.ObterItensMapaMesasMobile(idEmpresa);

                resultado.Pagina = 1;
                resultado.Tamanho = itensMapSMesaMobile.Count();
                resultado.ResultadoOk = true;

                resultado.Lista = itensMapSMesaMobile.ToListEmptyWhenNull();
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError($"/ObterItensMapaMesas/{idEmpresa}", ex);

                resultado.ResultadoOk = false;
                resultado.Exception = ex.Message;
            }

            return resultado;
        }

        /// <summary>
        /// Looks up one table or account by number; isAutoatendimento is forwarded untouched as a
        /// string to the restaurant service.
        /// </summary>
        public async Task<ResultadoDto> ObterMesaConta(string numero, string idEmpresa, string isAutoatendimento)
        {
            var resultado = new ResultadoDto();

            try
            {
                var numeroLong = numero.ToLong();

                var mesaConta = await _restauranteAppService.ObterMobile(numeroLong, idEmpresa, isAutoatendimento);

                // The single result is wrapped in a one-element list so the client reads it like a
                // list response; Pagina and Tamanho are left unset here.
                resultado.Lista = new List<MesaContaMobileDto>() { mesaConta };

                resultado.ResultadoOk = true;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError($"/ObterMesaConta/{numero}/{idEmpresa}", ex);

                resultado.Exception = ex.Message;
                resultado.ResultadoOk = false;
            }

            return resultado;
        }

        /// <summary>
        /// Saves items posted as a JSON array. When any item carries a positive
        /// NumeroMesaContaPedirMenu, the request counts as menu ordering. It is rejected if that
        /// number already has printed items; otherwise a fresh sequential number replaces
        /// NumeroMesaConta on every item and is returned in resultadoDto.NumeroMesaConta.
        /// </summary>
        public async Task<ResultadoDto> Salvar(string itens, string idEmpresa, string nomeUsuario)
        {
            var resultadoDto = new ResultadoDto();

            try
            {
                // VerificarSistema runs first and inside the try, so whatever it throws is
                // returned as an error before anything is deserialised or saved.
                VerificarSistema();

                // JavaScriptSerializer maps the JSON array onto ItemMesaContaMobileDto objects;
                // malformed JSON throws and is reported by the catch block.
                var itensMesaConta = new JavaScriptSerializer().Deserialize<IEnumerable<ItemMesaContaMobileDto>>(itens);

                if (itensMesaConta.Any(x => x.NumeroMesaContaPedirMenu > 0))
                {
                    // Only the first item with a positive NumeroMesaContaPedirMenu decides the
                    // duplicate check; the values on other items are not examined.
                    var pedidoExistente = await _restauranteAppService.ObterPorNumeroMesaContaPedirMenuJaImpresso(itensMesaConta.FirstOrDefault(x => x.NumeroMesaContaPedirMenu > 0).NumeroMesaContaPedirMenu, idEmpresa);

                    // Any returned item means this menu-ordering number was already printed, so
                    // the request fails before a sequence number is consumed.
                    if (pedidoExistente.Itens.Any())
                        throw new Exception("Já existe pedido com esse número de mesa/conta do pedir menu");

                    var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

                    // Proximo advances the company's configured menu-ordering sequence, the same
                    // one ObterSequenciaPedirMenu draws from; if it returns 42, every item and the
                    // response carry 42.
                    var proximoSequencial = _sequenciaMovimentacaoRepositoryWrite.Proximo(configuracao.Saida.SequenciaPedirMenu.ReferenciaObjectId);

                    // Every item is overwritten, including any without a menu-ordering number, so
                    // the whole request lands on one table or account.
                    foreach (var item in itensMesaConta)
                        item.NumeroMesaConta = proximoSequencial;

                    resultadoDto.NumeroMesaConta = proximoSequencial;
                }

                // The save comes before the external request update, so a failed save never
                // reaches GerarRequisicaoExterna.
                await _restauranteAppService.Salvar(itensMesaConta, idEmpresa, nomeUsuario);

                // Returns as soon as a background thread is started, so the external request work
                // never changes this response.
                GerarRequisicaoExterna(itensMesaConta, idEmpresa);

                resultadoDto.Pagina = 1;
                // Tamanho is fixed at 1 no matter how many items were saved.
                resultadoDto.Tamanho = 1;
                resultadoDto.ResultadoOk = true;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError("Erro ao salvar pedido do Restaurante Mobile", ex);

                resultadoDto.ResultadoOk = false;
                resultadoDto.Exception = ex.Message;
            }

            return resultadoDto;
        }

        /// <summary>
        /// Returns the table's check as plain text lines. The report call receives zeros and an
        /// empty string for its middle parameters, each report element becomes a
        /// LinhaConferenciaMobileDto through ToStringEmptyWhenNull, and Tamanho stays 1 whatever
        /// the line count.
        /// </summary>
        public async Task<ResultadoDto> ObterConferenciaMesaConta(string mesaConta, string idEmpresa)
        {
            var resultadoDto = new ResultadoDto();

            try
            {
                VerificarSistema();

                var mesaContaLong = Convert.ToInt64(mesaConta);

                var relatorio = await _restauranteAppService.ObterRelatorioConferenciaMesaConta(mesaContaLong, 0, 0, 0, string.Empty, idEmpresa);

                var linhas = relatorio.Select(x => new LinhaConferenciaMobileDto() { Linha = x.ToStringEmptyWhenNull() }).ToListEmptyWhenNull();

                resultadoDto.Lista = linhas;

                resultadoDto.Pagina = 1;
                resultadoDto.Tamanho = 1;
                resultadoDto.ResultadoOk = true;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError("Erro ao salvar pedido do Restaurante Mobile", ex);

                resultadoDto.ResultadoOk = false;
                resultadoDto.Exception = ex.Message;
            }

            return resultadoDto;
        }

        /// <summary>
        /// Returns a table's items with their waiters resolved. Unlike the ResultadoDto methods it
        /// has no success flag; a failure shows only as Exception being filled while Data keeps its
        /// default.
        /// </summary>
        public async Task<ApiData<IEnumerable<ItemMesaContaMobileDto>>> ObterItensConferenciaMesaConta(string mesaConta, string idEmpresa)
        {
            var resultadoDto = new ApiData<IEnumerable<ItemMesaContaMobileDto>>();

            try
            {
                VerificarSistema();

                var mesaContaLong = Convert.ToInt64(mesaConta);

                var itens = await _restauranteAppService.ObterItensParaImprimirConferenciaMesa(mesaContaLong, idEmpresa);

                // Waiter references are deduplicated before the lookup, so ten items served by one
                // waiter cause a query for a single id.
                var garcons = _pessoaRepositoryRead.GetIn(x => x.Id, itens.Select(x => x.GarcomReferencia).Distinct());

                // No printers are supplied, so the projection gets an empty sequence for them and
                // the waiters found above.
                resultadoDto.Data = RestauranteProjection.ProjectedAsCollectionMobileDto(itens, Enumerable.Empty<Impressora>(), garcons);
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError("Erro ao obter itens para conferência no Restaurante Mobile", ex);

                resultadoDto.Exception = ex.Message;
            }

            return resultadoDto;
        }

        /// <summary>
        /// Draws the next counter value for the user's company and records it as a SenhaDto. The
        /// draw sits outside the try, so its failure propagates to the caller, while a failure
        /// storing the SenhaDto is ignored and the number is still returned.
        /// </summary>
        public ApiData<int> ObterContadorSenha(IUsuarioIdentity usuarioIdentity)
        {
            var sequencia = new ApiData<int>() { Data = _contadorSenhaRepositoryWrite.Proximo(usuarioIdentity.IdEmpresa) };

            try
            {
                // The value is stored in string form; counter 17 becomes Valor "17".
                _senhaAppService.Adicionar(new SenhaDto() { Valor = HelperObject.ToStringOrEmpty(sequencia.Data) }, false, usuarioIdentity);
            }
            catch (Exception)
            {
            }

            return sequencia;
        }

        /// <summary>
        /// Returns the next number of the company's self-service totem sequence. Nothing is caught
        /// here: a missing sequence reference throws the message below to the caller, as does any
        /// repository failure.
        /// </summary>
        public ApiData<long> ObterSequenciaTotemAutoatendimento(string idEmpresa)
        {
            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            // An empty Referencia means no sequence is configured, so Proximo is never called for
            // it.
            if (string.IsNullOrEmpty(configuracao.Saida.SequenciaTotemAutoatendimento.Referencia))
                throw new Exception("Sequência de numeração para totem de autoatendimento não encontrada!");

            return new ApiData<long>() { Data = _sequenciaMovimentacaoRepositoryWrite.Proximo(configuracao.Saida.SequenciaTotemAutoatendimento.ReferenciaObjectId) };
        }

        /// <summary>
        /// Same contract as ObterSequenciaTotemAutoatendimento, but for the menu-ordering sequence
        /// that Salvar also advances, so both callers share one counter.
        /// </summary>
        public ApiData<long> ObterSequenciaPedirMenu(string idEmpresa)
        {
            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            if (string.IsNullOrEmpty(configuracao.Saida.SequenciaPedirMenu.Referencia))
                throw new Exception("Sequência de numeração para o 'Pedir Menu' não encontrada!");

            return new ApiData<long>() { Data = _sequenciaMovimentacaoRepositoryWrite.Proximo(configuracao.Saida.SequenciaPedirMenu.ReferenciaObjectId) };
        }

        /// <summary>
        /// Streams a menu's stored image as PNG after HelperImage.Decompress; a missing record, bad
        /// reference or decompression error makes the method return null instead of throwing.
        /// </summary>
        public Stream ObterImagemRenderizada(string cardapioReferencia)
        {
            try
            {
                // The content type is set before the lookup, so it stays image/png even when null
                // is returned; outside a WCF web operation, WebOperationContext.Current is null,
                // which also ends in the catch.
                WebOperationContext.Current.OutgoingResponse.ContentType = "image/png";
                return new MemoryStream(HelperImage.Decompress(_cardapioRepositoryRead.GetOneBy(x => x.Id, cardapioReferencia.TryParseReferencia()).Imagem));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same as ObterImagemRenderizada, reading the image from the quick-menu repository.
        /// </summary>
        public Stream ObterImagemRenderizadaMenu(string menuReferencia)
        {
            try
            {
                WebOperationContext.Current.OutgoingResponse.ContentType = "image/png";
                return new MemoryStream(HelperImage.Decompress(_menuRapidoRepositoryRead.GetOneBy(x => x.Id, menuReferencia.TryParseReferencia()).Imagem));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same as ObterImagemRenderizada, reading the image from the menu-group repository.
        /// </summary>
        public Stream ObterImagemRenderizadaGrupoMenu(string grupoMenuReferencia)
        {
            try
            {
                WebOperationContext.Current.OutgoingResponse.ContentType = "image/png";
                return new MemoryStream(HelperImage.Decompress(_grupoMenuRepositoryRead.GetOneBy(x => x.Id, grupoMenuReferencia.TryParseReferencia()).Imagem));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// E-mails a movement together with the files produced by ObterBoletos. Both envioEmail and
        /// idEmpresa arrive as JSON text; idEmpresa is deserialised as a JSON string, so it has to
        /// include its quotes.
        /// </summary>
        public async Task<ApiData<bool>> EnviarEmail(string envioEmail, string idEmpresa, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<bool>();

            try
            {
                // This check comes before any parsing, so with the flag set no files are generated
                // and the caller gets the error message.
                if (_habilitacao.DadosArquivoHabilitacao.IsMei)
                    throw new Exception("Função não suportada na versão MEI!");

                var dto = new JavaScriptSerializer().Deserialize<MovimentacaoMobileEnvioEmailDto>(envioEmail);

                var empresaReferencia = new JavaScriptSerializer().Deserialize<string>(idEmpresa);

                // The false argument is forwarded to ObterBoletos as is; the files it returns are
                // handed to the e-mail service with the address and movement id.
                var arquivos = await _gerarBoletoDePagar.ObterBoletos(dto.Id, usuarioIdentity, false);

                await _envioEmailMobileService.EnviarEmail(dto.Email, dto.Id, empresaReferencia, arquivos);

                result.Data = true;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError("Erro ao enviar e-mail", ex);

                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Builds the printable check for a table or account. It resolves the label for the kind of
        /// table or account, loads the items and merges identical ones when configured. It then
        /// picks the paper width and hands everything to ObterDadosImpressaoConferencia.
        /// </summary>
        public async Task<ApiData<Impressao>> ObterDadosImpressaoConferenciaMesaConta(string mesaConta, string idEmpresa, string larguraBobina)
        {
            var resultadoDto = new ApiData<Impressao>();

            try
            {
                VerificarSistema();

                var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

                var mesaContaLong = Convert.ToInt64(mesaConta);

                // The company itself is loaded as a person so its activity branch can be
                // inspected.
                var pessoa = _pessoaRepositoryRead.GetById(idEmpresa.TryParseReferencia());

                var emitente = pessoa.To<Emitente>();

                // The label comes from the restaurant activity first; when the company is not an
                // Emitente or its activity is not a restaurant, the null-conditional chain yields
                // null and the hotel activity is tried.
                var tipoMesaConta = emitente?.RamoAtividade.To<Restaurante>()?.TipoMesaContaCliente.RetornarDescricao().ToUpper();

                if(tipoMesaConta == null)
                    tipoMesaConta = pessoa.To<Emitente>()?.RamoAtividade.To<Hotel>()?.TipoMesaContaCliente.RetornarDescricao().ToUpper();

                // With neither activity the fallback label is used; it also appears in the
                // heading, for example "CONTA CLIENTE No. 12".
                if (tipoMesaConta == null)
                    tipoMesaConta = "CONTA CLIENTE";

                var itens = await _restauranteAppService.ObterItensParaImprimirConferenciaMesa(mesaContaLong, idEmpresa);

                // Throwing on empty guarantees ObterDadosImpressaoConferencia at least one item,
                // which it relies on when reading customer data from the first; for table 12 with
                // the fallback label the message reads "A conta cliente número 12 não possui
                // itens."
                if (itens == null || !itens.Any())
                    throw new Exception($"A {tipoMesaConta.ToLower()} número {mesaContaLong} não possui itens.");

                // Empty sequences are passed for printers and people, so the projection gets no
                // external data for either.
                var itensMobile = RestauranteProjection.ProjectedAsCollectionMobileDto(itens, Enumerable.Empty<Impressora>(), Enumerable.Empty<Pessoa>());

                // itensAgrupados starts as the plain list, so with grouping disabled the printed
                // lines match itensMobile.
                var itensAgrupados = itensMobile;

                // Items without add-ons that share code, description, unit price, cancel state,
                // table, product, origin table and unit collapse into one line with summed
                // quantity and commission; lines of 1 and 2 units of the same product at 5.00
                // become one line of 3 units. Situacao comes from the first item of a group and
                // DataHora from the last.
                if (configuracao.Saida.AgruparItensConferenciaMesaContaCliente.Valor)
                {
                    var itensAgrupadosEnum = itensAgrupados
                             .Where(x => !x.Adicionais.Any())
                             .GroupBy(g => new { g.Codigo, g.Descricao, g.ValorUnitario, g.Cancelado, g.NumeroMesaConta, g.ProdutoServicoEmpresaReferencia, g.NumeroMesaContaOrigem, g.Unidade })
                             .Select(s => new ItemMesaContaMobileDto()
                             {
                                 Codigo = s.Key.Codigo,
                                 Descricao = s.Key.Descricao,
                                 ValorUnitario = s.Key.ValorUnitario,
                                 Cancelado = s.Key.Cancelado,
                                 NumeroMesaConta = s.Key.NumeroMesaConta,
                                 ProdutoServicoEmpresaReferencia = s.Key.ProdutoServicoEmpresaReferencia,
                                 NumeroMesaContaOrigem = s.Key.NumeroMesaContaOrigem,
                                 Quantidade = s.Sum(item => item.Quantidade),
                                 Situacao = s.FirstOrDefault().Situacao,
                                 DataHora = s.LastOrDefault().DataHora,
                                 NumeroMesa = 0,
                                 Unidade = s.Key.Unidade,
                                 ValorComissao = s.Sum(x => x.ValorComissao)
                             }).ToListEmptyWhenNull();

                    // Items with add-ons are never merged; each is copied one to one, with its
                    // add-ons rebuilt from quantity, unit price and screen description.
                    var itensAgrupadosComAdicionais = itensAgrupados.Where(x => x.Adicionais.Any())
                            .Select(s => new ItemMesaContaMobileDto()
                            {
                                Codigo = s.Codigo,
                                Descricao = s.Descricao,
                                ValorUnitario = s.ValorUnitario,
                                Cancelado = s.Cancelado,
                                NumeroMesaConta = s.NumeroMesaConta,
                                ProdutoServicoEmpresaReferencia = s.ProdutoServicoEmpresaReferencia,
                                NumeroMesaContaOrigem = s.NumeroMesaContaOrigem,
                                Quantidade = s.Quantidade,
                                Situacao = s.Situacao,
                                DataHora = s.DataHora,
                                NumeroMesa = 0,
                                Unidade = s.Unidade,
                                ValorComissao = s.ValorComissao,
                                Adicionais = s.Adicionais.Select(adicional => new ItemMesaContaAdicionalDto(){  Quantidade = adicional.Quantidade, PrecoUnitario = adicional.PrecoUnitario, DescricaoTela = adicional.DescricaoTela }).ToListEmptyWhenNull()
                            }).ToListEmptyWhenNull();

                    // Appending puts all merged plain items before the items with add-ons, so with
                    // grouping on the printed order differs from the stored order.
                    itensAgrupadosEnum.AddRange(itensAgrupadosComAdicionais);

                    // From here itensAgrupados holds new objects carrying only the properties set
                    // above, everything else at its default, while the unchanged itensMobile is
                    // passed alongside.
                    itensAgrupados = itensAgrupadosEnum;
                }

                // Centimetros80 is the default; a non-empty larguraBobina replaces it by matching
                // the enum's Description text.
                var larguraImpressora = LarguraImpressoMobile.Centimetros80;

                if (!string.IsNullOrEmpty(larguraBobina))
                    larguraImpressora = HelperEnum.RetornarValorPelaDescription<LarguraImpressoMobile>(larguraBobina);

                resultadoDto.Data = await ObterDadosImpressaoConferencia(mesaContaLong, tipoMesaConta, larguraImpressora, idEmpresa, itensAgrupados, itensMobile);
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError("Erro ao salvar pedido do Restaurante Mobile", ex);

                resultadoDto.Exception = ex.Message;
            }

            return resultadoDto;
        }

        /// <summary>
        /// Composes the check line by line into an Impressao. Totals come from itensAgrupados with
        /// cancelled items excluded, while the waiter line uses the ungrouped itens; the caller's
        /// non-empty check is what makes the FirstOrDefault reads below safe.
        /// </summary>
        private async Task<Impressao> ObterDadosImpressaoConferencia(long numeroMesaConta, string tipoMesaConta, LarguraImpressoMobile larguraImpressora, string idEmpresa, IEnumerable<ItemMesaContaMobileDto> itensAgrupados, IEnumerable<ItemMesaContaMobileDto> itens)
        {
            var totalComissao = itensAgrupados.Where(x => !x.Cancelado).Sum(item => item.ValorComissao);

            var totalTaxaEntrega = itensAgrupados.Where(x => !x.Cancelado).Sum(item => item.Frete);

            var totalAdicionais = itensAgrupados.Where(x => !x.Cancelado).Sum(item => item.TotalAdicionais);

            // Only the goods total goes through TruncarDuasCasasDecimais; the commission, delivery
            // and add-on totals are used as summed.
            var total = itensAgrupados.Where(x => !x.Cancelado).Sum(i => i.TotalBruto).TruncarDuasCasasDecimais();

            // Customer name, phone and CPF are all taken from the first item only.
            var nomeCliente = itensAgrupados.FirstOrDefault().PessoaNome;

            var celularCliente = itensAgrupados.FirstOrDefault().PessoaCelular;

            var cpfCliente = itensAgrupados.FirstOrDefault().PessoaCpf;

            // Configuration is read again here for the couvert amount and the footer message.
            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            var impresso = new Impressao();

            // The enum's zero value skips the base64 report; any other width first asks the
            // restaurant service for it.
            if (larguraImpressora != 0)
                await ObterImpressoBase64(impresso, larguraImpressora, numeroMesaConta, idEmpresa);

            // Dividers are 38 dashes for Centimetros80 and 48 for every other width; each divider
            // below is an empty string padded with that many dashes.
            var tracejado = larguraImpressora == LarguraImpressoMobile.Centimetros80 ? 38 : 48;

            impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("Conferência de conta".ToUpper()).IsCentralizado().ComDestaque()));

            impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"{tipoMesaConta} No. {numeroMesaConta}").IsCentralizado().ComDestaque()));

            impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"".PreencherComCaractereDireita(tracejado, '-')).IsCentralizado()));

            // The consumer block appears only when the first item has a customer name; the CPF and
            // phone lines inside it are each optional.
            if (!String.IsNullOrEmpty(nomeCliente))
            {
                impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("CONSUMIDOR").IsCentralizado().ComDestaque()));

                impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(nomeCliente.RemoverAcentos())));

                if (!String.IsNullOrEmpty(cpfCliente))
                    impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(cpfCliente)));

                if (!String.IsNullOrEmpty(celularCliente))
                    impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(celularCliente)));

                impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"".PreencherComCaractereDireita(tracejado, '-')).IsCentralizado()));
            }

            // Names are joined with slashes, one entry per item, so a waiter who served three
            // items appears three times, as in X/X/X.
            var garcons = String.Join("/", itens.Select(x => x.GarcomNome));

            if (!string.IsNullOrEmpty(garcons))
            {
                impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("GARÇOM").IsCentralizado().ComDestaque()));

                impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(garcons.RemoverAcentos())));

                impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"".PreencherComCaractereDireita(tracejado, '-')).IsCentralizado()));
            }

            // The header mirrors the two columns of each item line: time, code and description on
            // the left, quantity, unit price and total on the right.
            impresso.Add(InformacaoImpressao.Criar()
                    .Add(Coluna.Criar().ComTexto("HORA  CÓDIGO  DESCRIÇÃO"))
                    .Add(Coluna.Criar().ComTexto("QTD  UNIT  TOTAL").IsAlinhadoDireita()));

            foreach (var item in itensAgrupados)
            {
                // The left column is cut with CopiarTexto(20) and upper-cased; the right column
                // for quantity 2, unit UN, price 5.5 and total 11 prints as 2.00UN x 5.50 = 11.00,
                // with separators following the current culture.
                impresso.Add(InformacaoImpressao.Criar()
                    .Add(Coluna.Criar().ComTexto($"{item.DataHora.TryToDateTime().FormatarHora(FormatoHora.SomenteHora)} {item.Codigo} {item.Descricao}".CopiarTexto(20).ToUpper()))
                    .Add(Coluna.Criar().ComTexto($"{item.Quantidade:#0.00##}" + $"{item.Unidade} x " + $"{item.ValorUnitario:#0.00##} = " + $"{item.TotalBruto:n2}").IsAlinhadoDireita()));

                // Each add-on line shows its total for the item's quantity, and the item's overall
                // Total follows in currency format, highlighted.
                if (item.Adicionais.Any())
                {
                    foreach (var adicional in item.Adicionais)
                    {
                        impresso.Add(InformacaoImpressao.Criar()
                            .Add(Coluna.Criar().ComTexto($"  + {adicional.DescricaoTela}"))
                            .Add(Coluna.Criar().ComTexto($"{adicional.ObterTotal(item.Quantidade):n2}").IsAlinhadoDireita()));
                    }

                    impresso.Add(InformacaoImpressao.Criar()
                        .Add(Coluna.Criar().ComTexto($"{item.Total:c2}").IsAlinhadoDireita().ComDestaque()));
                }

                // A cancelled item stays listed with a negative amount line, although the summary
                // totals already leave it out.
                if (item.Cancelado)
                {
                    impresso.Add(InformacaoImpressao.Criar()
                        .Add(Coluna.Criar().ComTexto($"item cancelado").ComDestaque())
                        .Add(Coluna.Criar().ComTexto($"-{item.TotalBruto:n2}").IsAlinhadoDireita()));
                }
            }

            impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"".PreencherComCaractereDireita(tracejado, '-')).IsCentralizado()));

            // Shows the truncated goods total from non-cancelled items; extras are listed
            // separately below.
            impresso.Add(InformacaoImpressao.Criar()
                    .Add(Coluna.Criar().ComTexto($"Valor do consumo".ToUpper()))
                    .Add(Coluna.Criar().ComTexto($"{total:n2}").IsAlinhadoDireita()));

            // Each extra charge line is printed only when its amount is positive.
            if (totalAdicionais > 0)
            {
                impresso.Add(InformacaoImpressao.Criar()
                    .Add(Coluna.Criar().ComTexto($"Adicionais".ToUpper()))
                    .Add(Coluna.Criar().ComTexto($"{totalAdicionais:n2}").IsAlinhadoDireita()));
            }

            if (totalComissao > 0)
            {
                impresso.Add(InformacaoImpressao.Criar()
                    .Add(Coluna.Criar().ComTexto($"Taxa de serviço".ToUpper()))
                    .Add(Coluna.Criar().ComTexto($"{totalComissao:n2}").IsAlinhadoDireita()));
            }

            if (totalTaxaEntrega > 0)
            {
                impresso.Add(InformacaoImpressao.Criar()
                    .Add(Coluna.Criar().ComTexto($"Taxa de entrega".ToUpper()))
                    .Add(Coluna.Criar().ComTexto($"{totalTaxaEntrega:n2}").IsAlinhadoDireita()));
            }

            // The couvert is a single configured amount per check, not derived from the items.
            if (configuracao.Saida.CouvertArtistico.Valor > 0)
            {
                impresso.Add(InformacaoImpressao.Criar()
                    .Add(Coluna.Criar().ComTexto($"Couvert artístico".ToUpper()))
                    .Add(Coluna.Criar().ComTexto($"{configuracao.Saida.CouvertArtistico.Valor:n2}").IsAlinhadoDireita()));
            }

            // The grand total is printed only when some extra applies; consumption 100.00, service
            // 10.00 and couvert 15.00 give TOTAL 125.00, while consumption alone prints no
            // separate total.
            if (totalComissao > 0 || totalAdicionais > 0 || totalTaxaEntrega > 0 || configuracao.Saida.CouvertArtistico.Valor > 0)
            {
                impresso.Add(InformacaoImpressao.Criar()
                   .Add(Coluna.Criar().ComTexto($"Total".ToUpper()))
                   .Add(Coluna.Criar().ComTexto($"{total + totalComissao + totalAdicionais + totalTaxaEntrega + configuracao.Saida.CouvertArtistico.Valor:n2}").IsAlinhadoDireita().ComDestaque()));
            }

            // The optional footer message is printed upper-cased after a divider.
            if (!configuracao.Saida.MensagemRodapeConferenciaMesaConta.Valor.IsNullOrEmpty())
            {
                impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"".PreencherComCaractereDireita(tracejado, '-')).IsCentralizado()));
                impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(configuracao.Saida.MensagemRodapeConferenciaMesaConta.Valor.ToUpper()).IsCentralizado()));
            }

            // The closing credit block is printed on every check, framed by dividers.
            impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"".PreencherComCaractereDireita(tracejado, '-')).IsCentralizado()));
            impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComDestaque().ComTexto("Desenvolvido por").IsCentralizado()));
            impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComDestaque().ComTexto("Exemplo Sistemas S.A.").IsCentralizado()));
            impresso.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto($"".PreencherComCaractereDireita(tracejado, '-')).IsCentralizado()));

            return impresso;
        }

        /// <summary>
        /// Asks the restaurant service for the rendered check at the paper size matching the width
        /// and copies only its RelatorioBase64 onto the Impressao passed in. Centimetros57 maps to
        /// SessentaEDoisMilímetros and every other width to OitentaMilímetros. Failures are logged
        /// and swallowed, so the text lines are still built and RelatorioBase64 stays unset.
        /// </summary>
        private async Task ObterImpressoBase64(Impressao impressao, LarguraImpressoMobile larguraImpressora, long mesaConta, string idEmpresa)
        {
            try
            {
                var impressaoRetorno = await _restauranteAppService.ObterRelatorioConferenciaMesaConta(mesaConta, idEmpresa, larguraImpressora == LarguraImpressoMobile.Centimetros57 ? TamanhoBobina.SessentaEDoisMilímetros : TamanhoBobina.OitentaMilímetros);

                impressao.RelatorioBase64 = impressaoRetorno.RelatorioBase64;
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Erro ao gerar impressão base64", ex.Message);
            }
        }

        /// <summary>
        /// Keeps one external request per company and table or account number, its total equal to
        /// the Total sum of the non-cancelled items passed in. It runs on a new thread and returns
        /// at once. The work is skipped unless the company has entries in PontoDeVenda.Ecfs or
        /// qualifies for NFC-e.
        /// </summary>
        private void GerarRequisicaoExterna(IEnumerable<ItemMesaContaMobileDto> itens, string idEmpresa)
        {
            new System.Threading.Thread(() =>
            {
                var matrizCarteira = _pessoaRepositoryRead.GetById(idEmpresa.TryParseReferencia());

                var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(idEmpresa);

                var matrizEmitente = matrizCarteira.To<Emitente>();

                // Only the state of the company's main national address decides isPafSc; NFC-e
                // counts only when that state is SC and the server configuration marks NFC-e as
                // configured.
                var isPafSc = matrizCarteira.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla.Equals("SC");

                var matrizEcfs = matrizEmitente.PontoDeVenda.Ecfs.Any();

                var isNFCe = isPafSc && configuracaoServidor.NFe.NfceConfigurada;

                // Without ECFs and without NFC-e nothing is read or written.
                if (!matrizEcfs && !isNFCe)
                    return;

                // Only the lookup and upsert below sit inside this try; errors there are logged
                // with their message and never reach Salvar.
                try
                {
                    // The record is matched by company and the first item's NumeroMesaConta, so
                    // all items of one call are treated as one table; Salvar makes this hold for
                    // menu-ordering requests.
                    var requisicaoExternaSpec = RequisicaoExternaSpecification.PorNumeroMesaContaCliente(EntityBaseEmpresaSpecification<RequisicaoExterna>.PorEmpresa(idEmpresa), itens.FirstOrDefault().NumeroMesaConta);

                    var requisicaoExterna = _requisicaoExternaRepositoryRead.FindOne(requisicaoExternaSpec);

                    if (requisicaoExterna != null)
                    {
                        // An existing record's total is replaced by this call's sum; items of
                        // 20.00 and 15.00 plus a cancelled 8.00 set it to 35.00.
                        requisicaoExterna.ComTotal(itens.Where(item => !item.Cancelado).Sum(item => item.Total));

                        _requisicaoExternaRepositoryWrite.Update(requisicaoExterna);
                    }
                    else
                    {
                        // A new record is stamped with the local time, the company id, origin
                        // Mobile and the same total.
                        var dto = RequisicaoExterna.Criar()
                        .ComEmpresaReferencia(matrizCarteira.Id)
                        .ComDataHora(DateTime.Now)
                        .ComNumeroMesaConta(itens.FirstOrDefault().NumeroMesaConta)
                        .ComOrigem("Mobile")
                        .ComTotal(itens.Where(item => !item.Cancelado).Sum(item => item.Total));

                        _requisicaoExternaRepositoryWrite.Add(dto);
                    }
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Falha ao gerar requisição externa: " + ex.Message, ex);
                }
            }).Start();
        }

        /// <summary>
        /// Moves items to another table or account. Only the Id of each posted item is used: the
        /// items are reloaded from storage before the transfer, so client-side changes to other
        /// fields have no effect.
        /// </summary>
        public async Task<ResultadoDto> Transferir(string itens, string novoNumero, string numeroMesa, string idEmpresa, string nomeUsuario)
        {
            var resultadoDto = new ResultadoDto();

            try
            {
                VerificarSistema();

                var numeroMesaConta = novoNumero.ToLong();

                var todosItens = new JavaScriptSerializer().Deserialize<IEnumerable<ItemMesaContaMobileDto>>(itens);

                var itensMesaConta = await _restauranteAppService.ObterItensMesaContaPorId(idEmpresa, todosItens.Select(x => x.Id));

                var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

                // A positive NumeroMaximoMesasContasCliente caps the target number: with a maximum
                // of 50, target 51 is rejected and 50 allowed, while a maximum of 0 turns the
                // check off.
                if (configuracao.Saida.NumeroMaximoMesasContasCliente.Valor > 0 && numeroMesaConta > configuracao.Saida.NumeroMaximoMesasContasCliente.Valor)
                    throw new Exception("Número informado fora do limite estabelecido");

                // The target number, the flag true, the table number converted with ToInt and the
                // user are forwarded; the items the service returns become the result list.
                var retorno = await _restauranteAppService.TransferirItensMesaContaMobile(itensMesaConta, numeroMesaConta, true, numeroMesa.ToInt(), idEmpresa, nomeUsuario);

                resultadoDto.Pagina = 1;
                resultadoDto.Tamanho = 1;
                resultadoDto.ResultadoOk = true;

                resultadoDto.Lista = retorno.ToListEmptyWhenNull();
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError("Erro ao transferir no Restaurante Mobile", ex);

                resultadoDto.ResultadoOk = false;
                resultadoDto.Exception = ex.Message;
            }

            return resultadoDto;
        }

        /// <summary>
        /// Registers a delivery person for the caller's company, taken from usuarioIdentity rather
        /// than from a parameter.
        /// </summary>
        public async Task<ApiData<bool>> RegistrarEntregador(EntregadorDto entregador, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<bool>();

            try
            {
                await _restauranteAppService.RegistrarEntregador(usuarioIdentity.IdEmpresa, entregador);

                result.Data = true;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError("Erro ao registrar entregador", ex);

                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Counterpart of RegistrarEntregador, removing the delivery person for the caller's
        /// company.
        /// </summary>
        public async Task<ApiData<bool>> RemoverEntregador(EntregadorDto entregador, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<bool>();

            try
            {
                await _restauranteAppService.RemoverEntregador(usuarioIdentity.IdEmpresa, entregador);

                result.Data = true;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError("Erro ao remover entregador", ex);

                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Attaches the card administrator and its rate to the payment before saving a credit for a
        /// table or account. Payment properties are tested in a fixed order (card transaction, the
        /// two digital wallet kinds, terminal POS, card POS). Only the first for which
        /// IsExactlyObject holds is enriched; if none matches, the credit is saved unchanged.
        /// </summary>
        public async Task<ApiData<bool>> RegistrarMesaContaCredito(MesaContaCreditoDto mesaContaCredito, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<bool>();

            try
            {
                Taxa taxa = null;

                Pessoa administradora;

                if (mesaContaCredito.PagamentoTransacaoCartao.IsExactlyObject<InformacaoTransacaoTefDto>())
                {
                    // The administrator is chosen by network name; when none is found no rate is
                    // read and Taxa becomes an empty TaxaDto.
                    administradora = RetornarAdministradoraCartao(mesaContaCredito.PagamentoTransacaoCartao.Rede);

                    if (administradora != null)
                        administradora.ToDo<Juridica>(juridica =>
                        {
                            taxa = juridica.AdministradoraCartao.ObterTaxa(mesaContaCredito.PagamentoTransacaoCartao.Rede, mesaContaCredito.PagamentoTransacaoCartao.Debito, mesaContaCredito.PagamentoTransacaoCartao.NumeroParcelas);
                        });

                    mesaContaCredito.PagamentoTransacaoCartao.Pessoa = PessoaProjection.ProjectedAsDto(administradora);
                    mesaContaCredito.PagamentoTransacaoCartao.Taxa = taxa?.ProjectedAsDto() ?? new TaxaDto();
                }
                else if (mesaContaCredito.PagamentoTransacaoCarteiraDigitalShipay.IsExactlyObject<InformacaoTransacaoCarteiraDigitalDto>())
                {
                    administradora = RetornarAdministradoraCartao(mesaContaCredito.PagamentoTransacaoCarteiraDigitalShipay.Rede);

                    if (administradora != null)
                        administradora.ToDo<Juridica>(juridica =>
                        {
                            // Digital wallet payments are always priced as debit with one
                            // installment, here and in the next branch.
                            taxa = juridica.AdministradoraCartao.ObterTaxa(mesaContaCredito.PagamentoTransacaoCarteiraDigitalShipay.Rede, true, 1);
                        });

                    mesaContaCredito.PagamentoTransacaoCarteiraDigitalShipay.Pessoa = PessoaProjection.ProjectedAsDto(administradora);
                    mesaContaCredito.PagamentoTransacaoCarteiraDigitalShipay.Taxa = taxa?.ProjectedAsDto() ?? new TaxaDto();
                }
                else if (mesaContaCredito.PagamentoTransacaoCarteiraDigital.IsExactlyObject<InformacaoTransacaoCarteiraDigitalDto>())
                {
                    administradora = RetornarAdministradoraCartao(mesaContaCredito.PagamentoTransacaoCarteiraDigital.Rede);

                    if (administradora != null)
                        administradora.ToDo<Juridica>(juridica =>
                        {
                            taxa = juridica.AdministradoraCartao.ObterTaxa(mesaContaCredito.PagamentoTransacaoCarteiraDigital.Rede, true, 1);
                        });

                    mesaContaCredito.PagamentoTransacaoCarteiraDigital.Pessoa = PessoaProjection.ProjectedAsDto(administradora);
                    mesaContaCredito.PagamentoTransacaoCarteiraDigital.Taxa = taxa?.ProjectedAsDto() ?? new TaxaDto();
                }
                else if (mesaContaCredito.PagamentoTransacaoTerminalPos.IsExactlyObject<PagamentoTransacaoDto>())
                {
                    administradora = RetornarAdministradoraCartao(mesaContaCredito.PagamentoTransacaoTerminalPos.Rede);

                    if (administradora != null)
                        administradora.ToDo<Juridica>(juridica =>
                        {
                            taxa = juridica.AdministradoraCartao.ObterTaxa(mesaContaCredito.PagamentoTransacaoTerminalPos.Rede, mesaContaCredito.PagamentoTransacaoTerminalPos.Debito, mesaContaCredito.PagamentoTransacaoTerminalPos.NumeroParcelas);
                        });

                    mesaContaCredito.PagamentoTransacaoTerminalPos.Pessoa = PessoaProjection.ProjectedAsDto(administradora);
                    mesaContaCredito.PagamentoTransacaoTerminalPos.Taxa = taxa?.ProjectedAsDto() ?? new TaxaDto();
                }
                else if (mesaContaCredito.PagamentoTransacaoCartaoPos.IsExactlyObject<RedePosDto>())
                {
                    administradora = RetornarAdministradoraCartao(mesaContaCredito.PagamentoTransacaoCartaoPos.Descricao);

                    if (administradora != null)
                        administradora.ToDo<Juridica>(juridica =>
                         {
                             // For card POS the debit flag is forced to true when OperacaoRedePos
                             // is 4; otherwise debit and installments come from the incoming Taxa,
                             // defaulting to false and 1, and that Taxa is then overwritten with
                             // the rate found.
                             taxa = juridica.AdministradoraCartao.ObterTaxa(mesaContaCredito.PagamentoTransacaoCartaoPos.Descricao, mesaContaCredito.PagamentoTransacaoCartaoPos.OperacaoRedePos == 4 ? true : mesaContaCredito.PagamentoTransacaoCartaoPos.Taxa?.Debito ?? false, mesaContaCredito.PagamentoTransacaoCartaoPos.Taxa?.NumeroParcelas ?? 1);
                         });

                    mesaContaCredito.PagamentoTransacaoCartaoPos.Pessoa = PessoaProjection.ProjectedAsDto(administradora);
                    mesaContaCredito.PagamentoTransacaoCartaoPos.Taxa = taxa?.ProjectedAsDto() ?? new TaxaDto();
                }

                // Company and user come from the identity, not from the DTO.
                await _restauranteAppService.SalvarMesaContaCredito(mesaContaCredito, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);

                result.Data = true;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError("Erro ao registrar mesa conta crédito", ex);

                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Among active card administrators, returns the first whose Redes contain the network name
        /// in upper case, so "abc" matches an entry "ABC". With no match it falls back to the last
        /// active administrator, and with none at all it returns null. Each candidate is cast to
        /// Juridica, so the specification has to yield legal entities only.
        /// </summary>
        private Pessoa RetornarAdministradoraCartao(string rede)
        {
            var pessoas = _pessoaRepositoryRead.Find(PessoaSpecifications.AdministradoraCartao(EntitySpecification<Pessoa>.Ativo()));

            //verifica se e a adm por causa do redePos q nao tem isso
            return pessoas.FirstOrDefault(x => ((Juridica)x).AdministradoraCartao.Redes.Contains(rede.ToUpper())) ?? pessoas.LastOrDefault();
        }

        /// <summary>
        /// Converts each number with ToLong and forwards the list with the flag true; the service's
        /// result becomes Lista.
        /// </summary>
        public async Task<ResultadoDto> ObterMesaContaCreditoNaoUtilizado(string idEmpresa, IEnumerable<string> numeros)
        {
            var resultado = new ResultadoDto();

            try
            {
                resultado.Lista = await _restauranteAppService.ObterMesaContaCreditoNaoUtilizado(numeros.Select(x => x.ToLong()), true, idEmpresa);
                resultado.ResultadoOk = true;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError($"/ObterMesaContaCreditoNaoUtilizado/{idEmpresa}?{numeros}", ex);
                resultado.Exception = ex.Message;
                resultado.ResultadoOk = false;
            }

            return resultado;
        }

        /// <summary>
        /// Marks each credit id as not used, one at a time. An exception stops the loop, so ids
        /// before the failing one stay reset and later ones are untouched; Data is true only when
        /// every id went through.
        /// </summary>
        public ApiData<bool> EstornarMesaContaCredito(IEnumerable<string> ids)
        {
            var result = new ApiData<bool>();

            try
            {
                foreach (var item in ids)
                {
                    _restauranteAppService.SetarMesaContaCreditoParaNaoUtilizado(item);
                }

                result.Data = true;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError("Erro ao registrar entregador", ex);

                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Minimal IUsuarioIdentity carrying only the company id and user name; token, name and
        /// authentication type are empty strings and the role collections are empty.
        /// IsAuthenticated has no setter, so it is always false.
        /// </summary>
        public class UsuarioIdentityRestaurante : IUsuarioIdentity
        {
            public string AuthenticationType { get; } = string.Empty;
            public string IdToken { get; } = string.Empty;
            public string Name { get; } = string.Empty;
            public IReadOnlyDictionary<string, string[]> Roles { get; } = new Dictionary<string, string[]>();
            public string[] RolesEmitente { get; } = new string[] { };

            public UsuarioIdentityRestaurante(string idEmpresa, string nomeUsuario)
            {
                IdEmpresa = idEmpresa;
                NomeUsuario = nomeUsuario;
            }

            public string IdEmpresa { get; }
            public bool IsAuthenticated { get; }
            public string NomeUsuario { get; }
        }
    }
}
