/*
 * Serves a mobile data collector: it lists active users page by page, records a stock count, and
 * updates sale prices. The stock count and price update both deserialize a JSON string into
 * ConferenciaEstoqueMobileDto, resolve the company and the user from the ids it carries, and check
 * that the user's profile for that company grants the needed right. They then resolve each item
 * code to a product. Each method that takes request data catches exceptions, logs them through a
 * trace-source logger and returns a ResultadoDto with ResultadoOk false and the message, rather
 * than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConferenciasEstoque;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Model;
using ConferenciaEstoque = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConferenciasEstoque.ConferenciaEstoque;
using ProdutoServico = MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServico;
using ModuloConferenciaEstoque = MelriRa.Infrastructure.Crosscutting.Module.ConferenciaEstoque;
using ModuloProdutoServico = MelriRa.Infrastructure.Crosscutting.Module.ProdutoServico;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    /// <summary>
    /// All fields are readonly and set once by the constructor, so calls share no mutable state of
    /// this class and may run in any order.
    /// </summary>
    public class ColetorDadosAppService : BaseAppService, IColetorDadosAppService
    {
        /// <summary>
        /// Edition of the running system, used when projecting users to mobile DTOs and in
        /// VerificarSistema to decide whether the add-on module check applies.
        /// </summary>
        private readonly Sistema _sistema;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryRead<ProdutoServico> _produtoServicoRepositoryRead;
        private readonly IRepositoryBaseWrite<ConferenciaEstoque> _conferenciaRepositoryWrite;
        private readonly IPrecoRepositoryPafWrite _precoRepositoryWrite;

        public ColetorDadosAppService(Sistema sistema, IUsuarioRepositoryRead usuarioRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IRepositoryBaseWrite<ConferenciaEstoque> conferenciaRepositoryWrite, IRepositoryRead<ProdutoServico> produtoServicoRepositoryRead, IPrecoRepositoryPafWrite precoRepositoryWrite)
        {
            _sistema = sistema;
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _conferenciaRepositoryWrite = conferenciaRepositoryWrite;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _precoRepositoryWrite = precoRepositoryWrite;
        }

        /// <summary>
        /// Returns the static release code from InformacoesSistema, with no try/catch around it.
        /// </summary>
        public int ObterCodigoRelease()
        {
            return InformacoesSistema.CodigoRelease;
        }

        /// <summary>
        /// Page and size arrive as strings: Convert turns null into 0, throws FormatException on
        /// non-numeric text, and throws OverflowException on a page above 32767; the catch below
        /// reports all of these as failures.
        /// </summary>
        public async Task<ResultadoDto> ObterUsuarios(string pagina, string tamanho)
        {
            var resultadoDto = new ResultadoDto();

            try
            {
                var paginaShort = Convert.ToInt16(pagina);
                var tamanhoInt = Convert.ToInt32(tamanho);

                // Each specification wraps the one inside it, so the result keeps active users and
                // removes support, resale and PedirMenu users in turn.
                var lazySpecification = UsuarioSpecifications
                    .ExcetoUsuarioPedirMenu(UsuarioSpecifications.ExcetoUsuarioRevenda(UsuarioSpecifications.ExcetoUsuarioSuporte(UsuarioSpecifications.Ativo())));

                var lazyUsuarios = await _usuarioRepositoryRead.Find(lazySpecification, string.Empty, paginaShort, tamanhoInt);
                var usuarios = lazyUsuarios;

                // Tamanho is the number of users actually returned for this page, not the
                // requested size, and it is counted before the Id filter below, so it can exceed
                // the count of Lista.
                resultadoDto.Pagina = Convert.ToInt16(pagina);
                resultadoDto.Tamanho = usuarios.Lista.Count();
                resultadoDto.ResultadoOk = true;
                // Projected entries whose Id is null or empty are dropped from the returned list.
                resultadoDto.Lista = UsuarioMobileProjection.ProjectAsCollectionMobileDto(usuarios.Lista, _sistema).Where(x => !string.IsNullOrEmpty(x.Id)).ToList();
            }
            catch (Exception ex)
            {
                // The logger factory is set again on every failure, and the message carries the
                // request route with both arguments.
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError($"/ObterUsuarios/{pagina}/{tamanho}", ex);

                resultadoDto.ResultadoOk = false;
                resultadoDto.Exception = ex.Message;
            }

            return resultadoDto;
        }

        /// <summary>
        /// The whole synchronous body runs on a thread-pool task, and exceptions are caught inside
        /// that task, so the awaited result is always a ResultadoDto and not a faulted task.
        /// </summary>
        public async Task<ResultadoDto> SalvarConferenciaEstoque(string conferenciaEstoque)
        {
            #region Processamento assíncrono

            var resultado = await Task.Factory.StartNew(() =>
            {
                var resultadoDto = new ResultadoDto();

                try
                {
                    // Null or malformed JSON throws here and ends up as a failed result with that
                    // exception's message.
                    var conferenciaEstoqueObject = new JavaScriptSerializer().Deserialize<ConferenciaEstoqueMobileDto>(conferenciaEstoque);
                    // The `as` cast turns a person who is not an Emitente into null, and the check
                    // below rejects that case the same way as an unknown id.
                    var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(conferenciaEstoqueObject.IdEmpresa)) as Emitente;
                    var usuario = _usuarioRepositoryRead.FindOne(UsuarioSpecifications.PorId(conferenciaEstoqueObject.IdUsuario));

                    if (empresa == null || usuario == null)
                    {
                        throw new Exception("Não é possível salvar a conferência de estoque!");
                    }

                    #region Verificar o sistema

                    // Runs before any item is read, so a company without the feature fails without
                    // product lookups.
                    VerificarSistema(empresa);

                    #endregion

                    #region Verificar direito do usuário

                    // Takes the user's profile for this company, then that profile's entry for the
                    // stock-count module, and requires an Adicionar right in it. If either lookup
                    // finds nothing, the chain fails before Any, and the catch reports that
                    // exception's message instead of the access-denied text.
                    var hasDireito = usuario.Perfis
                        .FirstOrDefault(x => x.EmpresaReferencia.Equals(empresa.Id)).Perfil.Cliente
                        .FirstOrDefault(x => x.Modulo is ModuloConferenciaEstoque).Direitos
                        .Any(x => x is Adicionar);

                    if (!hasDireito)
                    {
                        throw new Exception("Acesso negado. Verifique as permissões do usuário!");
                    }

                    #endregion

                    // Items are collected in full before the entity is built, so one unknown code
                    // aborts the whole count and nothing is saved.
                    var itensConferenciaEstoque = new List<ItemConferenciaEstoque>();

                    foreach (var item in conferenciaEstoqueObject.Itens)
                    {
                        var normalizarCodigo = item.Codigo;

                        // The same code is tried as internal code, as product id or as barcode, so
                        // a scanned barcode and a typed internal code both resolve.
                        var specificationProdutoServico = ProdutoServicoSpecifications.OrPorCodigoBarras(ProdutoServicoSpecifications.OrPorProdutoServicoId(ProdutoServicoSpecifications.CodigoInterno(normalizarCodigo), normalizarCodigo), normalizarCodigo);
                        var produtoServico = _produtoServicoRepositoryRead.FindOne(specificationProdutoServico).To<Produto>();

                        if (produtoServico == null)
                        {
                            throw new Exception($"Código: {normalizarCodigo}\nNenhum produto localizado!");
                        }

                        var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.ProdutoServicoReferencia, produtoServico.Id);

                        var estoque = produtoServicoEmpresa.To<ProdutoEmpresa>().Estoque;
                        // Builds a stock value of the same kind from the counted quantity, so the
                        // system and counted figures both pass through ObterEstoqueMovimentacao in
                        // the same form.
                        var estoqueInformado = estoque.Criar(item.Quantidade);

                        // Keeps the code exactly as sent and the description with non-printable
                        // characters removed.
                        itensConferenciaEstoque.Add(ItemConferenciaEstoque.Criar()
                            .ComCodigo(item.Codigo)
                            .ComDescricao(produtoServicoEmpresa.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis())
                            .ComProdutoServicoEmpresaReferencia(produtoServicoEmpresa.Id.ToString())
                            .ComEstoqueSistema(estoque.ObterEstoqueMovimentacao())
                            .ComEstoqueInformado(estoqueInformado.ObterEstoqueMovimentacao())
                            .Build());
                    }

                    // The count's timestamp comes from the device's DataInclusao, not from the
                    // server clock.
                    var conferenciaEstoqueEntity = ConferenciaEstoque.Criar()
                        .ComAtivo(true)
                        .ComEmpresaReferencia(empresa.Id.ToString())
                        .ComUsuarioReferencia(usuario.Id.ToString())
                        .ComUsuario(usuario.Nome)
                        .ComDataHoraConferencia(conferenciaEstoqueObject.DataInclusao.TryToDateTime())
                        .ComItens(itensConferenciaEstoque)
                        .Build();

                    _conferenciaRepositoryWrite.Add(conferenciaEstoqueEntity);

                    // Success is flagged only after Add returns; if Add throws, the catch reports
                    // failure.
                    resultadoDto.ResultadoOk = true;

                }
                catch (Exception ex)
                {
                    LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                    LoggerFactory.CreateLog().LogError("Erro ao salvar conferência de estoque do Coletor", ex);

                    resultadoDto.ResultadoOk = false;
                    resultadoDto.Exception = ex.Message;
                }

                return resultadoDto;
            });

            #endregion

            return resultado;
        }

        /// <summary>
        /// Unlike SalvarConferenciaEstoque, this method runs on the caller's context, does no
        /// edition check and requires PermitirAtualizarPreco on the product module.
        /// </summary>
        public async Task<ResultadoDto> AtualizarPrecos(string conferenciaEstoque)
        {
            var resultado = new ResultadoDto();

            try
            {
                var conferenciaEstoqueObject = new JavaScriptSerializer().Deserialize<ConferenciaEstoqueMobileDto>(conferenciaEstoque);
                var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(conferenciaEstoqueObject.IdEmpresa)) as Emitente;
                var usuario = _usuarioRepositoryRead.FindOne(UsuarioSpecifications.PorId(conferenciaEstoqueObject.IdUsuario));

                if (empresa == null || usuario == null)
                {
                    throw new Exception("Não é possível atualizar os preços!");
                }

                #region Verificar direito do usuário

                var hasDireito = usuario.Perfis
                     .FirstOrDefault(x => x.EmpresaReferencia.Equals(empresa.Id)).Perfil.Cliente
                     .FirstOrDefault(x => x.Modulo is ModuloProdutoServico).Direitos
                     .Any(x => x is PermitirAtualizarPreco);

                if (!hasDireito)
                {
                    throw new Exception("Acesso negado. Verifique as permissões do usuário!");
                }
                #endregion

                var precos = new List<Preco>();

                foreach (var item in conferenciaEstoqueObject.Itens)
                {
                    var normalizarCodigo = item.Codigo;

                    var specificationProdutoServico = ProdutoServicoSpecifications.OrPorCodigoBarras(ProdutoServicoSpecifications.OrPorProdutoServicoId(ProdutoServicoSpecifications.CodigoInterno(normalizarCodigo), normalizarCodigo), normalizarCodigo);
                    var produtoServico = _produtoServicoRepositoryRead.FindOne(specificationProdutoServico).To<Produto>();

                    if (produtoServico == null)
                    {
                        throw new Exception($"Código: {normalizarCodigo}\nNenhum produto localizado!");
                    }

                    var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.ProdutoServicoReferencia, produtoServico.Id);

                    // Looks up the payload item again by the company product's barcode or internal
                    // code. If To<ProdutoEmpresa>() yields null, the barcode comparison is false
                    // and only the internal code can match. An item located only through its
                    // product id is therefore skipped unless another item carries one of those
                    // codes.
                    var itemMobile = conferenciaEstoqueObject.Itens.FirstOrDefault(x => x.Codigo.Equals(produtoServicoEmpresa.To<ProdutoEmpresa>()?.Produto.CodigoBarras) || produtoServicoEmpresa.ProdutoServico.CodigoInterno.Equals(x.Codigo));

                    // A missing match or a price of zero or less leaves that product's price
                    // unchanged; for example, PrecoVenda 0 is skipped.
                    if (HelperObject.IsNull(itemMobile) || itemMobile.PrecoVenda <= 0)
                    {
                        continue;
                    }

                    produtoServicoEmpresa.Preco.Venda.AlterarValor(itemMobile.PrecoVenda);
                    precos.Add(produtoServicoEmpresa.Preco);
                }

                // All changed prices are written in one call after the loop, so an exception on
                // any item means none are written; if every item was skipped, an empty list is
                // passed.
                await _precoRepositoryWrite.UpdateAsync(precos);

                resultado.ResultadoOk = true;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError("Erro ao atualizar preços", ex);

                resultado.ResultadoOk = false;
                resultado.Exception = ex.Message;
            }

            return resultado;
        }

        #region Helper methods

        /// <summary>
        /// Administrador and AdministradorIndustria editions skip the check. Any other edition
        /// needs RecursoCopilotoGerencial among the company's add-on modules, and a null module
        /// list counts as empty, so that company is rejected.
        /// </summary>
        private void VerificarSistema(Emitente empresa)
        {
            var modulos = empresa.ModulosAdicionais.ToListEmptyWhenNull();

            if (_sistema.IsNot<Administrador>() && _sistema.IsNot<AdministradorIndustria>())
            {
                if (!modulos.Any(x => x.Equals(ModuloSistema.RecursoCopilotoGerencial)))
                {
                    throw new Exception($"O {_sistema.Descricao} não oferece suporte a este recurso. Entre em contato para adquirí-lo.");
                }

            }
        }

        #endregion
    }
}
