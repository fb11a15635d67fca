/*
 * Builder that gathers the number, contact, Operadora and Ramal through chainable setters, then
 * creates a Telefone subtype by reflection. The third constructor argument depends on the
 * requested type: Ramal for TelefoneFixo, and Operadora for any other type.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones
{
    public class TelefoneFactory
    {
        /// <summary>
        /// Fields stay set after Criar, so a reused factory carries earlier values into later
        /// objects.
        /// </summary>
        private string _numero;
        private string _operadora;
        private string _ramal;
        private string _contato;

        public virtual TelefoneFactory SetarNumero(string numero)
        {
            _numero = numero;
            return this;
        }

        public virtual TelefoneFactory SetarContato(string contato)
        {
            _contato = contato;
            return this;
        }

        public virtual TelefoneFactory SetarOperadora(string operadora)
        {
            _operadora = operadora;
            return this;
        }

        public virtual TelefoneFactory SetarRamal(string ramal)
        {
            _ramal = ramal;
            return this;
        }

        public virtual T Criar<T>() where T : Telefone
        {
            // The check compares exact types, so a subclass of TelefoneFixo takes the Operadora
            // branch.
            var isTelefoneFixo = typeof(T) == typeof(TelefoneFixo);

            try
            {
                if (isTelefoneFixo)
                    return (T)Activator.CreateInstance(typeof(T), _numero, _contato, _ramal);

                return (T)Activator.CreateInstance(typeof(T), _numero, _contato, _operadora);
            }
            catch (Exception ex)
            {
                throw new Exception(HelperException.RetornarUltimaMensagemDaException(ex));
            }
        }
    }
}
