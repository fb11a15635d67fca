/*
 * Models a contract status as a wrapper around a status type with code, description and colour;
 * both classes have null-object subclasses that answer zero or empty values.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.GestaoContratos
{
    [KnownType(typeof(StatusContratoDtoNull))]
    public class StatusContratoDto
    {       
        public virtual TipoStatusContratoDto TipoStatusContrato { get; set; } = new TipoStatusContratoDtoNull();
    }

    public class StatusContratoDtoNull : StatusContratoDto
    {       
        /// <summary>
        /// Builds a new TipoStatusContratoDtoNull on every read, so two reads never return the same
        /// instance.
        /// </summary>
        public override TipoStatusContratoDto TipoStatusContrato => new TipoStatusContratoDtoNull();
    }

    [KnownType(typeof(TipoStatusContratoDtoNull))]
    public class TipoStatusContratoDto
    {
        public virtual int Codigo { get; set; } = 0;

        public virtual string Descricao { get; set; } = string.Empty;

        public virtual string Cor { get; set; } = string.Empty;

        /// <summary>
        /// Uses ToUpper with the current culture; it gives an empty string on the Null subclass and
        /// throws if Descricao was set to null.
        /// </summary>
        public string DescricaoUpperCase => Descricao.ToUpper();
    }
    
    public class TipoStatusContratoDtoNull : TipoStatusContratoDto
    {
        public override int Codigo => 0;

        public override string Descricao => string.Empty;

        public override string Cor => string.Empty;
    }
}
