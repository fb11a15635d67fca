/*
 * Holds a stored register count with a hash of it, so that a count taken later can be checked
 * against both the number and that hash.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Infrastructure.Crosscutting.Criptografia;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf
{
    public class NumeroRegistroPafEcf : EntityBase, IHash
    {
        public virtual long Numero { get; protected set; }
        public virtual string Hash { get; protected set; }

        public virtual string CalcularHash()
        {
            return MelriRa.Infrastructure.Crosscutting.Criptografia.Hash.CalcularECifrarMd5Informacao(Numero.ToString(), true);
        }

        /// <summary>
        /// Returns false at once when the counts differ. Only on equal counts is the stored Hash
        /// tested against Numero's decimal text; for example, Numero 42 with a count of 42 tests
        /// "42".
        /// </summary>
        public virtual bool Validar(long numeroRegistrosContados)
        {
            if (numeroRegistrosContados == Numero)
                return MelriRa.Infrastructure.Crosscutting.Criptografia.Hash.DecifrarETestarMd5Informacao(Numero.ToString(), Hash);

            return false;
        }
    }
}
