namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

    /// <summary>
    /// <para>Registro C400: EQUIPAMENTO ECF (CÓDIGO 2C, 2D e 60).</para>
    /// <para>Capítulo do Manual: 2.5.2.</para>
    /// </summary>
    public class RegistroC400Default : Registro, IRegistroC400
    {
        /// <summary>
        /// Código do modelo inválido para o registro.
        /// </summary>
        private string _codMod;

        /// <summary>
        /// Modelo do ECF não foi informado.
        /// </summary>
        private string _ecfMod;

        /// <summary>
        /// Número de série de fabricação do ECF não foi informado.
        /// </summary>
        private string _ecfFab;

        /// <summary>
        /// Número do ECF inválido.
        /// </summary>
        private int _ecfCx;

        /// <summary>
        /// Initializes a new instance of the <see cref="RegistroC400Default"/> class.
        /// </summary>
        public RegistroC400Default()
        {
            // The list starts empty, so a C400 with no Z reductions counts only itself.
            this.RegistroC405 = new List<IRegistroC405>();
        }

        /// <summary>
        /// Ocorrência do campo
        /// </summary>
        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            // C400 is marked Abertura, the same as C350.
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// Identificação (REG)
        /// </summary>
        public override string REG
        {
            get { return "C400"; }
        }

        /// <summary>
        /// COD_MOD: Código do modelo do documento fiscal (tabela 4.1.1).
        /// </summary>
        /// @return Valor do COD_MOD
        public virtual string COD_MOD
        {
            get
            {
                // The accepted model codes are passed to HelperString.StringIn as one
                // dash-separated string. A null or unlisted code adds an error but is still
                // returned.
                if (!HelperString.StringIn(_codMod, "02-2D-60"))
                {
                    this.Erros.Add("Campo Código do modelo inválido para o registro.");
                }

                return _codMod;
            }

            set
            {
                _codMod = value;
            }
        }

        /// <summary>
        /// ECF_MOD: Modelo do equipamento ECF.
        /// </summary>
        /// @return Valor do ECF_MOD
        public virtual string ECF_MOD
        {
            get
            {
                // A null, empty or whitespace-only model is reported.
                if (string.IsNullOrWhiteSpace(_ecfMod))
                {
                    this.Erros.Add("Campo Modelo do ECF não foi informado.");
                }

                return _ecfMod;
            }

            set
            {
                _ecfMod = value;
            }
        }

        /// <summary>
        /// ECF_FAB: Número de série de fabricação do ECF.
        /// </summary>
        /// @return Valor do ECF_FAB
        public virtual string ECF_FAB
        {
            get
            {
                // A null, empty or whitespace-only serial number is reported, and the value is
                // still formatted.
                if (string.IsNullOrWhiteSpace(_ecfFab))
                {
                    this.Erros.Add("Campo Número de série de fabricação do ECF não foi informado.");
                }

                return _ecfFab;
            }

            set
            {
                _ecfFab = value;
            }
        }

        /// <summary>
        /// ECF_CX: Número de ordem seqüencial do ECF no estabelecimento usuário.
        /// </summary>
        /// @return Valor do ECF_CX
        public virtual int ECF_CX
        {
            get
            {
                // Zero is reported because it is the unset default of int. Negative numbers are
                // not checked here.
                if (_ecfCx.Equals(0))
                {
                    this.Erros.Add("Campo Número do ECF inválido.");
                }

                return _ecfCx;
            }

            set
            {
                _ecfCx = value;
            }
        }

        /// <summary>
        /// Redução Z (Códigos 2C, 2D e 60)
        /// </summary>
        /// @return Valor da variável RegistroC405
        public virtual List<IRegistroC405> RegistroC405 { get; set; }

        /// <summary>
        /// Cria o registro do tipo RegistroC405Default.
        /// </summary>
        /// @return Retorna uma nova instência de RegistroC405Default.
        public virtual IRegistroC405 CriarRegistroC405()
        {
            return new RegistroC405Default();
        }

        /// <summary>
        /// Adiciona um registro RegistroC405 à coleção RegistroC405.
        /// </summary>
        /// <param name="registroC405">Registro a ser adicionado.</param>
        public virtual void AdicionarRegistroC405(IRegistroC405 registroC405)
        {
            // No null check or duplicate check is made. Every added C405 is summed by Contador.
            this.RegistroC405.Add(registroC405);
        }

        /// <summary>
        /// Retorna o layout do registro
        /// </summary>
        /// @return Retorna o layout do registro
        public override string Layout()
        {
            // The widths are 2 for COD_MOD, 20 for ECF_MOD, 21 for ECF_FAB and 3 for ECF_CX.
            // ECF_CX is an int but goes through the alphanumeric formatter. Reading each property
            // here runs its validation.
            return (string.Empty +
                    Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) +
                    Formatos.FormatarAlfanumericoSpedFiscal(COD_MOD, 2) +
                    Formatos.FormatarAlfanumericoSpedFiscal(ECF_MOD, 20) +
                    Formatos.FormatarAlfanumericoSpedFiscal(ECF_FAB, 21) +
                    Formatos.FormatarAlfanumericoSpedFiscal(ECF_CX, 3) +
                    Formatos.Delimitador).Trim();
        }

        /// <summary>
        /// Contador (somatório dos campos 'Contador' do atual e do(s) registro(s) filho(s)).
        /// </summary>
        /// @return Valor do Contador
        public override int Contador
        {
            // The total is this record plus the counts of its C405 children, and a null list
            // counts as zero. Any deeper nesting is counted only if the C405 records include their
            // own children in their Contador.
            get { return base.Contador + (this.RegistroC405 == null ? 0 : this.RegistroC405.Sum(r => r.Contador)); }
        }
    }
}
