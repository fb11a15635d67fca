/*
 * Builds the boleto proxy model for one receivable installment. The issuing company becomes the
 * beneficiary, the paying person becomes the payer, and the installment's bank agency account
 * supplies the bank and collection settings. Both parties go through the same address mapping,
 * which reads the primary billing address and billing email from each party's Carteira. The
 * service holds no state, so each call builds a new object graph purely from its arguments.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Services.FinanceiroSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.FinanceiroSer
{
    public class BoletoProxyService : IBoletoProxyService
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IBoletoProxy RetornarBoletoProxy(ParcelaRecebimentoBoleto parcela, Pessoa empresa, Pessoa pessoa)
        {
            // Beneficiary and payer are mapped the same way. Each Pessoa, its Carteira and its
            // primary billing address are dereferenced without checks, so they must be non-null,
            // while the billing email may be null.
            var beneficiario = new PessoaBoletoProxy(
                    empresa.CpfCnpj, 
                    empresa.Nome,
                    RetornarEnderecoBoleto(empresa.Carteira.EnderecoCobrancaPrincipal, empresa.Carteira.EmailCobrancaPrincipal),
                    empresa.NaoProtestar);

            var pagador = new PessoaBoletoProxy(
                    pessoa.CpfCnpj,
                    pessoa.Nome,
                    RetornarEnderecoBoleto(pessoa.Carteira.EnderecoCobrancaPrincipal, pessoa.Carteira.EmailCobrancaPrincipal),
                    pessoa.NaoProtestar);

            // The `as` cast yields null for any other account type, and conta is dereferenced
            // right after, so the installment's account must be an AgenciaBoleto.
            var conta = parcela.Conta as AgenciaBoleto;

            // Optional catalogue items such as EspecieTitulo or TipoCobranca pass a null code when
            // absent, and a missing Carteira becomes code 0 with an empty variation.
            // FinalidadeArquivoRemessaRetorno, IdentificacaoAceiteNaoAceite, both instructions and
            // LayoutArquivoRemessaRetorno are read unchecked, so they must be set. The
            // transmission code comes from the account only when EmitirPorDePagar is true;
            // otherwise it is fixed at 1, so a TipoTransmissao code of 3 still passes 1. The
            // layout code is cast straight to TipoArquivo.
            var boletoConta = new ContaBoletoProxy(
                conta.Banco.Codigo,
                conta.EspecieTitulo?.Codigo,
                conta.FormaCadastramento?.Codigo,
                conta.TipoCobranca?.Codigo,
                conta.TipoDistribuicao?.Codigo,
                conta.TipoEmissao?.Codigo,
                (int?)(parcela.EmitirPorDePagar ? conta.TipoTransmissao?.Codigo : (int?)1),
                conta.IdContaDePagar,
                conta.SolucaoCef?.Codigo,
                conta.NumeroAgencia,
                conta.DigitoAgencia,
                conta.NumeroConta,
                conta.DigitoConta,
                conta.Operacao,
                conta.Carteira?.Codigo ?? 0,
                conta.Carteira?.Variacao ?? string.Empty,
                conta.CodigoCedente,
                conta.DigitoCodigoCedente,
                conta.Convenio,
                conta.Contrato,
                conta.FinalidadeArquivoRemessaRetorno.Codigo,
                conta.IdentificacaoAceiteNaoAceite.Valor,
                conta.LocalPagamento,
                conta.PercentualJuroMensal,
                conta.PercentualMulta,
                conta.PrimeiraInstrucao.Codigo,
                conta.DiasPrimeiraInstrucao,
                conta.SegundaInstrucao.Codigo,
                conta.DiasSegundaInstrucao,
                conta.DiasIniciarCobrancaDeJuro,
                conta.DiasIniciarCobrancaDaMulta,
                conta.OutrasInstrucoes,
                conta.Beneficiario,
                conta.DiasAntesVencimentoParaAplicarDesconto,
                conta.PercentualDesconto,
                conta.MostrarComprovanteEntrega,
                conta.FormatoCarne,
                (TipoArquivo)conta.LayoutArquivoRemessaRetorno.Codigo,
                conta.CodigoExclusivoBanese);

            // Dates, amounts, document, order and NossoNumero are copied from the installment. The
            // Id passes through ToStringEmptyWhenDefault, and both trailing flags are always false
            // from this method.
            return new BoletoProxy(
                beneficiario,
                pagador,
                boletoConta,
                parcela.DataEfetivacao,
                parcela.DataInclusao,
                parcela.Vencimento,
                parcela.DataEmissao,
                parcela.Id.ToStringEmptyWhenDefault(),
                parcela.Valor,
                parcela.ValorJurosMoraBoleto,
                parcela.ValorMultaBoleto,
                parcela.Documento,
                parcela.Ordem,
                parcela.NossoNumero,
                false,
                false);
       }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnderecoBoletoProxy RetornarEnderecoBoleto(Endereco enderecoCobrancaPrincipal, EnderecoEletronico emailCobrancaPrincipal)
        {
            // To<EnderecoNacional>() is evaluated for each national-only field. When it yields
            // null, the city falls back to "Exterior", the CEP to empty and the UF to "EX".
            // Street, district, complement and number are read from the base Endereco either way.
            return new EnderecoBoletoProxy(
                enderecoCobrancaPrincipal.Logradouro,
                enderecoCobrancaPrincipal.Bairro,
                enderecoCobrancaPrincipal.To<EnderecoNacional>()?.Municipio?.Nome ?? "Exterior",
                enderecoCobrancaPrincipal.To<EnderecoNacional>()?.Cep ?? string.Empty,
                enderecoCobrancaPrincipal.Complemento,
                enderecoCobrancaPrincipal.Numero,
                enderecoCobrancaPrincipal.To<EnderecoNacional>()?.Municipio?.Uf?.Sigla ?? "EX",
                emailCobrancaPrincipal?.Endereco ?? string.Empty);
        }

    }
}
