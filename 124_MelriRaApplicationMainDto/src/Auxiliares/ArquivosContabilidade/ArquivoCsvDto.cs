/*
 * Holds CSV file settings (a sequence of selected property entries, a separator character and a
 * header flag) and a Null subclass that returns a fixed value from every getter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade
{
	/// <summary>
	/// KnownType lets a data-contract serializer accept an ArquivoCsvDtoNull wherever ArquivoCsvDto
	/// is declared.
	/// </summary>
	[KnownType(typeof(ArquivoCsvDtoNull))]
    public class ArquivoCsvDto
    {
        private IEnumerable<PropriedadeCsvDto> _propriedadesSelecionadas = Enumerable.Empty<PropriedadeCsvDto>();
        
        public virtual IEnumerable<PropriedadeCsvDto> PropriedadesSelecionadas
        {
            get { return _propriedadesSelecionadas; }
            // Stores the value as given, so assigning null makes the getter return null instead of
            // the initial empty sequence.
            set { _propriedadesSelecionadas = value; }
        }

        public virtual char Separador { get; set; } = ';';

        public virtual bool GerarCabecalho { get; set; } = true;
    }

    public class PropriedadeCsvDto
    {
		string _identificador = string.Empty;
		string _descricao = string.Empty;
        
        public string Identificador
        {
            get { return _identificador; }
            set { _identificador = value; }
        }

        public string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        /// <summary>
        /// Plain int with default 0; no range or uniqueness check is made here.
        /// </summary>
        public int Posicao { get; set; }
    }

    public class ArquivoCsvDtoNull : ArquivoCsvDto
    {
        public override char Separador { get { return ';'; } }
        /// <summary>
        /// This differs from the base default of true. Inherited setters still store values, but
        /// these getters never read them back.
        /// </summary>
        public override bool GerarCabecalho { get { return false; } }
        public override IEnumerable<PropriedadeCsvDto> PropriedadesSelecionadas { get { return Enumerable.Empty<PropriedadeCsvDto>(); } }
    }
}
