namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
    using MelriRa.Infrastructure.Crosscutting.Validation;

    /// <summary>
    /// <para>Registro C350: NOTA FISCAL DE VENDA A CONSUMIDOR (CÓDIGO 02).</para>
    /// <para>Capítulo do Manual: 2.5.2.</para>
    /// </summary>
    public class RegistroC350Default : Registro, IRegistroC350
    {
        /// <summary>
        /// Número do documento não foi informado.
        /// </summary>
        private long _numDoc;

        /// <summary>
        /// Data do documento não foi informado.
        /// </summary>
        private DateTime _dtDoc;

        /// <summary>
        /// CNPJ/CPF inválido.
        /// </summary>
        private string _cnpjCpf;

        /// <summary>
        /// Valor das mercadorias inválido.
        /// </summary>
        private decimal _vlMerc;

        /// <summary>
        /// Valor total do documento fiscal inválido.
        /// </summary>
        private decimal _vlDoc;

        /// <summary>
        /// Initializes a new instance of the <see cref="RegistroC350Default"/> class.
        /// </summary>
        public RegistroC350Default()
        {
            // Both child lists start empty, so Contador and the Adicionar methods work on a new
            // record without any setup.
            this.RegistroC370 = new List<IRegistroC370>();
            this.RegistroC390 = new List<IRegistroC390>();
        }

        /// <summary>
        /// Ocorrência do campo
        /// </summary>
        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            // C350 is marked Abertura, the same as C400, while its child records use
            // Cadastral__Escrituracao.
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// Identificação (REG)
        /// </summary>
        public override string REG
        {
            get { return "C350"; }
        }

        /// <summary>
        /// SER: Série do documento.
        /// </summary>
        /// @return Valor do SER
        public virtual string SER { get; set; }

        /// <summary>
        /// SUB_SER: Subsérie do documento.
        /// </summary>
        /// @return Valor do SUB_SER
        public virtual string SUB_SER { get; set; }

        /// <summary>
        /// NUM_DOC: Número do documento fiscal.
        /// </summary>
        /// @return Valor do NUM_DOC
        public virtual long NUM_DOC
        {
            get
            {
                // Zero means the number was never set, because it is the default value of long.
                // Negative numbers are not checked.
                if (_numDoc.Equals(0))
                {
                    this.Erros.Add("Campo Número do documento não foi informado.");
                }

                return _numDoc;
            }

            set
            {
                _numDoc = value;
            }
        }

        /// <summary>
        /// DT_DOC: Data de emissão do documento fiscal.
        /// </summary>
        /// @return Valor do DT_DOC
        public virtual DateTime DT_DOC
        {
            get
            {
                // An unset DateTime defaults to DateTime.MinValue. Comparing only the date part
                // reports the missing date whatever the time component holds.
                if (_dtDoc.Date == DateTime.MinValue.Date)
                {
                    this.Erros.Add("Campo Data do documento não foi informado.");
                }

                return _dtDoc;
            }

            set
            {
                _dtDoc = value;
            }
        }

        /// <summary>
        /// CNPJ_CPF: CNPJ ou CPF do adquirente.
        /// </summary>
        /// @return Valor do CNPJ_CPF
        public virtual string CNPJ_CPF
        {
            get
            {
                // A blank purchaser is allowed: it is returned as string.Empty with no error, so
                // null is formatted as an empty field. Validation only runs when a value is
                // present.
                if (string.IsNullOrWhiteSpace(_cnpjCpf))
                {
                    return string.Empty;
                }

                // The digit check applies to a filled value only. An invalid value is still
                // returned and written to the line after its message is added to Erros.
                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpjCpf))
                {
                    this.Erros.Add("Campo CNPJ/CPF inválido.");
                }

                return _cnpjCpf;
            }

            set
            {
                _cnpjCpf = value;
            }
        }

        /// <summary>
        /// VL_MERC: Valor das mercadorias constantes na nota fiscal, incluídas as despesas acessórias e os
        ///     encargos, como frete, seguro, juros, etc., cobrados ou transferíveis a terceiros.
        /// </summary>
        /// @return Valor do VL_MERC
        public virtual decimal VL_MERC
        {
            get
            {
                // Zero passes, and only a negative value of goods is reported.
                if (_vlMerc < 0)
                {
                    this.Erros.Add("Campo Valor das mercadorias inválido.");
                }

                return _vlMerc;
            }

            set
            {
                _vlMerc = value;
            }
        }

        /// <summary>
        ///  VL_DOC: Valor total do documento fiscal.
        /// </summary>
        /// @return Valor do VL_DOC
        public virtual decimal VL_DOC
        {
            get
            {
                // Like VL_MERC, this is only sign-checked. Whether it agrees with VL_MERC and
                // VL_DESC is not checked.
                if (_vlDoc < 0)
                {
                    this.Erros.Add("Campo Valor total do documento fiscal inválido.");
                }

                return _vlDoc;
            }

            set
            {
                _vlDoc = value;
            }
        }

        /// <summary>
        /// VL_DESC: Valor total de descontos e abatimentos.
        /// </summary>
        /// @return Valor do VL_DESC
        public virtual decimal? VL_DESC { get; set; }

        /// <summary>
        /// VL_PIS: Valor do PIS.
        /// </summary>
        /// @return Valor do VL_PIS
        public virtual decimal? VL_PIS { get; set; }

        /// <summary>
        /// VL_COFINS: Valor da COFINS.
        /// </summary>
        /// @return Valor do VL_COFINS
        public virtual decimal? VL_COFINS { get; set; }

        /// <summary>
        /// <para>COD_CTA: Tem por finalidade identificar a conta analítica contábil debitada/creditada.</para>
        /// </summary>
        /// @return Valor do COD_CTA
        public virtual string COD_CTA { get; set; }

        /// <summary>
        /// Itens do Documento (Código 02)
        /// </summary>
        /// @return Valor da variável RegistroC370
        public virtual List<IRegistroC370> RegistroC370 { get; set; }

        /// <summary>
        /// Cria o registro do tipo RegistroC370Default.
        /// </summary>
        /// @return Retorna uma nova instência de RegistroC370Default.
        public virtual IRegistroC370 CriarRegistroC370()
        {
            return new RegistroC370Default();
        }

        /// <summary>
        /// Adiciona um registro RegistroC370 à coleção RegistroC370.
        /// </summary>
        /// <param name="registroC370">Registro a ser adicionado.</param>
        public virtual void AdicionarRegistroC370(IRegistroC370 registroC370)
        {
            // No null check is made. A null entry would fail later when Contador sums the child
            // counts.
            this.RegistroC370.Add(registroC370);
        }

        /// <summary>
        /// Itens do Documento (CF-e-SAT)
        /// </summary>
        /// @return Valor da variável RegistroC390
        public virtual List<IRegistroC390> RegistroC390 { get; set; }

        /// <summary>
        /// Cria o registro do tipo RegistroC390Default.
        /// </summary>
        /// @return Retorna uma nova instência de RegistroC390Default.
        public virtual IRegistroC390 CriarRegistroC390()
        {
            return new RegistroC390Default();
        }

        /// <summary>
        /// Adiciona um registro RegistroC390 à coleção RegistroC390.
        /// </summary>
        /// <param name="registroC390">Registro a ser adicionado.</param>
        public virtual void AdicionarRegistroC390(IRegistroC390 registroC390)
        {
            // C390 items are kept in a separate list from C370, and both lists add to Contador.
            this.RegistroC390.Add(registroC390);
        }

        /// <summary>
        /// Retorna o layout do registro
        /// </summary>
        /// @return Retorna o layout do registro
        public override string Layout()
        {
            // Field order is the order of the C350 line. NUM_DOC goes through the alphanumeric
            // formatter with width 6, and CNPJ_CPF with width 14. Every validating getter runs
            // while the line is built, so Layout fills Erros.
            return (string.Empty +
                    Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) +
                    Formatos.FormatarAlfanumericoSpedFiscal(SER, 3) +
                    Formatos.FormatarAlfanumericoSpedFiscal(SUB_SER, 3) +
                    Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC, 6) +
                    Formatos.FormatarDataSpedFiscal(DT_DOC) +
                    Formatos.FormatarAlfanumericoSpedFiscal(CNPJ_CPF, 14) +
                    Formatos.FormatarNumericoSpedFiscal(VL_MERC) +
                    Formatos.FormatarNumericoSpedFiscal(VL_DOC) +
                    Formatos.FormatarNumericoSpedFiscal(VL_DESC) +
                    Formatos.FormatarNumericoSpedFiscal(VL_PIS) +
                    Formatos.FormatarNumericoSpedFiscal(VL_COFINS) +
                    Formatos.FormatarAlfanumericoSpedFiscal(COD_CTA, 255) +
                    Formatos.Delimitador).Trim();
        }

        /// <summary>
        /// Contador (somatório dos campos 'Contador' do atual e do(s) registro(s) filho(s)).
        /// </summary>
        /// @return Valor do Contador
        public override int Contador
        {
            get
            {
                // The total is this record plus every C370 child and every C390 child. Each list
                // is null-checked on its own, because both setters are public.
                return base.Contador +
                       (this.RegistroC370 == null ? 0 : this.RegistroC370.Sum(r => r.Contador)) +
                       (this.RegistroC390 == null ? 0 : this.RegistroC390.Sum(r => r.Contador));
            }
        }
    }
}
