/*
 * Specialises RegistroS for RegistroMesaConta records. Atualizar merges this instance with the
 * stored records of the same kind, and AtualizarValor recomputes the total from the item records
 * and refreshes the hash.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf
{
    public class RegistroMesaConta : RegistroS
    {
        public RegistroMesaConta(IRegistroPafEcf registro, SituacaoMesaConta situacaoMesaConta, DateTime dataMovimento
            , ObjectId empresaReferencia, ObjectId id = default(ObjectId)) 
            : base(registro, situacaoMesaConta, dataMovimento, empresaReferencia, id) { }

        public RegistroMesaConta() { }

        public override RegistroS Atualizar(IEnumerable<RegistroS> registroSBase)
        {
            // Only the first stored RegistroMesaConta is used, and records of other kinds in the
            // sequence are ignored.
            var aberturaMesa = registroSBase.OfType<RegistroMesaConta>().ToListEmptyWhenNull().FirstOrDefault();

            // With no stored match the caller gets null instead of this instance.
            if (aberturaMesa.IsNull()) return null;
            this.Id = aberturaMesa.Id;
            // When the stored record's key is invalid, its hash replaces the one computed for this
            // instance, so the invalid hash carries forward.
            if (!aberturaMesa.ChavePafValida)
                this.Hash = aberturaMesa.Hash;
            return this;
        }

        public virtual void AtualizarValor(IEnumerable<RegistroItemMesaConta> itensMesaConta)
        {
            // Validity is read before the total changes, because ChavePafValida is rebuilt from
            // the current data on each access. The hash is recomputed only if the key was valid.
            // For example, items of 10.50 and 4.50 give a total of 15.00 and a new hash.
            var chavePafValida = ChavePafValida;
            this.Registro.To<RegistroS2>().ValorTotal = itensMesaConta.Sum(x => x.ValorTotal);
            Hash = chavePafValida ? new Domain.Main.Aggregates.CadastrosAgg.ChavesPaf.ChavePaf<RegistroPafEcf,
                Domain.Main.Aggregates.CadastrosAgg.ChavesPaf.ChavePafRegistroLayout>(this).Hash : Hash;
        }
    }
}
