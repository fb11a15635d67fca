/*
 * Turns an electronic fiscal coupon and its receipt installments into an Fcp invoice record.
 * Callers set both through the fluent With-methods on the shared instance, then call Build. Build
 * copies the coupon's number and total, and hands the same coupon and receipts to
 * TitulosCupomFiscalEletronicoBuilder for the Tcp entries.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscaisEletronicos
{
    public class FaturasCupomFiscalEletronicoBuilder
    {
        /// <summary>
        /// One instance is shared by every caller, so values set during one use stay in place until
        /// the next use overwrites them.
        /// </summary>
        private static FaturasCupomFiscalEletronicoBuilder _instance;

        private FaturasCupomFiscalEletronicoBuilder()
        {
        }

        public virtual CupomFiscalEletronico CupomFiscalEletronico { get; protected set; }
        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { get; protected set; }

        public static FaturasCupomFiscalEletronicoBuilder GetInstance()
        {
            // The instance is created on the first call, and every later call returns that same
            // object.
            return _instance ?? (_instance = new FaturasCupomFiscalEletronicoBuilder());
        }

        public virtual FaturasCupomFiscalEletronicoBuilder ComDocumentoFiscal(CupomFiscalEletronico cupomFiscalEletronico)
        {
            CupomFiscalEletronico = cupomFiscalEletronico;

            return this;
        }

        public virtual FaturasCupomFiscalEletronicoBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            Recebimentos = recebimentos;

            return this;
        }

        /// <summary>
        /// ComDocumentoFiscal must run before this, because the coupon's Numero and Total are read
        /// here. The number is passed as text, so 123 becomes "123".
        /// </summary>
        public virtual Fcp Build()
        {
            return Fcp.Criar()
                                             .ComNumeroFatura(CupomFiscalEletronico.Numero.ToString())
                                             .ComValorFatura(CupomFiscalEletronico.Total)
                                             .ComValorDesconto(0)
                                             .ComTcp(TitulosCupomFiscalEletronicoBuilder.GetInstance()
                                                                                        .ComCupomFiscalEletronico(CupomFiscalEletronico)
                                                                                        .ComRecebimentos(Recebimentos)
                                                                                        .Build());
        }
    }
}
