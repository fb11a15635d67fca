/*
 * Read-side queries for company products and services. Each public method resolves the company or
 * its ids from the user identity, calls the read repositories, and projects entities into DTOs.
 * The IMendes simulation path takes products with tax data for the company's state and drops
 * artificial or invalid barcodes. It then adds sales figures from an ABC curve over the month
 * before the latest fiscal document found. Id strings go through HelperObjectId.TryParseReferencia
 * before lookups. Company lookups read the state IBGE code through the principal national address
 * chain, so that chain must be filled in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesEstadual;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;


namespace MelriRa.Application.Main.CadastrosModulo.Services {
    public partial class ProdutoServicoAppService : IProdutoServicoAppService, IAdicionarEmpresaAppService<ProdutoServicoEmpresaDto>,
        IAtualizarEmpresaAppService<ProdutoServicoEmpresaDto>, IReferenciaEmpresaAppService<ProdutoServicoEmpresaDto>,
        IReferenciaAtualizarEmpresaAppService<ProdutoServicoEmpresaDto> {

        /// <summary>
        /// Lists the company's products with tax data for its state, skipping those flagged
        /// InativarSaneamento. Text fields are normalized: the internal code is upper-cased,
        /// non-printable characters are removed from the description, and nulls become empty
        /// strings. The Where and Select are deferred, so the mapping runs when the caller
        /// enumerates the result.
        /// </summary>
        public IEnumerable<ConsultaProdutoIMendesDto> ObterConsultasProdutoIMendes(IUsuarioIdentity usuarioIdentity)
        {
            var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
            return _produtoServicoEmpresaRepositoryRead
                .ObterListaProdutosComTributos(6, empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge, 
                                                empresa.Id.ToString(), true)
                .Where(x => !x.InativarSaneamento)
                .Select(x => new ConsultaProdutoIMendesDto()
                {
                    IdProdutoEmpresa = x.Id.ToStringEmptyWhenNull(),
                    CodigoInterno = x.CodigoInterno.ToUpperInvariant().ToStringEmptyWhenNull(),
                    CodigoBarras = x.CodigoBarras.ToStringEmptyWhenNull(),
                    Descricao = x.Descricao.RemoverCaracteresNaoImprimiveis().ToStringEmptyWhenNull(),
                    DataUltimaConsultaTributaria = x.DataUltimaConsultaTributaria,
                    CodigoIMendes = x.CodigoIMendes.ToStringEmptyWhenNull(),
                    Refeicao = x.Refeicao,
                    CodigoBarrasArtificial = x.CodigoBarrasArtificial,
                    TipoItem = x.TipoItem,
                    Ncm = x.Ncm
                });
        }

        /// <summary>
        /// Builds the same projection as ObterConsultasProdutoIMendes, then keeps only real
        /// barcodes that pass Validar. ToList materializes the DTOs, so the sales figures set below
        /// land on the very objects that are returned.
        /// </summary>
        public IEnumerable<ConsultaProdutoIMendesDto> ObterProdutosSimulacaoIMendes(IUsuarioIdentity usuarioIdentity)
        {            
            var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
            var produtos = _produtoServicoEmpresaRepositoryRead
                .ObterListaProdutosComTributos(6, empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge, 
                                               empresa.Id.ToString(), true)
                .Where(x => !x.InativarSaneamento)
                .Select(x => new ConsultaProdutoIMendesDto()
                {
                    IdProdutoEmpresa = x.Id.ToStringEmptyWhenNull(),
                    CodigoInterno = x.CodigoInterno.ToUpperInvariant().ToStringEmptyWhenNull(),
                    CodigoBarras = x.CodigoBarras.ToStringEmptyWhenNull(),
                    Descricao = x.Descricao.RemoverCaracteresNaoImprimiveis().ToStringEmptyWhenNull(),
                    DataUltimaConsultaTributaria = x.DataUltimaConsultaTributaria,
                    CodigoIMendes = x.CodigoIMendes.ToStringEmptyWhenNull(),
                    Refeicao = x.Refeicao,
                    CodigoBarrasArtificial = x.CodigoBarrasArtificial,
                    TipoItem = x.TipoItem,
                    Ncm = x.Ncm
                })
                .Where(x =>
                    x.CodigoBarrasArtificial == false && x.CodigoBarras.Validar()
                ).ToList();

            // With no candidate products, this returns early and skips the fiscal-document and
            // ABC-curve queries.
            if (!produtos.Any())
            {
                return produtos;
            }

            var dataMaisRecente = ObterDataUltimoDocumentoFiscalEmitido(usuarioIdentity);

            // The sales window is one calendar month ending at the latest emission. If no fiscal
            // document exists, it ends at the current local time.
            var dataInicio = dataMaisRecente.AddMonths(-1);
            // Several curve rows can share an internal code once it is trimmed and upper-cased.
            // Keeping the first row per key stops ToDictionary from throwing on duplicate keys.
            // Rows with a blank code are dropped before grouping.
            var curvaAbcProdutosVendidos = _produtoServicoEmpresaRepositoryRead.ObterProdutosCurvaAbc(dataInicio, dataMaisRecente, false, string.Empty, usuarioIdentity)
                .Where(x => !x.CodigoInterno.IsNullOrEmpty())
                .GroupBy(x => x.CodigoInterno.Trim().ToUpperInvariant())
                .ToDictionary(g => g.Key, g => g.First());

            foreach (var produto in produtos)
            {
                ProdutoCurvaAbcDto produtoCurvaAbcDto;

                // The lookup key uses the same trim and upper-case rule as the dictionary keys.
                // Products with no sales in the window keep their default quantity, value and
                // classification.
                if (curvaAbcProdutosVendidos.TryGetValue(produto.CodigoInterno.Trim().ToUpperInvariant(), out produtoCurvaAbcDto))
                {
                    produto.QuantidadeVendida = produtoCurvaAbcDto.QuantidadeVendida;
                    produto.ValorVendido = produtoCurvaAbcDto.TotalVenda;
                    produto.ClassificacaoAbc = produtoCurvaAbcDto.ABC;
                }
            }

            return produtos;
        }

        /// <summary>
        /// Returns the newest emission date across four fiscal document types. It asks for the
        /// single latest movement of each type and keeps the maximum. The .Result call blocks on
        /// each repository task in turn. The order of the types does not change the result, because
        /// only the latest date is kept.
        /// </summary>
        private DateTime ObterDataUltimoDocumentoFiscalEmitido(IUsuarioIdentity usuarioIdentity)
        {
            var tiposListaPriorizada = new[]
            {
                TipoMovimentacao.NotaFiscalDeConsumidor,
                TipoMovimentacao.Nfce,
                TipoMovimentacao.NotaFiscalEletronica,
                TipoMovimentacao.NotaFiscalModelo1_1A
            };

            DateTime? dataUltimaEmissao = null;

            foreach (var tipo in tiposListaPriorizada)
            {
                var notaFiscalMaisRecente = _movimentacaoRepositoryRead
                    .ObterUltimasMovimentacoes(1, tipo, usuarioIdentity.IdEmpresa)
                    .Result
                    .FirstOrDefault();

                if (HelperObject.IsNotNull(notaFiscalMaisRecente))
                {
                    // The comparison is strict, so on equal dates the value already held is kept.
                    // The date itself is the same either way.
                    if (!dataUltimaEmissao.HasValue || notaFiscalMaisRecente.DataHoraEmissao > dataUltimaEmissao.Value)
                    {
                        dataUltimaEmissao = notaFiscalMaisRecente.DataHoraEmissao;
                    }
                }
            }

            // DateTime.Now is used only when none of the four types returned a movement.
            return dataUltimaEmissao ?? DateTime.Now;
        }

        /// <summary>
        /// Passes the requested ids to the repository together with the company's state IBGE code
        /// and company id. That pair lets the repository pick the state tax rules that apply.
        /// </summary>
        public IEnumerable<ProdutoSimulacaoTributacaoDto> ObterProdutosSimulacaoTributacao(IUsuarioIdentity usuarioIdentity, IEnumerable<string> idsProdutoEmpresa)
        {
            var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));

            return _produtoServicoEmpresaRepositoryRead
                .ObterProdutosSimulacaoTributacao(idsProdutoEmpresa, empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge, 
                                                  empresa.Id.ToString());
        }

        /// <summary>
        /// Looks up company products by their own Id. The params array lets one or many ids be
        /// passed, and each id is parsed before the repository IN query.
        /// </summary>
        public IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaPorId(IUsuarioIdentity usuarioIdentity, params string[] produtoServicoEmpresaId) {
            return ProdutoServicoEmpresaProjection.ProjectedAsCollectionDto(_produtoServicoEmpresaRepositoryRead
                .GetIn(x => x.Id, produtoServicoEmpresaId.Select(x => HelperObjectId.TryParseReferencia(x)), usuarioIdentity));
            
        }
        
        /// <summary>
        /// Returns at most the first page of 50 matches, sorted ascending. The search term is
        /// matched by the repository against internal code, barcode or IMendes code.
        /// </summary>
        public IEnumerable<ProdutoServicoEmpresaDto> ObterProdutosServicosPorCodigoInternoOuCodigoBarrasOuCodigoIMendes(string informacao, IUsuarioIdentity usuarioIdentity)
        {
            var pageResult = _produtoServicoEmpresaRepositoryRead.FindParaIMendes(informacao, usuarioIdentity.IdEmpresa, 1, 50, SortType.Ascending, null);

            // An empty result yields a new empty list rather than a projection of nothing.
            if (!pageResult.Lista.Any())
            {
                return new List<ProdutoServicoEmpresaDto>();
            }

            return ProdutoServicoEmpresaProjection.ProjectedAsCollectionDto(pageResult.Lista.ToList());
        }

        /// <summary>
        /// Same as the lookup by Id, but matches on ProdutoServicoReferencia. This returns the
        /// company-level records that point at the given base product or service ids.
        /// </summary>
        public IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaPorIdProdutoServico(IUsuarioIdentity usuarioIdentity, params string[] produtoServicoId) {
            return ProdutoServicoEmpresaProjection.ProjectedAsCollectionDto(_produtoServicoEmpresaRepositoryRead
                .GetIn(x => x.ProdutoServicoReferencia, produtoServicoId.Select(x => HelperObjectId.TryParseReferencia(x)), usuarioIdentity));

        }

        /// <summary>
        /// Splits the loaded items by concrete type, Produto and Servico, and maps each to its id
        /// and image bytes. Missing images become empty arrays. Items of any other type produce no
        /// entry.
        /// </summary>
        public IEnumerable<ProdutoServicoImagemDto> ObterImagens(IEnumerable<string> idsProdutosServicos)
        {
            var produtosServicos = _produtoServicoRepositoryRead.GetIn(
                x => x.Id,
                idsProdutosServicos.Select(x => HelperObjectId.TryParseReferencia(x))
            );

            var imagensProdutos = produtosServicos.OfType<Produto>().Select(produtoServico => new ProdutoServicoImagemDto()
            {
                ProdutoServicoReferencia = produtoServico.Id.ToStringEmptyWhenDefault(),
                Imagem = produtoServico.Imagem.ToArrayByteEmptyWhenNull()
            }).ToList();

            var imagensServicos = produtosServicos.OfType<Servico>().Select(produtoServico => new ProdutoServicoImagemDto()
            {
                ProdutoServicoReferencia = produtoServico.Id.ToStringEmptyWhenDefault(),
                Imagem = produtoServico.Imagem.ToArrayByteEmptyWhenNull()
            }).ToList();

            // Union removes duplicates using the default equality of ProdutoServicoImagemDto.
            return imagensProdutos.Union(imagensServicos);
        }

        /// <summary>
        /// Maps each company product id to its filled state tax DTO. Items are looked up by base
        /// product reference, and the repository fills in their state tax data. Each projected DTO
        /// is then paired with the tax whose Id matches its parsed TributacaoEstadualReferencia.
        /// </summary>
        public Dictionary<string, TributacaoEstadualDto> ObterProdutoServicoEmpresaPorIdProdutoServicoComTributacoesEstaduaisPreenchidas(IUsuarioIdentity usuarioIdentity, params string[] idsProdutosServicos)
        {
            var produtos = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.ProdutoServicoReferencia, idsProdutosServicos.Select(x => HelperObjectId.TryParseReferencia(x)), usuarioIdentity).ToListEmptyWhenNull();

            // Only ProdutoEmpresa items contribute taxes to the lookup list. Service entries found
            // by reference still get a dictionary entry.
            var produtosEmpresasPreenchido = _produtoServicoEmpresaRepositoryRead.PreencherTributacoesEstaduais(produtos.ToArray());
            var listaTrubutacoesPreenchida = produtosEmpresasPreenchido.OfType<ProdutoEmpresa>().Select(y => y.TributacaoEstadual);
            var listaPreenchidoDto = ProdutoServicoEmpresaProjection.ProjectedAsCollectionDto(produtosEmpresasPreenchido);

            var dictionary = new Dictionary<string, TributacaoEstadualDto>();
            foreach (var produtoServicoEmpresa in listaPreenchidoDto)
            {
                // Dictionary.Add throws if two projected DTOs share the same Id.
                dictionary.Add(produtoServicoEmpresa.Id, listaTrubutacoesPreenchida
                        .FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(produtoServicoEmpresa.ProdutoEmpresa.TributacaoEstadualReferencia)))
                        .ProjectedAsDto()
                );
            }

            return dictionary;
        }

        /// <summary>
        /// Pesquisa.Informacao is read with an 'as' cast to the summary search type. Pagina is cast
        /// to int, and the page number and page size are forwarded to the repository's summary
        /// query.
        /// </summary>
        public IEnumerable<ProdutoServicoResumoDto> ObterProdutosServicos(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity) {
            var pesquisa = pesquisaDto.Informacao as PesquisaProdutoServicoResumoDto;
            return _produtoServicoEmpresaRepositoryRead.ObterProdutosServicosResumo((int)pesquisa.Pagina, pesquisa.RegistrosPorPagina, usuarioIdentity);
        }
    }
}
