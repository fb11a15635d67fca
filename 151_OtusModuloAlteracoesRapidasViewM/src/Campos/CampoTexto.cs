/*
 * Free-text field: Informacao holds the text, and ObterDto sends it in a CampoTextDto under the
 * field code.
 */
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos
{
    public class CampoTexto : CampoViewModel
    {
        /// <summary>
        /// The constructor is protected, so instances come only from subclasses such as
        /// CampoTextoMascara, even though the class is not abstract.
        /// </summary>
        protected CampoTexto(int codigo, string descricao) : base(codigo, descricao)
        {
        }

        public string Informacao
        {
            get { return GetProperty(() => Informacao); }
            set { SetProperty(() => Informacao, value); }
        }

        public override CampoDto ObterDto()
        {
            return new CampoTextDto
            {
                Campo = (OpcaoCampoAlteracaoRapida)Codigo,
                Informacao = HelperString.ToStringEmptyWhenNull(Informacao)
            };
        }
    }
}
