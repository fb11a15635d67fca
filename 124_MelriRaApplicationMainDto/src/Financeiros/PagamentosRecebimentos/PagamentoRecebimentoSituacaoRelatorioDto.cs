using System;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
    public class PagamentoRecebimentoSituacaoRelatorioDto
    {
        private string _pessoaNome = string.Empty;
        private string _pessoaFantasia = string.Empty;
        private string _pessoaDocumento = string.Empty;
        public DateTime DataInclusao { get; set; } = DateTime.MinValue;
        public DateTime DataEmissao { get; set; } = DateTime.MinValue;
        public DateTime DataVencimento { get; set; } = DateTime.MinValue;
        public DateTime DataQuitacao { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Like the other dates, this reads as DateTime.MinValue until assigned.
        /// </summary>
        public DateTime DataUltimoHistorico { get; set; } = DateTime.MinValue;
        private string _pessoaTelefone = string.Empty;
        private string _pessoaEndereco = string.Empty;
        private string _documento = string.Empty;
        private string _descricao = string.Empty;
        public int Ordem { get; set; }
        public string PessoaNome
        {
            get => _pessoaNome;
            set => _pessoaNome = value;
        }

        public string PessoaFantasia
        {
            get => _pessoaFantasia;
            set => _pessoaFantasia = value;
        }

        public string PessoaDocumento
        {
            get => _pessoaDocumento;
            set => _pessoaDocumento = value;
        }

        public string PessoaTelefone
        {
            get => _pessoaTelefone;
            set => _pessoaTelefone = value;
        }

        public string PessoaEndereco
        {
            get => _pessoaEndereco;
            set => _pessoaEndereco = value;
        }

        public string Documento
        {
            get => _documento;
            set => _documento = value;
        }

        public string Descricao
        {
            get => _descricao;
            set => _descricao = value;
        }

        /// <summary>
        /// Valor, Juro, Multa, Desconto, ValorQuitado, ValorTotal and ValorCorrigido are each
        /// filled separately. No member here adds interest or fines or subtracts discounts to
        /// produce a total.
        /// </summary>
        public decimal Valor { get; set; }
        public decimal Juro { get; set; }
        public decimal Multa { get; set; }
        public decimal Desconto { get; set; }
        public decimal ValorQuitado { get; set; }
        private string _especiePagamento = string.Empty;
        public string EspeciePagamento
        {
            get => _especiePagamento;
            set => _especiePagamento = value;
        }

        public long Referencia { get; set; }
        public bool AVista { get; set; }
        private string _situacao = string.Empty;
        public string Situacao
        {
            get => _situacao;
            set => _situacao = value;
        }

        public decimal ValorTotal { get; set; }
        public decimal ValorCorrigido { get; set; }
        private string _empresaNome = string.Empty;
        public string EmpresaNome
        {
            get => _empresaNome;
            set => _empresaNome = value;
        }

        private string _empresaDocumento = string.Empty;
        public string EmpresaDocumento
        {
            get => _empresaDocumento;
            set => _empresaDocumento = value;
        }

        private string _nossoNumero = string.Empty;
        public string NossoNumero
        {
            get => _nossoNumero;
            set => _nossoNumero = value;
        }

        private string _descricaoRede = string.Empty;
        public string DescricaoRede
        {
            get => _descricaoRede;
            set => _descricaoRede = value;
        }

        public decimal ValorTaxa { get; set; }
        private string _operacao = string.Empty;
        public string Operacao
        {
            get => _operacao;
            set => _operacao = value;
        }

        private string _observacao = string.Empty;
        public string Observacao
        {
            get => _observacao;
            set => _observacao = value;
        }

        public int PessoaCodigoIbgeMunicipio { get; set; }
        private string _pessoaDocumentoFiscalNome = string.Empty;
        public string PessoaDocumentoFiscalNome
        {
            get => _pessoaDocumentoFiscalNome;
            set => _pessoaDocumentoFiscalNome = value;
        }

        /// <summary>
        /// Same rule as the relatorio DTO but built from PessoaNome. PessoaNome "X" with
        /// PessoaDocumentoFiscalNome "Y" gives "X/Y", and an empty or null fiscal name gives "X"
        /// alone.
        /// </summary>
        public string PessoaToText
        {
            get
            {
                if(!string.IsNullOrEmpty(PessoaDocumentoFiscalNome))
                {
                    return $"{PessoaNome}/{PessoaDocumentoFiscalNome}";
                }
                return PessoaNome;
            }
        }
        /// <summary>
        /// The "000" format pads Ordem to at least three digits without truncating. Documento "123"
        /// with Ordem 7 gives "123/007", with Ordem 1234 gives "123/1234", and with Ordem -5 gives
        /// "123/-005".
        /// </summary>
        public string ToDocumentoOrdem => $"{Documento}/{Ordem:000}";
        /// <summary>
        /// Compares only the date parts, using local time from DateTime.Now, so the result can
        /// change between reads as the day changes.
        /// </summary>
        public string Cor
        {
            get
            {
                // A due date before today takes this branch, and so does an unassigned
                // DataVencimento, since DateTime.MinValue is earlier than any current date.
                if (DataVencimento.Date < DateTime.Now.Date)
                {
                    return "#DD170A";
                }
                else if (DataVencimento.Date == DateTime.Now.Date)
                {
                    return "#0BA7E2";
                }
                // Reached only when the due date is after today.
                return "#030303";
            }
        }
    }
}
