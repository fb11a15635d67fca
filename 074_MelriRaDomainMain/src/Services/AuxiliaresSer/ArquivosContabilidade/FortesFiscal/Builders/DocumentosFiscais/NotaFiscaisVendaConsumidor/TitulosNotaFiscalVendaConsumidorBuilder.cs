/*
 * Turns a fiscal document's payment installments into a list of Tvc title records for the Fortes
 * fiscal file, one per installment, each with its settlement records and a detail record from
 * sibling builders. Callers fetch the shared instance, set the document and the receipts through
 * the fluent setters, then call Build.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotaFiscaisVendaConsumidor
{
    public class TitulosNotaFiscalVendaConsumidorBuilder
    {
        /// <summary>
        /// Holds the one shared instance, so values set by ComDocumentoFiscal and ComRecebimentos
        /// stay in place until the next caller overwrites them.
        /// </summary>
        private static TitulosNotaFiscalVendaConsumidorBuilder _instance;

        private TitulosNotaFiscalVendaConsumidorBuilder()
        {
        }

        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }

        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { get; protected set; }

        public static TitulosNotaFiscalVendaConsumidorBuilder GetInstance()
        {
            return _instance ?? (_instance = new TitulosNotaFiscalVendaConsumidorBuilder());
        }

        public virtual TitulosNotaFiscalVendaConsumidorBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;

            return this;
        }

        public virtual TitulosNotaFiscalVendaConsumidorBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            Recebimentos = recebimentos;

            return this;
        }

        /// <summary>
        /// Requires both DocumentoFiscal and Recebimentos to be set first; LINQ's Where throws on a
        /// null source.
        /// </summary>
        public virtual IEnumerable<Tvc> Build()
        {
            // Withheld COFINS, PIS and CSL values are always written as zero for every title.
            return DocumentoFiscal.PagamentoRecebimento.Parcelas
                .Select(parcela => Tvc.Criar()
                    .ComTitulo(parcela.ObterTituloFortes())
                    .ComDataVencimento(parcela.Vencimento)
                    .ComValorTitulo(parcela.Valor)
                    .ComValorCofinsRetido(decimal.Zero)
                    .ComValorPisRetido(decimal.Zero)
                    .ComValorCslRetido(decimal.Zero)
                    .ComBvc(BaixaTitulosNotaFiscalVendaConsumidorBuilder.GetInstance()
                                .ComRecebimentos(Recebimentos.Where(x => x.Id.Equals(parcela.Id)))
                                .Build())
                    .ComXvc(DetalhamentoRegimeCaixaSimplesNacionalNotaFiscalVendaConsumidorBuilder.GetInstance().Build()))
                .ToListEmptyWhenNull();
        }
    }
}
