/*
 * Holds one integer setting on the Inteiro base; the int constructor supplies the count with a
 * fixed label covering several document types, the empty one uses the base default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class NumeroViasSuprimentoSangria : Inteiro
    {
        public NumeroViasSuprimentoSangria(int valor) : base(valor, "Número de vias à imprimir para Suprimento e Sangria (NFC-e, SAT, MF-e e Registro de venda)")
        {
        }

        public NumeroViasSuprimentoSangria()
        {
            SetValorPadrao(this);
        }
    }
}
