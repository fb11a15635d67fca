/*
 * Conversion factor record filled in one call: SetarFatorConversao copies id, active flag,
 * description and factor as given, and turns the tipoFator text into a TipoFator value through the
 * StringToEnum helper.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.FatoresConversao;

namespace TalriBex.Framework.Models.Cadastros.FatoresConversao
{
    public class FatorConversao
    {
        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }
        public decimal Fator { get; private set; }
        public TipoFator TipoFator { get; private set; }

        public void SetarFatorConversao(int id, bool ativo, string descricao, decimal fator, string tipoFator)
        {
            Id = id;
            Ativo = ativo;
            Descricao = descricao;
            Fator = fator;
            // The text is converted on every call; what a text naming no TipoFator member produces
            // is decided by StringToEnum.
            TipoFator = tipoFator.StringToEnum<TipoFator>();
        }
    }
}
