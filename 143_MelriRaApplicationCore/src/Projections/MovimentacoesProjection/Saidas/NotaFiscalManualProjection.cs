/*
 * Builds a Movimentacao of type NotaFiscalManual from a MovimentacaoDto, the user name, the
 * configuration and an optional operation nature. Like the electronic-invoice projection, it first
 * makes the receivable instalments, the person and company history forms and a
 * PagamentoRecebimento, then sets a much smaller group of fields through the MovimentacaoFactory
 * chain. The DTO is not changed, and the operation nature comes from the parameter instead of from
 * the DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    /// <summary>
    /// Extension method that maps a MovimentacaoDto into a manual-invoice Movimentacao aggregate.
    /// </summary>
    public static class NotaFiscalManualProjection
    {
        /// <summary>
        /// Returns null for the DTO null-object; configuracao is only read for its Financeiro
        /// section, and natureza defaults to null, in which case the movement gets no operation
        /// nature.
        /// </summary>
        public static Movimentacao MorfarNotaFiscalManual(this MovimentacaoDto movimentacaoDto, string nomeUsuario, Configuracao configuracao, NaturezaOperacaoDto natureza = null)
        {
            // A MovimentacaoDtoNull maps to null, so callers must check the result before using
            // it.
            if (movimentacaoDto.Is<MovimentacaoDtoNull>())
                return null;

            // The instalments use the same inputs as the electronic-invoice projection: emission
            // date, person, company, user and the financial configuration.
            var pagamentoReceber = movimentacaoDto.PagamentosRecebimentos.MorfarParcelaRecebimentoAguardandoCollection(movimentacaoDto.DataHoraEmissao, movimentacaoDto.Pessoa, movimentacaoDto.Empresa, nomeUsuario, configuracao.Financeiro);
            var pessoa = movimentacaoDto.Pessoa.MorfarPessoaHistorico();
            var empresa = movimentacaoDto.Empresa.MorfarPessoaHistorico();
            var pagamentoRecebimento = FluentFactory<PagamentoRecebimentoFactory>.Init()
                .SetarParcelas(pagamentoReceber)
                .Criar();

            // The series is passed exactly as given, with no empty-to-null conversion, and the
            // freight modality is built inline from TotalFrete and the ModalidadeFrete code. The
            // chain also sets ComissaoSubsidiada, a field the electronic-invoice projection does
            // not set.
            return FluentFactory<MovimentacaoFactory>.Init()
                .SetarNomeUsuario(nomeUsuario)
                .SetarTipo(TipoMovimentacao.NotaFiscalManual)
                .SetarNumero(movimentacaoDto.Numero)
                .SetarModelo(movimentacaoDto.Modelo.Morfar())
                .SetarSerie(movimentacaoDto.Serie)
                .SetarDataHoraEmissao(movimentacaoDto.DataHoraEmissao)
                .SetarEmpresa(empresa)
                .SetarPessoa(pessoa)
                .SetarObservacao(movimentacaoDto.Observacao)
                .SetarPagamentoRecebimento(pagamentoRecebimento)
                .SetarTotalDescontoAplicado(movimentacaoDto.TotalDescontoAplicado)
                .SetarAtivo(movimentacaoDto.Ativo)
                .SetarId(movimentacaoDto.Id)
                .SetarVersao(movimentacaoDto.Versao)
                .SetarVendedor(movimentacaoDto.VendedorResponsavel.MorfarPessoaHistorico())
                .SetarTabelaPreco(movimentacaoDto.TabelaPreco.Morfar())
                .AdicionarItens(ItemProjection.MorfarCollection(movimentacaoDto.Itens).ToArray())
                .AdicionarMovimentacoesReferenciadas(MovimentacaoReferenciadaProjection.MorfarCollection(movimentacaoDto.MovimentacoesReferenciadas).ToArray())
                .SetarTotalOutrasDespesas(movimentacaoDto.TotalOutrasDespesas)
                .SetarModalidadeFrete(FluentFactory<ModalidadeFreteFactory>.Init().SetarValor(movimentacaoDto.TotalFrete)
                    .Criar(movimentacaoDto.ModalidadeFrete.Codigo))
                .SetarUtilizouCashback(movimentacaoDto.UtilizouCashback)
                .SetarValorCashbackUtilizado(movimentacaoDto.ValorCashbackUtilizado)
                .SetarComissaoSubsidiada(movimentacaoDto.ComissaoSubsidiada)
                .SetarAutorizacoes(Core.Projections.AuxiliaresProjection.AutorizacaoProjection.MorfarCollection(movimentacaoDto.Autorizacoes))
                .SetarNaturezaOperacao(natureza.IsNotNull() ? natureza.Morfar() : null)
                .Criar();
        }
    }
}
