/*
 * Base for one input step: a first-line prompt, the last accepted entry in SegundaLinha, and flags
 * for the main step and for whether key input is read. Subclasses override SetarSegundaLinha to
 * validate the entry.
 */
namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public abstract class MtPasso
    {
        public abstract string PrimeiraLinha{ get; }
        public string SegundaLinha { get; protected set; }

        public virtual void SetarSegundaLinha(string dado)
        {
            this.SegundaLinha = dado;
        }

        public virtual void Reset()
        {
            this.SegundaLinha = string.Empty;
        }
        public virtual bool PassoPrincipal { get; } = false;
        public virtual bool PermiteIteracao => true;
    }
}
