/*
 * Boolean setting built from a value plus its fixed description text. The parameterless
 * constructor leaves all initialisation to the base type's default constructor.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ValidarDestinatarioImportarXml : Tipos.Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidarDestinatarioImportarXml(bool valor)
            : base(valor, "Validar destinatário do XML")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidarDestinatarioImportarXml()
        {

        }
    }
}
