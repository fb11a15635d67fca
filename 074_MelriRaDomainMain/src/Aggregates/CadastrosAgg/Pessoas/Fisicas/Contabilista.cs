/*
 * Holds an accountant's CRC, an accounting-office CNPJ and a panel permission flag behind
 * protected setters. The full constructor asserts the CRC is not null and passes the CNPJ through
 * IsEmptyUseNull before storing it.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class Contabilista
    {
        // Properties
        public virtual CRC Crc { get; protected set; }
        public virtual string CnpjContabilidade { get; protected set; }
        public virtual bool PermitirPainelZenrizoContabil { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Contabilista()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Contabilista(CRC crc, string cnpjContabilidade, bool permitirPainelZenrizoContabil)
        {
            // Only the CRC is asserted here; the CNPJ and the flag are accepted without checks.
            AssertionConcern.AssertArgumentNotNull(crc, string.Format(Messages.exception_Invalido, nameof(Crc), GetType().Name));

            Crc = crc;
            // Calls a method on cnpjContabilidade, so the value reaches IsEmptyUseNull before it
            // is stored.
            CnpjContabilidade = cnpjContabilidade.IsEmptyUseNull();
            PermitirPainelZenrizoContabil = permitirPainelZenrizoContabil;
        }
    }

}
