/*
 * Builds report and catalog lists of a company's products and services from the read repository,
 * turning each entity into a flat DTO. Most methods start from the repository list for the user's
 * identity, filter it, and project it with ToList so the result is materialized before it is
 * returned. Catalog and service lists first call PreencherItensTabelaPreco to attach the active
 * price tables to each item's Preco, then apply the requested table with SetarTabelaPreco before
 * reading PrecoVendaVigente. The barcode and NCM reports pick out items whose barcode or NCM code
 * fails a check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos.Tributos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.Model.TiposMapa;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposMapa;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class ProdutoServicoRelatorioAppService : IProdutoServicoRelatorioAppService
    {
        public IEnumerable<ProdutoListaCatalogoDto> ObterListaProdutosCatalogo(string tabelaPrecoReferencia, string marcaReferencia, string subGrupoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // The two optional filters below are added as deferred Where clauses, so nothing is
            // filtered until the list is enumerated.
            IEnumerable<ProdutoEmpresa> produtosEmpresa = _produtoServicoEmpresaRepositoryRead.ObterListaProdutos(usuarioIdentity);

            // A null or empty subgroup reference skips this filter. The reference is parsed again
            // for each item the filter tests.
            if (!String.IsNullOrEmpty(subGrupoReferencia))
                produtosEmpresa = produtosEmpresa.Where(c => ((ProdutoServico)c.Produto).SubGrupoReferencia.Equals(HelperObjectId.TryParseReferencia(subGrupoReferencia)));

            // Products without a Marca are dropped only when a brand filter is given.
            if (!String.IsNullOrEmpty(marcaReferencia))
                produtosEmpresa = produtosEmpresa.Where(c => c.Produto.Marca != null && c.Produto.Marca.Id.Equals(HelperObjectId.TryParseReferencia(marcaReferencia)));

            // Runs before the projection, so each item's price can draw on the active price tables
            // when SetarTabelaPreco picks one.
            PreencherItensTabelaPreco(produtosEmpresa);

            return produtosEmpresa.Select(produtoEmpresa =>
            {
                // The same table reference is applied to every item. It is parsed once per item
                // inside the projection.
                produtoEmpresa.SetarTabelaPreco(HelperObjectId.TryParseReferencia(tabelaPrecoReferencia));

                // An invalid barcode is shown as an empty string, and a missing image becomes an
                // empty byte array. This keeps the catalog fields from being null.
                return new ProdutoListaCatalogoDto
                {
                    Ativo = produtoEmpresa.ProdutoServico.Ativo,
                    CodigoInterno = produtoEmpresa.ProdutoServico.CodigoInterno,
                    CodigoBarras = CodigoBarras.Validar(produtoEmpresa.Produto?.CodigoBarras) ? produtoEmpresa.Produto?.CodigoBarras : string.Empty,
                    Descricao = HelperString.RemoverCaracteresNaoImprimiveis(produtoEmpresa.ProdutoServico.Descricao),
                    Imagem = produtoEmpresa.Produto?.Imagem ?? new byte[0],
                    PrecoVenda = produtoEmpresa.Preco.PrecoVendaVigente,
                    Quantidade = produtoEmpresa.Estoque.Quantidade
                };
            }).ToList();
        }

        public IEnumerable<ProdutoListaCatalogoDto> ObterListaProdutosBarrasInvalido(IUsuarioIdentity usuarioIdentity)
        {
            // Every product is projected first, with CodigoBarrasValido holding the validation
            // result. The filter runs afterwards over the materialized list.
            return _produtoServicoEmpresaRepositoryRead.ObterListaProdutos(usuarioIdentity)
                .Select(produtoEmpresa => new ProdutoListaCatalogoDto
                {
                    Ativo = produtoEmpresa.ProdutoServico.Ativo,
                    CodigoInterno = produtoEmpresa.ProdutoServico.CodigoInterno,
                    CodigoBarras = produtoEmpresa.Produto?.CodigoBarras,
                    CodigoBarrasValido = CodigoBarras.Validar(produtoEmpresa.Produto?.CodigoBarras),
                    Descricao = HelperString.RemoverCaracteresNaoImprimiveis(produtoEmpresa.ProdutoServico.Descricao),
                    PrecoVenda = produtoEmpresa.Preco.PrecoVendaVigente,
                    Quantidade = produtoEmpresa.Estoque.Quantidade
                }).ToList().Where(x => !x.CodigoBarrasValido && !string.IsNullOrEmpty(x.CodigoBarras));
        }

        public IEnumerable<ProdutoListaCatalogoDto> ObterListaProdutosNcmInvalido(IUsuarioIdentity usuarioIdentity)
        {
            var produtosEmpresa = _produtoServicoEmpresaRepositoryRead.ObterListaProdutos(usuarioIdentity);
            // Gets the reference list of NCM codes from NCMNBSService and builds an array of them
            // for the membership test below.
            var ncmNbs = new NCMNBSService();
            var ncms = ncmNbs.ObterTodos(42).Select(x => x.Codigo).ToArray();
            // The HelperBool.In test is negated, so the report lists products whose NcmNbs code is
            // not in that array.
            return produtosEmpresa
                .Where(c => !HelperBool.In(c.NcmNbs.Codigo, ncms)).ToListEmptyWhenNull().Select(produtoEmpresa => new ProdutoListaCatalogoDto
                {
                    Ativo = produtoEmpresa.ProdutoServico.Ativo,
                    CodigoInterno = produtoEmpresa.ProdutoServico.CodigoInterno,
                    CodigoBarras = produtoEmpresa.Produto?.CodigoBarras,
                    Descricao = HelperString.RemoverCaracteresNaoImprimiveis(produtoEmpresa.ProdutoServico.Descricao),
                    PrecoVenda = produtoEmpresa.Preco.PrecoVendaVigente,
                    Quantidade = produtoEmpresa.Estoque.Quantidade,
                    CodigoNcm = produtoEmpresa.NcmNbs.Codigo.ToStringEmptyWhenNull()
                }).ToList();
        }

        public IEnumerable<ServicoListaDto> ObterListaServicos(string tabelaPrecoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // The services go through the same price-table preparation as the catalog. There is no
            // brand or subgroup filtering here.
            var servicosEmpresa = _produtoServicoEmpresaRepositoryRead.ObterListaServicos(usuarioIdentity);      

            PreencherItensTabelaPreco(servicosEmpresa);

            return servicosEmpresa.Select(produtoEmpresa =>
            {
                produtoEmpresa.SetarTabelaPreco(HelperObjectId.TryParseReferencia(tabelaPrecoReferencia));

                var ret = new ServicoListaDto
                {
                    Ativo = produtoEmpresa.ProdutoServico.Ativo,
                    CodigoInterno = produtoEmpresa.ProdutoServico.CodigoInterno,
                    Descricao = HelperString.RemoverCaracteresNaoImprimiveis(produtoEmpresa.ProdutoServico.Descricao),
                    UnidadeMedida = produtoEmpresa.ProdutoServico.UnidadeMedida.Sigla,
                    PrecoCusto = produtoEmpresa.Preco.Custo.Valor,
                    PrecoVenda = produtoEmpresa.Preco.PrecoVendaVigente,
                    CamposPersonalizados = produtoEmpresa.ProdutoServico.CamposPersonalizado?
                        .Where(z => z.ExibirImpressao).Select(personalizado =>
                            {
                                var campoPersonalizado = new CampoPersonalizadoListaDto
                                {
                                    Descricao = personalizado.TipoPersonalizado.Descricao
                                };
                                personalizado.ToDo<CampoPersonalizadoDataHora>(x => { campoPersonalizado.Informacao = x.Valor.ToString("dd/MM/yyyy hh:mm:ss"); });
                                personalizado.ToDo<CampoPersonalizadoTexto>(x => { campoPersonalizado.Informacao = x.Valor.ToStringEmptyWhenNull(); });
                                personalizado.ToDo<CampoPersonalizadoInteiro>(x => { campoPersonalizado.Informacao = x.Valor.ToString(); });
                                personalizado.ToDo<CampoPersonalizadoNumerico>(x => { campoPersonalizado.Informacao = x.Valor.ToString("N2"); });
                                personalizado.ToDo<CampoPersonalizadoBooleano>(x => { campoPersonalizado.Informacao = x.Valor ? "Sim" : "Não"; });
                                return campoPersonalizado;
                            })
                };

                // Set after the initializer using a null-conditional, so a service without NCM/NBS
                // data gets a null NcmNbs.
                ret.NcmNbs = produtoEmpresa.NcmNbs?.Codigo;

                return ret;
            }).ToList();
        }

        private void PreencherItensTabelaPreco(IEnumerable<ProdutoServicoEmpresa> produtosEmpresa)
        {
            // Loads the active price tables once, passing an empty string and a 1 to int.MaxValue
            // range. The same Lista is then handed to every item's Preco, which avoids a query per
            // item.
            var tabelasPreco = _tabelaPrecoRepositoryRead.Find(
                EntitySpecification<TabelaPreco>.Ativo(),
                string.Empty,
                1, 
                int.MaxValue).Result;

            // This loop enumerates the sequence it receives. In ObterListaProdutosCatalogo that is
            // the filtered query, which the later Select enumerates again.
            foreach (var produtoEmpresa in produtosEmpresa)
            {
                produtoEmpresa.Preco.PreencherItensTabelaPreco(tabelasPreco.Lista);
            }
        }

        public IEnumerable<ProdutoTributosListaDto> ObterListaProdutosComTributos(int codigoClassificacao, int codigoUf, IUsuarioIdentity usuarioIdentity)
        {
            // The only method that passes just IdEmpresa rather than the whole identity. The
            // classification and state codes go straight to the repository, with no projection
            // here.
            return _produtoServicoEmpresaRepositoryRead
                .ObterListaProdutosComTributos(codigoClassificacao, codigoUf, usuarioIdentity.IdEmpresa);
        }
    }
}
