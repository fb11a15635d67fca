/*
 * Null-object TributacaoFederalDto: empty description and id, inactive, DateTime.MinValue and zero
 * version. It returns fresh TributacaoIpiDtoNull and TributacaoPisCofinsDtoNull groups on every
 * read, so a missing record can be followed down to its IPIDtoNull and PISCOFINSDtoNull leaves
 * without null checks.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal
{
    public class TributacaoFederalDtoNull : TributacaoFederalDto
    {
        public override string Descricao => string.Empty;

        public override string Id => string.Empty;

        public override bool Ativo => false;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override TimeSpan Versao => TimeSpan.Zero;

        public override TributacaoIpiDto TributacaoIpi => new TributacaoIpiDtoNull();

        public override TributacaoPisCofinsDto TributacaoPisCofins => new TributacaoPisCofinsDtoNull();
    }
}
