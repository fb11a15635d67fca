/*
 * Attribute that allows several chosen options out of Opcoes and reports them together through
 * ValueId.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Shopees
{
    public class AtributoListaSelecionavelDto : AtributoDto
    {
        IEnumerable<AtributoOpcaoDto> _opcoes = Enumerable.Empty<AtributoOpcaoDto>();
        private IEnumerable<AtributoOpcaoDto> _opcoesSelecionadas = Enumerable.Empty<AtributoOpcaoDto>();

        public IEnumerable<AtributoOpcaoDto> Opcoes
        {
            get { return _opcoes; }
            set { _opcoes = value; }
        }

        public IEnumerable<AtributoOpcaoDto> OpcoesSelecionadas
        {
            get { return _opcoesSelecionadas; }
            set { _opcoesSelecionadas = value; }
        }

        /// <summary>
        /// Joins the Ids of OpcoesSelecionadas with commas in enumeration order: ids "3" and "7"
        /// give "3,7", a single id comes back unchanged and an empty selection gives an empty
        /// string.
        /// </summary>
        public override string ValueId
        {
            get { return string.Join(",", OpcoesSelecionadas.Select(o => o.Id)); }
        }
    }
}
