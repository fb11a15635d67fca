/*
 * Turns the payments of an electronic fiscal coupon into Ocf records, each carrying the payment
 * description as its code and the payment amount as its value. The configured option decides which
 * payments are included. Callers set the coupon with ComDocumentoFiscal and the parameters with
 * ComParametros, then call Build. The instance is shared, so values set on it stay there until
 * they are replaced.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscaisEletronicos
{
    public class OutrosValoresCupomFiscalEletronicoBuilder
    {
        private static OutrosValoresCupomFiscalEletronicoBuilder _instance;
        public virtual CupomFiscalEletronico CupomFiscalEletronico { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        private OutrosValoresCupomFiscalEletronicoBuilder() { }

        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards, so
        /// properties set by one caller are still there for the next.
        /// </summary>
        public static OutrosValoresCupomFiscalEletronicoBuilder GetInstance() => _instance ?? (_instance = new OutrosValoresCupomFiscalEletronicoBuilder());

        public virtual OutrosValoresCupomFiscalEletronicoBuilder ComDocumentoFiscal(CupomFiscalEletronico cupomFiscalEletronico)
        {
            CupomFiscalEletronico = cupomFiscalEletronico;
            return this;
        }

        public virtual OutrosValoresCupomFiscalEletronicoBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }
        public virtual IEnumerable<Ocf> Build()
        {
            IEnumerable<ItemPagamento> pagamentos;
            // Reads Parametros.FortesFiscal, so ComParametros must have been called before Build.
            switch (Parametros.FortesFiscal.GerarRegistroOutrosValoresEFormasPagamento)
            {
                case GerarRegistroOutrosValoresEFormasPagamento.NaoGerar:
                    // Returns before the coupon is read, so this option needs no coupon to be set.
                    return Enumerable.Empty<Ocf>();

                case GerarRegistroOutrosValoresEFormasPagamento.GerarSomenteParaPagamentosEmCartao:
                    // Keeps only payments whose receipt species is Cartao.
                    pagamentos = CupomFiscalEletronico.Pagamentos.Where(x => x.EspeciePagamento.EspecieRecebimento.Is<Cartao>());
                    break;

                // Any other option value keeps every payment.
                default:
                    pagamentos = CupomFiscalEletronico.Pagamentos;
                    break;
            }
            // Each remaining payment becomes one Ocf, so two card payments of 30 and 70 produce
            // two records valued 30 and 70.
            return pagamentos
                .Select(x => Ocf.Criar()
                                .ComCodigo(x.Descricao)
                                .ComValor(x.Valor))
                .ToListEmptyWhenNull();
        }
    }
}
