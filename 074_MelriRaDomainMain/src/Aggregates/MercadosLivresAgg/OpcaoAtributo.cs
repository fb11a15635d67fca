/*
 * Builds an attribute option with an id and a value through a fluent chain. Criar gives an empty
 * instance, and each Com method sets its field on the current instance and then returns a fresh
 * copy made by Build.
 */
namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    public class OpcaoAtributo
    {
        public virtual string Id { get; protected set; }
        public virtual string Valor { get; protected set; }

        private OpcaoAtributo() { }
        private OpcaoAtributo(string id, string valor)
        {
            Id = id;
            Valor = valor;
        }

        protected virtual OpcaoAtributo Build()
        {
            OpcaoAtributo atributo = new OpcaoAtributo(Id, Valor);

            return atributo;
        }

        public static OpcaoAtributo Criar()
        {
            OpcaoAtributo atributo = new OpcaoAtributo();

            return atributo;
        }
    
        /// <summary>
        /// The field is set before Build copies it, so the receiver changes as well as the returned
        /// copy.
        /// </summary>
        public virtual OpcaoAtributo ComId(string id)
        {
            Id = id;

            return Build();
        }

        public virtual OpcaoAtributo ComValor(string valor)
        {
            Valor = valor;

            return Build();
        }
    }
}
