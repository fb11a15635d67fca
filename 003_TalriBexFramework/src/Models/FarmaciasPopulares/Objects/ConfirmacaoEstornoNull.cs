/*
 * Parameterless ConfirmacaoEstorno subtype that passes empty strings as all three base constructor
 * arguments.
 */
namespace TalriBex.Framework.Models.FarmaciasPopulares.Objects {
    public class ConfirmacaoEstornoNull : ConfirmacaoEstorno {
        public ConfirmacaoEstornoNull() : base(string.Empty, string.Empty, string.Empty) {
        }
    }
}
