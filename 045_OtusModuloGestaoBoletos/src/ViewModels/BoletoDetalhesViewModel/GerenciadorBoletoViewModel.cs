/*
 * Builds the boleto model from a BoletoDto. Each read of BoletoProxy assembles a new object graph.
 * It makes two PessoaBoletoProxy instances, one from the receivable parcel's Empresa and one from
 * its Pessoa, each with an address built by CriarEnderecoBoletoProxy. It then makes a
 * ContaBoletoProxy from the agency, bank and boleto configuration, and wraps all three together
 * with the parcel's dates and values in a BoletoProxy. Nothing is cached, so each get reflects the
 * Dto's current values. Every navigated object must be non-null, or a NullReferenceException is
 * thrown.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting;


namespace Otus.Modulo.GestaoBoletos.ViewModels.BoletoDetalhesViewModel
{
    public class GerenciadorBoletoViewModel : ViewModelAtivoBase<BoletoDto>
    {
        public GerenciadorBoletoViewModel()
        {
        }

        /// <summary>
        /// Passes the DTO to ViewModelAtivoBase, which exposes it as Dto for BoletoProxy to read.
        /// </summary>
        public GerenciadorBoletoViewModel(BoletoDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Each read constructs new proxy instances, so two reads never return the same reference;
        /// callers that need a stable object should keep the one they get.
        /// </summary>
        public IBoletoProxy BoletoProxy
        {
            get
            {
                // The sacador comes from Empresa and the sacado from Pessoa; both take their
                // address from EnderecoCobranca and their e-mail from EmailCobranca.
                PessoaBoletoProxy sacadorProxy  = new PessoaBoletoProxy(Dto.ParcelaRecebimento.Empresa.CpfCnpj, Dto.ParcelaRecebimento.Empresa.Nome, CriarEnderecoBoletoProxy(Dto.ParcelaRecebimento.Empresa.EnderecoCobranca, Dto.ParcelaRecebimento.Empresa.EmailCobranca), Dto.ParcelaRecebimento.Empresa.NaoProtestar);
                PessoaBoletoProxy sacadoProxy = new PessoaBoletoProxy(Dto.ParcelaRecebimento.Pessoa.CpfCnpj, Dto.ParcelaRecebimento.Pessoa.Nome, CriarEnderecoBoletoProxy(Dto.ParcelaRecebimento.Pessoa.EnderecoCobranca, Dto.ParcelaRecebimento.Pessoa.EmailCobranca), Dto.ParcelaRecebimento.Pessoa.NaoProtestar);

                // These locals are the nested configuration objects. Only their Codigo, or Valor
                // for the aceite flag, is passed on, so each must be non-null.
                var especieTitulo = Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.EspecieTitulo;
                var formaCadastramento = Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.FormaCadastramento;
                var tipoCobranca = Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.TipoCobranca;
                var tipoDistribuicao = Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.TipoDistribuicao;
                var tipoEmissao = Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.TipoEmissao;
                var tipoTransmissao = Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.TipoTransmissao;
                var solucao = Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.Solucao;
                var carteira = Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.Carteira;
                var formaFinalidadeArquivoRemessaRetorno = Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.FinalidadeArquivoRemessaRetorno;
                var identificacaoAceiteNaoAceite = Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.IdentificacaoAceiteNaoAceite;
                var primeiraInstrucao = Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.PrimeiraInstrucao;
                var segundaInstrucao = Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.SegundaInstrucao;
                var layoutArquivoRemessaRetorno = Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.LayoutArquivoRemessaRetorno;


                // Arguments are positional and many share a type, so a swapped pair would still
                // compile; keep this order matching the constructor. The layout code is cast to
                // TipoArquivo, and the cast accepts any integer even if it is not a defined enum
                // member.
                ContaBoletoProxy contaBoletoProxy = new ContaBoletoProxy(Dto.ParcelaRecebimento.ContaBoleto.Agencia.Banco.Codigo, especieTitulo.Codigo, formaCadastramento.Codigo, tipoCobranca.Codigo, tipoDistribuicao.Codigo,
                tipoEmissao.Codigo, tipoTransmissao.Codigo, Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.IdContaDePagar, solucao.Codigo, Dto.ParcelaRecebimento.ContaBoleto.Agencia.NumeroAgencia, Dto.ParcelaRecebimento.ContaBoleto.Agencia.DigitoAgencia,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.NumeroConta, Dto.ParcelaRecebimento.ContaBoleto.Agencia.DigitoConta, Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.Operacao, carteira.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.Carteira.Variacao, Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.CodigoCedente, Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.DigitoCodigoCedente,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.Convenio, Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.Contrato, formaFinalidadeArquivoRemessaRetorno.Codigo, identificacaoAceiteNaoAceite.Valor, Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.LocalPagamento, Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.PercentualJuroMensal, Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.PercentualMulta, primeiraInstrucao.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.DiasPrimeiraInstrucao, segundaInstrucao.Codigo, Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.DiasSegundaInstrucao, Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.DiasIniciarCobrancaDeJuro, Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.DiasIniciarCobrancaDaMulta,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.OutrasInstrucoes, Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.Beneficiario, Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.DiasAntesVencimentoParaAplicarDesconto,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.PercentualDesconto, Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.MostrarComprovanteEntrega, Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.FormatoCarne, (MelriRa.Infrastructure.Crosscutting.Enum.TipoArquivo)layoutArquivoRemessaRetorno.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.CodigoExclusivoBanese);

                // Dto.Id, DataInclusao, NossoNumero, SolicitacaoDeBaixa and AlteracaoVencimento
                // come from the boleto itself; the dates, amounts, document and order come from
                // the parcel.
                return new BoletoProxy(sacadorProxy, sacadoProxy, contaBoletoProxy, Dto.ParcelaRecebimento.DataEfetivacao, Dto.DataInclusao, Dto.ParcelaRecebimento.DataVencimento, 
                Dto.ParcelaRecebimento.DataEmissao, Dto.Id, Dto.ParcelaRecebimento.Valor, Dto.ParcelaRecebimento.ValorJurosMoraBoleto, Dto.ParcelaRecebimento.ValorMultaBoleto, Dto.ParcelaRecebimento.Documento, Dto.ParcelaRecebimento.Ordem, Dto.NossoNumero, Dto.SolicitacaoDeBaixa, Dto.AlteracaoVencimento);
            }
        }

        /// <summary>
        /// Flattens the address and e-mail DTOs into one proxy, taking the municipality name and
        /// the UF sigla. enderecoDto, its Municipio and UF, and enderecoEletronicoDto must all be
        /// non-null.
        /// </summary>
        private IEnderecoBoletoProxy CriarEnderecoBoletoProxy(EnderecoDto enderecoDto, EnderecoEletronicoDto enderecoEletronicoDto)
        {
            return new EnderecoBoletoProxy(enderecoDto.Logradouro, enderecoDto.Bairro, enderecoDto.Municipio.Nome, enderecoDto.Cep,
                enderecoDto.Complemento, enderecoDto.Numero, enderecoDto.Municipio.UF.Sigla, enderecoEletronicoDto.Endereco);
        }

        /// <summary>
        /// Empty override: this view model does no projection work of its own.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }
    }
}
