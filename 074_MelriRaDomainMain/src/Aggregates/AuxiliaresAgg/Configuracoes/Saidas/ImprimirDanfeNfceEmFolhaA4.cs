/*
 * Boolean setting for printing the NFC-e DANFE on A4 paper, kept by Boleano with a fixed label and
 * false by default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirDanfeNfceEmFolhaA4 : Boleano
    {
        public ImprimirDanfeNfceEmFolhaA4(bool valor)
            : base(valor, "Imprimir o DANFE da NFC-e em folha A4")
        { }

        public ImprimirDanfeNfceEmFolhaA4()
            : this(false)
        { }
    }
}
