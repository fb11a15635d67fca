/*
 * Carries supplementary data gathered for a company product: sale and cost price histories,
 * accumulated history per person, stock per company, physical stock quantities, raw materials,
 * turnover and reservation summaries. An empty instance comes from Criar and is filled by chaining
 * the Com methods, each of which stores one value and returns the same instance. Anything never
 * set stays null.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    /// <summary>
    /// Plain holder with no rules linking its properties; the Com methods may be chained in any
    /// order, and a repeated call replaces the earlier value.
    /// </summary>
    public class ProdutoServicoEmpresaOutrasInformacoes
    {
        /// <summary>
        /// Private so that instances are created only through Criar.
        /// </summary>
        private ProdutoServicoEmpresaOutrasInformacoes()
        {
        }

        /// <summary>
        /// Sale and cost histories are kept in separate properties although both hold
        /// PrecoHistorico entries.
        /// </summary>
        public virtual IEnumerable<PrecoHistorico> HistoricosPrecoVenda { get; private set; }

        public virtual IEnumerable<PrecoHistorico> HistoricosPrecoCusto { get; private set; }

        public virtual IEnumerable<HistoricoEstoqueAcumuladoPessoa> HistoricoAcumuladoPessoas { get; private set; }

        public virtual IEnumerable<EstoqueEmpresa> EstoquesEmpresa { get; private set; }

        public virtual IEnumerable<EstoqueFisicoQuantidade> EstoquesFisicosProduto { get; private set; }

        public virtual IEnumerable<MateriaPrima> MateriasPrimas { get; private set; }

        /// <summary>
        /// The only single-value member; every other property holds a sequence.
        /// </summary>
        public virtual EstoqueQuantidadeMovimentadaSaldo Rotatividade { get; private set; }

        public virtual IEnumerable<MovimentacaoResumoReservaDto> ResumoMovimentacoesReservas { get; private set; }

        /// <summary>
        /// Returns a fresh instance whose properties are all null until the Com methods set them.
        /// </summary>
        public static ProdutoServicoEmpresaOutrasInformacoes Criar() => new ProdutoServicoEmpresaOutrasInformacoes();

        /// <summary>
        /// The sequence reference is stored as given, with no copy and no null check, so a deferred
        /// query passed here is evaluated each time a reader enumerates it.
        /// </summary>
        public virtual ProdutoServicoEmpresaOutrasInformacoes ComHistoricoPrecoVenda(IEnumerable<PrecoHistorico> historicoPrecoVenda)
        {
            HistoricosPrecoVenda = historicoPrecoVenda;
            return this;
        }

        public virtual ProdutoServicoEmpresaOutrasInformacoes ComHistoricoPrecoCusto(IEnumerable<PrecoHistorico> historicoPrecoCusto)
        {
            HistoricosPrecoCusto = historicoPrecoCusto;
            return this;
        }

        public virtual ProdutoServicoEmpresaOutrasInformacoes ComHistoricoAcumuladoPorPessoas(IEnumerable<HistoricoEstoqueAcumuladoPessoa> movimentacaoPessoas)
        {
            HistoricoAcumuladoPessoas = movimentacaoPessoas;
            return this;
        }

        public virtual ProdutoServicoEmpresaOutrasInformacoes ComRotatividade(EstoqueQuantidadeMovimentadaSaldo estoqueQuantidadeMovimentada)
        {
            Rotatividade = estoqueQuantidadeMovimentada;
            return this;
        }

        public virtual ProdutoServicoEmpresaOutrasInformacoes ComEstoquesEmpresa(IEnumerable<EstoqueEmpresa> estoquesEmpresa)
        {
            EstoquesEmpresa = estoquesEmpresa;
            return this;
        }

        public virtual ProdutoServicoEmpresaOutrasInformacoes ComEstoquesFisicosProduto(IEnumerable<EstoqueFisicoQuantidade> estoquesFisicosProduto)
        {
            EstoquesFisicosProduto = estoquesFisicosProduto;
            return this;
        }

        public virtual ProdutoServicoEmpresaOutrasInformacoes ComMateriasPrimas(IEnumerable<MateriaPrima> materiasPrimas)
        {
            MateriasPrimas = materiasPrimas;
            return this;
        }

        /// <summary>
        /// The only property whose element type comes from the application Dto namespace rather
        /// than from domain types.
        /// </summary>
        public virtual ProdutoServicoEmpresaOutrasInformacoes ComResumoMovimentacoesReservas(IEnumerable<MovimentacaoResumoReservaDto> resumoMovimentacoesReservas)
        {
            ResumoMovimentacoesReservas = resumoMovimentacoesReservas;
            return this;
        }
    }
}
