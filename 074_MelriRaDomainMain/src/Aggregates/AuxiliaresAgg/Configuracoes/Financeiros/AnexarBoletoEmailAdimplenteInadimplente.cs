/*
 * Boolean setting on Boleano for attaching boletos, where applicable, to e-mails sent to
 * defaulting and up-to-date payers.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class AnexarBoletoEmailAdimplenteInadimplente
        : Boleano
    {
        public AnexarBoletoEmailAdimplenteInadimplente(Boolean valor)
            : base(valor, "Anexar boletos, quando for o caso, no e-mail enviado para inadimplentes/adimplentes")
        {
        }

        /// <summary>
        /// Sets no value or label itself; passes this instance to Inicializar.
        /// </summary>
        public AnexarBoletoEmailAdimplenteInadimplente()
        {
            this.Inicializar(this);
        }
    }
}
