namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

    /// <summary>
    /// <para>Registro C320: ITENS DO DOCUMENTO (CÓDIGO 2D e 60M).</para>
    /// <para>Capítulo do Manual: 2.5.2.</para>
    /// </summary>
    public class RegistroC320Default : Registro, IRegistroC320
    {
        /// <summary>
        /// Valor da operação inválido.
        /// </summary>
        private decimal _vlOpr;

        /// <summary>
        /// Valor da base de cálculo do ICMS inválido.
        /// </summary>
        private decimal _vlBcIcms;

        /// <summary>
        /// Valor do ICMS inválido.
        /// </summary>
        private decimal _vlIcms;

        /// <summary>
        /// Valor da redução da base de cálculo do ICMS inválido.
        /// </summary>
        private decimal _vlRedBc;

        /// <summary>
        /// Initializes a new instance of the <see cref="RegistroC320Default"/> class.
        /// </summary>
        public RegistroC320Default()
        {
            // The list starts empty rather than null, so AdicionarRegistroC321 works at once and
            // Contador counts no children until some are added.
            this.RegistroC321 = new List<IRegistroC321>();
        }

        /// <summary>
        /// Ocorrência do campo
        /// </summary>
        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            // C320 uses the same occurrence type as the other child records here, while C350 and
            // C400 use Abertura.
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// Identificação (REG)
        /// </summary>
        public override string REG
        {
            get { return "C320"; }
        }

        /// <summary>
        /// CST_ICMS: Código da Situação Tributária referente ao ICMS, conforme a Tabela indicada no item 4.3.1.
        /// </summary>
        /// @return Valor do CST_ICMS
        public virtual int CST_ICMS { get; set; }

        /// <summary>
        /// CFOP: Código fiscal de operação e prestação.
        /// </summary>
        /// @return Valor do CFOP
        public virtual int CFOP { get; set; }

        /// <summary>
        /// ALIQ_ICMS: Alíquota do ICMS.
        /// </summary>
        /// @return Valor do ALIQ_ICMS
        public virtual decimal? ALIQ_ICMS { get; set; }

        /// <summary>
        /// <para>VL_OPR: Valor da operação na combinação do CFOP com a alíquota do ICMS.</para>
        /// <para>O valor informado deverá ser o somatório dos valores das operações de saídas (mercadorias ou serviços),
        ///     inclusive acessórias, referentes ao item.</para>
        /// </summary>
        /// @return Valor do VL_OPR
        public virtual decimal VL_OPR
        {
            get
            {
                // Checks run when the value is read, not when it is set, so any value can be
                // stored. Each read that finds a negative value adds another message to Erros, and
                // Layout is one such read. Zero is accepted.
                if (_vlOpr < 0)
                {
                    this.Erros.Add("Campo Valor da operação inválido.");
                }

                return _vlOpr;
            }

            set
            {
                _vlOpr = value;
            }
        }

        /// <summary>
        /// <para>VL_BC_ICMS: Valor da base de cálculo do ICMS na combinação do CFOP com a alíquota do ICMS.</para>
        /// <para>Não deve ser preenchido se o CST_ICMS não permitir destaque do imposto.</para>
        /// </summary>
        /// @return Valor do VL_BC_ICMS
        public virtual decimal VL_BC_ICMS
        {
            get
            {
                // Zero passes, which leaves room for a CST_ICMS with no tax shown. Only a negative
                // base is reported.
                if (_vlBcIcms < 0)
                {
                    this.Erros.Add("Campo Valor da base de cálculo do ICMS inválido.");
                }

                return _vlBcIcms;
            }

            set
            {
                _vlBcIcms = value;
            }
        }

        /// <summary>
        /// <para>
        /// VL_ICMS: Valor do ICMS na combinação do CFOP com a alíquota do ICMS.
        /// Observação: calcular este campo aplicando o percentual de alíquota sobre o valor da base de cálculo.
        /// </para>
        /// </summary>
        /// @return Valor do VL_ICMS
        public virtual decimal VL_ICMS
        {
            get
            {
                // Only the sign is checked here. Whether this value equals ALIQ_ICMS applied to
                // VL_BC_ICMS is never checked.
                if (_vlIcms < 0)
                {
                    this.Erros.Add("Campo Valor do ICMS inválido.");
                }

                return _vlIcms;
            }

            set
            {
                _vlIcms = value;
            }
        }

        /// <summary>
        /// <para>
        /// VL_RED_BC: Valor da redução de base de cálculo na combinação do CFOP com a alíquota do ICMS.
        /// Preencher se o CST_ICMS corresponder a redução de base de cálculo.
        /// </para>
        /// </summary>
        /// @return Valor do VL_RED_BC
        public virtual decimal VL_RED_BC
        {
            get
            {
                // Zero passes, so records with no reduction of the base still format without an
                // error.
                if (_vlRedBc < 0)
                {
                    this.Erros.Add("Campo Valor da redução da base de cálculo do ICMS inválido.");
                }

                return _vlRedBc;
            }

            set
            {
                _vlRedBc = value;
            }
        }

        /// <summary>
        /// <para>
        /// COD_OBS: Código da observação do lançamento fiscal (campo 02 do Registro 0460).
        /// </para>
        /// </summary>
        /// @return Valor do COD_OBS
        public virtual string COD_OBS { get; set; }

        /// <summary>
        /// Itens do Documento (códs. 2D e 60M)
        /// </summary>
        /// @return Valor da variável RegistroC321
        public virtual List<IRegistroC321> RegistroC321 { get; set; }

        /// <summary>
        /// Cria o registro do tipo RegistroC321Default.
        /// </summary>
        /// @return Retorna uma nova instência de RegistroC321Default.
        public virtual IRegistroC321 CriarRegistroC321()
        {
            return new RegistroC321Default();
        }

        /// <summary>
        /// Adiciona um registro RegistroC321 à coleção RegistroC321.
        /// </summary>
        /// <param name="registroC321">Registro a ser adicionado.</param>
        public virtual void AdicionarRegistroC321(IRegistroC321 registroC321)
        {
            // No null check or duplicate check is made. Each added child is later summed by
            // Contador and must not be null at that point.
            this.RegistroC321.Add(registroC321);
        }

        /// <summary>
        /// Retorna o layout do registro
        /// </summary>
        /// @return Retorna o layout do registro
        public override string Layout()
        {
            // The order of the fields here is the order of the output line, so moving a term
            // changes the file layout. Building the line reads every validating getter, which
            // means Layout also fills Erros. CST_ICMS is the only field given a direction and a
            // '0' fill, which keeps short codes at width 3. Trim removes outer whitespace from the
            // finished line.
            return (string.Empty +
                    Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) +
                    Formatos.FormatarAlfanumericoSpedFiscal(CST_ICMS, 3, Direcao.Esquerda, '0') +
                    Formatos.FormatarAlfanumericoSpedFiscal(CFOP, 4) +
                    Formatos.FormatarNumericoSpedFiscal(ALIQ_ICMS, 6) +
                    Formatos.FormatarNumericoSpedFiscal(VL_OPR) +
                    Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS) +
                    Formatos.FormatarNumericoSpedFiscal(VL_ICMS) +
                    Formatos.FormatarNumericoSpedFiscal(VL_RED_BC) +
                    Formatos.FormatarAlfanumericoSpedFiscal(COD_OBS, 6) +
                    Formatos.Delimitador).Trim();
        }

        /// <summary>
        /// Contador (somatório dos campos 'Contador' do atual e do(s) registro(s) filho(s)).
        /// </summary>
        /// @return Valor do Contador
        public override int Contador
        {
            // The total is this record's own count plus the counts of all C321 children. The null
            // check covers the case where the public setter replaced the list with null, which
            // then counts as no children.
            get { return base.Contador + (this.RegistroC321 == null ? 0 : this.RegistroC321.Sum(r => r.Contador)); }
        }
    }
}
