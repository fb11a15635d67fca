/*
 * Adicao holds one numbered entry with a sequence, manufacturer code, discount value and drawback
 * number. Its constructor checks numero and sequencia against the range 1 to 999 and
 * codigoFabricante against a length of 1 to 60. It then stores all five values in virtual
 * properties with protected setters. ValorDesconto and NumeroDrawback are stored without any
 * check.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes
{
    public class Adicao
    {
        public Adicao(int numero, int sequencia, string codigoFabricante, decimal valorDesconto, string numeroDrawback)
        {
            // Each message is built from the parameter name and GetType().Name, so a subclass
            // reports its own runtime type name rather than Adicao.
            AssertionConcern.AssertArgumentRange(numero, 1, 999, string.Format(Messages.exception_Invalido, "numero", GetType().Name));
            AssertionConcern.AssertArgumentRange(sequencia, 1, 999, string.Format(Messages.exception_Invalido, "sequencia", GetType().Name));
            AssertionConcern.AssertArgumentLength(codigoFabricante, 1, 60, string.Format(Messages.exception_Invalido, "codigoFabricante", GetType().Name));

            Numero = numero;
            Sequencia = sequencia;
            CodigoFabricante = codigoFabricante;
            ValorDesconto = valorDesconto;
            NumeroDrawback = numeroDrawback;
        }

        public virtual int Numero { get; protected set; }
        public virtual int Sequencia { get; protected set; }
        public virtual string CodigoFabricante { get; protected set; }
        public virtual decimal ValorDesconto { get; protected set; }
        public virtual string NumeroDrawback { get; protected set; }

        /// <summary>
        /// This constructor runs none of the checks, so it leaves Numero and Sequencia at 0 and the
        /// strings null.
        /// </summary>
        public Adicao() { }
    }
}
