/*
 * Page layout with colunas, size and four margins, changeable only from within the class or
 * subclasses. The full constructor validates columns and size before assigning anything. The
 * parameterless one leaves every property at its default.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas
{
    public class Pagina
    {
        /// <summary>
        /// Runs no checks, so a Pagina built this way has Colunas 0 and zero size.
        /// </summary>
        public Pagina()
        {
        }

        public Pagina(int colunas, decimal largura, decimal altura, decimal margemEsquerda, decimal margemDireita, decimal margemSuperior, decimal margemInferior)
            : this()
        {
            // Colunas must be at least 1. For example, 0 or -2 fails with exception_Invalido
            // formatted with the property and type names.
            AssertionConcern.AssertArgumentRange(colunas, 1, int.MaxValue, string.Format(Resources.Messages.exception_Invalido, nameof(Colunas), GetType().Name));
            AssertionConcern.AssertArgumentTrue(largura > decimal.Zero, string.Format(Resources.Messages.exception_Invalido, nameof(Largura), GetType().Name));
            AssertionConcern.AssertArgumentTrue(altura > decimal.Zero, string.Format(Resources.Messages.exception_Invalido, nameof(Altura), GetType().Name));

            Colunas = colunas;
            Largura = largura;
            Altura = altura;
            // Margins are not validated; negative values or values larger than the page are
            // accepted.
            MargemEsquerda = margemEsquerda;
            MargemDireita = margemDireita;
            MargemSuperior = margemSuperior;
            MargemInferior = margemInferior;
        }

        public virtual int Colunas { get; protected set; }
        public virtual decimal Largura { get; protected set; }
        public virtual decimal Altura { get; protected set; }
        public virtual decimal MargemEsquerda { get; protected set; }
        public virtual decimal MargemDireita { get; protected set; }
        public virtual decimal MargemSuperior { get; protected set; }
        public virtual decimal MargemInferior { get; protected set; }
    }
}
