/*
 * Maps a receivable DTO into the boleto proxy model. The issuing company and the paying person
 * each become a PessoaBoletoProxy with their billing address and email, and the account's agency
 * and boleto settings become a ContaBoletoProxy. These are then combined with the receivable's
 * dates, amounts and identifiers into one BoletoProxy. No state is kept between calls, and every
 * nested object read along these paths must be populated, or the mapping stops with a
 * NullReferenceException.
 */
#region

using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using Otus.Infraestrutura.Interfaces;

#endregion

namespace Otus.Infraestrutura.Services
{
    public class BoletoProxyService : IBoletoProxyService
    {
        public IBoletoProxy RetornarBoletoProxy(RecebimentoDto dto)
        {
            // The company side is built from dto.Empresa, carries its own NaoProtestar flag and is
            // passed to BoletoProxy ahead of the person.
            var juridica = new PessoaBoletoProxy(dto.Empresa.CpfCnpj, dto.Empresa.Nome,
                CriarEnderecoBoletoProxy(dto.Empresa.EnderecoCobrancaPrincipal, dto.Empresa.EmailCobrancaPrincipal),
                dto.Empresa.NaoProtestar);

            // The person's document is the CNPJ when Pessoa.Juridica is a real record and the CPF
            // when it is the JuridicaDtoNull placeholder, so a company customer is always
            // identified by its CNPJ.
            var fisica = new PessoaBoletoProxy(
                !dto.Pessoa.Juridica.Is<JuridicaDtoNull>() ? dto.Pessoa.Juridica.Cnpj : dto.Pessoa.Cpf,
                dto.Pessoa.Nome,
                CriarEnderecoBoletoProxy(dto.Pessoa.EnderecoCobrancaPrincipal, dto.Pessoa.EmailCobrancaPrincipal),
                dto.Pessoa.NaoProtestar);

            // When EmitirBoletoPorDePagar is set, the remittance code comes from the configured
            // TipoTransmissao; otherwise the fixed code 1 is used.
            var codigoRemessa = dto.EmitirBoletoPorDePagar ? dto.Conta.Agencia.Boleto.TipoTransmissao.Codigo : 1;

            // Arguments are positional and must follow the ContaBoletoProxy constructor order
            // exactly. Most settings are passed as their Codigo, while the layout code is cast
            // straight to TipoArquivo, so its value has to match one of that enum's members.
            var boletoConta = new ContaBoletoProxy(dto.Conta.Agencia.Banco.Codigo,
                dto.Conta.Agencia.Boleto.EspecieTitulo.Codigo,
                dto.Conta.Agencia.Boleto.FormaCadastramento.Codigo,
                dto.Conta.Agencia.Boleto.TipoCobranca.Codigo,
                dto.Conta.Agencia.Boleto.TipoDistribuicao.Codigo,
                dto.Conta.Agencia.Boleto.TipoEmissao.Codigo,
                codigoRemessa,
                dto.Conta.Agencia.Boleto.IdContaDePagar,
                dto.Conta.Agencia.Boleto.Solucao.Codigo,
                dto.Conta.Agencia.NumeroAgencia, dto.Conta.Agencia.DigitoAgencia, dto.Conta.Agencia.NumeroConta,
                dto.Conta.Agencia.DigitoConta, dto.Conta.Agencia.Boleto.Operacao, dto.Conta.Agencia.Boleto.Carteira.Codigo,
                dto.Conta.Agencia.Boleto.Carteira.Variacao, dto.Conta.Agencia.Boleto.CodigoCedente,
                dto.Conta.Agencia.Boleto.DigitoCodigoCedente, dto.Conta.Agencia.Boleto.Convenio,
                dto.Conta.Agencia.Boleto.Contrato, dto.Conta.Agencia.Boleto.FinalidadeArquivoRemessaRetorno.Codigo,
                dto.Conta.Agencia.Boleto.IdentificacaoAceiteNaoAceite.Valor, dto.Conta.Agencia.Boleto.LocalPagamento,
                dto.Conta.Agencia.Boleto.PercentualJuroMensal, dto.Conta.Agencia.Boleto.PercentualMulta,
                dto.Conta.Agencia.Boleto.PrimeiraInstrucao.Codigo, dto.Conta.Agencia.Boleto.DiasPrimeiraInstrucao,
                dto.Conta.Agencia.Boleto.SegundaInstrucao.Codigo, dto.Conta.Agencia.Boleto.DiasSegundaInstrucao,
                dto.Conta.Agencia.Boleto.DiasIniciarCobrancaDeJuro, dto.Conta.Agencia.Boleto.DiasIniciarCobrancaDaMulta,
                dto.Conta.Agencia.Boleto.OutrasInstrucoes,
                dto.Conta.Agencia.Boleto.Beneficiario, dto.Conta.Agencia.Boleto.DiasAntesVencimentoParaAplicarDesconto,
                dto.Conta.Agencia.Boleto.PercentualDesconto,
                dto.Conta.Agencia.Boleto.MostrarComprovanteEntrega, dto.Conta.Agencia.Boleto.FormatoCarne,
                (TipoArquivo)dto.Conta.Agencia.Boleto.LayoutArquivoRemessaRetorno.Codigo,
                dto.Conta.Agencia.Boleto.CodigoExclusivoBanese
            );

            var boleto = new BoletoProxy(juridica, fisica, boletoConta, dto.DataEfetivacao, dto.DataInclusao,
                dto.DataVencimento, dto.DataEmissao, dto.Id, dto.Valor, dto.ValorJurosMoraBoleto, dto.ValorMultaBoleto,
                dto.Documento, dto.Ordem, dto.NossoNumero);

            return boleto;
        }

        /// <summary>
        /// Flattens a postal address and an electronic address into one EnderecoBoletoProxy, taking
        /// city name and state abbreviation from the nested Municipio and only the Endereco text
        /// from the email record.
        /// </summary>
        private IEnderecoBoletoProxy CriarEnderecoBoletoProxy(EnderecoDto enderecoDto, EnderecoEletronicoDto enderecoEletronicoDto)
        {
            return new EnderecoBoletoProxy(enderecoDto.Logradouro, enderecoDto.Bairro, enderecoDto.Municipio.Nome,
                                           enderecoDto.Cep, enderecoDto.Complemento, enderecoDto.Numero,
                                           enderecoDto.Municipio.UF.Sigla, enderecoEletronicoDto.Endereco);
        }
    }
}
