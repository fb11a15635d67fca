/*
 * Extends BaseReadDb with three integer codes: mask, module and value type.
 */
using System;

namespace TalriBex.Database.Models
{
    public class TipoPersonalizadoDb : BaseReadDb
    {
        public TipoPersonalizadoDb()
        {
        }

        /// <summary>
        /// The six inherited values go to BaseReadDb first; only the three codes are set here. They
        /// have private setters, so the parameterless constructor leaves them at zero.
        /// </summary>
        public TipoPersonalizadoDb(string objectId, int identificador, DateTime dataInclusao, TimeSpan versao, bool ativo, string descricao, int codigoMascara, int codigoModulo, int codigoTipoValor) : base(objectId, identificador, dataInclusao, versao, ativo, descricao)
        {
            CodigoMascara = codigoMascara;
            CodigoModulo = codigoModulo;
            CodigoTipoValor = codigoTipoValor;
        }

        public int CodigoMascara { get; private set; }
        public int CodigoModulo { get; private set; }
        public int CodigoTipoValor { get; private set; }
    }
}
