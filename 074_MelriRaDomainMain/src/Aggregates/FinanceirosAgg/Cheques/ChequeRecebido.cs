/*
 * Represents a received cheque, which can also be passed on. Repassar records a
 * HistoricoChequeRepassado and sets Situacao to Repassado. The Repassado property reads back the
 * date of the last such entry in HistoricosCheque.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques
{
    public class ChequeRecebido : Cheque
    {
        public ChequeRecebido(Banco banco, string agencia, string conta, string numero, decimal valor,
            DateTime emissao, DateTime preDatado, string nomeUsuario, PessoaCheque emissorCheque,
            PessoaChequeReferencia empresaReferencia, PessoaChequeReferencia pessoaReferencia,
            IEnumerable<ObjectId> parcelasReferencia, string observacao, bool ativo, TimeSpan versao,
            ObjectId id) : base(banco, agencia, conta, numero, valor, emissao, preDatado, nomeUsuario, emissorCheque
        , empresaReferencia, pessoaReferencia, parcelasReferencia, observacao, ativo, versao, id)
        {
            // Same rule as for an issued cheque: a PreDatado of MinValue gives Recebido, and any
            // other date gives PreDatado.
            Situacao = PreDatado.Equals(System.DateTime.MinValue) ? SituacaoCheque.Recebido : SituacaoCheque.PreDatado;
        }

        public ChequeRecebido()
        {
        }


        public virtual DateTime Repassado
        {
            get
            {
                // LastOrDefault picks the repassado entry that comes last in HistoricosCheque. If
                // there is none, MinValue is returned to mean the cheque was never passed on.
                var repassado = HistoricosCheque.LastOrDefault(x => x is HistoricoChequeRepassado);

                return repassado == null ? System.DateTime.MinValue : repassado.Data;
            }
        }

        /// <summary>
        /// Situacao is overwritten whatever its current value. The same instance is returned so
        /// calls can chain.
        /// </summary>
        public virtual Cheque Repassar(DateTime dataRepasse, string observacao, string nomeUsuario)
        {
            var historico = new HistoricoChequeRepassado(dataRepasse, observacao, nomeUsuario);
            Situacao = SituacaoCheque.Repassado;

            AdicionarHistoricoCheque(historico);
            return this;
        }
    }
}
