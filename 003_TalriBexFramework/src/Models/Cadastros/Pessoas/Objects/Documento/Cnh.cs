/*
 * Driver's-licence document built on DocumentoDetalhe. The number goes through
 * RetirarCaracterEspecial before the base normalisation, and each remaining field passes through
 * ToStringEmpty or ToDateTimeOrMinValue.
 */
using System;
using TalriBex.Framework.Helpers;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento
{
    public class Cnh : DocumentoDetalhe
    {
        public string Categoria { get; }
        public DateTime DataExpedicao { get; }
        public DateTime DataValidade { get; }
        public string OrgaoEmissor { get; }
        public string Serie { get; }

        public Cnh(string numero, string uf, string categoria, DateTime? dataExpedicao, DateTime? dataValidade,
            string orgaoEmissor, string serie)
            : base(numero.RetirarCaracterEspecial(), uf)
        {
            Categoria = categoria.ToStringEmpty();
            DataExpedicao = dataExpedicao.ToDateTimeOrMinValue();
            DataValidade = dataValidade.ToDateTimeOrMinValue();
            OrgaoEmissor = orgaoEmissor.ToStringEmpty();
            Serie = serie.ToStringEmpty();
        }
    }

    public class CnhNull : Cnh
    {
        /// <summary>
        /// Sets every field to empty and both dates to DateTime.MinValue, giving a licence with no
        /// data that inherits the no-op validation.
        /// </summary>
        public CnhNull() : base(string.Empty, string.Empty, string.Empty, DateTime.MinValue, DateTime.MinValue, string.Empty, string.Empty)
        {
        }
    }
}
