/*
 * Builds the fiscal records for a service entry document: title rows (Tes), each with its
 * settlement rows (Bes), plus empty sets of referenced processes (Pes) and other values (Ove).
 * Each builder is a lazily created static singleton reached through GetInstance. For titles, the
 * caller sets the fiscal document and the payment list through the fluent With-style methods, then
 * calls Build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.EntradasServicos
{
    public class TitulosNotasServicoBuilder
    {
        private static TitulosNotasServicoBuilder _instance;

        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }

        public virtual IEnumerable<ParcelaPagamento> Pagamentos { get; protected set; }

        private TitulosNotasServicoBuilder() { }

        public static TitulosNotasServicoBuilder GetInstance()
        {
            // The first call creates the instance and later calls return that same object, so
            // values set by one caller remain in place for the next.
            return _instance ?? (_instance = new TitulosNotasServicoBuilder());
        }

        /// <summary>
        /// Build dereferences this document's PagamentoRecebimento.Parcelas, so it must be set
        /// before Build is called.
        /// </summary>
        public virtual TitulosNotasServicoBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;
            return this;
        }

        /// <summary>
        /// Build filters this sequence for every parcel, so it must be set before Build is called.
        /// </summary>
        public virtual TitulosNotasServicoBuilder ComPagamentos(IEnumerable<ParcelaPagamento> pagamentos)
        {
            Pagamentos = pagamentos;
            return this;
        }

        public virtual IEnumerable<Tes> Build()
        {
            // Produces one Tes per parcel, with all four retained taxes set to zero. The Bes rows
            // are the payments whose Id equals the parcel's Id, so a document with two parcels and
            // one matching payment yields two titles, one of them with a single settlement.
            return HelperIEnumerable.ToListEmptyWhenNull(DocumentoFiscal.PagamentoRecebimento.Parcelas.Select(parcela => Tes.Criar()
                .ComTitulo(parcela.ObterTituloFortes())
                .ComDataVencimento(parcela.Vencimento)
                .ComValorTitulo(parcela.Valor)
                .ComValorCofinsRetido(decimal.Zero)
                .ComValorPisRetido(decimal.Zero)
                .ComValorCslRetido(decimal.Zero)
                .ComValorIrrfRetido(decimal.Zero)
                .ComBes(Pagamentos.Where(x => x.Id.Equals(parcela.Id)).Select(a => Bes.Criar()
                    .ComDataBaixa(a.DataQuitacao)
                    .ComValorBaixa(a.ValorQuitacao)
                    .ComValorJuros(a.Acrescimo)
                    .ComValorDesconto(a.Desconto)
                    .ComValorTotal(a.ValorTotal)))));
        }
    }

    public class ProcessosReferenciadosBuilder
    {
        private static ProcessosReferenciadosBuilder _instance;

        private ProcessosReferenciadosBuilder() { }

        public static ProcessosReferenciadosBuilder GetInstance()
        {
            return _instance ?? (_instance = new ProcessosReferenciadosBuilder());
        }

        public virtual IEnumerable<Pes> Build()
        {
            // No referenced processes are produced; callers always get an empty sequence.
            return Enumerable.Empty<Pes>();
        }
    }

    public class OutrosValoresDocumentoBuilder
    {
        private static OutrosValoresDocumentoBuilder _instance;

        private OutrosValoresDocumentoBuilder() { }

        public static OutrosValoresDocumentoBuilder GetInstance()
        {
            return _instance ?? (_instance = new OutrosValoresDocumentoBuilder());
        }

        public virtual IEnumerable<Ove> Build()
        {
            // No other document values are produced; callers always get an empty sequence.
            return Enumerable.Empty<Ove>();
        }
    }
}
