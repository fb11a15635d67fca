/*
 * Converts a movement DTO into a CupomFiscal domain movement. The payment entries are first turned
 * into awaiting-receipt installments and wrapped in a payment aggregate. The customer and the
 * company become history snapshots, and the freight becomes a freight-modality value. All of these
 * are then fed, with the items and the remaining DTO fields, into one fluent MovimentacaoFactory
 * chain. The caller supplies the user name, the company product records used by the item
 * projection, and the configuration whose Financeiro and Geral sections go to the installment and
 * item projections.
 */
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Itens;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    public static class CupomFiscalProjection
    {
        /// <summary>
        /// Extension entry point. A DTO of the null-object type MovimentacaoDtoNull yields null
        /// instead of a movement, so callers must handle a null result.
        /// </summary>
        public static Movimentacao MorfarCupomFiscal(this MovimentacaoDto movimentacaoDto, string nomeUsuario, IEnumerable<ProdutoServicoEmpresa> produtoServicoEmpresas, Configuracao configuracao)
        {
            if (movimentacaoDto.Is<MovimentacaoDtoNull>())
                return null;

            // Installments are built before the factory chain because they need the raw DTO person
            // and company, the emission date and the user name. The payment aggregate below is
            // created from them.
            IEnumerable<Parcela> parcelas = PagamentoRecebimentoProjection.MorfarParcelaRecebimentoAguardandoCollection(movimentacaoDto.PagamentosRecebimentos, movimentacaoDto.DataHoraEmissao, movimentacaoDto.Pessoa, movimentacaoDto.Empresa, nomeUsuario, configuracao.Financeiro);

            // These two history snapshots are set as the movement's Pessoa and Empresa and are
            // also passed into the item projection, so the header and the items receive the same
            // references.
            PessoaHistorico pessoa = PessoaHistoricoProjection.MorfarPessoaHistorico(movimentacaoDto.Pessoa);
            PessoaHistorico empresa = PessoaHistoricoProjection.MorfarPessoaHistorico(movimentacaoDto.Empresa);

            IPagamentoRecebimento pagamentoRecebimento = FluentFactory<PagamentoRecebimentoFactory>.Init()
                .SetarParcelas(parcelas)
                .Criar();

            // The freight value comes from TotalFrete, while the modality is chosen by the DTO's
            // modality code passed to Criar.
            ModalidadeFrete modalidadeFrete = FluentFactory<ModalidadeFreteFactory>.Init()
                                                                                       .SetarValor(movimentacaoDto.TotalFrete)
                                                                                       .Criar(movimentacaoDto.ModalidadeFrete.Codigo);

            // The factory is set to TipoMovimentacao.CupomFiscal and its result is cast with as.
            // If Criar returns any other movement type, the method returns null rather than
            // throwing.
            return FluentFactory<MovimentacaoFactory>.Init()
                                       .SetarTipo(TipoMovimentacao.CupomFiscal)
                                       .SetarNumero(movimentacaoDto.Numero)
                                       .SetarNumeroPdvScanntech(movimentacaoDto.NumeroPdvScanntech)
                                       .SetarComissaoSubsidiada(movimentacaoDto.ComissaoSubsidiada)
                                       .SetarDataHoraEmissao(movimentacaoDto.DataHoraEmissao)
                                       .SetarPessoa(pessoa)
                                       .SetarEmpresa(empresa)
                                       .AdicionarItens(ItemCupomFiscalProjection.MorfarItemCupomFiscalCollection(movimentacaoDto.Itens, produtoServicoEmpresas, configuracao.Geral, empresa, pessoa).ToArray<IItem>())
                                       .SetarTotalDescontoAplicado(movimentacaoDto.TotalDescontoAplicado)
                                       .SetarTotalOutrasDespesas(movimentacaoDto.TotalOutrasDespesas)
                                       .SetarNomeUsuario(nomeUsuario)
                                       .SetarModalidadeFrete(modalidadeFrete)
                                       .SetarTotalSeguro(movimentacaoDto.TotalSeguro)
                                       .SetarObservacao(movimentacaoDto.Observacao)
                                       .SetarModelo(movimentacaoDto.Modelo.Morfar())
                                       .SetarSerie(movimentacaoDto.Serie)
                                       .SetarPagamentoRecebimento(pagamentoRecebimento)
                                       .SetarObservacaoDocumentoImportado(movimentacaoDto.ObservacaoDocumentoImportado)
                                       .SetarId(movimentacaoDto.Id)
                                       .SetarAtivo(movimentacaoDto.Ativo)
                                       .SetarVersao(movimentacaoDto.Versao)
                                       .SetarConvenio(movimentacaoDto.Convenio.MorfarPessoaHistorico())
                                       .SetarDadosVeiculoMaquinaEquipamento(movimentacaoDto.DadosVeiculoMaquinaEquipamento.Morfar())
                                       .SetarUtilizouCashback(movimentacaoDto.UtilizouCashback)
                                       .SetarValorCashbackUtilizado(movimentacaoDto.ValorCashbackUtilizado)
                                       .SetarAutorizacoes(movimentacaoDto.Autorizacoes.MorfarCollection())
                                       .SetarTickets(movimentacaoDto.Tickets)
                                       .Criar() as CupomFiscal;

        }
    }
}
