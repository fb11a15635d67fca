using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Devolucoes;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static partial class MovimentacaoProjection
    {
        /// <summary>
        /// Extension entry point: a null input yields a MovimentacaoDtoNull instance instead of a
        /// null reference, so callers always receive a DTO object.
        /// </summary>
        public static MovimentacaoBaseDto ProjectedAsBaseDto(this Movimentacao movimentacao)
        {
            if (HelperObject.IsNull(movimentacao))
                return new MovimentacaoDtoNull();

            var movimentacaoDto = new MovimentacaoBaseDto
                {
                    Tipo = movimentacao.Tipo,
                    Numero = movimentacao.Numero,
                    DataHoraEmissao = movimentacao.DataHoraEmissao,
                    Pessoa = movimentacao.Pessoa.ProjectedPessoaHistoricoAsDto(),
                    Historicos = movimentacao.Historicos.ProjectAsCollectionDto(),
                    Situacao = movimentacao.Situacao.ProjectedAsDto(),
                    Total = movimentacao.Total,
                    OpcoesSituacao = movimentacao.SituacoesDisponiveis.ProjectedAsCollectionDto(),
                    TemServicos = movimentacao.Itens.Any(x => x.ProdutoServico.Tipo == Infrastructure.Crosscutting.Enum.TipoProdutoServico.Servico),
                    TemDecomposicao = movimentacao.Itens.Any(x => x.ProdutoServico.Tipo == Infrastructure.Crosscutting.Enum.TipoProdutoServico.Decompositivo),
                    OrigemMobile = movimentacao.OrigemMobile,
                    OrigemPedirMenu = movimentacao.OrigemPedirMenu,
                    Autorizacoes = movimentacao.Autorizacoes.ProjectedAsCollectionDto()
                };

            movimentacao.ToDo<CupomFiscal>(cf => movimentacaoDto.NumeroEcf = cf.NumeroSequencialEcf);

            movimentacao.ToDo<DocumentoFiscalEletronico>(documentoFiscalEletronico => movimentacaoDto.ChaveAcesso = documentoFiscalEletronico.ChaveAcesso.ToStringEmptyWhenNull());

            movimentacao.ToDo<NotaFiscal>(notaFiscal =>
                {
                    movimentacaoDto.DataHoraEntradaSaida = notaFiscal.DataHoraEntradaSaida;
                    movimentacaoDto.NaturezaOperacao = notaFiscal.NaturezaOperacao.ProjectedAsDto();
                });

            movimentacao.ToDo<DocumentoFiscal>(documentoFiscal =>
            {
                movimentacaoDto.Modelo = documentoFiscal.Modelo.ProjectedAsDto();
                movimentacaoDto.Serie = documentoFiscal.Serie.ToStringEmptyWhenNull();
            });

            movimentacao.ToDo<DocumentoAuxiliarPrevisao>(dav =>
            {
                // Counts the items held by the auxiliary document, for example 3 items gives
                // QuantidadeItens = 3.
                movimentacaoDto.QuantidadeItens = dav.Itens.Count();
                movimentacaoDto.DataImpressoEcf = dav.DataHoraImpressoEcf;
                movimentacaoDto.ImpressoEcf = dav.ImpressoEcf;
            });

            movimentacao.ToDo<DocumentoAuxiliarVendaOrdemServico>(dav =>
            {
                movimentacaoDto.ProdutosEfetivados = dav.ProdutosEfetivados;
                movimentacaoDto.ServicosEfetivados = dav.ServicosEfetivados;
                movimentacaoDto.NotasEfetivadas = dav.NotasEfetivadas;
                movimentacaoDto.PagamentosMesclados = dav.PagamentosMesclados;
                movimentacaoDto.StatusDocumentoAuxiliarOrdemServico = dav.StatusDocumentoAuxiliarOrdemServico.ProjectedAsDto();
                movimentacaoDto.TipoDavOs = dav.TipoDavOs.ProjectedAsDto();
                // Merges the custom fields of the attached objects with those of the attached
                // animals, objects first. Null collections and elements whose CamposPersonalizados
                // is null are skipped, so the result may be an empty list.
                var camposPersonalizados = new List<Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado.ICampoPersonalizado>();
                if (dav.Objetos.IsNotNull())
                {
                    camposPersonalizados.AddRange(dav.Objetos.Where(x => x.CamposPersonalizados.IsNotNull()).SelectMany(x => x.CamposPersonalizados).ToListEmptyWhenNull());
                }
                if (dav.Animais.IsNotNull())
                {
                    camposPersonalizados.AddRange(dav.Animais.Where(x => x.CamposPersonalizados.IsNotNull()).SelectMany(x => x.CamposPersonalizados).ToListEmptyWhenNull());
                }
                movimentacaoDto.Personalizado = camposPersonalizados.ProjectedAsDto();
            });

            // IsDelivery is true only when the Tipo is DavDelivery, not merely because the
            // instance matched DocumentoAuxiliarVendaDelivery.
            movimentacao.ToDo<DocumentoAuxiliarVendaDelivery>(dav => movimentacaoDto.IsDelivery = movimentacao.Tipo == Infrastructure.Crosscutting.Enum.TipoMovimentacao.DavDelivery);

            movimentacao.ToDo<Orcamento>(orcamento => movimentacaoDto.OrdensGeradas = orcamento.OrdensGeradas);

            movimentacao.ToDo<DocumentoAuxiliar>(documentoAuxiliar => movimentacaoDto.ObservacaoDocumentoImportado = documentoAuxiliar.ObservacaoDocumentoImportado.ToStringEmptyWhenNull());

            movimentacao.ToDo<DocumentoAuxiliarVenda>(documentoAuxiliar => movimentacaoDto.HistoricosDavDevolvido = documentoAuxiliar.HistoricosDavDevolvido.ProjectedAsCollectionDto());

            movimentacao.ToDo<IMovimentacaoEfetivacao>(x =>
            {
                // Requires a payment with at least one installment; otherwise TemBoleto keeps its
                // default value.
                if (x.PagamentoRecebimento.IsNotNull() && x.PagamentoRecebimento.Parcelas.Any())
                {
                    movimentacaoDto.TemBoleto = x.PagamentoRecebimento.Parcelas.Any(p => p is Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimentoBoleto);
                }
            });

            movimentacao.ToDo<IMovimentacaoObservacao>(x =>
            {
                movimentacaoDto.Observacao = x.Observacao.ToStringEmptyWhenNull();
            });

            // IsVendaMobile is also written by the RegistroVenda block below, which runs later; if
            // both blocks apply, its value replaces this one.
            movimentacao.ToDo<IMovimentacaoPedidoMobile>(x => movimentacaoDto.IsVendaMobile = x.IsVendaMobile);

            movimentacao.ToDo<IMovimentacaoPagamentoRecebimento>(movimentacaoPagamentoRecebimento => movimentacaoDto.PagamentosRecebimentos = movimentacaoPagamentoRecebimento.PagamentoRecebimento.Parcelas.ProjectedAsCollectionDto());

            movimentacao.ToDo<IMovimentacaoPagamento>(movimentacaoPagamento => movimentacaoDto.NumeroPdvScanntech = movimentacaoPagamento.NumeroPdvScanntech);

            movimentacao.ToDo<IMovimentacaoComissaoSubsidiada>(movimentacaoPagamento => movimentacaoDto.ComissaoSubsidiada = movimentacaoPagamento.ComissaoSubsidiada);

            movimentacao.ToDo<RegistroVenda>(registroVenda => movimentacaoDto.IsVendaMobile = registroVenda.IsVendaMobile);

            // Declared volumes take precedence over item weights. With no IMovimentacaoVolume, or
            // with null or empty Volumes, `?.Any() != true` is true and the weight is the sum of
            // TotalPesoBruto over product items, e.g. 1.2 + 3.0 = 4.2. Otherwise the volumes'
            // PesoBruto values are summed, e.g. 2.5 + 4.0 = 6.5.
            movimentacaoDto.PesoBruto = movimentacao.To<IMovimentacaoVolume>()?.Volumes?.Any() != true
                ? movimentacao.Itens.OfType<IItemProduto>().Sum(x => x.TotalPesoBruto)
                : movimentacao.To<IMovimentacaoVolume>()?.Volumes?.Sum(x => x.PesoBruto) ?? 0;

            // The second projection receives the partially filled DTO together with the source
            // movimentacao. The reference cast throws InvalidCastException if the returned object
            // is not a MovimentacaoBaseDto.
            return (MovimentacaoBaseDto)movimentacaoDto.ProjectedAsDto(movimentacao);
        }
    }
}
