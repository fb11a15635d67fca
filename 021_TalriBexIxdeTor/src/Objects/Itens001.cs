/*
 * Invoice line-item record built in one call. The constructor takes 37 positional arguments and
 * copies each into the property of the same name, in declaration order, with no validation or
 * derived values. Declaring this constructor removes the implicit parameterless one, so every
 * instance needs all 37 values up front. The properties stay publicly settable afterwards.
 */
namespace TalriBex.IxdeTor.Objects
{
    public class Itens001
    {
        public string NumeroNF { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string ST { get; set; }
        public double IPI { get; set; }
        public double ICMS { get; set; }
        public double ISS { get; set; }
        public string Medida { get; set; }
        public double Quantidade { get; set; }
        public double Sincronia { get; set; }
        /// <summary>
        /// The identifier carries an accent, so callers and mappings must spell Unitário exactly.
        /// </summary>
        public double Unitário { get; set; }
        /// <summary>
        /// Total is stored as passed and is never checked against Quantidade times Unitário, so 3 ×
        /// 10.0 with a Total of 29 is kept as 29.
        /// </summary>
        public double Total { get; set; }
        public double Lista { get; set; }
        public double Custo { get; set; }
        public double Peso { get; set; }
        public double Base { get; set; }
        public double BaseISS { get; set; }
        public double Aliquota { get; set; }
        /// <summary>
        /// CFOP is a double here, so a leading zero or any non-digit text in a code cannot be kept.
        /// </summary>
        public double CFOP { get; set; }
        public string NumeroOS { get; set; }
        public string Registro { get; set; }
        public string Xped { get; set; }
        public string NItemPed { get; set; }
        public string CST_PIS_COFINS { get; set; }
        public double Aliq_Pis { get; set; }
        public double Aliq_Cofins { get; set; }
        /// <summary>
        /// CST_IPI and CST_ICMS are ints while CST_PIS_COFINS is a string, so the three codes need
        /// different conversions.
        /// </summary>
        public int CST_IPI { get; set; }
        public int CST_ICMS { get; set; }
        public double VICMS { get; set; }
        public double VBC { get; set; }
        public double VBCST { get; set; }
        public double VICMSST { get; set; }
        public double VIPI { get; set; }
        public int Anvisa { get; set; }
        public double PFCPUFDEST { get; set; }
        public double PICMSUFDEST { get; set; }
        public string EncryptHash { get; set; }

        /// <summary>
        /// Most parameters are runs of doubles, so swapping two positional arguments still
        /// compiles; named arguments make a call site checkable.
        /// </summary>
        public Itens001
        (
            string numeroNF, 
            string codigo, 
            string descricao, 
            string sT, 
            double iPI, 
            double iCMS, 
            double iSS, 
            string medida, 
            double quantidade, 
            double sincronia, 
            double unitário, 
            double total, 
            double lista, 
            double custo, 
            double peso, 
            double @base, 
            double baseISS, 
            double aliquota, 
            double cFOP, 
            string numeroOS, 
            string registro, 
            string xped,
            string nItemPed,
            string cST_PIS_COFINS,
            double aliq_Pis,
            double aliq_Cofins,
            int cST_IPI,
            int cST_ICMS,
            double vICMS,
            double vBC,
            double vBCST,
            double vICMSST,
            double vIPI,
            int anvisa,    
            double pFCPUFDEST,
            double pICMSUFDEST,
            string encryptHash
        )
        {
            NumeroNF = numeroNF;
            Codigo = codigo;
            Descricao = descricao;
            ST = sT;
            IPI = iPI;
            ICMS = iCMS;
            ISS = iSS;
            Medida = medida;
            Quantidade = quantidade;
            Sincronia = sincronia;
            Unitário = unitário;
            Total = total;
            Lista = lista;
            Custo = custo;
            Peso = peso;
            // The verbatim @ prefix is needed because base is a C# keyword.
            Base = @base;
            BaseISS = baseISS;
            Aliquota = aliquota;
            CFOP = cFOP;
            NumeroOS = numeroOS;
            Registro = registro;
            Xped = xped;
            NItemPed = nItemPed;
            CST_PIS_COFINS = cST_PIS_COFINS;
            Aliq_Pis = aliq_Pis;
            Aliq_Cofins = aliq_Cofins;
            CST_IPI = cST_IPI;
            CST_ICMS = cST_ICMS;
            VICMS = vICMS;
            VBC = vBC;
            VBCST = vBCST;
            VICMSST = vICMSST;
            VIPI = vIPI;
            Anvisa = anvisa;
            PFCPUFDEST = pFCPUFDEST;
            PICMSUFDEST = pICMSUFDEST;
            // EncryptHash is copied like the rest; nothing here computes it from the other fields.
            EncryptHash = encryptHash;
        }
    }
}
