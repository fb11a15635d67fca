/*
 * Models a custom field that pairs a value of CLR type T with its TipoPersonalizado and a flag for
 * showing it on print. TTipoValor names the matching ITipoValor descriptor. Setters are protected,
 * so only this class and its subclasses assign the state.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.TiposValor;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado
{
    [ObjectTypeName("CampoPersonalizado")]
    public partial class CampoPersonalizado<T, TTipoValor> : ICampoPersonalizado
        where TTipoValor : ITipoValor, new()
    {
        #region Members

        private readonly string _valorParaImpressao;

        #endregion

        #region Constructors

        public CampoPersonalizado()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Custom type this field is an instance of. It supplies the description and value kind.
        /// </summary>
        public virtual TipoPersonalizado TipoPersonalizado
        {
            get;
            protected set;
        }

        public virtual bool ExibirImpressao
        {
            get;
            protected set;
        }

        /// <summary>
        /// Raw typed value. The printable text is derived from it by the overrides of
        /// ValorParaImpressao.
        /// </summary>
        public virtual T Valor
        {
            get;
            protected set;
        }

        /// <summary>
        /// Base version returns the backing field. The boolean and date-time subclasses override it
        /// to format Valor instead.
        /// </summary>
        public virtual string ValorParaImpressao
        {
            get { return _valorParaImpressao; }
        }
        #endregion
    }


}
