/*
 * Company-specific service entry that keeps all of its state in ServicoEmpresaPersistencia and
 * exposes it through IProdutoServicoEmpresa. The long constructor only forwards every argument, in
 * the same order, to the base. Servico and ValorCusto are derived on each read from the inherited
 * ProdutoServico and Preco, so they always reflect the current base state.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos
{
    public class ServicoEmpresa : ServicoEmpresaPersistencia, IProdutoServicoEmpresa
    {
        /// <summary>
        /// Optional references default to an empty ObjectId, margins, discount and commission to
        /// zero, vendavel to true and versao to a zero TimeSpan.
        /// </summary>
        public ServicoEmpresa(ObjectId tributacaoMunicipalReferencia, ProdutoServico produtoServico, ObjectId empresaReferencia, NCMNBS ncmNbs, Preco preco, ObjectId tributacaoFederalReferencia, ObjectId tributacaoIbsCbsReferencia, DateTime dataUltimaAlteracaoTributacaoIbsCbs, string codigoTributacaoMunicipio, bool disponivelApp, ObjectId calculoPrecoCustoReferencia = new ObjectId(), ObjectId calculoPrecoVendaReferencia = new ObjectId(), decimal margemLucroAplicada = 0, ObjectId impressoraReferencia = new ObjectId(), ICondicaoEspecial condicaoEspecial = null, decimal limiteDesconto = 0, decimal percentualComissao = 0, bool vendavel = true, TimeSpan versao = default(TimeSpan), ObjectId id = new ObjectId())
            : base(tributacaoMunicipalReferencia, produtoServico, empresaReferencia, ncmNbs, preco, tributacaoFederalReferencia, tributacaoIbsCbsReferencia, dataUltimaAlteracaoTributacaoIbsCbs, codigoTributacaoMunicipio, disponivelApp, calculoPrecoCustoReferencia, calculoPrecoVendaReferencia, margemLucroAplicada, impressoraReferencia, condicaoEspecial, limiteDesconto, percentualComissao, vendavel, versao, id)
        {
        }

        public ServicoEmpresa() { }

        /// <summary>
        /// The as cast yields null rather than throwing when ProdutoServico is null or is not a
        /// Servico.
        /// </summary>
        public virtual Servico Servico => ProdutoServico as Servico;

        /// <summary>
        /// Returns 0 when Preco or its Custo is null; for example, a Custo with Valor 12.50 gives
        /// 12.50, and no Custo gives 0.
        /// </summary>
        public override decimal ValorCusto => Preco?.Custo?.Valor ?? 0m;
    }
}
