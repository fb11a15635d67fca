/*
 * Custom type bound to a module: it runs the base validation and setup, then requires and stores a
 * positive module code.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using Resources = MelriRa.Domain.Main.Resources;


namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado
{
    public class TipoPersonalizadoModulo : TipoPersonalizado
    {
        #region Constructors

        public TipoPersonalizadoModulo()
        {
        }

        public TipoPersonalizadoModulo(string descricao, int codigoTipoValor, int codigoModulo,
            bool ativo, TimeSpan versao, MongoDB.Bson.ObjectId id)
            : base(descricao, codigoTipoValor, ativo, versao, id)
        {
            // A module code of 0 or below is rejected, so this subclass never keeps the base's "no
            // module" value of 0.
            AssertionConcern.AssertArgumentRange(codigoModulo, 1, int.MaxValue,
                string.Format(Resources.Messages.exception_Invalido, nameof(CodigoModulo), this.GetType().Name));

            // Overwrites the 0 assigned by the base constructor.
            CodigoModulo = codigoModulo;
        }
        #endregion
    }
}
