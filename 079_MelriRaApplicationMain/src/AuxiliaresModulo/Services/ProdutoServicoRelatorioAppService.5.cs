/*
 * Builds report rows about a company's products and services from the read repository of product
 * and service records. Most methods pass their filters and the user identity unchanged to that
 * repository. The composition report loads one record by id, or else every record matched by
 * ProdutoServicoSpecifications.PorAtivoComposicao. It then fetches the components of all loaded
 * compositions in one batch and pairs each component line with its record to compute totals. The
 * product list report loads records for a supplier, fills price table items, narrows them by the
 * sellable and weighable options, and maps each to a DTO whose stock figures depend on a quantity
 * code.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.TiposValor;
using System;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class ProdutoServicoRelatorioAppService : IProdutoServicoRelatorioAppService
    {
        #region ICadastroProdutoServicoRelatorio

        /// <summary>
        /// All filtering for this report happens in the repository call, which receives every
        /// argument as given.
        /// </summary>
        public System.Collections.Generic.IEnumerable<CadastroProdutoServicoDto> ObterCadastroProdutoServico(int codigoTipoItem, string codigoNcm, string codigoGenero, string marcaReferencia,
            string subgrupoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            return _produtoServicoEmpresaRepositoryRead.ObterCadastroProdutoServico(codigoTipoItem, codigoNcm, codigoGenero, marcaReferencia, subgrupoReferencia, usuarioIdentity);
        }

        #endregion ICadastroProdutoServicoRelatorio

        #region IComposicaoRelatorio

        public System.Collections.Generic.IEnumerable<ComposicaoDto> ObterComposicoes(string idProdutoServicoEmpresa, IUsuarioIdentity usuarioIdentity)
        {
            var composicoes = new System.Collections.Generic.List<ProdutoServicoEmpresa>();

            // A null or empty id selects the list branch. A non-empty id must be a valid ObjectId
            // string, because ObjectId.Parse throws a FormatException otherwise.
            if (!string.IsNullOrEmpty(idProdutoServicoEmpresa))
            {
                composicoes.Add(_produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id, MongoDB.Bson.ObjectId.Parse(idProdutoServicoEmpresa)));                
            } else
            {
                composicoes.AddRange(_produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications.PorAtivoComposicao(), usuarioIdentity));
            }
            // Each loaded record's ProdutoServico is cast directly to Composicao here, so any
            // record holding another type throws at this point. The component references of all
            // compositions go into a single query instead of one query per component line.
            var componentes = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico(x => x.Id, composicoes.SelectMany(x => ((Composicao)x.ProdutoServico).Componentes.Select(c => c.ProdutoReferencia)), usuarioIdentity);

            return composicoes.Select(produtoServicoEmpresa =>
            {
                var composicao = produtoServicoEmpresa.ProdutoServico as Composicao;

                return new ComposicaoDto
                {
                    CodigoDescricao = $"{composicao.CodigoInterno} - {HelperString.RemoverCaracteresNaoImprimiveis(composicao.Descricao)}",
                    PrecoVenda = produtoServicoEmpresa.Preco.PrecoVendaVigente,
                    PrecoCusto = produtoServicoEmpresa.ValorCusto,
                    Componentes = composicao.Componentes.Select(componenteComposicao =>
                    {
                        // A component line is paired with a loaded record by comparing that
                        // record's ProdutoServicoReferencia with the line's ProdutoReferencia.
                        // FirstOrDefault keeps the first record that matches.
                        var componente = componentes.FirstOrDefault(x => x.ProdutoServicoReferencia.Equals(componenteComposicao.ProdutoReferencia));

                        // QuantidadeDisponivel comes from stock only when the component is a
                        // ProdutoEmpresa, and is zero otherwise. The totals multiply unit values
                        // by the line quantity: for a cost of 2.50 and a quantity of 4, CustoTotal
                        // is 10.00.
                        return new ComponenteDto
                        {
                            Codigo = componente.ProdutoServico.CodigoInterno,
                            Descricao = HelperString.RemoverCaracteresNaoImprimiveis(componente.ProdutoServico.Descricao),
                            PrecoCusto = componente.ValorCusto,
                            PrecoVenda = componente.Preco.PrecoVendaVigente,
                            QuantidadeDisponivel = componente?.To<ProdutoEmpresa>()?.Estoque.Quantidade ?? decimal.Zero,
                            Quantidade = componenteComposicao.Quantidade,
                            CustoTotal = (componente.ValorCusto * componenteComposicao.Quantidade),
                            VendaTotal = (componente.Preco.PrecoVendaVigente * componenteComposicao.Quantidade)
                        };
                    }).ToList()
                };
            }).ToList();
        }
        #endregion

        #region IProdutoGradeRelatorio        
        public System.Collections.Generic.IEnumerable<ProdutoGradeDto> ObterProdutosGrade(string subGrupoReferencia, string marcaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            return _produtoServicoEmpresaRepositoryRead.ObterProdutosGrade(subGrupoReferencia, marcaReferencia, usuarioIdentity);
        }
        #endregion

        #region IProdutoHistoricoLoteRelatorio        
        public System.Collections.Generic.IEnumerable<HistoricoMovimentacaoLoteDto> ObterHistoricoMovimentacaoLote(string numeroLote, IUsuarioIdentity usuarioIdentity)
        {
            return _produtoServicoEmpresaRepositoryRead.ObterHistoricoMovimentacaoLote(numeroLote, usuarioIdentity);
        }
        #endregion

        #region IProdutoHistoricoSerialRelatorio
        public System.Collections.Generic.IEnumerable<HistoricoMovimentacaoSerialDto> ObterHistoricoMovimentacaoSerial(string numeroSerial, IUsuarioIdentity usuarioIdentity)
        {
            return _produtoServicoEmpresaRepositoryRead.ObterHistoricoMovimentacaoSerial(numeroSerial, usuarioIdentity);
        }
        #endregion

        #region IProdutoListaRelatorio

        public System.Collections.Generic.IEnumerable<ProdutoListaDto> ObterListaProdutos(string tabelaPrecoReferencia, int codigoOpcaoVendavel, string fornecedorReferencia, int quantidadeEstoqueSaldo, int codigoOpcaoPesavel, IUsuarioIdentity usuarioIdentity)
        {
            // Only the supplier filter goes to the repository. The sellable and weighable options
            // are applied to the loaded sequence in memory below.
            var produtosEmpresa = _produtoServicoEmpresaRepositoryRead.ObterListaProdutos(usuarioIdentity, fornecedorReferencia);

            // Price table items are filled on the full loaded set, before any filtering narrows
            // it.
            PreencherItensTabelaPreco(produtosEmpresa);

            // A code that matches neither case leaves the sequence unfiltered. Both filter
            // branches also keep only ProdutoEmpresa items, so other record types drop out. These
            // Where clauses are deferred and run only when the final ToList enumerates the
            // sequence.
            switch (codigoOpcaoVendavel)
            {
                case (int)ProdutoVendavel.ApenasVendaveis:
                    produtosEmpresa = produtosEmpresa
                        .OfType<ProdutoEmpresa>()
                        .Where(x => x.Vendavel);
                    break;
                case (int)ProdutoVendavel.NaoVendaveis:
                    produtosEmpresa = produtosEmpresa
                        .OfType<ProdutoEmpresa>()
                        .Where(x => !x.Vendavel);
                    break;
            }

            // This works like the sellable switch. When both options filter, the two Where clauses
            // chain, and an item must satisfy both to remain.
            switch (codigoOpcaoPesavel)
            {
                case (int)ProdutoPesavel.ApenasPesaveis:
                    produtosEmpresa = produtosEmpresa
                        .OfType<ProdutoEmpresa>()
                        .Where(x => x.Produto.Pesavel);
                    break;
                case (int)ProdutoPesavel.NaoPesaveis:
                    produtosEmpresa = produtosEmpresa
                        .OfType<ProdutoEmpresa>()
                        .Where(x => !x.Produto.Pesavel);
                    break;
            }

            return produtosEmpresa.Select(produtoEmpresa =>
            {
                // The reference is parsed and set on each item before any of its Preco values are
                // read in the DTO below.
                produtoEmpresa.SetarTabelaPreco(tabelaPrecoReferencia.TryParseReferencia());

                var produto = new ProdutoListaDto
                {
                    Ativo = produtoEmpresa.Produto.Ativo,
                    CodigoInterno = produtoEmpresa.ProdutoServico.CodigoInterno,
                    CodigoBarras = produtoEmpresa.Produto.CodigoBarras,
                    Descricao = HelperString.RemoverCaracteresNaoImprimiveis(produtoEmpresa.ProdutoServico.Descricao),
                    UnidadeMedida = produtoEmpresa.ProdutoServico.UnidadeMedida.Sigla,
                    PrecoCusto = produtoEmpresa.Preco.Custo.Valor,
                    PrecoCustoMedio = produtoEmpresa.ValorCustoMedio,
                    PrecoVenda = produtoEmpresa.Preco.PrecoVendaVigente
                };

                // A code equal to QuantidadeEstoque uses Estoque.Quantidade, and any other value
                // uses QuantidadeSaldo. The three totals below repeat the same choice: with 10 in
                // stock and a cost of 3, CustoTotal is 30.
                produto.Quantidade = quantidadeEstoqueSaldo == (int)ProdutoQuantidadeEstoqueSaldo.QuantidadeEstoque ? produtoEmpresa.Estoque.Quantidade : produtoEmpresa.Estoque.QuantidadeSaldo;
                produto.QuantidadeMaxima = produtoEmpresa.Estoque.QuantidadeMaxima;
                produto.QuantidadeMinima = produtoEmpresa.Estoque.QuantidadeMinima;
                produto.CustoTotal = (quantidadeEstoqueSaldo == (int)ProdutoQuantidadeEstoqueSaldo.QuantidadeEstoque ? produtoEmpresa.Estoque.Quantidade : produtoEmpresa.Estoque.QuantidadeSaldo) * produtoEmpresa.Preco.Custo.Valor;
                produto.VendaTotal = (quantidadeEstoqueSaldo == (int)ProdutoQuantidadeEstoqueSaldo.QuantidadeEstoque ? produtoEmpresa.Estoque.Quantidade : produtoEmpresa.Estoque.QuantidadeSaldo) * produtoEmpresa.Preco.PrecoVendaVigente;
                // If the item is not a ProdutoEmpresa, the null-conditional makes the product
                // null, and the ?? turns it into zero.
                produto.CustoMedioTotal = ((quantidadeEstoqueSaldo == (int)ProdutoQuantidadeEstoqueSaldo.QuantidadeEstoque ? produtoEmpresa.Estoque.Quantidade : produtoEmpresa.Estoque.QuantidadeSaldo) * produtoEmpresa.To<ProdutoEmpresa>()?.ValorCustoMedio) ?? decimal.Zero;

                // When CamposPersonalizado is null, the property stays null. Otherwise only fields
                // marked ExibirImpressao are included, and the projection stays lazy, so it is
                // evaluated each time the DTO's sequence is enumerated.
                produto.CamposPersonalizados = produtoEmpresa.ProdutoServico.CamposPersonalizado?.Where(z => z.ExibirImpressao)
                        .Select<ICampoPersonalizado, CampoPersonalizadoListaDto>(personalizado =>
                        {
                            var campoPersonalizado = new CampoPersonalizadoListaDto
                            {
                                Descricao = personalizado.TipoPersonalizado.Descricao,
                            };

                            personalizado.ToDo<CampoPersonalizadoDataHora>((x) => campoPersonalizado.Informacao = x.Valor.ToString("dd/MM/yyyy HH:mm:ss"));
                            personalizado.ToDo<CampoPersonalizadoTexto>((x) => campoPersonalizado.Informacao = x.Valor.ToStringEmptyWhenNull());
                            personalizado.ToDo<CampoPersonalizadoInteiro>((x) => campoPersonalizado.Informacao = x.Valor.ToString());
                            personalizado.ToDo<CampoPersonalizadoNumerico>((x) => campoPersonalizado.Informacao = x.Valor.ToString("N2"));
                            personalizado.ToDo<CampoPersonalizadoBooleano>((x) => campoPersonalizado.Informacao = x.Valor ? "Sim" : "Não");

                            return campoPersonalizado;
                        });

                // These two values are read through To<ProdutoEmpresa>(), so for items that are
                // not a ProdutoEmpresa the null-conditional leaves them null.
                produto.CodigoEspecificadorSubstituicaoTributaria = produtoEmpresa.To<ProdutoEmpresa>()?.CodigoEspecificadorSubstituicaoTributaria;
                produto.NcmNbs = produtoEmpresa.To<ProdutoEmpresa>()?.NcmNbs.Codigo;
                // The purchase and sale dates are copied from the item's stock record, whichever
                // quantity code was chosen.
                produto.DataUltimaCompra = produtoEmpresa.Estoque.DataUltimaCompra;
                produto.DataUltimaVenda = produtoEmpresa.Estoque.DataUltimaVenda;

                return produto;
            }).ToList();
        }

        #endregion
    }
}
