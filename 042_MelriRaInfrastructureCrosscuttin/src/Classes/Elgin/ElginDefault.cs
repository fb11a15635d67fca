/*
 * Drives an Elgin cheque printer through Imprecheq.dll using a port kept only in memory.
 * ConfigurarPorta stores the string, and each native call turns it into a number through
 * ApenasNumeros and int.TryParse. ImprimirCheque checks the printer status, loads the fields one
 * at a time and then triggers printing. TratarRetornoDoComando treats only 0 as a failure.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Exceptions;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Types;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Classes.Elgin
{
    public class ElginDefault : ChequeDefault
    {
        public override void ConfigurarPorta(string porta)
        {
            Porta = porta;
        }

        public override void IniciarComunicacao()
        {
            // When TryParse fails, porta stays 0 and that number is still passed to the DLL.
            int.TryParse(Porta.ApenasNumeros(), out int porta);

            int retorno = ElginDeclaracoes.Imprecheq_Abre(porta);

            TratarRetornoDoComando(retorno);
        }

        public override void TerminarComunicacao()
        {
            int.TryParse(Porta.ApenasNumeros(), out int porta);

            int retorno = ElginDeclaracoes.Imprecheq_Fecha(porta);

            TratarRetornoDoComando(retorno);
        }

        public override void ImprimirCheque(IChequeDocumento cheque)
        {
            int.TryParse(Porta.ApenasNumeros(), out int porta);

            // Status is checked before any field is sent, so a busy or paperless printer fails
            // before the first Imprecheq_CampoCheque call.
            VerificarStatusImpressora();

            // CampoCheque ids follow the enum order: Favorecido 0, Cidade 1, CodigoBanco 2, Valor
            // 3, Data 4. Formatting matches the Bematech driver, so bank 1 goes out as "001".
            ElginDeclaracoes.Imprecheq_CampoCheque(porta, (int)CampoCheque.CodigoBanco, cheque.CodigoBanco.ToString("000"));
            ElginDeclaracoes.Imprecheq_CampoCheque(porta, (int)CampoCheque.Valor, cheque.Valor.FormatarCampoValor(2));
            ElginDeclaracoes.Imprecheq_CampoCheque(porta, (int)CampoCheque.Favorecido, cheque.Favorecido.LimparEspacos().CopiarTexto(80));
            ElginDeclaracoes.Imprecheq_CampoCheque(porta, (int)CampoCheque.Cidade, cheque.Cidade.LimparEspacos().CopiarTexto(30));
            ElginDeclaracoes.Imprecheq_CampoCheque(porta, (int)CampoCheque.Data, cheque.Data.FormatarData(FormatoData.Extenso));

            int retorno = ElginDeclaracoes.Imprecheq_ImprimeCheque(porta);

            TratarRetornoDoComando(retorno);
        }

        private void VerificarStatusImpressora()
        {
            // The operational check runs first, so a printer that is off or busy reports that
            // before any paper error.
            VerificarImpressoraOperacional();
            VerificarPapel();
        }

        private void VerificarImpressoraOperacional()
        {
            int.TryParse(Porta.ApenasNumeros(), out int porta);

            // Status query 0 must answer 1 for the printer to count as operational; any other
            // answer throws.
            if (ElginDeclaracoes.Imprecheq_Status(porta, (int) StatusImpressora.LigadoOperacional) != 1)
            {
                throw new ChequeStatusLigadoOperacionalException();
            }
        }

        private void VerificarPapel()
        {
            int.TryParse(Porta.ApenasNumeros(), out int porta);

            // Status query 2 answering 1 means there is no paper; any other answer passes.
            if (ElginDeclaracoes.Imprecheq_Status(porta, (int) StatusImpressora.SemPapel) == 1)
            {
                throw new ChequeStatusPapelException();
            }
        }

        /// <summary>
        /// Here only 0 is a failure, whereas BematechDefault reads 0 as a communication error and
        /// -1 as success.
        /// </summary>
        public override void TratarRetornoDoComando(int codigoRetorno)
        {
            if (codigoRetorno == 0)
            {
                throw new ChequeErroImprimirException();
            }
        }

        public enum StatusImpressora
        {
            LigadoOperacional = 0,
            SemPapel = 2
        }

    }
}
