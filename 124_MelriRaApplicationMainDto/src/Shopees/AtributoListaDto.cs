/*
 * Attribute with one chosen option out of Opcoes; both the choice and the option list start as
 * empty placeholders rather than null.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Shopees
{
    public class AtributoListaDto : AtributoDto
    {
        AtributoOpcaoDto _opcaoSelecionada = new AtributoOpcaoDto();
        IEnumerable<AtributoOpcaoDto> _opcoes = Enumerable.Empty<AtributoOpcaoDto>();

        public AtributoOpcaoDto OpcaoSelecionada
        {
            get { return _opcaoSelecionada; }
            set { _opcaoSelecionada = value; }
        }

        public IEnumerable<AtributoOpcaoDto> Opcoes
        {
            get { return _opcoes; }
            set { _opcoes = value; }
        }

        /// <summary>
        /// Reads through OpcaoSelecionada on every call, so assigning null to OpcaoSelecionada
        /// makes this getter throw NullReferenceException.
        /// </summary>
        public override string ValueId
        {
            get { return OpcaoSelecionada.Id; }
        }
    }
}
