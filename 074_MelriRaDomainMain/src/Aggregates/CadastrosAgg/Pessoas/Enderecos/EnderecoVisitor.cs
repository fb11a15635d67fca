/*
 * Serves as a base visitor that copies an Endereco's street, number, complement and district into
 * its own properties for subclasses to use.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos
{
    public abstract class EnderecoVisitor : IVisitor
    {
        public virtual void Visit(Object objeto)
        {
            // Non-address input, including null, returns early, so values from an earlier visit
            // stay in place.
            var obj = objeto as Endereco;

            if (obj == null)
                return;

            Complemento = obj.Complemento;
            Logradouro = obj.Logradouro;
            Numero = obj.Numero;
            Bairro = obj.Bairro;
        }

        public virtual string Logradouro { get; protected set; }
        public virtual string Numero { get; protected set; }
        public virtual string Complemento { get; protected set; }
        public virtual string Bairro { get; protected set; }
    }
}
