/*
 * Boolean setting for filling the recipient's phone and e-mail on the NF-e, passed to Boleano with
 * a fixed label and false by default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class PreencherTelefoneEEmailDestinatarioNfe : Boleano
    {
        public PreencherTelefoneEEmailDestinatarioNfe(bool valor)
            : base(valor, "Preencher o telefone e o e-mail do destinatário na NF-e")
        { }

        public PreencherTelefoneEEmailDestinatarioNfe()
            : this(false)
        { }
    }
}
