namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using System.Collections.Generic;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.File;

    /// <summary>
    /// Registro que tem as observações do lançamento Fiscal (Informações complementares à NF)
    /// </summary>
    public class RegistroC195Default : Registro, IRegistroC195
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public RegistroC195Default()
        {
            // The child list starts empty, so AdicionarRegistroC197 and Contador can use it
            // without null checks. This holds unless a caller sets the list to null.
            this.RegistroC197 = new List<IRegistroC197>();
        }

        public override string REG 
        { 
            get
            { 
                return "C195"; 
            } 
        }


        /// <summary>
        /// Campo 02 - Código da observação do lançamento fiscal
        /// Obrigatório (1-0-1)
        /// Formato: N
        /// Tamanho: 6
        /// </summary>
        public virtual int COD_OBS { get; set; }

        /// <summary>
        /// Campo 03 - Texto livre e/ou código correspondente à observação do lançamento fiscal conforme tabela publicada pela SEFAZ.
        /// Obrigatório (1-0-1)
        /// Formato: C
        /// </summary>
        public virtual string TXT_COMPL { get; set; }

        /// <summary>
        /// Lista de registros filhos
        /// </summary>
        public List<IRegistroC197> RegistroC197 { get; set; }

        /// <summary>
        /// Cria uma instância de IRegistroC197
        /// </summary>
        public IRegistroC197 CriarRegistroC197()
        {
            // The new C197 is not attached to this record. The caller must pass it to
            // AdicionarRegistroC197, or it will be neither written nor counted.
            return new RegistroC197Default();
        }

        /// <summary>
        /// Adiciona um registro na lista RegistroC197
        /// </summary>
        public void AdicionarRegistroC197(IRegistroC197 registroC197)
        {
            RegistroC197.Add(registroC197);
        }

        /// <summary>
        /// Layout do arquivo
        /// </summary>
        /// <returns>Resultado no layout da Sefaz</returns>
        public override string Layout()
        {
            // Accents and non-printable characters are removed from the free text before it is
            // written, so the delimited line stays printable.
            string txtComplemento = HelperString.RemoverCaracteresNaoImprimiveis(HelperString.RemoverAcentos(this.TXT_COMPL, false));

            return (string.Empty
                 + Formatos.FormatarAlfanumericoSpedFiscal(this.REG, 4, true, true)
                 + Formatos.FormatarAlfanumericoSpedFiscal(this.COD_OBS, 6)
                 + Formatos.FormatarAlfanumericoSpedFiscal(txtComplemento, 0, true, true)
                 + Formatos.Delimitador).Trim();
        }

        /// <summary>
        /// Conta a quantidade de registros que existe nesse registro e seus filhos
        /// </summary>
        public override int Contador
        {
            get
            {
                // The count includes this record plus every attached C197. A null list counts as
                // zero children.
                return base.Contador + (this.RegistroC197 == null ? 0 : this.RegistroC197.Sum(r => r.Contador));
            }
        }
    }
}
