/*
 * Holds one custom field's value next to the TipoPersonalizado that describes it, and gives every
 * member a non-null default so callers can read it without null checks. HasValue uses the type's
 * flags to choose which typed slot counts. ToText prints ValorParaImpressao, which must be set
 * separately from the typed values.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado
{
    [KnownType(typeof(CampoPersonalizadoDtoNull))]
    public class CampoPersonalizadoDto
    {
        public virtual TipoPersonalizadoDto TipoPersonalizado { get; set; } = new TipoPersonalizadoDtoNull();
        public virtual string ValorTexto { get; set; } = string.Empty;
        public virtual int ValorInteiro { get; set; } = default(int);
        public virtual decimal ValorNumerico { get; set; } = 0M;
        public virtual DateTime ValorDataHora { get; set; } = DateTime.MinValue;
        public virtual bool ValorBooleano { get; set; } = default(bool);
        public bool HasValue
        {
            get
            {
                // && binds tighter than ||, so date and text fields need a non-default value to
                // count as set. Integer, numeric and boolean fields count as set even at 0 or
                // false, and a type with no flag set yields false.
                if (TipoPersonalizado.IsDataHora && ValorDataHora != DateTime.MinValue
                    || TipoPersonalizado.IsInteiro
                    || TipoPersonalizado.IsNumerico
                    || TipoPersonalizado.IsBooleano
                    || TipoPersonalizado.IsTexto && !string.IsNullOrWhiteSpace(ValorTexto))
                {
                    return true;
                }

                return false;
            }
        }
        public virtual string ValorParaImpressao { get; set; } = string.Empty;
        public virtual bool ExibirImpressao { get; set; } = true;
        public virtual string ToText => $"{TipoPersonalizado.Descricao}: {ValorParaImpressao}";
    }
}
