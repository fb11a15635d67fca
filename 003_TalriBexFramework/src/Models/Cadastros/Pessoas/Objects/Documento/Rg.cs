/*
 * Models an RG document whose number and state go to DocumentoDetalhe, plus a non-nullable issue
 * date and an issuing body. RgNull is the empty instance, built from empty strings and
 * DateTime.MinValue.
 */
using TalriBex.Framework.Helpers;
using System;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento
{
    public class RgNull : Rg
    {
        public RgNull() : base(string.Empty, string.Empty, DateTime.MinValue, string.Empty) { }
    }

    public class Rg : DocumentoDetalhe
    {
        public DateTime DataExpedicao { get; }
        public string OrgaoEmissor { get; }

        public Rg(string numero, string uf, DateTime? dataExpedicao, string orgaoEmissor)
            : base(numero.RetirarCaracterEspecial(), uf)
        {
            // The nullable input date is converted with ToDateTimeMinValue so the property can
            // stay a plain DateTime.
            DataExpedicao = dataExpedicao.ToDateTimeMinValue();
            OrgaoEmissor = orgaoEmissor.ToStringEmpty();
        }
    }
}
