/*
 * Turns a MovimentacaoDto into a domain Movimentacao whose type is always NotaFiscalServico. It
 * first builds receivable installments from the DTO's PagamentosRecebimentos, using the emission
 * date, Pessoa, Empresa, the user name and the Financeiro section of the configuration. Those
 * installments are wrapped in a PagamentoRecebimento. Pessoa and Empresa are each snapshotted
 * through MorfarPessoaHistorico. Every piece then goes into the MovimentacaoFactory fluent
 * builder, and its Criar call produces the result. A null-object DTO stops the work before any of
 * its members is read.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.StatusDavOs;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Core;
using MelriRa.Application.Main.Dto;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    public static class NotaFiscalServicoProjection
    {
        /// <summary>
        /// Extension method on the DTO. nomeUsuario is recorded on the movement and is also handed
        /// to the installment builder. configuracao is read only for its Financeiro section, and
        /// that argument is evaluated on every call, so configuracao must be non-null even when the
        /// DTO has no payments.
        /// </summary>
        public static Movimentacao MorfarNotaFiscalServico(
            this MovimentacaoDto movimentacaoDto,
            string nomeUsuario, Configuracao configuracao)
        {
            // The null-object check comes first because every later step dereferences DTO members.
            // Such a DTO yields default instead of a movement.
            if (movimentacaoDto.Is<MovimentacaoDtoNull>())
                return default;

            // The installments are built before the builder chain because the payment object that
            // wraps them must exist when SetarPagamentoRecebimento is called.
            var parcelasRecebimento = movimentacaoDto.PagamentosRecebimentos.MorfarParcelaRecebimentoAguardandoCollection(movimentacaoDto.DataHoraEmissao, movimentacaoDto.Pessoa, movimentacaoDto.Empresa, nomeUsuario, configuracao.Financeiro);

            // The same MorfarPessoaHistorico conversion serves both Pessoa and Empresa, so both
            // parties are stored in the same history shape.
            var pessoaHistorico = movimentacaoDto.Pessoa.MorfarPessoaHistorico();

            var empresaHistorico = movimentacaoDto.Empresa.MorfarPessoaHistorico();

            // Only the installments are set on this payment object; nothing else about it comes
            // from the DTO here.
            var pagamentoRecebimento = FluentFactory<PagamentoRecebimentoFactory>.Init()
                .SetarParcelas(parcelasRecebimento)
                .Criar();

            // The type is fixed to NotaFiscalServico, whatever the DTO holds. Child collections
            // (referenced movements, items and authorizations) are converted by their own
            // projections and copied to arrays. For referenced fiscal documents, a null result
            // from MorfarCollection is passed on as null rather than as an empty array.
            // ModalidadeFrete, FormaPagamento, Vendedor and TabelaPreco are not set in this chain.
            return FluentFactory<MovimentacaoFactory>.Init()
                .SetarNumero(movimentacaoDto.Numero)
                .SetarNomeUsuario(nomeUsuario)
                .SetarTipo(TipoMovimentacao.NotaFiscalServico)
                .SetarModelo(movimentacaoDto.Modelo.Morfar())
                .SetarSerie(movimentacaoDto.Serie)
                .SetarDadosAdicionais(movimentacaoDto.DadosAdicionais)
                .SetarDataHoraEmissao(movimentacaoDto.DataHoraEmissao)
                .SetarDataHoraExecucao(movimentacaoDto.DataHoraExecucao)
                .SetarChaveAcesso(movimentacaoDto.ChaveAcesso)
                .SetarEmpresa(empresaHistorico)
                .SetarPessoa(pessoaHistorico)
                .SetarObservacao(movimentacaoDto.Observacao)
                .SetarPagamentoRecebimento(pagamentoRecebimento)
                .SetarTotalDescontoAplicado(movimentacaoDto.TotalDescontoAplicado)
                .SetarTotalOutrasDespesas(movimentacaoDto.TotalOutrasDespesas)
                .SetarTotalSeguro(movimentacaoDto.TotalSeguro)
                .SetarAtivo(movimentacaoDto.Ativo)
                .SetarId(movimentacaoDto.Id)
                .SetarVersao(movimentacaoDto.Versao)
                .AdicionarMovimentacoesReferenciadas(MovimentacaoReferenciadaProjection.MorfarCollection(movimentacaoDto.MovimentacoesReferenciadas).ToArray())
                .SetarGestaoContratoReferencia(movimentacaoDto.GestaoContratoReferencia)
                .AdicionarItens(ItemProjection.MorfarCollection(movimentacaoDto.Itens).ToArray())
                .SetarUtilizouCashback(movimentacaoDto.UtilizouCashback)
                .SetarValorCashbackUtilizado(movimentacaoDto.ValorCashbackUtilizado)
                .SetarAutorizacoes(AutorizacaoProjection.MorfarCollection(movimentacaoDto.Autorizacoes))
                .SetarDadosObra(DadosObraProjection.Morfar(movimentacaoDto.DadosObra))
                .SetarDadosImovel(DadosImovelProjection.Morfar(movimentacaoDto.DadosImovel))
                .SetarDadosEvento(DadosEventoProjection.Morfar(movimentacaoDto.DadosEvento))
                .SetarTipoOperacao(movimentacaoDto.TipoOperacao)
                .SetarVendaOrgaoGovernamental(movimentacaoDto.VendaGovernamental)
                .SetarOrgaoGovernamental(movimentacaoDto.OrgaoGovernamental)
                .AdicionarDocumentosFiscaisReferenciados(DocumentoFiscalReferenciadoProjection
                            .MorfarCollection(movimentacaoDto.DocumentosFiscaisReferenciados)?.ToArray() ?? null)
                .SetarTipoModoPrestacao(movimentacaoDto.TipoModoPrestacao)
                .SetarTipoVinculoPrestacao(movimentacaoDto.TipoVinculoPrestacao)
                .SetarTipoFomentoPrestador(movimentacaoDto.TipoFomentoPrestador)
                .SetarTipoFomentoTomador(movimentacaoDto.TipoFomentoTomador)
                .SetarTipoMovimentacaoBens(movimentacaoDto.TipoMovimentacaoBens)
                .SetarTipoMdic(movimentacaoDto.TipoMdic)
                .Criar();
        }
    }
}
