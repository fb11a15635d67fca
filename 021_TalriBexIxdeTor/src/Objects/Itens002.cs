/*
 * Invoice line-item record with a supplier field, filled through one 33-argument constructor that
 * copies each value into its same-named settable property without validation. No parameterless
 * constructor exists, so every instance needs all 33 values.
 */
namespace TalriBex.IxdeTor.Objects
{
    public class Itens002
    {
        public string NumeroNF { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string ST { get; set; }
        public double IPI { get; set; }
        public double ICM { get; set; }
        public double Base { get; set; }
        public string Medida { get; set; }
        public double Quantidade { get; set; }
        public double Sincronia { get; set; }
        /// <summary>
        /// Unitario has no accent, unlike Itens001.Unitário, so code moving values between the two
        /// classes must map this pair by hand.
        /// </summary>
        public double Unitario { get; set; }
        public double Total { get; set; }
        public double Lista { get; set; }
        public double Custo { get; set; }
        public double Peso { get; set; }
        public string Fornecedor { get; set; }
        /// <summary>
        /// CFOP, CSTIPI and CST_ICMS are strings in this class, so codes keep any leading zeros and
        /// text.
        /// </summary>
        public string CFOP { get; set; }
        public string Registro { get; set; }
        public string CST_PIS_COFINS { get; set; }
        public double Aliq_Pis { get; set; }
        public double Aliq_Cofins { get; set; }
        public double VICMS { get; set; }
        public double VBC { get; set; }
        public double VBCST { get; set; }
        public double VICMSST { get; set; }
        public double VIPI { get; set; }
        public string CSTIPI { get; set; }
        /// <summary>
        /// VPreco is stored alongside Unitario and Lista, and no link between them is enforced.
        /// </summary>
        public double VPreco { get; set; }
        public string CST_ICMS { get; set; }
        public int Anvisa { get; set; }
        /// <summary>
        /// EAN_Original, Unitario_o and Qtd_Original are separate values beside Unitario and
        /// Quantidade. The constructor never derives one set from the other, so a Quantidade of 2
        /// with a Qtd_Original of 24 is kept as both.
        /// </summary>
        public string EAN_Original { get; set; }
        public double Unitario_o { get; set; }
        public double Qtd_Original { get; set; }

        /// <summary>
        /// Argument order must match exactly. Many neighbouring parameters share a type, for
        /// example the run of doubles from vICMS to vIPI, so a positional swap still compiles.
        /// </summary>
        public Itens002
        (
            string numeroNF, 
            string codigo, 
            string descricao, 
            string sT, 
            double iPI, 
            double iCM, 
            double @base, 
            string medida, 
            double quantidade, 
            double sincronia, 
            double unitario, 
            double total, 
            double lista, 
            double custo, 
            double peso, 
            string fornecedor, 
            string cFOP, 
            string registro, 
            string cST_PIS_COFINS,
            double aliq_Pis,
            double aliq_Cofins,
            double vICMS,
            double vBC,
            double vBCST,
            double vICMSST,
            double vIPI,
            string cSTIPI,
            double vPreco,
            string cST_ICMS,
            int anvisa,
            string eAN_Original,
            double unitario_o,
            double qtd_Original
        )
        {
            NumeroNF = numeroNF;
            Codigo = codigo;
            Descricao = descricao;
            ST = sT;
            IPI = iPI;
            ICM = iCM;
            // The @ prefix lets the parameter be named base, which is a C# keyword.
            Base = @base;
            Medida = medida;
            Quantidade = quantidade;
            Sincronia = sincronia;
            Unitario = unitario;
            Total = total;
            Lista = lista;
            Custo = custo;
            Peso = peso;
            Fornecedor = fornecedor;
            CFOP = cFOP;
            Registro = registro;
            CST_PIS_COFINS = cST_PIS_COFINS;
            Aliq_Pis = aliq_Pis;
            Aliq_Cofins = aliq_Cofins;
            VICMS = vICMS;
            VBC = vBC;
            VBCST = vBCST;
            VICMSST = vICMSST;
            VIPI = vIPI;
            CSTIPI = cSTIPI;
            VPreco = vPreco;
            CST_ICMS = cST_ICMS;
            Anvisa = anvisa;
            EAN_Original = eAN_Original;
            Unitario_o = unitario_o;
            Qtd_Original = qtd_Original;
        }
    }
}
