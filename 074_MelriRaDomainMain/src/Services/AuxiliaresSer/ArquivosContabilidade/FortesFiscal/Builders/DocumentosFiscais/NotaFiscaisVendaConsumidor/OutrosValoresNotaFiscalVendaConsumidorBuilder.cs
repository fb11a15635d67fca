/*
 * Turns the payments of a consumer electronic invoice into Ovc records for the Fortes Fiscal
 * accounting file. Callers get the shared builder from GetInstance, set the document and the
 * parameters through the chained Com methods, then call Build. A parameter setting decides whether
 * no payments, only card payments or all payments become records. Both properties live on the
 * shared instance, so values stay until they are set again.
 */
using System.Linq;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotaFiscaisVendaConsumidor
{
    public class OutrosValoresNotaFiscalVendaConsumidorBuilder    
    {
        /// <summary>
        /// Created on the first GetInstance call and reused by every later call.
        /// </summary>
        private static OutrosValoresNotaFiscalVendaConsumidorBuilder instance;

        #region Propriedades

        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }

        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        #endregion

        #region Construtores

        private OutrosValoresNotaFiscalVendaConsumidorBuilder()
        {
        }

        #endregion

        #region Métodos Estáticos

        public static OutrosValoresNotaFiscalVendaConsumidorBuilder GetInstance()
        {
            return instance ?? (instance = new OutrosValoresNotaFiscalVendaConsumidorBuilder());
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Returns the same instance so that the setters can be chained before Build.
        /// </summary>
        public virtual OutrosValoresNotaFiscalVendaConsumidorBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            this.DocumentoFiscal = documentoFiscal;
   
            return this;
        }

        public virtual OutrosValoresNotaFiscalVendaConsumidorBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            this.Parametros = parametros;

            return this;
        }

        public virtual IEnumerable<Ovc> Build()
        {
            // Any document that is not a NotaFiscalConsumidorEletronica yields no records, and
            // Parametros is not read.
            var nfce = DocumentoFiscal as NotaFiscalConsumidorEletronica;

            if (HelperObject.IsNull(nfce))
                return Enumerable.Empty<Ovc>();

            IEnumerable<ItemPagamento> pagamentos;

            // Parametros must be set before Build for electronic consumer invoices, since this
            // setting is read each time.
            switch (Parametros.FortesFiscal.GerarRegistroOutrosValoresEFormasPagamento) {
                case GerarRegistroOutrosValoresEFormasPagamento.NaoGerar:
                    return Enumerable.Empty<Ovc>();
                case GerarRegistroOutrosValoresEFormasPagamento.GerarPagamentosCartao:
                    // Keeps a payment only when its receiving species is a Cartao; for example, a
                    // cash and a card payment give one record.
                    pagamentos = nfce.Pagamentos
                        .Where(x => HelperObject.Is<Cartao>(x.EspeciePagamento.EspecieRecebimento));
                    break;
                default:
                    pagamentos = nfce.Pagamentos;
                    break;
            }

            // Each kept payment becomes one Ovc, with its description as the code and its amount
            // as the value.
            return pagamentos
                .Select(x => Ovc.Criar()
                    .ComCodigo(x.Descricao)
                    .ComValor(x.Valor)
                )
                .ToListEmptyWhenNull();
        }

        #endregion
    }
}
