/*
 * Holds an access-key string and the issuing PessoaDto for a prior document. Both fields are
 * preset, so a fresh instance reads an empty key and a PessoaDtoNull issuer instead of null.
 */
#region Diretivas

using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using NullGuard;

#endregion

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    public class DocumentoAnteriorDto
    {
        #region Propriedades

        private string chaveAcesso = string.Empty;

        public string ChaveAcesso
        {
            get { return chaveAcesso; }
            set
            {
                chaveAcesso = value;
            }
        }

        private PessoaDto emissor = new PessoaDtoNull();

        public PessoaDto Emissor
        {
            get { return emissor; }
            set
            {
                emissor = value;
            }
        }

        #endregion
    }
}
