/*
 * Extends the national address visitor so that a delivery address also yields CnpjRecebedor and
 * IeRecebedor.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos
{
    public class EnderecoNacionalEntregaVisitor : EnderecoNacionalVisitor
    {
        public override void Visit(object objeto)
        {
            var enderecoEntrega = objeto as EnderecoNacionalEntrega;
            // Base fields are filled before the type check; for other objects the two receiver
            // properties keep any earlier Visit's values.
            base.Visit(objeto);
            if (enderecoEntrega == null)
                return;
            CnpjRecebedor = enderecoEntrega.CnpjRecebedor;
            IeRecebedor = enderecoEntrega.IeRecebedor;
        }

        public virtual String CnpjRecebedor { get; protected set; }
        public virtual String IeRecebedor { get; protected set; }

    }
}
