/*
 * Lets a J register record linked to a movement have its cancellation indicator changed.
 * Afterwards it renews the PAF key hash, but only when the key was valid before the change.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf
{
    public class RegistroJ : RegistroPafEcf
    {
        #region Propriedades

        //Referência a Movimentação
        [Index("MovimentacaoReferencia")]
        public virtual MongoDB.Bson.ObjectId MovimentacaoReferencia { get; protected set; }

        #endregion //Propriedades

        #region Métodos

        public virtual RegistroJ AtualizarIndicadorCancelamento(IndicadorDeCancelamento indicadorDeCancelamento)
        {
            bool chavePafValida = this.ChavePafValida;
            IRegistroJ1PafEcf registroJ1PafEcf = this.Registro as IRegistroJ1PafEcf;

            // Payloads that are not a J1 register return the record untouched, and its hash is
            // left as it was.
            if (HelperObject.IsNull(registroJ1PafEcf))
                return this;

            registroJ1PafEcf.IndicadorCancelamento = indicadorDeCancelamento;

            // The hash is computed after the indicator is assigned, so it includes the new
            // cancellation state.
            if (chavePafValida)
                this.Hash = new ChavePaf<RegistroPafEcf, ChavePafRegistroLayout>(this).Hash;

            return this;
        }

        #endregion Métodos
    }
}
