/*
 * Builds a domain telephone of the requested subtype T from the model telephone, returning
 * default(T), which is null, when the source is the TelefoneNull object.
 */
using TalriBex.Framework.Helpers;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class TelefoneProjection
    {
        public static T Morfar<T>(this Models.Cadastros.Pessoas.Objects.Telefone telefone) where T : Telefone
        {
            // Criar<T> builds the concrete subtype, and the number, extension, carrier and contact
            // are copied unchanged.
            return telefone.Is<Models.Cadastros.Pessoas.Objects.TelefoneNull>()
                ? default(T)
                : FluentFactory<TelefoneFactory>.Init()
                    .SetarNumero(telefone.Numero)
                    .SetarRamal(telefone.Ramal)
                    .SetarOperadora(telefone.Operadora)
                    .SetarContato(telefone.Contato)
                    .Criar<T>();
        }
    }
}
