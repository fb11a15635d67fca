/*
 * Null object for an observation: each overridden getter returns a fixed empty value; inherited
 * setters still run, but their writes never show in reads.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Observacoes
{
    public class ObservacaoDtoNull : ObservacaoDto
    {
        public override string Descricao => string.Empty;
        public override bool ObservacaoInteresseContribuinte => false;
        public override bool ObservacaoInteresseFisco => false;
        public override string Id => string.Empty;
        public override bool Ativo => false;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override TimeSpan Versao => TimeSpan.Zero;
    }
}
