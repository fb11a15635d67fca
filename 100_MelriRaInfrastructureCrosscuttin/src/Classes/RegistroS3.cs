using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroS3 : Registro, IRegistroS3
    {
        /// <summary>
        /// The parameterless constructor is private so that callers outside the class go through
        /// Criar or the full constructor.
        /// </summary>
        private RegistroS3()
        {

        }

        public RegistroS3(string cnpj, DateTime dataHoraDeAbertura, string codigoDoProdutoOuServico, string descricao,
            decimal quantidade, string unidade, decimal valorUnitario, long numeroMesaContaCliente,
            int casasDecimaisQuantidade, bool cancelado)
        {
            CNPJ = cnpj;
            DataHoraDeAbertura = dataHoraDeAbertura;
            CodigoDoProdutoOuServico = codigoDoProdutoOuServico;
            Descricao = descricao;
            Quantidade = quantidade;
            Unidade = unidade;
            ValorUnitario = valorUnitario;
            NumeroMesaContaCliente = numeroMesaContaCliente;
            CasasDecimaisQuantidade = casasDecimaisQuantidade;
            Cancelado = cancelado;
        }

        public override string REG => "S3";

        /// <summary>
        /// Every S3 line is emitted as an inclusion occurrence, whatever the state of Cancelado.
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;

        public string CNPJ { get; set; }

        public DateTime DataHoraDeAbertura { get; set; }

        public string CodigoDoProdutoOuServico { get; set; }

        public string Descricao { get; set; }

        public decimal Quantidade { get; set; }

        public string Unidade { get; set; }

        public decimal ValorUnitario { get; set; }

        public long NumeroMesaContaCliente { get; set; }

        /// <summary>
        /// The same value sets the scale of the 7-digit quantity field and is also written as the
        /// single trailing digit. A reader of the line needs both to agree in order to recover the
        /// quantity.
        /// </summary>
        public int CasasDecimaisQuantidade { get; set; }

        /// <summary>
        /// Always 2, so the unit price is written into 8 digits with two implied decimals. The
        /// final digit of the line records this scale.
        /// </summary>
        public int CasasDecimaisValorUnitario => 2;

        /// <summary>
        /// Cancelado is carried through the constructor and Build, but Layout never writes it, so
        /// it does not change the output line.
        /// </summary>
        public bool Cancelado { get; set; }

        public override string Layout()
        {
            // Field order and widths make up the fixed-width line, so reordering or resizing any
            // segment shifts every later column. The widths are 2, 14, 13, 14, 100, 7, 3, 8, 1 and
            // 1, plus whatever the date and time helpers emit. The account number alone is passed
            // through Evidenciar with ChaveValida.
            return
                $"{Formatos.FormatarAlfanumericoPafEcf(REG, 2)}" +
                $"{Formatos.FormatarNumericoPafEcf(CNPJ, 14)}" +
                $"{HelperDate.FormatarData(DataHoraDeAbertura, FormatoData.DiaMesAno)}" +
                $"{HelperTime.FormatarHora(DataHoraDeAbertura)}" +
                $"{Formatos.Evidenciar(Formatos.FormatarAlfanumericoPafEcf(NumeroMesaContaCliente.ToString(), 13), ChaveValida)}" +
                $"{Formatos.FormatarAlfanumericoPafEcf(CodigoDoProdutoOuServico, 14)}" +
                $"{Formatos.FormatarAlfanumericoPafEcf(Descricao, 100)}" +
                $"{Formatos.FormatarNumericoPafEcf(Quantidade, 7, CasasDecimaisQuantidade)}" +
                $"{Formatos.FormatarAlfanumericoPafEcf(Unidade, 3)}" +
                $"{Formatos.FormatarNumericoPafEcf(ValorUnitario, 8, CasasDecimaisValorUnitario)}" +
                $"{Formatos.FormatarNumericoPafEcf(CasasDecimaisQuantidade, 1)}" +
                $"{Formatos.FormatarNumericoPafEcf(CasasDecimaisValorUnitario, 1)}";
        }

        /// <summary>
        /// Cria Nova Instancia de RegistroS3
        /// </summary>
        /// <returns>RegistroS3</returns>
        public static RegistroS3 Criar()
        {
            // Criar starts the builder with every field at its default. Null strings, a zero
            // account number and DateTime.MinValue stay in place until a setter overrides them.
            return new RegistroS3();
        }

        /// <summary>
        /// Define Cnpj do contribuinte
        /// </summary>
        /// <param name="cnpj"></param>
        /// <returns>RegistroS3</returns>
        public RegistroS3 ComCnpj(string cnpj)
        {
            CNPJ = cnpj;
            return this;
        }

        /// <summary>
        /// Define Data e Hora da Abertura da Conta
        /// </summary>
        /// <param name="dataHora">Data e Hora da Abertura</param>
        /// <returns>RegistroS3</returns>
        public RegistroS3 ComDataHoraDeAbertura(DateTime dataHora)
        {
            DataHoraDeAbertura = dataHora;
            return this;
        }

        /// <summary>
        /// Define o Numero da Mesa da Conta
        /// </summary>
        /// <param name="numeroMesaConta">Numero da Mesa da Conta</param>
        /// <returns>RegistroS3</returns>
        public RegistroS3 ComNumeroMesaContaCliente(long numeroMesaConta)
        {
            NumeroMesaContaCliente = numeroMesaConta;
            return this;
        }

        /// <summary>
        /// Define o código do produto ou serviço
        /// </summary>
        /// <param name="codigoProdutoServico">Código do produto ou serviço</param>
        /// <returns>RegistroS3</returns>
        public RegistroS3 ComCodigoProdutoServico(string codigoProdutoServico)
        {
            CodigoDoProdutoOuServico = codigoProdutoServico;
            return this;
        }

        /// <summary>
        /// Descrição do produto ou serviço
        /// </summary>
        /// <param name="descricao">Descrição do produto ou serviço</param>
        /// <returns>RegistroS3</returns>
        public RegistroS3 ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        /// <summary>
        /// Quantidade do produto ou serviço
        /// </summary>
        /// <param name="quantidade">Quantidade do produto ou serviço</param>
        /// <returns>RegistroS3</returns>
        public RegistroS3 ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return this;
        }

        /// <summary>
        /// Unidade do produto ou serviço
        /// </summary>
        /// <param name="unidade">Unidade do produto ou serviço</param>
        /// <returns>RegistroS3</returns>
        public RegistroS3 ComUnidade(string unidade)
        {
            Unidade = unidade;
            return this;
        }

        /// <summary>
        /// Cancelado...
        /// </summary>
        /// <param name="cancelado">true/false</param>
        /// <returns>RegistroS3</returns>
        public RegistroS3 ComCancelado(bool cancelado)
        {
            Cancelado = cancelado;
            return this;
        }

        /// <summary>
        /// Valor Unitário
        /// </summary>
        /// <param name="valorUnitario">Valor Unitário</param>
        /// <returns>RegistroS3</returns>
        public RegistroS3 ComValorUnitario(decimal valorUnitario)
        {
            ValorUnitario = valorUnitario;
            return this;
        }

        /// <summary>
        /// Casas decimais da quantidade
        /// </summary>
        /// <param name="decimaisQuantidade">Numero de casas decimais da quantidade</param>
        /// <returns>RegistroS3</returns>
        public RegistroS3 ComCasasDecimaisQuantidade(int decimaisQuantidade)
        {
            CasasDecimaisQuantidade = decimaisQuantidade;
            return this;
        }

        /// <summary>
        /// Build 
        /// </summary>
        /// <returns>RegistroS3</returns>
        public RegistroS3 Build()
        {
            // Build returns a new instance holding the current field values. Setters called on the
            // builder afterwards do not change the instance already returned.
            return new RegistroS3(CNPJ, DataHoraDeAbertura, CodigoDoProdutoOuServico, Descricao, Quantidade, Unidade,
                ValorUnitario, NumeroMesaContaCliente, CasasDecimaisQuantidade, Cancelado);
        }

        /// <summary>
        /// The instance itself serves as the PAF-NFC-e record, with no conversion applied.
        /// </summary>
        public IRegistro ObterRegistroPafNfce()
        {
            return this;
        }
    }
}
