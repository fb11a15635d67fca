using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
	public class RecebimentoDtoNull : RecebimentoDto
	{
		    /// <summary>
		    /// ContaBoleto and Conta each build a separate ContaDtoNull on every read.
		    /// </summary>
		    public override ContaDto ContaBoleto
		    {
		        get
		        {
		            return new ContaDtoNull();
		        }
		    }
		    public override IEnumerable<ContaDto> Contas
		    {
		        get
		        {
		            // The empty sequence of ContaDtoNull is returned as IEnumerable<ContaDto>
		            // through covariance, and enumerating it yields no items.
		            return Enumerable.Empty<ContaDtoNull>();
		        }
		    }
		    public override DateTime DataCancelamento
		    {
		        get
		        {
		            // Returns the current local date at midnight, so this value changes from day
		            // to day instead of being a fixed marker like the other dates.
		            return DateTime.Today;
		        }
		    }
		    public override Boolean AVista
		    {
		        get
		        {
		            // AVista reads false, as do the other Boolean flags here (Ativo, IsBoleto,
		            // IsCarteiraDigital, IsCartao, Antecipado), so branches keyed on them take
		            // their false path.
		            return false;
		        }
		    }
		    public override String Observacao
		    {
		        get
		        {
		            return string.Empty;
		        }
		    }
		    public override String Documento
		    {
		        get
		        {
		            return string.Empty;
		        }
		    }
		    public override String Descricao
		    {
		        get
		        {
		            return string.Empty;
		        }
		    }
		    public override Decimal Valor
		    {
		        get
		        {
		            // Valor and ValorTotal both read zero, so adding this object into a sum of
		            // receipts leaves the sum unchanged.
		            return Decimal.Zero;
		        }
		    }
		    public override DateTime DataVencimento
		    {
		        get
		        {
		            // DateTime.MinValue marks an absent date and compares as earlier than any real
		            // date.
		            return DateTime.MinValue;
		        }
		    }
		    public override Int32 Ordem
		    {
		        get
		        {
		            // Ordem reads 0, so it sorts ahead of any positive Ordem.
		            return 0;
		        }
		    }
		    public override EspeciePagamentoDto EspecieHistoricoPendente
		    {
		        get
		        {
		            // EspecieHistoricoPendente and EspeciePagamento both return a new
		            // EspeciePagamentoDtoNull per read.
		            return new EspeciePagamentoDtoNull();
		        }
		    }
		    public override EspeciePagamentoDto EspeciePagamento
		    {
		        get
		        {
		            return new EspeciePagamentoDtoNull();
		        }
		    }
		    public override CentroCustoDto CentroCusto
		    {
		        get
		        {
		            return new CentroCustoDtoNull();
		        }
		    }
		    public override PlanoContaDto PlanoConta
		    {
		        get
		        {
		            return new PlanoContaDtoNull();
		        }
		    }
		    public override ContaDto Conta
		    {
		        get
		        {
		            return new ContaDtoNull();
		        }
		    }
		    public override Decimal ValorTotal
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }
		    public override String NomeUsuario
		    {
		        get
		        {
		            return string.Empty;
		        }
		    }
		    public override PessoaDto Pessoa
		    {
		        get
		        {
		            return new PessoaDtoNull();
		        }
		    }
		    public override PessoaDto Empresa
		    {
		        get
		        {
		            return new PessoaDtoNull();
		        }
		    }
		    public override Decimal Juro
		    {
		        get
		        {
		            // Juro, Multa, their percentages and the quitado values all read zero.
		            return Decimal.Zero;
		        }
		    }
		    public override Decimal PercentualJuro
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }
		    public override Decimal Multa
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }
		    public override Decimal ValorJuroQuitado
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }
		    public override Decimal ValorMultaQuitado
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }
		    public override Decimal PercentualMulta
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }
		    public override SituacaoDto Situacao
		    {
		        get
		        {
		            // Situacao yields a SituacaoDtoNull, so callers get an object reference rather
		            // than null.
		            return new SituacaoDtoNull();
		        }
		    }
		    public override DateTime DataEfetivacao
		    {
		        get
		        {
		            return DateTime.MinValue;
		        }
		    }
		    public override DateTime DataQuitacao
		    {
		        get
		        {
		            return DateTime.MinValue;
		        }
		    }
		    public override DateTime DataEstorno
		    {
		        get
		        {
		            return DateTime.MinValue;
		        }
		    }
		    public override Decimal ValorQuitacao
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }
		    public override Decimal Desconto
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }
		    public override Decimal Acrescimo
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }
		    public override IEnumerable<String> Historicos
		    {
		        get
		        {
		            // Historicos is the only sequence built as a new List<String>. It is empty,
		            // but it is a fresh mutable list on each read, so items added to it are gone
		            // on the next read.
		            return new List<String>();
		        }
		    }
		    public override String Id
		    {
		        get
		        {
		            // Id, DataInclusao, Versao and Ativo read as empty string, DateTime.MinValue,
		            // TimeSpan.Zero and false.
		            return string.Empty;
		        }
		    }
		    public override DateTime DataInclusao
		    {
		        get
		        {
		            return DateTime.MinValue;
		        }
		    }
		    public override TimeSpan Versao
		    {
		        get
		        {
		            return TimeSpan.Zero;
		        }
		    }
		    public override Boolean Ativo
		    {
		        get
		        {
		            return false;
		        }
		    }
		    public override String NossoNumero
		    {
		        get
		        {
		            // NossoNumero and NossoNumeroFormatado both read empty, in line with IsBoleto
		            // reading false.
		            return string.Empty;
		        }
		    }
		    public override String NossoNumeroFormatado
		    {
		        get
		        {
		            return string.Empty;
		        }
		    }
		    public override Decimal ValorJurosMoraBoleto
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }
		    public override Decimal ValorMultaBoleto
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }
		    public override Boolean IsBoleto
		    {
		        get
		        {
		            return false;
		        }
		    }
		    public override String ContratoReferenciaFaturaFiscal
		    {
		        get
		        {
		            return string.Empty;
		        }
		    }
		    public override String MovimentacaoReferenciaFaturaFiscal
		    {
		        get
		        {
		            return string.Empty;
		        }
		    }
		    public override String IdDePagar
		    {
		        get
		        {
		            return string.Empty;
		        }
		    }
		    public override IEnumerable<String> FarmaciaPopularReferencias
		    {
		        get
		        {
		            // FarmaciaPopularReferencias and TransacaoPbmReferencias both read as empty
		            // sequences.
		            return Enumerable.Empty<String>();
		        }
		    }
		    public override IEnumerable<String> TransacaoPbmReferencias
		    {
		        get
		        {
		            return Enumerable.Empty<String>();
		        }
		    }
		    public override String DescricaoRede
		    {
		        get
		        {
		            return string.Empty;
		        }
		    }
		    public override Boolean IsCarteiraDigital
		    {
		        get
		        {
		            return false;
		        }
		    }
		    public override Boolean IsCartao
		    {
		        get
		        {
		            return false;
		        }
		    }
		    public override TaxaDto Taxa
		    {
		        get
		        {
		            // Taxa yields a TaxaDtoNull and ValorTaxa reads zero, so no fee amount
		            // appears.
		            return new TaxaDtoNull();
		        }
		    }
		    public override Decimal ValorTaxa
		    {
		        get
		        {
		            return Decimal.Zero;
		        }
		    }
		    public override String PessoaDocumentoFiscalReferencia
		    {
		        get
		        {
		            return string.Empty;
		        }
		    }
		    public override String PessoaDocumentoFiscalNome
		    {
		        get
		        {
		            return string.Empty;
		        }
		    }
		    public override Boolean Antecipado
		    {
		        get
		        {
		            return false;
		        }
		    }
		    public override DateTime DataAntecipacao
		    {
		        get
		        {
		            return DateTime.MinValue;
		        }
		    }
		    /// <summary>
		    /// AntecipadoToText reads as an empty string, not as text for the false Antecipado
		    /// flag.
		    /// </summary>
		    public override String AntecipadoToText
		    {
		        get
		        {
		            return string.Empty;
		        }
		    }

		public RecebimentoDtoNull() { }
	}
}
