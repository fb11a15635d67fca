/*
 * Parameterless Confirmacao subtype that always passes zero as its single base constructor
 * argument.
 */
namespace TalriBex.Framework.Models.FarmaciasPopulares.Objects {
    public class ConfirmacaoNull : Confirmacao {
        public ConfirmacaoNull() : base(0L) {
        }
    }
}
