/*
 * Represents an S-type PAF-ECF register for one item of a table or account. It can match itself
 * against registers already stored and compute its line total from the S3 data it wraps.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf
{
    public class RegistroItemMesaConta : RegistroS
    {
        #region Propriedades Obrigatorias

        public virtual ObjectId ItemMesaContaReferencia { get; protected set; }

        #endregion

        /// <summary>
        /// Picks the first stored RegistroItemMesaConta with the same ItemMesaContaReferencia. If
        /// none matches it returns null. Otherwise it takes over that register's Id, and also its
        /// Hash when ChavePafValida is false, then returns this instance.
        /// </summary>
        public override RegistroS Atualizar(IEnumerable<RegistroS> registroSBase)
        {
            var itemConta =
                registroSBase.OfType<RegistroItemMesaConta>()
                    .ToListEmptyWhenNull()
                    .FirstOrDefault(a => a.ItemMesaContaReferencia == ItemMesaContaReferencia);

            if(itemConta.IsNull())
                return null;

            Id = itemConta.Id;

            if(!itemConta.ChavePafValida)
                Hash = itemConta.Hash;

            return this;
        }

        public RegistroItemMesaConta() { }

        public virtual decimal ValorTotal
        {
            get
            {
                // A cancelled S3 gives zero. Otherwise, for example, Quantidade 3 times
                // ValorUnitario 1.999 gives 5.997, which is then passed through
                // TruncarDuasCasasDecimais.
                return !Registro.To<RegistroS3>().Cancelado
                               ? (Registro.To<RegistroS3>().Quantidade*Registro.To<RegistroS3>().ValorUnitario)
                                     .TruncarDuasCasasDecimais()
                               : decimal.Zero;
            }
        }
    }
}
