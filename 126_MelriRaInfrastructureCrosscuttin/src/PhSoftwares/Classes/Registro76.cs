using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Registro Complementar Opcional para informações fiscais do item, em tabela separada
    /// 
    ///     - Se for emitido o registro 75-2b (Itens de uso  e consumo), o valor em quantidade 
    ///         deve ser diferente de zero.
    /// </summary>
    public class Registro76 : IRegistro
    {
        /// <summary>
        /// Reached only through Criar. Quantity and unit value start at zero, so the total is zero
        /// until both are set.
        /// </summary>
        private Registro76()
        {

        }
        /// <summary>
        /// Used only by Build. It carries the attached Registro77 along so chained calls keep it.
        /// </summary>
        private Registro76(DateTime datainventario, decimal quantidade, decimal valorunitario,
            string descricaocomplementar, string contacontabil, int tipoinventario,
            string csticms1, decimal baseicms1, decimal valoricms1, string csticms2, decimal baseicms2,
            decimal valoricms2, string csticms3, decimal baseicms3, decimal valoricms3, decimal valoritemir,
            Registro77 registro77)
        {
            DataInventario = datainventario;
            Quantidade = quantidade;
            ValorUnitario = valorunitario;
            DescricaoComplementar = descricaocomplementar;
            ContaContabil = contacontabil;
            TipoInventario = tipoinventario;
            CstIcms1 = csticms1;
            BaseIcms1 = baseicms1;
            ValorIcms1 = valoricms1;
            CstIcms2 = csticms2;
            BaseIcms2 = baseicms2;
            ValorIcms2 = valoricms2;
            CstIcms3 = csticms3;
            BaseIcms3 = baseicms3;
            ValorIcms3 = valoricms3;
            ValorItemIr = valoritemir;
            Registro77 = registro77;
        }

        /// <summary>
        /// Caracter 01 : Tipo
        ///     Caractere “76”.
        /// </summary>
        public string Tipo
        {
            get
            {
                return "76";
            }
        }
        /// <summary>
        /// Caracter 02-009 : ddmmaaaa
        /// </summary>
        public DateTime DataInventario { get; protected set; }

        /// <summary>
        /// Caracter 010-020 : Formato 9(+1+7)V9(3)
        /// </summary>
        public decimal Quantidade { get; protected set; }

        /// <summary>
        /// Caracter 021-031 : Formato 9(+1+9)V9(3)
        /// </summary>
        public decimal ValorUnitario { get; protected set; }
        /// <summary>
        /// Caracter 032-042 : Formato 9(1+10)V9(2) - Valor
        /// </summary>
        public decimal ValorTotal
        {
            // Derived on every read and never stored, so it always follows the current quantity
            // and unit value. For example, 2.5 × 10.400 = 26.000.
            get
            {
                return Quantidade * ValorUnitario;
            }
        }

        /// <summary>
        /// Caracter 043 : Zero
        /// </summary>
        public int PropriedadePosse
        {
            // Fixed at 0. ObterLinha writes it as a single digit.
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Caracter 044-093 : 
        /// </summary>
        public string DescricaoComplementar { get; protected set; }

        /// <summary>
        /// Caracter 094-108 : Codigo longo da conta contabil
        /// </summary>
        public string ContaContabil { get; protected set; }

        /// <summary>
        /// Caracter 109 : Tabela 1.7.1:
        ///     MOTIVOINV.SINTEGRA              MOTIVOINV.TEXTO DESCRIÇÃO
        ///         0                               REGISTRO DE INVENTARIO DE ESTOQUES OBRIGATORIO
        ///         1                               USO CONSUMO 1 - REFERENCIA NFE
        ///         2                               USO CONSUMO 2 - REFERENCIA CF-E
        ///         3                               USO CONSUMO 3 - REFERENCIA NF MODELO 1 OU 1A
        ///         4                               ATIVO IMOBILIZADO 1 - REFERENCIA NFE
        ///         5                               ATIVO IMOBILIZADO 2 - REFERENCIA CF-E
        ///         6                               ATIVO IMOBILIZADO 3 - REFERNCIA NF MODELO 1 OU 1A
        ///     USO CONSUMO 
        ///         Sugere-se cadastrar a operação de movimentação no XML Maker para que ele mesmo gere a operação. 
        ///         Para isto utilize a Natureza de Operação da Operação de entrada emitida normalmente, e informe o código 
        ///         desejado como parâmetro de EO-TABELA/SUB CAMPO.
        ///     Para orientação de uso da NFE referenciada na EFD, consultar o Manual de Orientação da EFD, bem como o 
        ///     arquivo de orientação ao emissor no XML Maker.
        /// </summary>
        public int TipoInventario { get; protected set; }

        /// <summary>
        /// Caracter 110-112 : Codigo longo do CST - CSOSN
        /// </summary>
        public string CstIcms1 { get; protected set; }

        /// <summary>
        /// Caracter 113-124 : Formato : 9(1+10)V9(2) A ser desconsiderado pois se tratam de valores
        ///                                           IMPORTANTE: na PE, as bases e valores de 
        ///                                           ICMS serão zerades para não atrapalhar a EFD!!
        /// </summary>
        public decimal BaseIcms1 { get; protected set; }

        /// <summary>
        /// Caracter 125-136 : Formato : 9(1+10)V9(2) - A ser desconsiderado pois se tratam de valores
        ///                                           IMPORTANTE: na PE, as bases e valores de 
        ///                                           ICMS serão zerades para não atrapalhar a EFD!!!
        /// </summary>
        public decimal ValorIcms1 { get; protected set; }

        /// <summary>
        /// Caracter 137-139 : Codigo longo do CST - CSOSN
        /// </summary>
        public string CstIcms2 { get; protected set; }

        /// <summary>
        /// Caracter 140-151 : Formato : 9(1+10)V9(2) A ser desconsiderado pois se tratam de valores
        ///                                           IMPORTANTE: na PE, as bases e valores de 
        ///                                           ICMS serão zerades para não atrapalhar a EFD!!
        /// </summary>
        public decimal BaseIcms2 { get; protected set; }

        /// <summary>
        /// Caracter 152-163 : Formato : 9(1+10)V9(2) - A ser desconsiderado pois se tratam de valores
        ///                                           IMPORTANTE: na PE, as bases e valores de 
        ///                                           ICMS serão zerades para não atrapalhar a EFD!!!
        /// </summary>
        public decimal ValorIcms2 { get; protected set; }

        /// <summary>
        /// Caracter 164-166 : Codigo longo do CST - CSOSN
        /// </summary>
        public string CstIcms3 { get; protected set; }

        /// <summary>
        /// Caracter 167-178 : Formato : 9(1+10)V9(2) A ser desconsiderado pois se tratam de valores
        ///                                           IMPORTANTE: na PE, as bases e valores de 
        ///                                           ICMS serão zerades para não atrapalhar a EFD!!
        /// </summary>
        public decimal BaseIcms3 { get; protected set; }

        /// <summary>
        /// Caracter 179-190 : Formato : 9(1+10)V9(2) - A ser desconsiderado pois se tratam de valores
        ///                                           IMPORTANTE: na PE, as bases e valores de 
        ///                                           ICMS serão zerades para não atrapalhar a EFD!!!
        /// </summary>
        public decimal ValorIcms3 { get; protected set; }

        /// <summary>
        /// Caracter 191-202 : Formato : 9(1+10)V9(2) - A ser desconsiderado pois se tratam de valores
        ///                                           IMPORTANTE: na PE, as bases e valores de 
        ///                                           ICMS serão zerades para não atrapalhar a EFD!!!
        /// </summary>
        public decimal ValorItemIr { get; protected set; }

        /// <summary>
        ///  Registro Complementar Opcional para informações fiscais do item, em tabela separada
        /// </summary>
        public Registro77 Registro77 { get; protected set; }

        public static Registro76 Criar()
        {
            return new Registro76();
        }

        /// <summary>
        /// Copies all fields, including Registro77.
        /// </summary>
        protected Registro76 Build()
        {
            return new Registro76(DataInventario, Quantidade, ValorUnitario, DescricaoComplementar,
                ContaContabil, TipoInventario, CstIcms1, BaseIcms1, ValorIcms1, CstIcms2, BaseIcms2, ValorIcms2,
                CstIcms3, BaseIcms3, ValorIcms3, ValorItemIr, Registro77);
        }

        public Registro76 ComDataInventario(DateTime datainventario)
        {
            DataInventario = datainventario;
            return Build();
        }
        public Registro76 ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }
        public Registro76 ComValorUnitario(decimal valorunitario)
        {
            ValorUnitario = valorunitario;
            return Build();
        }
        public Registro76 ComDescricaoComplementar(string descricaocomplementar)
        {
            DescricaoComplementar = descricaocomplementar;
            return Build();
        }
        public Registro76 ComContaContabil(string contacontabil)
        {
            ContaContabil = contacontabil;
            return Build();
        }
        /// <summary>
        /// Stores the enum's numeric value, which is written as one digit. A value above 9 would
        /// not fit that position.
        /// </summary>
        public Registro76 ComTipoInventario(MotivoInventarioSpedFiscal tipoinventario)
        {
            TipoInventario = (int)tipoinventario;
            return Build();
        }
        public Registro76 ComCstIcms1(string csticms1)
        {
            CstIcms1 = csticms1;
            return Build();
        }
        public Registro76 ComBaseIcms1(decimal baseicms1)
        {
            BaseIcms1 = baseicms1;
            return Build();
        }
        public Registro76 ComValorIcms1(decimal valoricms1)
        {
            ValorIcms1 = valoricms1;
            return Build();
        }

        public Registro76 ComCstIcms2(string csticms2)
        {
            CstIcms2 = csticms2;
            return Build();
        }
        public Registro76 ComBaseIcms2(decimal baseicms2)
        {
            BaseIcms2 = baseicms2;
            return Build();
        }
        public Registro76 ComValorIcms2(decimal valoricms2)
        {
            ValorIcms2 = valoricms2;
            return Build();
        }

        public Registro76 ComCstIcms3(string csticms3)
        {
            CstIcms3 = csticms3;
            return Build();
        }
        public Registro76 ComBaseIcms3(decimal baseicms3)
        {
            BaseIcms3 = baseicms3;
            return Build();
        }
        public Registro76 ComValorIcms3(decimal valoricms3)
        {
            ValorIcms3 = valoricms3;
            return Build();
        }
        public Registro76 ComValorItemIr(decimal valoritemir)
        {
            ValorItemIr = valoritemir;
            return Build();
        }
        /// <summary>
        /// The attached record is kept only on this instance and its copies. ObterLinha does not
        /// write it.
        /// </summary>
        public Registro76 ComRegistro77(Registro77 registro77)
        {
            this.Registro77 = registro77;
            return Build();
        }

        /// <summary>
        /// Quantity, unit value and total are each written with 3 decimals in 12 positions. The
        /// ICMS and income-tax values use 2 decimals in 12 positions, and each CST takes 3
        /// positions.
        /// </summary>
        public string ObterLinha()
        {
            // With the type, the date, the fields and 44 blanks the widths add to 250. Any width
            // change alters the line length.
            return (string.Empty
                 + Tipo
                 + Formatos.FormatarDataDDMMAAAA(DataInventario)
                 + Formatos.FormatarNumerico(Quantidade, 3, 12)
                 + Formatos.FormatarNumerico(ValorUnitario, 3, 12)
                 + Formatos.FormatarNumerico(ValorTotal, 3, 12)
                 + Formatos.FormatarNumerico(PropriedadePosse, 1, true, ' ')
                 + Formatos.FormatarAlfanumerico(DescricaoComplementar, 50, true, ' ')
                 + Formatos.FormatarAlfanumerico(ContaContabil, 15, true, ' ')
                 + Formatos.FormatarNumerico(TipoInventario, 1, true, ' ')
                 + Formatos.FormatarAlfanumerico(CstIcms1, 3, true, ' ')
                 + Formatos.FormatarNumerico(BaseIcms1, 2, 12)
                 + Formatos.FormatarNumerico(ValorIcms1, 2, 12)
                 + Formatos.FormatarAlfanumerico(CstIcms2, 3, true, ' ')
                 + Formatos.FormatarNumerico(BaseIcms2, 2, 12)
                 + Formatos.FormatarNumerico(ValorIcms2, 2, 12)
                 + Formatos.FormatarAlfanumerico(CstIcms3, 3, true, ' ')
                 + Formatos.FormatarNumerico(BaseIcms3, 2, 12)
                 + Formatos.FormatarNumerico(ValorIcms3, 2, 12)
                 + Formatos.FormatarNumerico(ValorItemIr, 2, 12)
                 + Formatos.FormatarAlfanumerico("", 44)
                 );
        }
    }
}
