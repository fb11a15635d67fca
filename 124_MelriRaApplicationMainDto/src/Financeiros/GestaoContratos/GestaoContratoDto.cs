/*
 * Carries one contract's data between layers. It holds the chosen references (person, technician,
 * account, payment kind, cost centre, chart account, type, status, object), each next to a list of
 * candidates to pick from, plus dates, billing flags, attachments, history lines and
 * print-template data. Reference properties start as the matching Null objects and lists start as
 * empty sequences, so a fresh instance can be read without null checks. Valor, HistoricoToText,
 * PossuiConteudoParaImpressao, MensalAnual and ServicosToText are recomputed from the stored
 * fields on each read, so they follow later changes to Servicos, Historicos and the print
 * settings.
 */
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.GestaoContratos
{
    /// <summary>
    /// Lets DataContractSerializer accept a GestaoContratoDtoNull wherever this type is declared.
    /// </summary>
    [KnownType(typeof(GestaoContratoDtoNull))]
    public class GestaoContratoDto : EntityDto
    {
        public virtual string NomeUsuario { get; set; } = string.Empty;
        public virtual PessoaDto Pessoa { get; set; } = new PessoaDtoNull();
        /// <summary>
        /// An empty sequence of PessoaDtoNull fits an IEnumerable&lt;PessoaDto&gt; because
        /// IEnumerable&lt;T&gt; is covariant; the other lists use the same pattern.
        /// </summary>
        public IEnumerable<PessoaDto> Tecnicos { get; set; } = Enumerable.Empty<PessoaDtoNull>();
        public virtual PessoaDto Tecnico { get; set; } = new PessoaDtoNull();
        public IEnumerable<ContaDto> Contas { get; set; } = Enumerable.Empty<ContaDtoNull>();
        public virtual ContaDto Conta { get; set; } = new ContaDtoNull();
        public IEnumerable<EspeciePagamentoDto> EspeciesPagamento { get; set; } = Enumerable.Empty<EspeciePagamentoDtoNull>();
        public virtual EspeciePagamentoDto EspeciePagamento { get; set; } = new EspeciePagamentoDtoNull();
        public virtual CentroCustoDto CentroCusto { get; set; } = new CentroCustoDtoNull();
        public IEnumerable<CentroCustoDto> CentrosCusto { get; set; } = Enumerable.Empty<CentroCustoDto>();
        public virtual PlanoContaDto PlanoConta { get; set; } = new PlanoContaDtoNull();
        public IEnumerable<PlanoContaDto> PlanosConta { get; set; } = Enumerable.Empty<PlanoContaDto>();
        public virtual long NumeroContrato { get; set; }
        public virtual TipoContratoDto TipoContrato { get; set; } = new TipoContratoDtoNull();
        public IEnumerable<TipoContratoDto> TiposContrato { get; set; } = Enumerable.Empty<TipoContratoDto>();
        /// <summary>
        /// DataInicial and DataFinal both default to the local time at construction, so an unset
        /// contract starts and ends at the same instant.
        /// </summary>
        public virtual DateTime DataInicial { get; set; } = DateTime.Now;
        public virtual DateTime DataFinal { get; set; } = DateTime.Now;
        public virtual string Observacao { get; set; } = string.Empty;
        public virtual ProdutoServicoEmpresaDto Servico { get; set; } = new ProdutoServicoEmpresaDtoNull();
        public virtual IEnumerable<ServicoContratoDto> Servicos { get; set; } = Enumerable.Empty<ServicoContratoDtoNull>();
        public virtual decimal Valor
        {
            get
            {
                // Has no setter and sums the Valor of every item in Servicos on each read; an
                // empty list gives 0, and services of 100.00 and 50.50 give 150.50.
                return Servicos.Sum(x => x.Valor);
            }
        }
        public virtual bool ContratoMensal { get; set; }
        public virtual bool FaturaFiscal { get; set; }
        public virtual StatusContratoDto StatusContrato { get; set; } = new StatusContratoDtoNull();
        /// <summary>
        /// Starts at DateTime.MinValue, unlike the contract dates, which start at the current time.
        /// </summary>
        public virtual DateTime DataUltimoFaturamento { get; set; } = DateTime.MinValue;
        public IEnumerable<AnexoContratoDto> Anexos { get; set; } = Enumerable.Empty<AnexoContratoDto>();
        public IEnumerable<AnexoContratoDto> AnexosExluidos { get; set; } = Enumerable.Empty<AnexoContratoDto>();
        public virtual IEnumerable<string> Historicos { get; set; } = Enumerable.Empty<string>();
        public string HistoricoToText
        {
            get
            {
                // Joins the history lines with the platform newline; an empty Historicos gives an
                // empty string.
                return String.Join(Environment.NewLine, Historicos);
            }
        }
        public virtual IEnumerable<string> HistoricosFaturamento { get; set; } = Enumerable.Empty<string>();
        public virtual bool Cancelado { get; set; }
        public virtual int DiaVencimentoFinanceiro { get; set; }
        public virtual string DadosContrato { get; set; } = string.Empty;
        public virtual bool ImprimirPagamentoContrato { get; set; }
        public virtual int TipoImpressaoContrato { get; set; }
        public virtual string CaminhoModeloContrato { get; set; } = string.Empty;
        public virtual string NomeArquivoModeloContrato { get; set; } = string.Empty;
        public virtual DateTime DataModeloContrato { get; set; } = DateTime.MinValue;
        public virtual string ArquivoModeloContratoBase64 { get; set; } = string.Empty;
        public virtual bool RemoverModeloContrato { get; set; }
        public virtual string ObjetoReferencia { get; set; } = string.Empty;
        public virtual ObjetoDto Objeto { get; set; } = new ObjetoDtoNull();

        public bool PossuiConteudoParaImpressao
        {
            get
            {
                // When TipoImpressaoContrato is 1, only a set template file name counts as
                // printable content; any other value, including the default 0, checks the
                // DadosContrato text instead.
                if (TipoImpressaoContrato == 1)
                    return !String.IsNullOrEmpty(NomeArquivoModeloContrato);
                else
                    return !String.IsNullOrEmpty(DadosContrato);
            }
        }

        public string MensalAnual
        {
            get
            {
                // Any contract without the monthly flag reads "Outros"; there is no separate
                // annual value.
                if (!ContratoMensal)
                    return "Outros";
                else
                    return "Mensal";
            }
        }

        public string ServicosToText
        {
            get
            {
                // Gives the product descriptions in Servicos order, separated by commas, so two
                // services described A and B give "A, B". It reads through ProdutoServicoEmpresa
                // and ProdutoServico on each item.
                return string.Join(", ", Servicos.Select(x => x.ProdutoServicoEmpresa.ProdutoServico.Descricao));
            }
        }
    }
}
