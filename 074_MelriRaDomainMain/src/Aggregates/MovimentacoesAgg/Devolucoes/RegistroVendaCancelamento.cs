/*
 * Holds the date and time of a sale cancellation and the user name linked to it. Criar returns an
 * instance with default values. ComDataHora and ComNomeUsuario set their value on that same
 * instance and return it, so they can be chained and no copy is made.
 */
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes
{
    public class RegistroVendaCancelamento
    {
        /// <summary>
        /// Stays DateTime.MinValue until ComDataHora is called, since Criar sets nothing.
        /// </summary>
        private DateTime dataHora;
        private string nomeUsuario;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RegistroVendaCancelamento()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RegistroVendaCancelamento(DateTime dataHora, string nomeUsuario)
        {
            // The parameterised constructor goes through the Com methods instead of assigning
            // fields, so any override of them in a subclass also runs during construction.
            ComDataHora(dataHora);
            ComNomeUsuario(nomeUsuario);
        }
        public virtual DateTime DataHora { get { return dataHora; } protected set { dataHora = value; } }
        public virtual string NomeUsuario { get { return nomeUsuario; } protected set { nomeUsuario = value; } }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RegistroVendaCancelamento Criar()
        {
            return new RegistroVendaCancelamento();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RegistroVendaCancelamento ComDataHora(DateTime dataHora)
        {
            DataHora = dataHora;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RegistroVendaCancelamento ComNomeUsuario(string nomeUsuario)
        {
            NomeUsuario = nomeUsuario;
            return this;
        }
    }
}
