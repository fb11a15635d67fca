/*
 * Holds one contract's data as a transfer object whose reference-typed properties never read as
 * null. Each backing field starts as an empty string, an empty sequence or a fresh null-object
 * instance, and each setter throws ArgumentNullException on null. Valor is not stored: it is
 * recomputed from Servicos on every read, so it always follows the current service list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;

namespace MelriRa.Application.Main.Dto.Financeiros.GestaoContratos
{
	/// <summary>
	/// Unlike ServicoContratoDto, this class does not derive from EntityDto and carries no
	/// KnownType attribute.
	/// </summary>
	public class ContratoValidoDto
	{
		    /// <summary>
		    /// Starts as an empty sequence of ServicoContratoDtoNull, accepted as
		    /// IEnumerable&lt;ServicoContratoDto&gt; through covariance, so Valor reads 0 until
		    /// services are assigned.
		    /// </summary>
		    private IEnumerable<ServicoContratoDto> _servicos = Enumerable.Empty<ServicoContratoDtoNull>();
		    public virtual IEnumerable<ServicoContratoDto> Servicos { get { return _servicos; } set { _servicos = value ?? throw new ArgumentNullException("value"); } }
		    private String _contratoReferencia = string.Empty;
		    public virtual String ContratoReferencia { get { return _contratoReferencia; } set { _contratoReferencia = value ?? throw new ArgumentNullException("value"); } }
		    private PessoaDto _tecnico = new PessoaDtoNull();
		    public virtual PessoaDto Tecnico { get { return _tecnico; } set { _tecnico = value ?? throw new ArgumentNullException("value"); } }
		    private PessoaDto _pessoa = new PessoaDtoNull();
		    public virtual PessoaDto Pessoa { get { return _pessoa; } set { _pessoa = value ?? throw new ArgumentNullException("value"); } }
		    public virtual Int64 NumeroContrato { get; set; }
		    private PlanoContaDto _planoConta = new PlanoContaDtoNull();
		    public virtual PlanoContaDto PlanoConta { get { return _planoConta; } set { _planoConta = value ?? throw new ArgumentNullException("value"); } }
		    private CentroCustoDto _centroCusto = new CentroCustoDtoNull();
		    public virtual CentroCustoDto CentroCusto { get { return _centroCusto; } set { _centroCusto = value ?? throw new ArgumentNullException("value"); } }
		    private EspeciePagamentoDto _especiePagamento = new EspeciePagamentoDtoNull();
		    public virtual EspeciePagamentoDto EspeciePagamento { get { return _especiePagamento; } set { _especiePagamento = value ?? throw new ArgumentNullException("value"); } }
		    public virtual Int32 DiaVencimentoFinanceiro { get; set; }
		    private ContaDto _conta = new ContaDtoNull();
		    public virtual ContaDto Conta { get { return _conta; } set { _conta = value ?? throw new ArgumentNullException("value"); } }
		    /// <summary>
		    /// Enumerates Servicos on each read and adds their Valor. For services of 100.50 and
		    /// 49.50 it returns 150.00. An empty list gives 0, ServicoContratoDtoNull items add
		    /// zero, and a total beyond the decimal range throws OverflowException.
		    /// </summary>
		    public virtual Decimal Valor { get { return Servicos.Sum(x => x.Valor); } }
	}
}
