/*
 * Text-file TEF variant that caps the owner's number of cards at five.
 */
namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    public class TefEcf : TefTxt
    {
        public TefEcf(Tef owner) : base(owner)
        {
            Owner = owner;
            Owner.NumeroMaximoCartoes = 5;
        }
    }
}
