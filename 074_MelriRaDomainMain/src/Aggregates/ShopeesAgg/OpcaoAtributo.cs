/*
 * Holds one attribute option made of an id, a value and a unit, all plain strings. It uses the
 * same fluent pattern: Criar gives an empty object, and each Com method sets one field on the
 * current object and returns a new copy from Build.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.ShopeesAgg
{
    // Registro de atributo

    public class OpcaoAtributo
    {
        protected OpcaoAtributo()
        {
        }

        /// <summary>
        /// Private, so it is reached only through Build; outside code obtains instances through
        /// Criar.
        /// </summary>
        private OpcaoAtributo(
            string id,
            string valor,
            string unidade)
        {
            this.Id = id;
            this.Valor = valor;
            this.Unidade = unidade;
        }

        public virtual string Id { get; protected set; }
        public virtual string Valor { get; protected set; }
        public virtual string Unidade { get; protected set; }

        /// <summary>
        /// Passes all three fields, Id included, so the copy matches this object exactly at the
        /// moment of the call.
        /// </summary>
        protected virtual OpcaoAtributo Build()
        {
            return new OpcaoAtributo(
                Id,
                Valor,
                Unidade);
        }

        public static OpcaoAtributo Criar()
        {
            var neWobj = new OpcaoAtributo();
            return neWobj;
        }

        /// <summary>
        /// For example, Criar().ComId("a").ComValor("b") returns an object with both fields set,
        /// while the object returned by ComId keeps Id "a" and also gets Valor "b".
        /// </summary>
        public virtual OpcaoAtributo ComId(string id)
        {
            this.Id = id;
            return (OpcaoAtributo)this.Build();
        }

        public virtual OpcaoAtributo ComValor(string valor)
        {
            this.Valor = valor;
            return (OpcaoAtributo)this.Build();
        }

        public virtual OpcaoAtributo ComUnidade(string unidade)
        {
            this.Unidade = unidade;
            return (OpcaoAtributo)this.Build();
        }

    }
}
