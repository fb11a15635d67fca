/*
 * Turns electronic fiscal coupons into 5500 records for the accounting file held by the shared
 * ArquivoDominioBuilder instance. A caller starts with Criar, supplies the coupons through
 * ComCuponsFiscaisEletronicos, then calls CriarRegistros5500 on the returned builder. For each
 * coupon, the settled receipts of its installments are fetched through the shared builder. Each
 * receipt becomes one 5500 record with a nested 5510 entry, which in turn carries a 5520
 * cost-centre allocation.
 */
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro5500Builder
    {
        private Registro5500Builder()
        {
        }

        /// <summary>
        /// Used only by Build to carry the coupon collection into a new instance.
        /// </summary>
        private Registro5500Builder(IEnumerable<CupomFiscalEletronico> cuponsFiscaisEletronicos)
        {
            CuponsFiscaisEletronicos = cuponsFiscaisEletronicos;
        }

        public virtual IEnumerable<CupomFiscalEletronico> CuponsFiscaisEletronicos { get; protected set; }

        public static Registro5500Builder Criar()
        {
            return new Registro5500Builder();
        }

        protected virtual Registro5500Builder Build()
        {
            return new Registro5500Builder(CuponsFiscaisEletronicos);
        }

        /// <summary>
        /// Stores the coupons on this instance and also returns a new builder holding the same
        /// collection reference, so either instance can be used afterwards.
        /// </summary>
        public virtual Registro5500Builder ComCuponsFiscaisEletronicos(IEnumerable<CupomFiscalEletronico> cuponsFiscaisEletronicos)
        {
            CuponsFiscaisEletronicos = cuponsFiscaisEletronicos;

            return Build();
        }

        /// <summary>
        /// The coupons must be set first: on a builder from Criar alone the collection is null and
        /// the foreach throws. If the shared file is not an ArquivoDominioSistemas, the cast throws
        /// InvalidCastException.
        /// </summary>
        public virtual void CriarRegistros5500()
        {
            var t_arquivo = (ArquivoDominioSistemas)ArquivoDominioBuilder.GetInstance().GetArquivo();

            foreach (var cupomFiscalEletronico in CuponsFiscaisEletronicos)
            {
                t_arquivo.AdicionarRegistro5500(ObterRegistros5500RecebimentosCfes(cupomFiscalEletronico));
            }
        }

        private IEnumerable<Registro5500> ObterRegistros5500RecebimentosCfes(CupomFiscalEletronico cupomFiscalEletronico)
        {
            // The installment ids of the coupon's payment are the keys used to look up the
            // matching receipts.
            var parcelasIds = cupomFiscalEletronico.PagamentoRecebimento.Parcelas.Select(x => x.Id);

            var recebimentos = ArquivoDominioBuilder.GetInstance().ActionObterRecebimentosPorId(parcelasIds);

            // Only settled receipts produce records; a coupon with three installments, two of them
            // Quitada, yields two 5500 records.
            var recebimentosQuitados = recebimentos.Where(recebimento => recebimento.Situacao.Is<Quitada>());

            // Select is deferred, so these records are built only when the file enumerates the
            // sequence.
            var registros5500 = recebimentosQuitados.Select(recebimento => Registro5500.Criar()
                .ComNumeroSerieSat(cupomFiscalEletronico.NumeroFabricacaoSat)
                .ComNumeroCFe(cupomFiscalEletronico.Numero)
                .ComDataVencimentoParcela(recebimento.Vencimento)
                .ComDataPagamento(recebimento.DataQuitacao)
                .ComValorRecebido(recebimento.ValorQuitacao)
                .ComValorJuros(recebimento.ValorJuroQuitado)
                .ComValorMulta(recebimento.ValorMultaQuitado)
                .ComValorOutras(recebimento.Acrescimo)
                .ComValorDesconto(recebimento.Desconto)
                .ComRegistro5510(ObterRegistro5510(recebimento)));

            return registros5500;
        }

        private Registro5510 ObterRegistro5510(ParcelaRecebimento recebimento)
        {
            var registro5510 = Registro5510.Criar()
                .ComDataLancamento(recebimento.DataQuitacao)
                .ComContaCredito(recebimento.PlanoConta.CodigoContabil)
                .ComValorLancamento(recebimento.ValorQuitacao)
                .ComDescricaoHistoricoContabil(recebimento.Descricao)
                .ComRegistro5520(ObterRegistro5520(recebimento));

            return registro5510;
        }

        private Registro5520 ObterRegistro5520(ParcelaRecebimento recebimento)
        {
            // The allocation value is the whole settled amount, so each receipt is credited
            // entirely to its single cost centre.
            var registro5520 = Registro5520.Criar()
                .ComCodigoCentroCustoCredito(recebimento.CentroCusto.CodigoUnico)
                .ComValorRateio(recebimento.ValorQuitacao);

            return registro5520;
        }
    }
}
