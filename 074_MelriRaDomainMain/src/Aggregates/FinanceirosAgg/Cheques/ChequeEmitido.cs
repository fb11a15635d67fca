/*
 * Represents a cheque the holder issued. Every constructor argument goes straight to the Cheque
 * base, and the starting Situacao then depends on whether a post-dated date was given.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques
{
    public class ChequeEmitido : Cheque
    {
        public ChequeEmitido(Banco banco, string agencia, string conta, string numero, decimal valor,
            System.DateTime emissao, System.DateTime preDatado, string nomeUsuario, PessoaCheque emissorCheque,
            PessoaChequeReferencia empresaReferencia, PessoaChequeReferencia pessoaReferencia,
            IEnumerable<ObjectId> parcelasReferencia, string observacao, bool ativo, System.TimeSpan versao,
            ObjectId id) : base(banco, agencia, conta, numero, valor, emissao, preDatado, nomeUsuario, emissorCheque,
            empresaReferencia, pessoaReferencia, parcelasReferencia, observacao, ativo, versao, id)
        {
            // DateTime.MinValue in PreDatado means there is no post-dated date. For example,
            // PreDatado = MinValue gives Emitido, and any other date gives PreDatado. This line
            // runs after the base constructor has finished.
            Situacao = PreDatado.Equals(System.DateTime.MinValue) ? SituacaoCheque.Emitido : SituacaoCheque.PreDatado;
        }

        /// <summary>
        /// This constructor assigns no Situacao of its own.
        /// </summary>
        public ChequeEmitido()
        {
        }
    }
}
