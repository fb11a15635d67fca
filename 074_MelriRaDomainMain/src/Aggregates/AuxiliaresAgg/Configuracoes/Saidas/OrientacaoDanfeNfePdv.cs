/*
 * ComboBox setting for the point-of-sale NFe DANFE orientation.
 */
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class OrientacaoDanfeNfePdv : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.ComboBox
    {
        public OrientacaoDanfeNfePdv() : base()
        {
            // Runs after the ComboBox constructor, so Itens is whatever it set; takes the
            // ValorReferencia of the first item implementing IOrientacaoDanfeNFe, or its type's
            // default if none matches.
            this.Valor = this.Itens.Where(x => x is MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe.IOrientacaoDanfeNFe).Select(x => x.ValorReferencia).FirstOrDefault();
        }
    }
}
