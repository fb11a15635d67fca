namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.VLTech
{
    using System;
    using System.Runtime.InteropServices;


    /// <summary>
    /// P/Invoke signatures for VLOne.dll. The library must be found on the process search path at
    /// first call, or each call throws DllNotFoundException.
    /// </summary>
    public class VLTechDeclaracoes
    {
        /// <summary>
        /// ANSI marshalling with best-fit mapping off and ThrowOnUnmappableChar on makes a string
        /// argument with a character outside the ANSI code page throw instead of being silently
        /// replaced.
        /// </summary>
        [DllImport("VLOne.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern bool VL_AbrePorta();

        /// <summary>
        /// Returns a bool marshalled as a 4-byte Win32 BOOL, the default for bool in P/Invoke.
        /// </summary>
        [DllImport("VLOne.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern bool VL_FechaPorta();

        /// <summary>
        /// string para retorno da assinatura de leitura de status bico, somente bico que estiver abastecendo
        /// Status_P = Player de abastecimento
        /// B = abastecedor, Byte
        /// B = bico, byte
        /// B = StatusAbastecimento,
        /// D = RemoveAbsUltimoLitroDecimal
        /// D = RemoveAbsUltimoValorDecimal
        /// D = PrecoAbs
        /// B = StatusBombaManual
        /// D = PulsoNivelTanque
        /// (B, B, B, D, D, D, B, D)
        /// </summary>
        /// <param name="dadosAtuais"> </param>
        /// <param name="bico"> Bico que deve ser lida as informações</param>
        /// <returns></returns>
        [DllImport("VLOne.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int VL_LerDadosAtuais_P(ref IntPtr dadosAtuais, int bico);

        /// <summary>
        /// Informa o status atual de todos os bicos, bicos inativos retornam como B = inativo
        /// Status_All = Player de abastecimento, todos os bicos
        /// B = Bico, byte
        /// B = StatusAbastecimento,
        /// O = StatusBombaManual
        /// (B,D ...) // aqui um for para percorrer todos os bicos
        /// </summary>
        /// <param name="retorno"></param>
        /// <returns></returns>
        [DllImport("VLOne.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int VL_AllStatus_P(ref IntPtr retorno);

        /// <summary>
        /// string para retorno da assinatura de dados de abastecimento
        /// CadastroAbast_P = player
        /// D = NumAbast,
        /// D = VolTot,
        /// D = ValorTot,
        /// D = AbsVolTot,
        /// D = AbsValorTot,
        /// D = ValorLitro,
        /// D = VolumeAferido(uso tablet null)
        /// (J, D ...) // cartões
        /// </summary>
        /// <param name="abastecimento"> </param>
        /// <returns></returns>
        [DllImport("VLOne.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int VL_LerDadosAbast_P(ref IntPtr abastecimento);

        /// <summary>
        /// Clears the fuelling records held in the library's memory; calling it before the records
        /// are read loses them.
        /// </summary>
        [DllImport("VLOne.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int VL_ApagaAbastMem();

        /// <summary>
        /// Função usada par a alteração de preço da bomba
        /// </summary>
        /// <param name="nBico"></param>
        /// <param name="valor">"0.000"</param>
        /// <returns></returns>
        [DllImport("VLOne.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int VL_MudarPrecoBomba(byte nBico, int valor);

        /// <summary>
        /// Libera bico
        /// </summary>
        /// <param name="nBico"></param>
        /// <returns></returns>
        [DllImport("VLOne.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int VL_LiberaBico(int nBico);

        /// <summary>
        /// Muda o modo do bico
        /// </summary>
        /// <param name="nBico"></param>
        /// <param name="modo"> modo 0 - bico bloqueado - modo 1 bico desbloqueado</param>
        /// <returns></returns>
        [DllImport("VLOne.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int VL_BicoModoBloqueio(int nBico, int modo);

        /// <summary>
        /// string para retorno da versão do software
        /// </summary>
        /// <param name="dadosAtuais"> </param>
        /// <returns></returns>
        [DllImport("VLOne.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int VL_LerVersao_P(ref IntPtr dadosAtuais);

        /// <summary>
        /// Usado para gerar o log dentro da dll a cada abastecimento, necessário para o player de abastecimento
        /// </summary>
        /// <returns></returns>
        [DllImport("VLOne.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int VL_GerarLogAbast();

        /// <summary>
        /// Usado para resetar o cadastro de cartões dentro da Dll
        /// </summary>
        /// <returns></returns>
        [DllImport("VLOne.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int VL_ExcluirCadastroVLFID();

        /// <summary>
        /// Usado para cadastrar um cartão dentro do player de abastecimento.
        /// </summary>
        /// <param name="tipo"></param>
        /// <param name="cartao"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        [DllImport("VLOne.dll", CharSet = CharSet.Ansi, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int VL_CadastroVLFID(byte tipo, string cartao, byte flag);
    }
}
