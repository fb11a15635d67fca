/*
 * Pairs one person with a list of their animals and exposes that person's WhatsApp contact number,
 * giving null when no person was passed in.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using System.Collections.Generic;

namespace Servidor.Infra.Model
{
    public class AnimaisPessoa
    {
        public AnimaisPessoa(Pessoa pessoa, IList<Animal> animais)
        {
            Pessoa = pessoa;
            Animais = animais;
        }

        public Pessoa Pessoa { get; }
        public IList<Animal> Animais { get; }

        public string ObterNumeroContato()
        {
            return Pessoa?.ObterNumeroContatoWhatsApp();
        }
    }
}
