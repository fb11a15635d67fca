/*
 * A DTO with one PIS/COFINS contribution-type string, and a Null subclass that returns an empty
 * string for it.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade
{
	[KnownType(typeof(DominioDtoNull))]
    public class DominioDto
	{
		/// <summary>
		/// No initializer, so a new DominioDto reads null here while DominioDtoNull reads empty.
		/// </summary>
		string _tipoContribuicaoPisCofins;

		public virtual string TipoContribuicaoPisCofins
        {
            get { return _tipoContribuicaoPisCofins; }
            set { _tipoContribuicaoPisCofins = value; }
        }
    }

    public class DominioDtoNull : DominioDto
    {
        public override string TipoContribuicaoPisCofins { get { return string.Empty; } }
    }
}
