/*
 * Holds a version number with its restrictions in get-only properties.
 */
using MelriRa.Infrastructure.Crosscutting.Right;
using System.Linq;



namespace MelriRa.Domain.Main.Constants
{
    public struct VersaoRestricao
    {
        public VersaoRestricao(long versao, params IRestricao[] restricoes)
        {
            Versao        = versao;
            // ToArray copies the params array, so later changes to the caller's array don't affect
            // this value.
            Restricoes = restricoes.ToArray();
        }

        public long Versao { get; }
        public IRestricao[] Restricoes { get; }
    }
}
