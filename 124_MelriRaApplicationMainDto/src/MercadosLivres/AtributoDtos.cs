/*
 * Models listing attributes as a small class hierarchy in which each subtype supplies ValueName,
 * and ValueId for option-based kinds, from its own value. The base returns empty strings for both.
 * List attributes read both from the selected option, integer and text attributes expose their
 * Valor, and unit attributes join a number with the selected option's text. The KnownType
 * attributes let a data contract serializer accept the subtypes where the base type is declared.
 */
using System.Globalization;
using System.Runtime.Serialization;
using System.Linq;
using System.Collections.Generic;
using NullGuard;

namespace MelriRa.Application.Main.Dto.MercadosLivres
{
    [KnownType(typeof(AtributoBoleanoDto))]
    [KnownType(typeof(AtributoListaDto))]
    [KnownType(typeof(AtributoInteiroDto))]
    [KnownType(typeof(AtributoTextoDto))]
    public class AtributoDto
    {
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Titulo
        {
            get { return _titulo; }
            set { _titulo = value; }
        }

        public virtual string ValueName
        {
            get { return _valueName; }
        }
        
        public virtual string ValueId
        {
            get { return _valueId; }
        }

        private string _id = string.Empty;
        private string _titulo = string.Empty;
        /// <summary>
        /// These two fields are read-only and never assigned, so the base getters always yield
        /// empty strings and only overrides give ValueName or ValueId content.
        /// </summary>
        private readonly string _valueName = string.Empty;
        private readonly string _valueId = string.Empty;
    }

    [KnownType(typeof(AtributoUnidadeDto))]
    public class AtributoListaDto : AtributoDto
    {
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

        public override string ValueId
        {
            get { return OpcaoSelecionada.Id; }
        }

        public override string ValueName
        {
            get { return OpcaoSelecionada.Valor; }
        }

        /// <summary>
        /// The selected option starts as an empty option, so ValueId and ValueName read as empty
        /// strings until another option is assigned.
        /// </summary>
        private AtributoOpcaoDto _opcaoSelecionada = new AtributoOpcaoDto();
        private IEnumerable<AtributoOpcaoDto> _opcoes = Enumerable.Empty<AtributoOpcaoDto>();
    }
    
    public class AtributoInteiroDto : AtributoDto
    {
        public int Valor { get; set; }
        
        /// <summary>
        /// ValueId is not overridden here and stays empty. ValueName formats Valor with the current
        /// culture, so 42 becomes "42".
        /// </summary>
        public override string ValueName
        {
            get { return Valor.ToString(CultureInfo.CurrentCulture); }
        }
    }

    public class AtributoOpcaoDto
    {
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Valor
        {
            get { return _valor; }
            set { _valor = value; }
        }

        private string _id = string.Empty;
        private string _valor = string.Empty;
    }

    public class AtributoTextoDto : AtributoDto
    {
        public string Valor
        {
            get { return _valor; }
            set { _valor = value; }
        }

        public override string ValueName
        {
            get { return _valor; }
        }

        private string _valor = string.Empty;
    }

    public class AtributoUnidadeDto : AtributoListaDto
    {
        public decimal Valor { get; set; }

        /// <summary>
        /// Joins the number and the selected option's text with a space, so 2.5 with option "kg"
        /// gives "2.5 kg", though the decimal separator follows the current culture. ValueId is
        /// still inherited from the selected option.
        /// </summary>
        public override string ValueName
        {
            get { return $"{Valor} {OpcaoSelecionada.Valor}"; }
        }
    }
}
