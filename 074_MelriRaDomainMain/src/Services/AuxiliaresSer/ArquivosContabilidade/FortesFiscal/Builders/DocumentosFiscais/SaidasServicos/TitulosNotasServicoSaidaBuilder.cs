/*
 * Turns a fiscal document's installments into Fortes Fiscal title records (Tds), each carrying
 * settlement records (Bds) built from the receipts matched to it. Callers take the shared instance
 * from GetInstance, set the document and the receipts with the two Com methods, then call Build.
 * Both values stay on the shared instance until they are set again.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.SaidasServicos
{
    using Aggregates.MovimentacoesAgg;
    using MongoDB.Bson;
    using System.Collections.Generic;
    using System.Linq;
    using global::MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos;
    using global::MelriRa.Infrastructure.Crosscutting.Helper;
    using Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
    using Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
    using Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;

    public class TitulosNotasServicoSaidaBuilder
    {
        /// <summary>
        /// A single shared instance is created on the first GetInstance call and reused afterwards,
        /// so values set by one caller remain visible to the next.
        /// </summary>
        private static TitulosNotasServicoSaidaBuilder _titulosNotasServicoSaidaBuilder;

        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }

        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { get; protected set; }

        private TitulosNotasServicoSaidaBuilder()
        {

        }

        public static TitulosNotasServicoSaidaBuilder GetInstance()
        {
            return _titulosNotasServicoSaidaBuilder ?? (_titulosNotasServicoSaidaBuilder = new TitulosNotasServicoSaidaBuilder());
        }

        public virtual TitulosNotasServicoSaidaBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;

            return this;
        }

        public virtual TitulosNotasServicoSaidaBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            Recebimentos = recebimentos;

            return this;
        }

        /// <summary>
        /// DocumentoFiscal and Recebimentos must both be set first, since both are dereferenced
        /// while the result list is built.
        /// </summary>
        public virtual IEnumerable<Tds> Build()
        {
            // Receipts are matched to an installment by equal Id, so an installment with two
            // matching receipts gets two Bds entries and one with none gets an empty sequence.
            // Retained IRRF, PIS, COFINS and CSL are always zero.
            return DocumentoFiscal.PagamentoRecebimento.Parcelas.Select(parcela => Tds.Criar()
                .ComTitulo(parcela.ObterTituloFortes())
                .ComDataVencimento(parcela.Vencimento)
                .ComValorTitulo(parcela.Valor)
                .ComValorIrrfRetido(decimal.Zero)
                .ComValorPisRetido(decimal.Zero)
                .ComValorCofinsRetido(decimal.Zero)
                .ComValorCslRetido(decimal.Zero)
                .ComBds(Recebimentos.Where(x => x.Id.Equals(parcela.Id))
                    .Select(_ => Bds.Criar()
                        .ComDataBaixa(_.DataQuitacao)
                        .ComValorBaixa(_.ValorQuitacao)
                        .ComValorMulta(_.ValorMultaQuitado)
                        .ComValorJuros(_.ValorJuroQuitado)
                        .ComValorDesconto(_.Desconto)
                        .ComValorTotal(_.ValorTotal)))).ToListEmptyWhenNull();
        }
    }
}
