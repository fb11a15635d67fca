/*
 * Null-object StatusDavOsCadastroDto whose getters return 0, empty strings, false,
 * DateTime.MinValue and TimeSpan.Zero regardless of assignments, including the inherited Id,
 * Ativo, DataInclusao and Versao. The two WhatsApp strings and EnviarImpressoWhatsApp are not
 * overridden, so they still return whatever is set.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros
{
    using System;

    public class StatusDavOsCadastroDtoNull : StatusDavOsCadastroDto
    {
        public override int Codigo
        {
            get { return 0; }
        }

        public override string Descricao
        {
            get { return string.Empty; }
        }

        public override string Cor
        {
            get { return string.Empty; }
        }

        public override bool Padrao
        {
            get { return false; }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override bool Ativo
        {
            get { return false; }
        }

        public override DateTime DataInclusao
        {
            get { return DateTime.MinValue; }
        }

        public override TimeSpan Versao
        {
            get { return TimeSpan.Zero; }
        }
    }
}
