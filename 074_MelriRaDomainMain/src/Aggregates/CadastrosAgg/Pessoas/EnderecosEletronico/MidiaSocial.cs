/*
 * Social-media address whose validation and contact handling all happen in the EnderecoEletronico
 * constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico
{
    public class MidiaSocial : EnderecoEletronico
    {
        public MidiaSocial(string endereco, string contato)
            : base(endereco, contato)
        { }

        public MidiaSocial()
        { }
    }
}
