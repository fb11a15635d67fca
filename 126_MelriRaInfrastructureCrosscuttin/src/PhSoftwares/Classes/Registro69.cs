using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Registro Complementar   Opcional para informações fiscais do item, em tabela separada, a 
    ///     ser utilizado para controle da apuração do estado de destino na operação
    /// </summary>
    public class Registro69 : IRegistro
    {
        /// <summary>
        /// Reached only through Criar. Dates start as DateTime.MinValue, and in that state they are
        /// still written by ObterLinha.
        /// </summary>
        private Registro69()
        {

        }
        /// <summary>
        /// Takes only the thirteen adjustment fields. The St* properties are not parameters here.
        /// </summary>
        private Registro69(string codigoajuste, decimal valorajuste, decimal baseajuste, decimal aliquotaajuste,
            string descricaocomplementar, decimal baseicmsufdestino, decimal percentualicmsfcp, decimal aliquotainternaufdestino,
            decimal aliquotainterestadual, decimal valorfcpdestino, decimal valoricmsufdestino, decimal valoricmsufremetente,
            decimal outrosvalores)
        {
            CodigoAjuste = codigoajuste;
            ValorAjuste = valorajuste;
            BaseAjuste = baseajuste;
            AliquotaAjuste = aliquotaajuste;
            DescricaoComplementar = descricaocomplementar;
            BaseIcmsUfDestino = baseicmsufdestino;
            PercentualIcmsFcp = percentualicmsfcp;
            AliquotaInternaUfDestino = aliquotainternaufdestino;
            AliquotaInterestadual = aliquotainterestadual;
            ValorFcpDestino = valorfcpdestino;
            ValorIcmsUfDestino = valoricmsufdestino;
            ValoricmsUfRemetente = valoricmsufremetente;
            OutrosValores = outrosvalores;
        }
        /// <summary>
        /// Caracter 01 : Tipo
        ///     Caractere “69”.
        /// </summary>
        public string Tipo
        {
            get
            {
                return "69";
            }
        }

        /// <summary>
        /// Caracter 02-016 : Código doa juste da apuração
        /// </summary>
        public string CodigoAjuste { get; protected set; }

        /// <summary>
        /// Caracter 17-028 : Valor do ajuste
        ///     Formato: 9(1+12)V9(2)
        /// </summary>
        public decimal ValorAjuste { get; protected set; }

        /// <summary>
        /// Caracter 29-040 : Base do ajuste
        ///     Formato: 9(1+12)V9(2)
        /// </summary>
        public decimal BaseAjuste { get; protected set; }

        /// <summary>
        /// Caracter 41-044 : Aliquota do ajuste
        ///     Formato: 9(1+4)V9(2)
        /// </summary>
        public decimal AliquotaAjuste { get; protected set; }

        /// <summary>
        /// Caracter 45-079 : Descrição complementar do ajuste
        /// </summary>
        public string DescricaoComplementar { get; protected set; }

        /// <summary>
        /// Caracter 79-090 : Base de cálculo na UF de destino
        ///     Formato: 9(1+12)V9(2)
        /// </summary>
        public decimal BaseIcmsUfDestino { get; protected set; }

        /// <summary>
        /// Caracter 091-094 : % FCP
        ///     Formato: 9(1+2)V9(2)
        /// </summary>
        public decimal PercentualIcmsFcp { get; protected set; }

        /// <summary>
        /// Caracter 095-098 : Aliquota Interna da UF de destino
        ///     Formato: 9(1+4)V9(2)
        /// </summary>
        public decimal AliquotaInternaUfDestino { get; protected set; }

        /// <summary>
        /// Caracter 099-102 : Aliquota Interestadual
        ///     Formato: 9(1+4)V9(2)
        /// </summary>
        public decimal AliquotaInterestadual { get; protected set; }

        /// <summary>
        /// Caracter 103-114 : Valor do FCP na UF de destino
        ///     Formato: 9(1+12)V9(2)
        /// </summary>
        public decimal ValorFcpDestino { get; protected set; }

        /// <summary>
        /// Caracter 115-126 : Valor do ICMS na UF de destino
        ///     Formato: 9(1+12)V9(2)
        /// </summary>
        public decimal ValorIcmsUfDestino { get; protected set; }

        /// <summary>
        /// Caracter 127-138 : Valor do ICMS da UF do remetente
        ///     Formato: 9(1+12)V9(2)
        /// </summary>
        public decimal ValoricmsUfRemetente { get; protected set; }

        /// <summary>
        /// Caracter 139-150 : Outros Valores
        ///     Formato: 9(1+12)V9(2)
        /// </summary>
        public decimal OutrosValores { get; protected set; }

        #region St Devolução de Mecanismo
        /// <summary>
        /// Caracter 151-158 : Data da saida
        ///     Formato: ddmmaaaa
        /// </summary>
        public DateTime StDevolucaoDataSaida { get; protected set; }

        /// <summary>
        /// Caracter 159-170 : Valor da saida
        ///     Formato: 9(1+12)V9(2)
        /// </summary>
        public decimal StDevolucaoValorSaida { get; protected set; }

        /// <summary>
        /// Caracter 171 : Modelo do documento de arrecadação do recolhimento : 
        ///     1-GNRE 2-GR-SP 3-GR-MG 5- DARE-ES 9-Outro documento 
        /// </summary>
        public string StModeloDocumentoArrecacao { get; protected set; }

        /// <summary>
        /// Caracter 172-190 : Numero do documento de arrecadação do recolhimento
        ///     Formato: 9(1+18)
        /// </summary>
        public long StNumeroDocumentoArrecacao { get; protected set; }

        /// <summary>
        /// Caracter 191-202 : Base de calculo do ICMS ST integral
        ///     Formato: 9(1+12)V9(2)
        /// </summary>
        public decimal StBaseCalculoIntegral { get; protected set; }

        /// <summary>
        /// Caracter 203-206 : ST: Aliquota Efetiva
        ///     Formato: 9(1+4)V9(2)
        /// </summary>
        public decimal StAliquotaEfetiva { get; protected set; }
        #endregion 

        public static Registro69 Criar()
        {
            return new Registro69();
        }

        /// <summary>
        /// Copies the adjustment fields into a new instance.
        /// </summary>
        protected Registro69 Build()
        {
            return new Registro69(CodigoAjuste, ValorAjuste, BaseAjuste, AliquotaAjuste,
            DescricaoComplementar, BaseIcmsUfDestino, PercentualIcmsFcp, AliquotaInternaUfDestino,
            AliquotaInterestadual, ValorFcpDestino, ValorIcmsUfDestino, ValoricmsUfRemetente,
            OutrosValores);
        }

        public Registro69 ComCodigoAjuste(string codigoajuste)
        {
            CodigoAjuste = codigoajuste;
            return Build();
        }
        public Registro69 ComValorAjuste(decimal valorajuste)
        {
            ValorAjuste = valorajuste;
            return Build();
        }
        public Registro69 ComBaseAjuste(decimal baseajuste)
        {
            BaseAjuste = baseajuste;
            return Build();
        }
        public Registro69 ComAliquotaAjuste(decimal aliquotaajuste)
        {
            AliquotaAjuste = aliquotaajuste;
            return Build();
        }
        public Registro69 ComDescricaoComplementar(string descricaocomplementar)
        {
            DescricaoComplementar = descricaocomplementar;
            return Build();
        }
        public Registro69 ComBaseIcmsUfDestino(decimal baseicmsufdestino)
        {
            BaseIcmsUfDestino = baseicmsufdestino;
            return Build();
        }
        public Registro69 ComPercentualIcmsFcp(decimal percentualicmsfcp)
        {
            PercentualIcmsFcp = percentualicmsfcp;
            return Build();
        }
        public Registro69 ComAliquotaInternaUfDestino(decimal aliquotainternaufdestino)
        {
            AliquotaInternaUfDestino = aliquotainternaufdestino;
            return Build();
        }
        public Registro69 ComAliquotaInterestadual(decimal aliquotainterestadual)
        {
            AliquotaInterestadual = aliquotainterestadual;
            return Build();
        }
        public Registro69 ComValorFcpDestino(decimal valorfcpdestino)
        {
            ValorFcpDestino = valorfcpdestino;
            return Build();
        }
        public Registro69 ComValorIcmsUfDestino(decimal valoricmsufdestino)
        {
            ValorIcmsUfDestino = valoricmsufdestino;
            return Build();
        }
        public Registro69 ComValoricmsUfRemetente(decimal valoricmsufremetente)
        {
            ValoricmsUfRemetente = valoricmsufremetente;
            return Build();
        }
        public Registro69 ComOutrosValores(decimal outrosvalores)
        {
            OutrosValores = outrosvalores;
            return Build();
        }

        /// <summary>
        /// Code 15, description 35, the 12-wide values, the 4-wide rates, then date 8, amount 12,
        /// model 1, document number 19, base 12 and rate 4. With the type and 48 blanks the line
        /// covers 256 positions.
        /// </summary>
        public string ObterLinha()
        {
            // The St* fields are always written, so unset ones come out as a MinValue date and
            // zeros.
            return (string.Empty
                 + Tipo
                 + Formatos.FormatarAlfanumerico(CodigoAjuste, 15, true, ' ')
                 + Formatos.FormatarNumerico(ValorAjuste, 2, 12)
                 + Formatos.FormatarNumerico(BaseAjuste, 2, 12)
                 + Formatos.FormatarNumerico(AliquotaAjuste, 2, 4)
                 + Formatos.FormatarAlfanumerico(DescricaoComplementar, 35, true, ' ')
                 + Formatos.FormatarNumerico(BaseIcmsUfDestino, 2, 12)
                 + Formatos.FormatarNumerico(PercentualIcmsFcp, 2, 4)
                 + Formatos.FormatarNumerico(AliquotaInternaUfDestino, 2, 4)
                 + Formatos.FormatarNumerico(AliquotaInterestadual, 2, 4)
                 + Formatos.FormatarNumerico(ValorFcpDestino, 2, 12)
                 + Formatos.FormatarNumerico(ValorIcmsUfDestino, 2, 12)
                 + Formatos.FormatarNumerico(ValoricmsUfRemetente, 2, 12)
                 + Formatos.FormatarNumerico(OutrosValores, 2, 12)
                 + Formatos.FormatarDataDDMMAAAA(StDevolucaoDataSaida)
                 + Formatos.FormatarNumerico(StDevolucaoValorSaida, 2, 12)
                 + Formatos.FormatarAlfanumerico(StModeloDocumentoArrecacao, 1, true, ' ')
                 + Formatos.FormatarNumerico(StNumeroDocumentoArrecacao, 19, true, ' ')
                 + Formatos.FormatarNumerico(StBaseCalculoIntegral, 2, 12)
                 + Formatos.FormatarNumerico(StAliquotaEfetiva, 2, 4)
                 + Formatos.FormatarAlfanumerico("", 48)
                 );
        }
    }
}
