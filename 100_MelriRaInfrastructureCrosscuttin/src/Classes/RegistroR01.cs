namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    using File;
    using Helper;
    using Interfaces;
    using NetFramework.File;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Types;
    using Enum;
    using Enum.ArquivoTipo;

    /// <summary>
    /// Registro R01 do Arquivo Mínimo do PAF-ECF.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class RegistroR01 : Registro, IRegistroR01
    {
        /// <summary>
        /// Data final do movimento.
        /// </summary>
        private DateTime _dataFinal;

        /// <summary>
        /// Data inicial do movimento.
        /// </summary>
        private DateTime _dataInicial;

        /// <summary>
        /// Construtor único.
        /// Utilizado pela estrutura de registros para gerar o registro fiscal.
        /// </summary>
        /// <param name="numeroDeFabricacao">Número de Fabricação do ECF.</param>
        /// <param name="mfAdicional">Identificação da memória fiscal adicional.</param>
        /// <param name="marcaDoEcf">Marca.</param>
        /// <param name="modeloDoEcf">Modelo.</param>
        /// <param name="versaoDoSoftwareBasico">Nome e versão do aplicativo responsável pelo controle das operações do ECF.</param>
        /// <param name="dataHoraDeInstalacaoDoSoftwareBasico">A Data e a hora de instalação do aplicativo responsável pelo controle das operações do ECF.</param>
        /// <param name="numeroSequencialDoEcf">Número sequencial do ECF.</param>
        /// <param name="cnpjDoUsuario">CNPJ do usuário obtido no sistema de cadastro do ECF.</param>
        /// <param name="inscricaoEstadualDoUsuario">Inscrição Estadual do usuário obtida no sistema de cadastro do ECF.</param>
        /// <param name="cnpjDaDesenvolvedora">CNPJ da empresa produtora do aplicativo responsável pelo controle das operações do ECF.</param>
        /// <param name="inscricaoEstadualDaDesenvolvedora">Inscrição Estadual da empresa produtora do aplicativo responsável pelo controle das operações do ECF.</param>
        /// <param name="inscricaoMunicipalDaDesenvolvedora">Inscrição Municipal da empresa produtora do aplicativo responsável pelo controle das operações do ECF.</param>
        /// <param name="denominacaoDaEmpresaDesenvolvedora">Denominação Social da empresa produtora do aplicativo responsável pelo controle das operações do ECF.</param>
        /// <param name="nomeDoPafEcf">Nome do PAF registrado.</param>
        /// <param name="versaoDoPafEcf">Versão do PAF registrado.</param>
        /// <param name="codigoMd5DoPafEcf">Valor MD5 que identifica o PAF homologado.</param>
        /// <param name="versaoDaErPafEcf">Identificação da versão da ER que está sendo seguida pelo PAF-ECF.</param>
        public RegistroR01(string numeroDeFabricacao, string mfAdicional, string marcaDoEcf, string modeloDoEcf, string versaoDoSoftwareBasico, DateTime dataHoraDeInstalacaoDoSoftwareBasico, int numeroSequencialDoEcf, string cnpjDoUsuario, string inscricaoEstadualDoUsuario, string cnpjDaDesenvolvedora, string inscricaoEstadualDaDesenvolvedora, string inscricaoMunicipalDaDesenvolvedora, string denominacaoDaEmpresaDesenvolvedora, string nomeDoPafEcf, string versaoDoPafEcf, string codigoMd5DoPafEcf, string versaoDaErPafEcf)
        {
            NumeroDeFabricacao = numeroDeFabricacao;
            MfAdicional = mfAdicional;
            // The ECF type is fixed to "ECF-IF" whatever the caller passes, and it fills the
            // 7-character field exactly.
            this.TipoDeEcf = "ECF-IF";
            MarcaDoEcf = marcaDoEcf;
            ModeloDoEcf = modeloDoEcf;
            VersaoDoSoftwareBasico = versaoDoSoftwareBasico;
            DataHoraDeInstalacaoDoSoftwareBasico = dataHoraDeInstalacaoDoSoftwareBasico;
            NumeroSequencialDoEcf = numeroSequencialDoEcf;
            CNPJDoUsuario = cnpjDoUsuario;
            InscricaoEstadualDoUsuario = inscricaoEstadualDoUsuario;
            CNPJDaDesenvolvedora = cnpjDaDesenvolvedora;
            InscricaoEstadualDaDesenvolvedora = inscricaoEstadualDaDesenvolvedora;
            InscricaoMunicipalDaDesenvolvedora = inscricaoMunicipalDaDesenvolvedora;
            DenominacaoDaEmpresaDesenvolvedora = denominacaoDaEmpresaDesenvolvedora;
            NomeDoPafEcf = nomeDoPafEcf;
            VersaoDoPafEcf = versaoDoPafEcf;
            CodigoMd5DoPafEcf = codigoMd5DoPafEcf;
            VersaoDaErPafEcf = versaoDaErPafEcf;
        }

        /// <summary>
        /// Tipo de registro.
        /// </summary>
        public override string REG
        {
            get
            {
                return "R01";
            }
        }

        /// <summary>
        /// Tipo de Ocorrencia
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;
            }
        }

        /// <summary>
        /// Número de fabricação do equipamento.
        /// </summary>
        public string NumeroDeFabricacao { get; set; }

        /// <summary>
        /// Identificação da memória fiscal adicional.
        /// </summary>
        public string MfAdicional { get; set; }

        /// <summary>
        /// Tipo do ECF.
        /// </summary>
        public string TipoDeEcf { get; set; }

        /// <summary>
        /// Marca do ECF.
        /// </summary>
        public string MarcaDoEcf { get; set; }

        /// <summary>
        /// Modelo do ECF.
        /// </summary>
        public string ModeloDoEcf { get; set; }

        /// <summary>
        /// Versão do software básico.
        /// </summary>
        public string VersaoDoSoftwareBasico { get; set; }

        /// <summary>
        /// Data e Hora de instalação do software básico.
        /// </summary>
        public DateTime DataHoraDeInstalacaoDoSoftwareBasico { get; set; }

        /// <summary>
        /// Número sequencial do ECF.
        /// </summary>
        public int NumeroSequencialDoEcf { get; set; }

        /// <summary>
        /// CNPJ do usuário do ECF obtido a partir do sistema de cadastro
        /// de usuários (Fins de Verificação da Homologação).
        /// </summary>
        public string CNPJDoUsuario { get; set; }

        /// <summary>
        /// Inscrição Estadual do usuário do ECF obtido a partir do sistema
        /// de cadastro de usuários (Fins de Verificação da Homologação).
        /// </summary>
        public string InscricaoEstadualDoUsuario { get; set; }

        /// <summary>
        /// CNPJ da empresa produtora do aplicativo responsável pelo
        /// controle de operações do ECF.
        /// </summary>
        public string CNPJDaDesenvolvedora { get; set; }

        /// <summary>
        /// Inscrição Estadual da empresa produtora do aplicativo
        /// responsável pelo controle de operações do ECF.
        /// </summary>
        public string InscricaoEstadualDaDesenvolvedora { get; set; }

        /// <summary>
        /// Inscrição Municipal da empresa produtora do aplicativo responsável
        /// pelo controle de operações do ECF.
        /// </summary>
        public string InscricaoMunicipalDaDesenvolvedora { get; set; }

        /// <summary>
        /// Denominação da empresa produtora do aplicativo responsável
        /// pelo controle de operações do ECF (Razão Social).
        /// </summary>
        public string DenominacaoDaEmpresaDesenvolvedora { get; set; }

        /// <summary>
        /// Nome do PAF-ECF registrado.
        /// </summary>
        public string NomeDoPafEcf { get; set; }

        /// <summary>
        /// Versão do PAF-ECF registrada.
        /// </summary>
        public string VersaoDoPafEcf { get; set; }

        /// <summary>
        /// Valor MD5 que identifica o PAF-ECF homologado.
        /// </summary>
        public string CodigoMd5DoPafEcf { get; set; }

        /// <summary>
        /// Identificação da versão da Especificação de Requisitos do
        /// PAF-ECF seguida na construção do PAF-ECF.
        /// </summary>
        public string VersaoDaErPafEcf { get; set; }

        /// <summary>
        /// Retonra a DataDeInstalacaoDoSoftwareBasico formatado texto.
        /// </summary>
        /// <returns>Um valor que representa a DataDeInstalacaoDoSoftwareBasico no formato (YYYYMMDD).</returns>
        private string DataDeInstalacaoDoSoftwareBasicoTexto()
        {
            // An unset DateTime (default 01/01/0001) is written as eight zeros instead of a
            // year-0001 date. Any other value is written as YYYYMMDD.
            return DataHoraDeInstalacaoDoSoftwareBasico.FormatarData(FormatoData.DiaMesAno) == "01/01/0001"
                ? 0.FormatarNumericoPafEcf(8)
                : DataHoraDeInstalacaoDoSoftwareBasico.FormatarData(FormatoData.AaaaMmDd);
        }

        /// <summary>
        /// Retonra a HoraDeInstalacaoDoSoftwareBasico formatado texto.
        /// </summary>
        /// <returns>Um valor que representa a HoraDeInstalacaoDoSoftwareBasico no formato (HHMMSS).</returns>
        private string HoraDeInstalacaoDoSoftwareBasicoTexto()
        {
            // This uses the same unset-date test as the date part, so an unset install time
            // becomes six zeros rather than "000000" from a real midnight. Both halves must keep
            // the same test so they agree.
            return DataHoraDeInstalacaoDoSoftwareBasico.FormatarData(FormatoData.DiaMesAno) == "01/01/0001"
                ? 0.FormatarNumericoPafEcf(6)
                : DataHoraDeInstalacaoDoSoftwareBasico.FormatarHora(FormatoHora.HHmmss);
        }

        /// <summary>
        /// Data inicial do movimento.
        /// </summary>
        public DateTime DataInicial
        {
            get { return _dataInicial; }
        }

        /// <summary>
        /// Data final do movimento.
        /// </summary>
        public DateTime DataFinal
        {
            get { return _dataFinal; }
        }

        /// <summary>
        /// Registra a Data Inicial do Movimento.
        /// </summary>
        /// <param name="dataInicial">Data inicial do movimento.</param>
        /// <returns>A instância atual.</returns>
        public IRegistroR01 ComDataInicial(DateTime dataInicial)
        {
            // Fluent setter. If it is never called, DataInicial stays at default(DateTime) and
            // Layout formats it as is, with no zero-fill as for the install date.
            _dataInicial = dataInicial;
            return this;
        }

        /// <summary>
        /// Registra a Data Final do Movimento.
        /// </summary>
        /// <param name="dataFinal">Data final do movimento.</param>
        /// <returns>A instância atual.</returns>
        public IRegistroR01 ComDataFinal(DateTime dataFinal)
        {
            // Fluent setter that pairs with ComDataInicial. Nothing here checks that the final
            // date is not before the initial one.
            _dataFinal = dataFinal;
            return this;
        }

        /// <summary>
        /// Retornar o Registro Conforme Layout.
        /// </summary>
        /// <returns>Os atributos do objeto formatados de acordo com o layout do PAF-ECF.</returns>
        public override string Layout()
        {
                // Field order and widths form the fixed-width R01 line:
                // 3+20+1+7+20+20+10+8+6+3+14+14+14+14+14+40+40+10+32+8+8+4 = 310 characters.
                // Changing any width or the order shifts every later field.
                return             REG.FormatarAlfanumericoPafEcf(3)
                + NumeroDeFabricacao.FormatarAlfanumericoPafEcf(20)
                + MfAdicional.FormatarAlfanumericoPafEcf(1)
                + TipoDeEcf.FormatarAlfanumericoPafEcf(7)
                + MarcaDoEcf.FormatarAlfanumericoPafEcf(20)
                + ModeloDoEcf.FormatarAlfanumericoPafEcf(20).Evidenciar(ChaveValida)
                + VersaoDoSoftwareBasico.FormatarAlfanumericoPafEcf(10)
                + DataDeInstalacaoDoSoftwareBasicoTexto()
                + HoraDeInstalacaoDoSoftwareBasicoTexto()
                + NumeroSequencialDoEcf.FormatarNumericoPafEcf(3)
                + CNPJDoUsuario.FormatarNumericoPafEcf(14)
                + InscricaoEstadualDoUsuario.FormatarAlfanumericoPafEcf(14)
                + CNPJDaDesenvolvedora.FormatarNumericoPafEcf(14)
                + InscricaoEstadualDaDesenvolvedora.FormatarAlfanumericoPafEcf(14)
                + InscricaoMunicipalDaDesenvolvedora.FormatarAlfanumericoPafEcf(14)
                + DenominacaoDaEmpresaDesenvolvedora.FormatarAlfanumericoPafEcf(40)
                + NomeDoPafEcf.FormatarAlfanumericoPafEcf(40)
                + VersaoDoPafEcf.FormatarAlfanumericoPafEcf(10)
                + CodigoMd5DoPafEcf.FormatarAlfanumericoPafEcf(32)
                + DataInicial.FormatarData(FormatoData.AaaaMmDd)
                + DataFinal.FormatarData(FormatoData.AaaaMmDd)
                + VersaoDaErPafEcf.RemoveDiacritics().FormatarAlfanumericoPafEcf(4);
        }

        /// <summary>
        /// R01 has no PAF-NFC-e counterpart, so callers always get null here.
        /// </summary>
        public IRegistro ObterRegistroPafNfce()
        {
            return null;
        }
    }
}
