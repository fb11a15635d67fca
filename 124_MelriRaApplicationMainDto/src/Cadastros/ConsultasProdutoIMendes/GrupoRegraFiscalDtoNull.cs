/*
 * Null-object fiscal rule group: each property is overridden getter-only to return zero, an empty
 * string, or a newly allocated empty object or list. Setting a property still reaches the base
 * setter, but reads keep returning these fixed values.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes
{
    public class GrupoRegraFiscalDtoNull : GrupoRegraFiscalDto
    {
        public override int Codigo => 0;

        public override string Ncm => string.Empty;

        public override string Cest => string.Empty;

        public override string Lista => string.Empty;

        public override string Tipo => string.Empty;

        public override string CodigoAnp => string.Empty;

        public override PisCofinsRegraFiscalDto PisCofins => new PisCofinsRegraFiscalDto();

        public override IpiRegraFiscalDto Ipi => new IpiRegraFiscalDto();

        /// <summary>
        /// Each read builds a new list, so items added to it are lost on the next read.
        /// </summary>
        public override IList<RegraDto> Regras => new List<RegraDto>();

        public override IList<string> Produtos => new List<string>();

        public override IList<string> CodIMendes => new List<string>();
    }
}
