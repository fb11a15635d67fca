/*
 * Text field that also carries a Mascara string given at construction. ObterDto is inherited
 * unchanged, so the mask is not sent in the DTO.
 */
namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos
{
    public abstract class CampoTextoMascara : CampoTexto
    {
        protected CampoTextoMascara(int codigo, string descricao, string mascara) : base(codigo, descricao)
        {
            Mascara = mascara;
        }

        public string Mascara
        {
            get { return GetProperty(() => Mascara); }
            set { SetProperty(() => Mascara, value); }
        }
    }
}
