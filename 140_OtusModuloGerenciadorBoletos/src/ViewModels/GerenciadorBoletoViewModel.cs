/*
 * Wraps one BoletoDto as a bindable row for the boleto manager and turns the Dto's nested
 * receivable data into the proxy objects used to produce the boleto. ProjectedAsViewModel copies
 * the display fields from Dto into bindable properties and refreshes the computed remessa
 * visibility. After that, the view reads those properties, while Dto stays the source for
 * everything else. BoletoProxy rebuilds the party, account and boleto proxies from Dto on every
 * read. CriarFormulario hands the same Dto to the form.
 */
using System;
using System.Windows;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GerenciadorBoletos.ViewModels
{
    public class GerenciadorBoletoViewModel : ViewModelAtivoBase<BoletoDto>, IViewModelPrincipal
    {
        public GerenciadorBoletoViewModel()
        {
        }

        public GerenciadorBoletoViewModel(BoletoDto dto) : base(dto)
        {
        }

        /// <summary>
        /// There is no caching here: each get calls CriarBoletoProxy, which walks the whole Dto
        /// graph again and allocates new proxies, so read it once into a local when it is needed
        /// several times.
        /// </summary>
        public IBoletoProxy BoletoProxy
        {
            get { return CriarBoletoProxy(); }
        }

        /// <summary>
        /// Flattens a postal address and a contact e-mail into the shape EnderecoBoletoProxy
        /// expects. Both arguments, plus the address's Municipio and its UF, must be non-null,
        /// because their members are read directly. The e-mail object contributes only its Endereco
        /// string.
        /// </summary>
        private IEnderecoBoletoProxy CriarEnderecoBoletoProxy(EnderecoDto enderecoDto, EnderecoEletronicoDto enderecoEletronicoDto)
        {
            return new EnderecoBoletoProxy
            (
                enderecoDto.Logradouro,
                enderecoDto.Bairro,
                enderecoDto.Municipio.Nome,
                enderecoDto.Cep,
                enderecoDto.Complemento,
                enderecoDto.Numero,
                enderecoDto.Municipio.UF.Sigla,
                enderecoEletronicoDto.Endereco
            );
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        /// <summary>
        /// Flips the selection instead of setting it, so two calls restore the previous state;
        /// ProjectedAsViewModel calls this on every projection.
        /// </summary>
        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }

        public SituacaoBoleto SituacaoBoleto
        {
            get { return GetProperty(() => SituacaoBoleto); }
            set { SetProperty(() => SituacaoBoleto, value); }
        }

        public string NossoNumero
        {
            get { return GetProperty(() => NossoNumero); }
            set { SetProperty(() => NossoNumero, value); }
        }

        public string NossoNumeroFormatado
        {
            get { return GetProperty(() => NossoNumeroFormatado); }
            set { SetProperty(() => NossoNumeroFormatado, value); }
        }

        public DateTime DataProcessamento
        {
            get { return GetProperty(() => DataProcessamento); }
            set { SetProperty(() => DataProcessamento, value); }
        }

        public DateTime DataRemessa
        {
            get { return GetProperty(() => DataRemessa); }
            set { SetProperty(() => DataRemessa, value); }
        }

        /// <summary>
        /// DateTime.MinValue serves as "no date": while DataRemessa holds MinValue the column
        /// collapses. This property has no setter, so ProjectedAsViewModel raises its change
        /// notification by hand.
        /// </summary>
        public Visibility MostrarDataRemessa => DataRemessa != DateTime.MinValue ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Unlike MostrarDataRemessa, this reads Dto directly rather than a bindable copy, and
        /// nothing in this class raises a change notification for it.
        /// </summary>
        public Visibility MostrarDataAntecipacao => Dto.DataAntecipacao != DateTime.MinValue ? Visibility.Visible : Visibility.Collapsed;

        public string Situacao
        {
            get { return GetProperty(() => Situacao); }
            set { SetProperty(() => Situacao, value); }
        }

        /// <summary>
        /// Copies the list fields from Dto. Situacao is the readable description HelperEnum returns
        /// for the same SituacaoBoleto value, so the code and its text come from one source.
        /// Projecting again overwrites these properties with the Dto's current values.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            SituacaoBoleto = Dto.SituacaoBoleto;
            Situacao = HelperEnum.RetornarDescricao(Dto.SituacaoBoleto);
            NossoNumero = Dto.NossoNumero;
            NossoNumeroFormatado = Dto.NossoNumeroFormatado;
            DataProcessamento = Dto.DataProcessamento;
            DataRemessa = Dto.DataRemessa;
            // Toggles rather than sets Selecionado, so the selection after projection depends on
            // its state before it.
            Selecionar();
            // Must come after DataRemessa is assigned, so the binding re-reads the visibility
            // against the new date.
            RaisePropertyChanged(() => MostrarDataRemessa);
        }

        /// <summary>
        /// Builds the boleto proxy from the Dto's ParcelaRecebimento. Every link of each chain
        /// (ParcelaRecebimento, Empresa, Pessoa, ContaBoleto, Agencia, Boleto and each nested code
        /// object) is dereferenced without checks, so a null anywhere throws
        /// NullReferenceException.
        /// </summary>
        private BoletoProxy CriarBoletoProxy()
        {
            // The installment's Empresa fills the first party proxy from its CpfCnpj, Nome,
            // billing address, billing e-mail and NaoProtestar flag.
            var pessoa = new PessoaBoletoProxy
            (
                Dto.ParcelaRecebimento.Empresa.CpfCnpj,
                Dto.ParcelaRecebimento.Empresa.Nome,
                CriarEnderecoBoletoProxy(Dto.ParcelaRecebimento.Empresa.EnderecoCobranca, 
                                         Dto.ParcelaRecebimento.Empresa.EmailCobranca),
                Dto.ParcelaRecebimento.Empresa.NaoProtestar
            );

            // The installment's Pessoa becomes the sacado, built the same way from its own billing
            // address and billing e-mail.
            var sacado = new PessoaBoletoProxy
            (
                Dto.ParcelaRecebimento.Pessoa.CpfCnpj,
                Dto.ParcelaRecebimento.Pessoa.Nome,
                CriarEnderecoBoletoProxy(Dto.ParcelaRecebimento.Pessoa.EnderecoCobranca, 
                                         Dto.ParcelaRecebimento.Pessoa.EmailCobranca),
                Dto.ParcelaRecebimento.Pessoa.NaoProtestar
            );

            // Arguments are positional and many share a type (strings, codes, day counts,
            // percentages), so their order must match the ContaBoletoProxy constructor exactly; a
            // swap would still compile but put values in the wrong fields. Agency and account
            // numbers and check digits come from Agencia, and the rest from Agencia.Boleto. The
            // layout code is cast straight to TipoArquivo, and a C# enum cast accepts values that
            // are not defined members.
            var contaBoletoProxy = new ContaBoletoProxy
            (
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Banco.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.EspecieTitulo.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.FormaCadastramento.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.TipoCobranca.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.TipoDistribuicao.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.TipoEmissao.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.TipoTransmissao.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.IdContaDePagar,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.Solucao.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.NumeroAgencia,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.DigitoAgencia,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.NumeroConta,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.DigitoConta,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.Operacao,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.Carteira.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.Carteira.Variacao,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.CodigoCedente,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.DigitoCodigoCedente,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.Convenio,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.Contrato,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.FinalidadeArquivoRemessaRetorno.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.IdentificacaoAceiteNaoAceite.Valor,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.LocalPagamento,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.PercentualJuroMensal,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.PercentualMulta,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.PrimeiraInstrucao.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.DiasPrimeiraInstrucao,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.SegundaInstrucao.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.DiasSegundaInstrucao,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.DiasIniciarCobrancaDeJuro,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.DiasIniciarCobrancaDaMulta,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.OutrasInstrucoes,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.Beneficiario,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.DiasAntesVencimentoParaAplicarDesconto,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.PercentualDesconto,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.MostrarComprovanteEntrega,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.FormatoCarne,
                (TipoArquivo)Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.LayoutArquivoRemessaRetorno.Codigo,
                Dto.ParcelaRecebimento.ContaBoleto.Agencia.Boleto.CodigoExclusivoBanese
            );

            // Combines the two parties and the account with the installment's dates, amounts,
            // Documento and Ordem, plus the boleto's own Id, NossoNumero, SolicitacaoDeBaixa and
            // AlteracaoVencimento. The four DateTime arguments in a row are positional too, so
            // their order matters.
            var boletoProxy = new BoletoProxy
            (
                pessoa,
                sacado,
                contaBoletoProxy,
                Dto.ParcelaRecebimento.DataEfetivacao,
                Dto.DataInclusao,
                Dto.ParcelaRecebimento.DataVencimento,
                Dto.ParcelaRecebimento.DataEmissao,
                Dto.Id,
                Dto.ParcelaRecebimento.Valor,
                Dto.ParcelaRecebimento.ValorJurosMoraBoleto,
                Dto.ParcelaRecebimento.ValorMultaBoleto,
                Dto.ParcelaRecebimento.Documento,
                Dto.ParcelaRecebimento.Ordem,
                Dto.NossoNumero,
                Dto.SolicitacaoDeBaixa,
                Dto.AlteracaoVencimento
            );
            return boletoProxy;
        }

        /// <summary>
        /// The form receives this row's Dto instance itself.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new GerenciadorBoletoFormulario(Dto);
        }

        /// <summary>
        /// The list and detail titles are the same fixed text.
        /// </summary>
        public string ToTituloLista()
        {
            return "Gerenciador de boletos";
        }

        public string ToTituloFicha()
        {
            return "Gerenciador de boletos";
        }
    }
}
