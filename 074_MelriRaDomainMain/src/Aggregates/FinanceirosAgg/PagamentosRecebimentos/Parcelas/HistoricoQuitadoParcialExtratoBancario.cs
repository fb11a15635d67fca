/*
 * Represents a partial settlement produced by a bank statement import. On top of the base
 * settlement data, it keeps the original pending installment's Id and stores the settlement's
 * remaining amount in Valor.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    using MelriRa.Infrastructure.Crosscutting.Enum.Financeiros;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.TipoHistorico;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
    using Servicos.Abstractions.FinanceirosAgg.ParcelasService;
    using Servicos.Abstractions;
    using MongoDB.Bson;
    using VO;

    public class HistoricoQuitadoParcialExtratoBancario : HistoricoQuitado, IHistoricoQuitadoParcial
    {
        public HistoricoQuitadoParcialExtratoBancario(HistoricoPendente parcelaPendenteOriginal, QuitacaoParcelas quitacao, decimal valorQuitado) : base(parcelaPendenteOriginal, quitacao) 
        {
            // This links the partial entry back to the installment it was split from.
            this.ParcelaOriginalReferencia = parcelaPendenteOriginal.IdParcela;
            // This runs after the base constructor, so it replaces any Valor set there. For
            // example, a settlement reporting a remainder of 40 gives Valor 40.
            this.Valor = quitacao.ValorRemanescente;
        }

        public HistoricoQuitadoParcialExtratoBancario()
        {
            this.BuildMapping(this);
        }

        /// <summary>
        /// The protected setter blocks outside writes. The parameterless constructor leaves this at
        /// default(ObjectId).
        /// </summary>
        public virtual ObjectId ParcelaOriginalReferencia
        {
            get;
            protected set;
        }

        public override string ToHistorico
        {
            get { return string.Format("Quitado através de importação de extrato bancário - {0:g} - Usuário: {1}. ", this.Data, this.NomeUsuario); }
        }
    }
}
