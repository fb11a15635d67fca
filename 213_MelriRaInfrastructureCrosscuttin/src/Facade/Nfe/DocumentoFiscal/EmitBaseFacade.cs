using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.C01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsavel por montar os dados do emitente.
    /// </summary>
    public class EmitBaseFacade : IEmitBaseFacade
    {

        /// <summary>
        /// Construtor do EmitBaseFacade para montar os dados do emitente.
        /// </summary>
        /// <param name="cnpj">Recebe o cnpj do emitente da nota.</param>
        /// <param name="nome">Recebe o nome do emitente da nota.</param>
        /// <param name="fantasia">Recebe o nome fantasia do emitente da nota.</param>
        /// <param name="enderecoEmitente">Recebe os dados do endereco do emitente da nota.</param>
        /// <param name="ie">Recebe a inscrição estadual do emitente da nota.</param>
        /// <param name="im">Recebe a inscricao municipal do emitente da nota.</param>
        /// <param name="cnae">Recebe o cnae do emitente da nota.</param>
        /// <param name="crt">Recebe o codigo regime tributario da nota.</param>
        /// <param name="suframa">Recebe o inscricao suframa do emitente da nota</param>
        public EmitBaseFacade(string cnpj, string nome, string fantasia, IEnderEmitFacade enderecoEmitente, string ie, string im, string cnae, int crt, string suframa)
        {

            // Names are cut to 60 characters before special characters and accents are removed, so
            // the stored name can end up shorter than 60. Any field that ends up empty becomes
            // null, so it is not written to the invoice.
            Emit = new Emit
            {

                xNome = nome.LimparEspacos().CopiarTexto(0, 60).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().IsEmptyUseNull(),
                xFant = fantasia.LimparEspacos().CopiarTexto(0, 60).RemoverCaracteresEspeciaisParaNfe().RemoverAcentos().IsEmptyUseNull(),
                enderEmit = enderecoEmitente?.Obter<EnderEmit>(),
                IE = ie.ToUpper().Contains("ISENTO") ? "ISENTO" : ie.ApenasNumeros().CopiarTexto(0, 14).IsEmptyUseNull(),
                IM = im.LimparEspacos().CopiarTexto(0, 15).IsEmptyUseNull(),
                CNAE = cnae.ApenasNumeros().CopiarTexto(0, 7).IsEmptyUseNull(),
                CRT = crt,
                ISUFEmit = suframa.ApenasNumeros().IsEmptyUseNull()
            };

            // When the value returned by RemoveCaracteresAlfanumerico has exactly 11 characters,
            // the document is taken as a CPF. Any other length is stored as a CNPJ.
            if (cnpj.RemoveCaracteresAlfanumerico().Length == 11)
            {

                Emit.CPF = cnpj.ApenasNumeros().CopiarTexto(0, 14).IsEmptyUseNull();

                // Returning here means the emitter gets a CPF or a CNPJ, never both.
                return;

            }

            Emit.CNPJ = cnpj.RemoveCaracteresAlfanumerico().CopiarTexto(0, 14).IsEmptyUseNull();

        }

        /// <summary>
        /// Resgata os dados do Emit.
        /// </summary>
        protected Emit Emit { get; set; }

        /// <summary>
        /// Método para resgatar o grupo da Nota Fiscal Eletrônica criado.
        /// </summary>
        public TEmit Obter<TEmit>() where TEmit : class
        {

            // Returns null when TEmit is not a type that Emit can be cast to.
            return Emit as TEmit;

        }
    }
}
