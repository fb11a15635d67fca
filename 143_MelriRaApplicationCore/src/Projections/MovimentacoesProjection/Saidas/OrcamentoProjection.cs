/*
 * Turns a MovimentacaoDto into a domain Movimentacao of type Orcamento. Unlike the
 * NotaFiscalServico and PreVenda projections, it builds no installments or payment object.
 * Instead, before the builder runs, it makes a ModalidadeFrete from the DTO's TotalFrete and
 * freight code. Pessoa, Empresa and VendedorResponsavel are snapshotted with
 * MorfarPessoaHistorico, and the two consumer indicators are rebuilt from their codes. Everything
 * is then fed to MovimentacaoFactory, whose Criar returns the result.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Core;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    public static class OrcamentoProjection
    {
        /// <summary>
        /// Takes no configuration, since nothing financial is derived here. nomeUsuario is only
        /// recorded on the movement.
        /// </summary>
        public static Movimentacao MorfarOrcamento(
            this MovimentacaoDto movimentacaoDto, string nomeUsuario)
        {
            // A null-object DTO returns default before any nested member, such as ModalidadeFrete
            // or Empresa, is read.
            if (movimentacaoDto.Is<MovimentacaoDtoNull>())
                return default;

            var pessoaHistorico = movimentacaoDto.Pessoa.MorfarPessoaHistorico();

            var empresaHistorico = movimentacaoDto.Empresa.MorfarPessoaHistorico();

            // The value is TotalFrete, while Criar picks the modality from ModalidadeFrete.Codigo.
            // ModalidadeFrete is read on every call, so it must be non-null even when TotalFrete
            // is zero.
            var modalidadeFrete = FluentFactory<ModalidadeFreteFactory>.Init()
                    .SetarValor(movimentacaoDto.TotalFrete)
                    .Criar(movimentacaoDto.ModalidadeFrete.Codigo);

            // Unlike the other two movement projections shown, this chain sets DataHoraPrevisao
            // and FormaPagamento. The indicator factories receive only codes from the DTO, so
            // IndicadorOperacao and IndicadorPresencaComprador must be non-null. TabelaPreco is
            // converted with Empresa.Id. ObservacaoDocumentoImportado goes through
            // ToStringEmptyWhenNull, so a null note is stored as an empty string.
            return FluentFactory<MovimentacaoFactory>.Init()
                .SetarNomeUsuario(nomeUsuario)
                .SetarTipo(TipoMovimentacao.Orcamento)
                .SetarNumero(movimentacaoDto.Numero)
                .SetarFormaPagamento(movimentacaoDto.FormaPagamento.Morfar())
                .SetarDataHoraEmissao(movimentacaoDto.DataHoraEmissao)
                .SetarDataHoraPrevisao(movimentacaoDto.DataHoraPrevisao)
                .SetarEmpresa(empresaHistorico)
                .SetarPessoa(pessoaHistorico)
                .SetarObservacao(movimentacaoDto.Observacao)
                .SetarTotalDescontoAplicado(movimentacaoDto.TotalDescontoAplicado)
                .SetarModalidadeFrete(modalidadeFrete)
                .SetarTotalOutrasDespesas(movimentacaoDto.TotalOutrasDespesas)
                .SetarTotalSeguro(movimentacaoDto.TotalSeguro)
                .SetarAtivo(movimentacaoDto.Ativo)
                .SetarId(movimentacaoDto.Id)
                .SetarVersao(movimentacaoDto.Versao)
                .AdicionarItens(ItemProjection.MorfarCollection(movimentacaoDto.Itens).ToArray())
                .SetarVendedor(movimentacaoDto.VendedorResponsavel.MorfarPessoaHistorico())
                .SetarIndicadorOperacaoConsumidorFinal(FluentFactory<IndicadorOperacaoConsumidorFinalFactory>.Init().Criar(movimentacaoDto.IndicadorOperacao.Codigo))
                .SetarIndicadorPresencaComprador(FluentFactory<IndicadorPresencaCompradorFactory>.Init().Criar(movimentacaoDto.IndicadorPresencaComprador.Codigo))
                .SetarTabelaPreco(movimentacaoDto.TabelaPreco.Morfar(movimentacaoDto.Empresa.Id))
                .SetarAutorizacoes(AutorizacaoProjection.MorfarCollection(movimentacaoDto.Autorizacoes))
                .SetarObservacaoDocumentoImportado(movimentacaoDto.ObservacaoDocumentoImportado.ToStringEmptyWhenNull())
                .AdicionarMovimentacoesReferenciadas(MovimentacaoReferenciadaProjection.MorfarCollection(movimentacaoDto.MovimentacoesReferenciadas).ToArray())
                .Criar();
        }
    }
}
