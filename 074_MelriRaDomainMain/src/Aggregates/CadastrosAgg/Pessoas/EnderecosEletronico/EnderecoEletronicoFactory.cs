/*
 * Builder that collects an address and a contact through chainable setters. It then creates any
 * EnderecoEletronico subclass by reflection, passing those two values as constructor arguments.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico
{
    public class EnderecoEletronicoFactory
    {
        /// <summary>
        /// These values persist between Criar calls, so a reused factory keeps its earlier
        /// settings.
        /// </summary>
        private string _endereco;
        private string _contato;

        public virtual EnderecoEletronicoFactory SetarEndereco(string endereco)
        {
            _endereco = endereco;
            return this;
        }

        public virtual EnderecoEletronicoFactory SetarContato(string contato)
        {
            _contato = contato;
            return this;
        }

        public virtual T Criar<T>() where T : EnderecoEletronico
        {
            try
            {
                // Looks up a public constructor of T that matches the two stored values.
                return (T)Activator.CreateInstance(typeof(T), _endereco, _contato);
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception that carries only the message returned by
                // HelperException.
                throw new Exception(HelperException.RetornarUltimaMensagemDaException(ex));
            }
        }
    }
}
