/*
 * Runs the base visitor's Visit first and, when the visited object is an EnderecoExterior, also
 * keeps its country and postal code.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos
{
    public class EnderecoExteriorVisitor : EnderecoVisitor
    {
        #region Auto Properties
        public virtual Pais Pais { get; protected set; }
        public virtual string CodigoPostal { get; protected set; }
        #endregion

        public override void Visit(object objeto)
        {
            base.Visit(objeto);

            var enderecoExterior = objeto as EnderecoExterior;

            // For any other object, the two properties keep whatever values they held before this
            // call.
            if (enderecoExterior != null)
            {
                this.Pais = enderecoExterior.Pais;
                this.CodigoPostal = enderecoExterior.CodigoPostal;
            }
        }
    }
}
