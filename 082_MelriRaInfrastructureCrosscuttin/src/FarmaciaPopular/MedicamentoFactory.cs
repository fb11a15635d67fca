/*
 * Collects the values for a Medicamento one at a time, then builds it in a single constructor
 * call. Each Setar method only stores its argument in a private field and returns the same
 * factory, so calls can be chained in any order. Criar reads every field at the moment it is
 * called and passes them by position to the Medicamento constructor. Any field whose setter was
 * never called reaches it as null or zero.
 */
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular
{
    public class MedicamentoFactory
    {
        /// <summary>
        /// Criar never resets these fields, so a value set for one Medicamento carries over to the
        /// next one built from the same factory instance.
        /// </summary>
        string _autorizacaoEstorno;
        string _autorizacaoMedicamento;
        string _codigoBarras;
        string _descricao;
        decimal _quantidadeAutorizada;
        decimal _quantidadeDevolvida;
        /// <summary>
        /// Passed to Medicamento as its prescribed quantity, so this value ends up in
        /// QuantidadePrescrita.
        /// </summary>
        decimal _quantidadeDiariaPrescrita;
        decimal _quantidadeEstornada;
        decimal _quantidadeSolicitada;
        decimal _quantidadeInformada;
        string _statusTransacao;
        decimal _valorPrecoSubsidiadoMs;
        decimal _valorPrecoSubsidiadoPaciente;
        decimal _valorPrecoSubsidiadoPacientePosEstorno;
        decimal _valorSubsidiadoMsPosEstorno;
        decimal _valorTotalVendaPosEstorno;
        /// <summary>
        /// Passed as the sale price, this ends up in ValorPrecoVenda, which
        /// TotalPrecoVendaApresentacao multiplies by the informed quantity.
        /// </summary>
        decimal _valorUnitarioVendaApresentacao;
        /// <summary>
        /// Must hold text that ObjectId.Parse accepts, such as 24 hex digits, because Criar parses
        /// it; if it is left null or malformed, Criar throws.
        /// </summary>
        string _produtoServicoEmpresaReferencia;


        /// <summary>
        /// Like every setter below, this stores its argument without checking it, so a null bar
        /// code passes through to the Medicamento as null.
        /// </summary>
        public MedicamentoFactory SetarCodigoBarras(string codigoBarras)
        {
            _codigoBarras = codigoBarras;
            return this;
        }


        public MedicamentoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }


        public MedicamentoFactory SetarAutorizacaoEstorno(string autorizacaoEstorno)
        {
            _autorizacaoEstorno = autorizacaoEstorno;
            return this;
        }


        public MedicamentoFactory SetarAutorizacaoMedicamento(string autorizacaoMedicamento)
        {
            _autorizacaoMedicamento = autorizacaoMedicamento;
            return this;
        }


        public MedicamentoFactory SetarQuantidadeAutorizada(decimal quantidadeAutorizada)
        {
            _quantidadeAutorizada = quantidadeAutorizada;
            return this;
        }


        public MedicamentoFactory SetarQuantidadeDevolvida(decimal quantidadeDevolvida)
        {
            _quantidadeDevolvida = quantidadeDevolvida;
            return this;
        }


        public MedicamentoFactory SetarQuantidadeEstornada(decimal quantidadeEstornada)
        {
            _quantidadeEstornada = quantidadeEstornada;
            return this;
        }


        public MedicamentoFactory SetarQuantidadeDiariaPrescrita(decimal quantidadeDiariaPrescrita)
        {
            _quantidadeDiariaPrescrita = quantidadeDiariaPrescrita;
            return this;
        }


        public MedicamentoFactory SetarQuantidadeSolicitada(decimal quantidadeSolicitada)
        {
            _quantidadeSolicitada = quantidadeSolicitada;
            return this;
        }


        /// <summary>
        /// The stored value becomes QuantidadeInformada, the multiplier in
        /// TotalPrecoVendaApresentacao: with 3 set here and a unit price of 12.50, the total is
        /// 37.50.
        /// </summary>
        public MedicamentoFactory SetarQuantidadeInformada(decimal quantidadeSolicitadaUnidadeFarmacotecnica)
        {
            _quantidadeInformada = quantidadeSolicitadaUnidadeFarmacotecnica;
            return this;
        }


        public MedicamentoFactory SetarStatusTransacao(string statusTransacao)
        {
            _statusTransacao = statusTransacao;
            return this;
        }


        public MedicamentoFactory SetarValorPrecoSubsidiadoMs(decimal valorPrecoSubsidiadoMs)
        {
            _valorPrecoSubsidiadoMs = valorPrecoSubsidiadoMs;
            return this;
        }


        public MedicamentoFactory SetarValorPrecoSubsidiadoPaciente(decimal valorPrecoSubsidiadoPaciente)
        {
            _valorPrecoSubsidiadoPaciente = valorPrecoSubsidiadoPaciente;
            return this;
        }


        public MedicamentoFactory SetarValorPrecoSubsidiadoPacientePosEstorno(decimal valorPrecoSubsidiadoPacientePosEstorno)
        {
            _valorPrecoSubsidiadoPacientePosEstorno = valorPrecoSubsidiadoPacientePosEstorno;
            return this;
        }


        /// <summary>
        /// Medicamento has no separate unit-price property, so this price is stored there as
        /// ValorPrecoVenda.
        /// </summary>
        public MedicamentoFactory SetarValorUnitarioVendaApresentacao(decimal valorUnitarioVendaApresentacao)
        {
            _valorUnitarioVendaApresentacao = valorUnitarioVendaApresentacao;
            return this;
        }


        public MedicamentoFactory SetarValorSubsidiadoMsPosEstorno(decimal valorSubsidiadoMsPosEstorno)
        {
            _valorSubsidiadoMsPosEstorno = valorSubsidiadoMsPosEstorno;
            return this;
        }


        public MedicamentoFactory SetarValorTotalVendaPosEstorno(decimal valorTotalVendaPosEstorno)
        {
            _valorTotalVendaPosEstorno = valorTotalVendaPosEstorno;
            return this;
        }


        public MedicamentoFactory SetarProdutoServicoEmpresaReferencia(string produtoServicoEmpresaReferencia)
        {
            _produtoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            return this;
        }


        public Medicamento Criar()
        {
             // Arguments are matched by position, not by name, and several decimals sit in a row.
             // Swapping two of them here would still compile but would store each value under the
             // wrong property.
             return new Medicamento(
                _codigoBarras,
                _descricao,
                _autorizacaoEstorno,
                _autorizacaoMedicamento,
                _quantidadeAutorizada,
                _quantidadeDevolvida,
                _quantidadeEstornada,
                _quantidadeDiariaPrescrita,
                _quantidadeSolicitada,
                _quantidadeInformada,
                _statusTransacao,
                _valorPrecoSubsidiadoMs,
                _valorPrecoSubsidiadoPaciente,
                _valorPrecoSubsidiadoPacientePosEstorno,
                _valorUnitarioVendaApresentacao,
                _valorSubsidiadoMsPosEstorno,
                _valorTotalVendaPosEstorno,
                _produtoServicoEmpresaReferencia);
        }
    }
}
