/*
 * Records a Parcela together with a Boleto in one entity stored under the collection name given by
 * its attribute. The static Criar is the only path shown that sets both references and a freshly
 * generated ObjectId.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos
{
    [CollectionNameAttribute("BoletosSemParcelaRecebimentoBoleto")]
    public class BoletoSemParcelaRecebimentoBoleto : EntityBase
    {
        #pragma warning disable
        private BoletoSemParcelaRecebimentoBoleto(Parcela parcelaAlterada, Boleto boleto)
            : base(ObjectId.GenerateNewId())
        {
            ParcelaAlterada = parcelaAlterada;
            BoletoExcluido = boleto;
        }
        #pragma warning restore

        /// <summary>
        /// Leaves both properties null and does not call ObjectId.GenerateNewId itself; only Criar
        /// goes through the constructor that does.
        /// </summary>
        public BoletoSemParcelaRecebimentoBoleto()
        {
        }

        public virtual Parcela ParcelaAlterada { get; protected set; }

        public virtual Boleto BoletoExcluido { get; protected set; }

        public static BoletoSemParcelaRecebimentoBoleto Criar(Parcela parcelaAlterada, Boleto boleto)
        {
            return new BoletoSemParcelaRecebimentoBoleto(parcelaAlterada, boleto);
        }
    }
}
