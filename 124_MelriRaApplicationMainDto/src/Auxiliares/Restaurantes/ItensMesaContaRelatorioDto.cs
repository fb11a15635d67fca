/*
 * Carries one detailed report line per item: identifiers, descriptive text, unit price and
 * quantity, waiter and customer data, timestamps and cancellation details. It also holds
 * commission, add-on total, notes, department and a sequence of occurrence records. Every value is
 * stored as assigned and none is derived from another, so whoever builds the object must fill in
 * Total, TotalAdicionais and ValorComissao. ItemMesaContaRelatorioDto collects instances of this
 * type in its Itens sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
    public class ItensMesaContaRelatorioDto
    {
        string tituloAutoAtendimento = string.Empty;
        string descricao = string.Empty;
        string codigo = string.Empty;
        string unidade = string.Empty;
        string situacao = string.Empty;
        string garcom = string.Empty;
        string pessoaCpf = string.Empty;
        string pessoaNome = string.Empty;
        string pessoaCelular = string.Empty;
        
        string usuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = string.Empty;
        string observacoes = string.Empty;
        string departamento = string.Empty;

        /// <summary>
        /// Starts as an empty sequence so callers can enumerate Ocorrencias on a new instance.
        /// Assigning null through the setter removes that guarantee.
        /// </summary>
        IEnumerable<ItemMesaContaOcorrenciaDto> ocorrencias = Enumerable.Empty<ItemMesaContaOcorrenciaDto>();

        public long NumeroMesaConta { get; set; }
        public long NumeroMesaContaPedirMenu { get; set; }
        public string TituloAutoAtendimento
        {
            get => this.tituloAutoAtendimento;
            set => this.tituloAutoAtendimento = value;
        }
        public string Descricao
        {
            get => descricao;
            set => descricao = value;
        }
        public string Codigo
        {
            get => codigo;
            set => codigo = value;
        }
        public string Unidade
        {
            get => unidade;
            set => unidade = value;
        }
        /// <summary>
        /// Stored independently of Total. A line with ValorUnitario 4 and Quantidade 2 still
        /// reports Total 0 unless Total is set.
        /// </summary>
        public decimal ValorUnitario { get; set; }
        public decimal Quantidade { get; set; }
        public bool Cancelado { get; set; }
        public string Situacao
        {
            get => situacao;
            set => situacao = value;
        }
        /// <summary>
        /// DataHora, DataHoraFechamento and the cancellation timestamp all default to
        /// DateTime.MinValue. A reader can compare against that value to tell an unset time.
        /// </summary>
        public DateTime DataHora { get; set; } = DateTime.MinValue;
        public string Garcom
        {
            get => garcom;
            set => garcom = value;
        }
        public int NumeroMesa { get; set; }
        public string PessoaCpf
        {
            get => pessoaCpf;
            set => pessoaCpf = value;
        }
        public string PessoaNome
        {
            get => pessoaNome;
            set => pessoaNome = value;
        }
        public string PessoaCelular
        {
            get => pessoaCelular;
            set => pessoaCelular = value;
        }
        public DateTime DataHoraFechamento { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Same three-field cancellation shape as ItemMesaContaRelatorioResumoDto. The flag, user
        /// and timestamp are set separately and never checked against one another.
        /// </summary>
        public bool CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta { get; set; }
        public string UsuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta
        {
            get => this.usuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta;
            set => this.usuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = value;
        }
        public DateTime DataHoraCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta { get; set; } = DateTime.MinValue;
        public decimal ValorComissao { get; set; }
        public decimal TotalAdicionais { get; set; }
        public string Observacoes
        {
            get => observacoes;
            set => observacoes = value;
        }
        public string Departamento
        {
            get => departamento;
            set => departamento = value;
        }
        public IEnumerable<ItemMesaContaOcorrenciaDto> Ocorrencias
        {
            get => ocorrencias;
            set => ocorrencias = value;
        }
        public decimal Total { get; set; }
    }
}
