/*
 * Gathers the reports for a company product and adjusts its stock. ObterOutrasInformacoes queries
 * several read repositories, turns the reservation references into summary rows, and feeds
 * everything through a builder chain into one projected DTO. The history methods pass a period to
 * a repository and project the result. The adjust methods first load the product as a
 * ProdutoEmpresa and then call domain methods on its Estoque. Only the grid variants then call the
 * write repository.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class ProdutoServicoAppService : IProdutoServicoAppService
    {
        /// <summary>
        /// Builds the extra-information view for one company product by combining raw materials,
        /// pending reservations, price histories, turnover and stock data.
        /// </summary>
        public ProdutoServicoEmpresaOutrasInformacoesDto ObterOutrasInformacoes(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
        {
            // Stays empty unless the product type is ProdutoProduzido.
            var materiasPrimas = new List<MateriaPrima>();
            if (produtoServicoEmpresaDto.ProdutoServico.Tipo == TipoProdutoServico.ProdutoProduzido)
            {
                // Loads the filled produced-product record for this company-product id and takes
                // the first match.
                var produtoProduzido = _produtoServicoEmpresaRepositoryRead.ObterProdutosProduzidosPreenchidos(new[] { HelperObjectId.TryParseReferencia(produtoServicoEmpresaDto.Id) }).FirstOrDefault();
                // Flattens the raw materials of every production stage in the product's technical
                // sheet into one list.
                materiasPrimas.AddRange(produtoProduzido.FichaTecnica.EtapasProducao.SelectMany(x => x.MateriasPrimas));
            }

            var estoqueQuantidadeMovimentadaReserva = _estoqueQuantidadeRepositoryRead.ObterDadosQuantidadeMovimentadaReserva(produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Id);
            var resumoMovimentacaoReservaDto = new List<MovimentacaoResumoReservaDto>();
            // Summaries are built only when the reservation records' quantities sum above zero.
            // For example, quantities 3 and -3 sum to 0, so the summary list stays empty.
            if (estoqueQuantidadeMovimentadaReserva.Any() && estoqueQuantidadeMovimentadaReserva.Select(x => x.Quantidade).Sum() > 0)
            {
                // The same reservation references are looked up in both movements and production
                // orders.
                var idMovimentacoes = estoqueQuantidadeMovimentadaReserva.Select(x => x.MovimentacaoReferencia);
                var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, idMovimentacoes);
                var ordemProducoes = _ordemProducaoRepositoryRead.GetIn(x => x.Id, idMovimentacoes);

                // Keeps only movements whose situation is pending. Quantity and TotalItem sum only
                // non-cancelled items that reference this company-product id. For example, live
                // items of 2 and 3 plus a cancelled item of 1 give a Quantidade of 5.
                resumoMovimentacaoReservaDto.AddRange(movimentacoes.Where(x => x.Situacao.Is<IPendente>()).Select(x => new MovimentacaoResumoReservaDto
                {
                    Numero = x.Numero,
                    Tipo = x.Tipo.RetornarDescricao().ToStringEmptyWhenNull(),
                    DataHoraEmissao = x.DataHoraEmissao,
                    Pessoa = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(x.Pessoa),
                    Quantidade = x.Itens.Where(a => !a.Cancelado && a.ProdutoServicoEmpresaReferencia.Equals(HelperObjectId.TryParseReferencia(produtoServicoEmpresaDto.Id))).Select(b => b.Quantidade).Sum(),
                    TotalItem = x.Itens.Where(a => !a.Cancelado && a.ProdutoServicoEmpresaReferencia.Equals(HelperObjectId.TryParseReferencia(produtoServicoEmpresaDto.Id))).Select(b => b.TotalLiquido).Sum()
                }).ToListEmptyWhenNull());

                // Keeps only production orders whose situation is Iniciado. Items from all stages
                // are matched on the ProdutoServico id rather than the company-product id.
                // TotalItem multiplies the summed quantities by the summed unit values. Items of 2
                // at 10 and 3 at 20 give 5 × 30 = 150.
                resumoMovimentacaoReservaDto.AddRange(ordemProducoes.Where(x => x.Situacao.Is<Iniciado>()).Select(x => new MovimentacaoResumoReservaDto
                {
                    Numero = x.Numero,
                    Tipo = "Ordem de produção",
                    DataHoraEmissao = x.DataHoraEmissao,
                    Quantidade = x.Etapas.SelectMany(y => y.Itens).Where(a => ((IItemEstoqueFisicoOrdemProducao)a).ProdutoReferencia.Equals(HelperObjectId.TryParseReferencia(produtoServicoEmpresaDto.ProdutoServico.Id))).Select(b => b.Quantidade).Sum(),
                    TotalItem = x.Etapas.SelectMany(y => y.Itens).Where(a => ((IItemEstoqueFisicoOrdemProducao)a).ProdutoReferencia.Equals(HelperObjectId.TryParseReferencia(produtoServicoEmpresaDto.ProdutoServico.Id))).Select(b => b.Quantidade).Sum() *
                                x.Etapas.SelectMany(y => y.Itens).Where(a => ((IItemEstoqueFisicoOrdemProducao)a).ProdutoReferencia.Equals(HelperObjectId.TryParseReferencia(produtoServicoEmpresaDto.ProdutoServico.Id))).Select(b => b.ValorUnitario).Sum(),
                }).ToListEmptyWhenNull());
            }
            // Both price histories read the same price id, one for cost items and one for sale
            // items. ObjectId.Parse throws FormatException if Preco.Id is not a valid ObjectId
            // string. The company stock list is keyed by the ProdutoServico id, so it covers every
            // company holding that product.
            return ProdutoServicoEmpresaOutrasInformacoesProjection.ProjectedAsDto(ProdutoServicoEmpresaOutrasInformacoes.Criar()
                .ComHistoricoAcumuladoPorPessoas(_estoqueQuantidadeRepositoryRead.ObterEstoqueAcumuladoPessoa(produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Id))
                .ComHistoricoPrecoCusto(_precoRepositoryRead.ObterPrecoHistorico<ItemPrecoCusto>(ObjectId.Parse(produtoServicoEmpresaDto.Preco.Id)))
                .ComHistoricoPrecoVenda(_precoRepositoryRead.ObterPrecoHistorico<ItemPrecoVenda>(ObjectId.Parse(produtoServicoEmpresaDto.Preco.Id)))
                .ComRotatividade(_estoqueQuantidadeRepositoryRead.ObterQuantidadeMovimentadaSaldo(produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Id))
                .ComEstoquesEmpresa(_produtoServicoEmpresaRepositoryRead.ObterEstoquesEmpresa(produtoServicoEmpresaDto.ProdutoServico.Id))
                .ComEstoquesFisicosProduto(_estoqueFisicoQuantidadeRepositoryRead.Find(EstoqueFisicoQuantidadeSpecification.PorProdutoReferencia(produtoServicoEmpresaDto.ProdutoServico.Id)))
                .ComMateriasPrimas(materiasPrimas)
                .ComResumoMovimentacoesReservas(resumoMovimentacaoReservaDto));
        }

        /// <summary>
        /// Returns the movement history of one company product between the two dates.
        /// </summary>
        public IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresaDto> ObterHistoricosMovimentacaoProdutoServicoEmpresa(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, DateTime dataInicial, DateTime dataFinal)
        {
            // The company-product id is parsed strictly with ObjectId.Parse, unlike the
            // TryParseReferencia used elsewhere in this class.
            var historicosMovimentacao = _movimentacaoRepositoryRead.ObterHistoricoMovimentacaoProdutoServicoEmpresaPorPeriodo(ObjectId.Parse(produtoServicoEmpresaDto.Id), dataInicial, dataFinal);
            return HistoricoMovimentacaoProdutoServicoEmpresaProjection.ProjectedAsCollectionDto(historicosMovimentacao);
        }

        /// <summary>
        /// Returns stock movement history for a stock reference over a period. The reference string
        /// goes to the repository as-is.
        /// </summary>
        public IEnumerable<HistoricoEstoqueMovimentacaoDto> ObterHistoricosEstoqueMovimentacao(string estoqueReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var historicosMovimentacao = _estoqueQuantidadeRepositoryRead.ObterHistoricosEstoqueMovimentacao(estoqueReferencia, dataInicial, dataFinal);
            return HistoricoEstoqueMovimentacaoProjection.ProjectedAsCollectionDto(historicosMovimentacao);
        }

        /// <summary>
        /// Awaits the repository query for the given company id and returns its strings unchanged.
        /// </summary>
        public async Task<IEnumerable<string>> ObterPrecosEPharma(string idEmpresa)
        {
            return await _produtoServicoEmpresaRepositoryRead.ObterPrecosEPharma(idEmpresa);
        }

        public void AjustarEstoque(string idProdutoEmpresa, decimal quantidade, string nomeUsuario)
        {
            // The id must point to a ProdutoEmpresa. Otherwise the as cast yields null before
            // Estoque is read.
            var produtoEmpresa = _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id, HelperObjectId.TryParseReferencia(idProdutoEmpresa)) as ProdutoEmpresa;

            // Applies the quantity to the loaded entity's stock. This method makes no
            // write-repository call.
            produtoEmpresa.Estoque.AjustarQuantidade(quantidade, nomeUsuario);
        }

        public void AjustarEstoqueGrade(string idProdutoEmpresa, EstoqueDto grade, IUsuarioIdentity usuarioIdentity)
        {
            // Morfar turns the grid DTO into a domain stock object, with decimal.Zero as its
            // second argument. Only its Quantidades and its EstoqueBase form are used afterwards.
            var estoqueMorfada = EstoqueProjection.Morfar(grade, decimal.Zero);
            var produtoEmpresa = _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id, HelperObjectId.TryParseReferencia(idProdutoEmpresa)) as ProdutoEmpresa;

            // The grid quantities are applied to the loaded entity first. The next line then
            // persists that updated entity along with the morphed stock.
            produtoEmpresa.Estoque.AjustarQuantidadeGrade(estoqueMorfada.Quantidades);
            _produtoServicoEmpresaRepositoryWrite.UpdateProdutoEmpresaGradeAjusteEstoque(produtoEmpresa, estoqueMorfada.To<EstoqueBase>());
        }

        /// <summary>
        /// Follows the same steps as AjustarEstoque, calling AjustarQuantidade on the same Estoque.
        /// </summary>
        public void AjustarEstoqueReservado(string idProdutoEmpresa, decimal quantidade, string nomeUsuario)
        {
            var produtoEmpresa = _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id, HelperObjectId.TryParseReferencia(idProdutoEmpresa)) as ProdutoEmpresa;

            produtoEmpresa.Estoque.AjustarQuantidade(quantidade, nomeUsuario);
        }

        public void AjustarEstoqueReservadoGrade(string idProdutoEmpresa, EstoqueDto grade, IUsuarioIdentity usuarioIdentity)
        {
            // Follows the same Morfar, load, apply and persist sequence as AjustarEstoqueGrade.
            var estoqueMorfada = EstoqueProjection.Morfar(grade, decimal.Zero);
            var produtoEmpresa = _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id, HelperObjectId.TryParseReferencia(idProdutoEmpresa)) as ProdutoEmpresa;

            // The quantities are applied before the write repository receives the entity, so the
            // persisted grid reflects this adjustment.
            produtoEmpresa.Estoque.AjustarQuantidadeGrade(estoqueMorfada.Quantidades);
            _produtoServicoEmpresaRepositoryWrite.UpdateProdutoEmpresaGradeAjusteEstoque(produtoEmpresa, estoqueMorfada.To<EstoqueBase>());
        }
    }
}
