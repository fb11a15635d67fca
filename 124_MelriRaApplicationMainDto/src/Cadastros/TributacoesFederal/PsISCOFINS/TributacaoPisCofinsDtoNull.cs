/*
 * Null-object TributacaoPisCofinsDto: the id, description and ObservacaoInteresseFisco read empty,
 * Ativo reads false, DataInclusao reads DateTime.MinValue and Versao reads zero. Each of the four
 * PIS/COFINS slots returns a new PISCOFINSDtoNull on every read, whose members read as zeros or
 * fixed defaults.
 */
using MelriRa.Infrastructure.Crosscutting;
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS
{
    public class TributacaoPisCofinsDtoNull : TributacaoPisCofinsDto
    {
        public override string Id => string.Empty;

        public override bool Ativo => false;

        public override string ObservacaoInteresseFisco => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override TimeSpan Versao => TimeSpan.Zero;

        public override string Descricao => string.Empty;

        public override PISCOFINSDto PISEntrada => new PISCOFINSDtoNull();

        public override PISCOFINSDto COFINSEntrada => new PISCOFINSDtoNull();

        public override PISCOFINSDto PISSaida => new PISCOFINSDtoNull();

        public override PISCOFINSDto COFINSSaida => new PISCOFINSDtoNull();
    }
}
