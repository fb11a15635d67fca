/*
 * Turns a MovimentacaoDto into a domain Movimentacao of type PreVenda. As in the NotaFiscalServico
 * projection, receivable installments are built from the DTO payments, using the emission date,
 * Pessoa, Empresa, the user name and configuracao.Financeiro, and are then wrapped in a
 * PagamentoRecebimento. Pessoa and Empresa are snapshotted with MorfarPessoaHistorico. The builder
 * also receives TelefoneConsumidor, an IsPaf flag derived from the company's Ecfs, TabelaPreco and
 * the seller.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MongoDB.Bson;
using MelriRa.Application.Main.Dto;
using System.Dynamic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    public static class PreVendaProjection
    {
        /// <summary>
        /// configuracao is dereferenced for Financeiro on every call, so it must be non-null even
        /// when the DTO has no payments.
        /// </summary>
        public static Movimentacao MorfarPreVenda(
            this MovimentacaoDto movimentacaoDto,
            string nomeUsuario,
            Configuracao configuracao)
        {
            // A null-object DTO returns default. This check must come before the installment step,
            // which reads configuracao.Financeiro and several DTO members.
            if (movimentacaoDto.Is<MovimentacaoDtoNull>())
                return default;

            var parcelasRecebimento = movimentacaoDto.PagamentosRecebimentos.MorfarParcelaRecebimentoAguardandoCollection(movimentacaoDto.DataHoraEmissao, movimentacaoDto.Pessoa, movimentacaoDto.Empresa, nomeUsuario, configuracao.Financeiro);

            var pessoaHistorico = movimentacaoDto.Pessoa.MorfarPessoaHistorico();

            var empresaHistorico = movimentacaoDto.Empresa.MorfarPessoaHistorico();

            // This payment object carries only the installments. It is attached to the movement
            // through SetarPagamentoRecebimento.
            var pagamentoRecebimento = FluentFactory<PagamentoRecebimentoFactory>.Init()
                .SetarParcelas(parcelasRecebimento)
                .Criar();

            // IsPaf is true when Empresa.Juridica.Emitente.PontoDeVenda.Ecfs has at least one
            // entry, so every link in that chain must be non-null. TabelaPreco is converted with
            // null here, whereas the Orcamento projection passes Empresa.Id.
            return FluentFactory<MovimentacaoFactory>.Init()
                .SetarNomeUsuario(nomeUsuario)
                .SetarTipo(TipoMovimentacao.PreVenda)
                .SetarNumero(movimentacaoDto.Numero)
                .SetarDataHoraEmissao(movimentacaoDto.DataHoraEmissao)
                .SetarEmpresa(empresaHistorico)
                .SetarPessoa(pessoaHistorico)
                .SetarObservacao(movimentacaoDto.Observacao)
                .SetarTotalDescontoAplicado(movimentacaoDto.TotalDescontoAplicado)
                .SetarTotalOutrasDespesas(movimentacaoDto.TotalOutrasDespesas)
                .SetarAtivo(movimentacaoDto.Ativo)
                .SetarId(movimentacaoDto.Id)
                .SetarVersao(movimentacaoDto.Versao)
                .AdicionarItens(ItemProjection.MorfarCollection(movimentacaoDto.Itens).ToArray())
                .SetarTelefoneConsumidor(movimentacaoDto.TelefoneConsumidor)
                .SetarPagamentoRecebimento(pagamentoRecebimento)
                .SetarIsPaf(movimentacaoDto.Empresa.Juridica.Emitente.PontoDeVenda.Ecfs.Any())
                .SetarTabelaPreco(movimentacaoDto.TabelaPreco.Morfar(null))
                .SetarVendedor(movimentacaoDto.VendedorResponsavel.MorfarPessoaHistorico())
                .SetarAutorizacoes(AutorizacaoProjection.MorfarCollection(movimentacaoDto.Autorizacoes))
                .Criar();
        }
    }
}
