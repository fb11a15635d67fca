/*
 * Records who credited a return and when: Criar gives an empty instance, and ComNomeUsuario stores
 * a name and returns a fresh copy stamped with the local time of that call.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes
{
    public class CreditoDevolucao
    {
        public virtual string NomeUsuario { get; protected set; }
        public virtual DateTime DataHora { get; protected set; }

        private CreditoDevolucao()
        {
            
        }

        private CreditoDevolucao(string nomeusuario)
        {
            this.NomeUsuario = nomeusuario;
            this.DataHora = DateTime.Now;
        }

        /// <summary>
        /// Copies only the name, because DataHora is taken anew from DateTime.Now, so a copy never
        /// keeps the receiver's time, which stays DateTime.MinValue after Criar.
        /// </summary>
        protected virtual CreditoDevolucao Build()
        {
            return new CreditoDevolucao(this.NomeUsuario);
        }

        public static CreditoDevolucao Criar()
        {
            return new CreditoDevolucao();
        }

        public virtual CreditoDevolucao ComNomeUsuario(string nomeusuario)
        {
            this.NomeUsuario = nomeusuario;
            return this.Build();
        }
    }
}
