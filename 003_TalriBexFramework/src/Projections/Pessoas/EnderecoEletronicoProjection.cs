/*
 * Converts framework electronic-address models into domain electronic-address objects whose
 * concrete type the caller picks, such as the Email, Site and MidiaSocial types used by
 * PessoaProjection. The single-item Morfar is also the selector that MorfarCollection applies to
 * each element.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class EnderecoEletronicoProjection
    {
        /// <summary>
        /// T chooses which concrete domain type the factory builds. Only the Endereco text is
        /// copied from the source.
        /// </summary>
        public static T Morfar<T>(this TalriBex.Framework.Models.Cadastros.Pessoas.Objects.EnderecoEletronico endereco)
            where T : MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.EnderecoEletronico
        {
            // When the Is<EnderecoEletronicoNull>() check succeeds, no factory call is made and
            // null is returned.
            if (!endereco.Is<EnderecoEletronicoNull>())
            {
                return FluentFactory<EnderecoEletronicoFactory>.Init()
                    .SetarEndereco(endereco.Endereco)
                    .Criar<T>();
            }

            return null;
        }

        public static IEnumerable<T> MorfarCollection<T>(this IEnumerable<TalriBex.Framework.Models.Cadastros.Pessoas.Objects.EnderecoEletronico> enderecos)
            where T : MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.EnderecoEletronico
        {
            // Select is deferred, so Morfar runs only when the result is enumerated. An item that
            // passes the null check becomes a null element; it is not dropped.
            return enderecos.Select(Morfar<T>);
        }
    }
}
