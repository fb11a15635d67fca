/*
 * Holds a shift's opening data (time, starting balance, note and a mobile flag), created through
 * Criar, which forwards to the private constructor; the public parameterless constructor leaves
 * every property at its default.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos{
    
    public class TurnoAbertura{
        public virtual DateTime DataHora{get; protected set;}
        public virtual decimal SaldoInicial{get; protected set;}
        public virtual string Observacao{get; protected set;}
        public virtual bool IsMobile{get; protected set;}
        public static TurnoAbertura Criar(DateTime dataHora, decimal saldoInicial, bool isMobile, string observacao){
            return new TurnoAbertura(dataHora, saldoInicial, isMobile, observacao);
        }

        private TurnoAbertura(DateTime dataHora, decimal saldoInicial, bool isMobile, string observacao){
            // An unset time, such as default(DateTime), is replaced by the local current time.
            this.DataHora = dataHora == DateTime.MinValue ? DateTime.Now : dataHora;
            this.SaldoInicial = saldoInicial;
            this.IsMobile = isMobile;
            this.Observacao = observacao;
        }

        public TurnoAbertura(){
        }
    }
}
