using NullGuard;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    /// <summary>
    /// Lets DataContract serialization accept a PessoaDtoNull wherever a PessoaDto is declared.
    /// Without it, a null-object person could not cross the service boundary.
    /// </summary>
    [KnownType(typeof(PessoaDtoNull))]
    public class PessoaDto : EntityPersonalizadoBaseDto
    {
        /// <summary>
        /// CPF / Cnpj da pessoa.
        /// </summary>
        public virtual string Cpf { get; set; } = string.Empty;

        /// <summary>
        /// Cadastro específico do INSS.
        /// </summary>
        public virtual string CadastroEspecificoINSS { get; set; } = string.Empty;

        /// <summary>
        /// Cpf Cnpj formatado e removido formtação da mascara.
        /// </summary>
        public virtual string CpfCnpj { get; set; } = string.Empty;

        /// <summary>
        /// Cpf Cnpj formatado para editar.
        /// </summary>
        public virtual string CpfCnpjFormatado { get; set; } = string.Empty;

        /// <summary>
        /// Imagem da pessoa.
        /// </summary>
        public virtual byte[] Imagem { get; set; } = new byte[0];

        /// <summary>
        /// Observação.
        /// </summary>
        public virtual string Observacao { get; set; } = string.Empty;

        /// <summary>
        /// Data da ultima alteração da pessoa sincronizado pelo CD.
        /// </summary>

        public virtual DateTime DataUltimaAlteracao { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Dia do acerto da pessoa.
        /// </summary>
        public virtual int DiaAcerto { get; set; }

        /// <summary>
        /// Percentual do Funrural.
        /// </summary>
        public virtual decimal PercentualFunrural { get; set; }

        /// <summary>
        /// Indica se a pessoa não deve ser protestada.
        /// </summary>
        public virtual bool NaoProtestar { get; set; }

        /// <summary>
        /// Classificação.
        /// </summary>
        public virtual ClassificacaoDto Classificacao { get; set; } = new ClassificacaoDtoNull();

        /// <summary>
        /// Cliente.
        /// </summary>
        public virtual ClienteDto Cliente { get; set; } = new ClienteDtoNull();

        /// <summary>
        /// Fornecedor.
        /// </summary>
        public virtual FornecedorDto Fornecedor { get; set; } = new FornecedorDtoNull();

        /// <summary>
        /// Transportadora.
        /// </summary>
        public virtual TransportadoraDto Transportadora { get; set; } = new TransportadoraDtoNull();

        /// <summary>
        /// Pessoa física.
        /// </summary>
        public virtual FisicaDto Fisica { get; set; } = new FisicaDtoNull();

        /// <summary>
        /// Pessoa estrangeira.
        /// </summary>
        public virtual EstrangeiroDto Estrangeiro { get; set; } = new EstrangeiroDtoNull();

        /// <summary>
        /// Pessoa jurídica.
        /// </summary>
        public virtual JuridicaDto Juridica { get; set; } = new JuridicaDtoNull();

        /// <summary>
        /// Tipo cadastro pessoa text Física ou Jurídica.
        /// </summary>
        public string TipoCadastroToText
        {
            get
            {
                // Fisica is tested before Juridica, so a record holding real objects in both reads
                // as "Física". A reserved system consumer also reads as "Física" whatever its
                // parts hold. "Estrangeira" is the fallback whenever neither Fisica nor Juridica
                // is a real object, including when Estrangeiro is itself only its null object.
                return HelperObject.IsExactlyObject(Fisica) || ConsumidorReservadoSistema ? "Física" : HelperObject.IsExactlyObject(Juridica) ? "Jurídica" : "Estrangeira";
            }
        }

        /// <summary>
        /// Identifica se é uma pessoa jurídica.
        /// </summary>
        public virtual bool IsJuridica
        {
            get
            {
                // Juridica starts as a JuridicaDtoNull, so this is false until a real JuridicaDto
                // is assigned. The check depends on the exact runtime type, not on whether the
                // reference is null.
                return HelperObject.IsExactlyObject(Juridica);
            }
        }

        /// <summary>
        /// This flag wins over the Fisica and Juridica checks in TipoCadastroToText, so a reserved
        /// consumer always shows as "Física".
        /// </summary>
        public virtual bool ConsumidorReservadoSistema { get; set; }

        /// <summary>
        /// Inscrição Estadual.
        /// </summary>
        public virtual IEDto Ie { get; set; } = new IEDtoNull();

        /// <summary>
        /// Endereco principal  para envio de notas fiscais.
        /// </summary>
        public virtual EnderecoDto EnderecoPrincipal { get; set; } = new EnderecoDtoNull();

        /// <summary>
        /// Endereco de cobranca.
        /// </summary>
        public virtual EnderecoDto EnderecoCobranca { get; set; } = new EnderecoDtoNull();

        /// <summary>
        /// Endereco de entrega.
        /// </summary>
        public virtual EnderecoDto EnderecoEntrega { get; set; } = new EnderecoDtoNull();

        /// <summary>
        /// Endereços de entrega.
        /// </summary>
        public virtual IEnumerable<EnderecoDto> EnderecosEntrega { get; set; } = new List<EnderecoDto>();

        /// <summary>
        /// Endereço selecionado do cliente.
        /// </summary>
        public virtual EnderecoDto EnderecoSelecionado { get; set; } = new EnderecoDtoNull();

        /// <summary>
        /// Endereco de orcamento.
        /// </summary>
        public virtual EnderecoDto EnderecoOrcamento { get; set; } = new EnderecoDtoNull();

        /// <summary>
        /// Telefone principal.
        /// </summary>
        public virtual TelefoneDto TelefonePrincipal { get; set; } = new TelefoneDtoNull();

        /// <summary>
        /// Telefone comercial.
        /// </summary>
        public virtual TelefoneDto TelefoneComercial { get; set; } = new TelefoneDtoNull();

        /// <summary>
        /// Telefone fax.
        /// </summary>
        public virtual TelefoneDto TelefoneFax { get; set; } = new TelefoneDtoNull();

        /// <summary>
        /// Telefone residencial.
        /// </summary>
        public virtual TelefoneDto TelefoneResidencial { get; set; } = new TelefoneDtoNull();

        /// <summary>
        /// Telefone WhatsApp.
        /// </summary>
        public virtual TelefoneDto TelefoneWhatsApp { get; set; } = new TelefoneDtoNull();

        /// <summary>
        /// Telefone cotação.
        /// </summary>
        public virtual TelefoneDto TelefoneCotacao { get; set; } = new TelefoneDtoNull();

        /// <summary>
        /// Email de uso.
        /// </summary>
        public virtual EnderecoEletronicoDto EmailPrincipal { get; set; } = new EnderecoEletronicoDtoNull();

        /// <summary>
        /// Email de cobrança.
        /// </summary>
        public virtual EnderecoEletronicoDto EmailCobranca { get; set; } = new EnderecoEletronicoDtoNull();

        /// <summary>
        /// Email comercial.
        /// </summary>
        public virtual EnderecoEletronicoDto EmailComercial { get; set; } = new EnderecoEletronicoDtoNull();

        /// <summary>
        /// Email orcamento.
        /// </summary>
        public virtual EnderecoEletronicoDto EmailOrcamento { get; set; } = new EnderecoEletronicoDtoNull();

        /// <summary>
        /// Emails NF-e.
        /// </summary>
        public virtual IEnumerable<EnderecoEletronicoDto> EmailsNfe { get; set; } = new List<EnderecoEletronicoDtoNull>();

        /// <summary>
        /// Email Orc.
        /// </summary>
        public virtual IEnumerable<EnderecoEletronicoDto> EmailsOrcamento { get; set; } = new List<EnderecoEletronicoDtoNull>();

        /// <summary>
        /// Emails pedido venda.
        /// </summary>
        public virtual IEnumerable<EnderecoEletronicoDto> EmailsPedidoVenda { get; set; } = new List<EnderecoEletronicoDtoNull>();

        /// <summary>
        /// Email ordem servico.
        /// </summary>
        public virtual IEnumerable<EnderecoEletronicoDto> EmailsOrdemServico { get; set; } = new List<EnderecoEletronicoDtoNull>();

        /// <summary>
        /// Email pedido compra.
        /// </summary>
        public virtual IEnumerable<EnderecoEletronicoDto> EmailsPedidoCompra { get; set; } = new List<EnderecoEletronicoDtoNull>();

        /// <summary>
        /// Email cotação.
        /// </summary>
        public virtual IEnumerable<EnderecoEletronicoDto> EmailsCotacao { get; set; } = new List<EnderecoEletronicoDtoNull>();

        /// <summary>
        /// Facebook.
        /// </summary>
        public virtual EnderecoEletronicoDto Facebook { get; set; } = new EnderecoEletronicoDtoNull();

        /// <summary>
        /// Google plus.
        /// </summary>
        public virtual EnderecoEletronicoDto GooglePlus { get; set; } = new EnderecoEletronicoDtoNull();

        /// <summary>
        /// LinkedIn
        /// </summary>
        public virtual EnderecoEletronicoDto LinkedIn { get; set; } = new EnderecoEletronicoDtoNull();

        /// <summary>
        /// Twitter
        /// </summary>
        public virtual EnderecoEletronicoDto Twitter { get; set; } = new EnderecoEletronicoDtoNull();

        /// <summary>
        /// Site
        /// </summary>
        public virtual EnderecoEletronicoDto Site { get; set; } = new EnderecoEletronicoDtoNull();

        /// <summary>
        /// Celulares.
        /// </summary>
        public virtual IEnumerable<TelefoneDto> Celulares { get; set; } = new List<TelefoneDtoNull>();

        /// <summary>
        /// Veiculos.
        /// </summary>
        public virtual IEnumerable<VeiculoDto> Veiculos { get; set; } = new List<VeiculoDtoNull>();

        /// <summary>
        /// Conjuntos.
        /// </summary>
        public virtual IEnumerable<ConjuntoDto> Conjuntos { get; set; } = new List<ConjuntoDtoNull>();

        /// <summary>
        /// Adiciona os celulares a lista de celulares.
        /// </summary>
        /// <param name="celulares"> Coleção de celulares.</param>
        public void AdicionarCelulares(IEnumerable<TelefoneDto> celulares)
        {
            // With NullGuard, a null argument would normally be rejected on entry. If it does get
            // through, the list falls back to an empty one so that CelularesToText and other
            // enumerations of Celulares never meet null.
            this.Celulares = celulares ?? new List<TelefoneDtoNull>();
        }

        /// <summary>
        /// Autorizações.
        /// </summary>
        public virtual IEnumerable<AutorizacaoDto> Autorizacoes { get; set; } = new List<AutorizacaoDtoNull>();

        /// <summary>
        /// Lista de documentos do cliente.
        /// </summary>
        public IEnumerable<string> Documentos { get; set; } = Enumerable.Empty<string>();

        public override string ToText
        {
            // ToText returns only the name. Lists that need the tax ID as well should use
            // NomeDocumentoToText.
            get { return this.Nome; }
        }

        /// <summary>
        /// Nome.
        /// </summary>
        public virtual string Nome { get; set; } = string.Empty;

        /// <summary>
        /// Endereco de cobranca principal.
        /// </summary>
        public virtual EnderecoDto EnderecoCobrancaPrincipal { get; set; } = new EnderecoDtoNull();

        /// <summary>
        /// Endereco de entrega principal.
        /// </summary>
        public virtual EnderecoDto EnderecoEntregaPrincipal { get; set; } = new EnderecoDtoNull();

        /// <summary>
        /// Endereco de orcamento principal.
        /// </summary>
        public virtual EnderecoDto EnderecoOrcamentoPrincipal { get; set; } = new EnderecoDtoNull();

        /// <summary>
        /// Email de cobrança principal.
        /// </summary>
        public virtual EnderecoEletronicoDto EmailCobrancaPrincipal { get; set; } = new EnderecoEletronicoDtoNull();

        /// <summary>
        /// Email comercial principal.
        /// </summary>
        public virtual EnderecoEletronicoDto EmailComercialPrincipal { get; set; } = new EnderecoEletronicoDtoNull();
 
        /// <summary>
        /// Email orcamento principal.
        /// </summary>
        public virtual EnderecoEletronicoDto EmailOrcamentoPrincipal { get; set; } = new EnderecoEletronicoDtoNull();

        /// <summary>
        /// Emails principal NF-e.
        /// </summary>
        public virtual IEnumerable<EnderecoEletronicoDto> EmailsNfePrincipal { get; set; } = new List<EnderecoEletronicoDtoNull>();

        /// <summary>
        /// Município do endereco principal.
        /// </summary>
        public string MunicipioNome
        {
            // This follows EnderecoPrincipal, then Municipio, then Nome with no null checks. It
            // relies on every link being a real or null-object instance, as the default
            // EnderecoDtoNull is. If a setter stores a real address whose Municipio is null, this
            // throws.
            get { return this.EnderecoPrincipal.Municipio.Nome; }
        }

        public string UfSigla
        {
            // This goes one level deeper than MunicipioNome, through Municipio.UF, so an address
            // whose municipality lacks a UF object fails here even when MunicipioNome works.
            get { return this.EnderecoPrincipal.Municipio.UF.Sigla; }
        }

        /// <summary>
        /// Registro nacional, apenas transportadora.
        /// </summary>
        public virtual string Rntrc { get; set; } = string.Empty;

        /// <summary>
        /// Número do telefone principal.
        /// </summary>
        public virtual string TelefoneToText
        {
            // This returns the raw Numero of the main phone, not its ToText. The format can
            // therefore differ from the entries in CelularesToText.
            get { return this.TelefonePrincipal.Numero; }
        }

        /// <summary>
        /// Celulares em string
        /// </summary>
        public virtual string CelularesToText
        {
            // Each phone is joined with "/ ", a slash followed by a space. For example, two phones
            // whose ToText values are "1111" and "2222" give "1111/ 2222". An empty list gives an
            // empty string, and a single phone gives no separator.
            get { return string.Join("/ ", this.Celulares.Select(x => x.ToText)); }
        }

        /// <summary>
        /// Obtém o nome e cpf ou Cnpj da pessoa em string.
        /// </summary>
        public string NomeDocumentoToText
        {
            get
            {
                // The formatted document is checked, not Cpf or CpfCnpj. A record that has only
                // the raw number still shows the name alone.
                if (!string.IsNullOrEmpty(this.CpfCnpjFormatado))
                {
                    // For example, a person named "Ana" with the formatted document
                    // "123.456.789-00" gives "Ana - 123.456.789-00".
                    return string.Format("{0} - {1}", this.Nome, this.CpfCnpjFormatado);
                }
                else
                {
                    return this.Nome;
                }
            }
        }

        /// <summary>
        /// Segmentacao.
        /// </summary>
        public virtual SegmentacaoDto Segmentacao { get; set; } = new SegmentacaoDtoNull();


        /// <summary>
        /// Cota em serviço.
        /// </summary>
        public virtual IEnumerable<CreditoServicoDto> CreditosServicos { get; set; } = new List<CreditoServicoDto>();


        /// <summary>
        /// Anexos.
        /// </summary>
        public IEnumerable<AnexoPessoaDto> Anexos { get; set; } = Enumerable.Empty<AnexoPessoaDto >();


        /// <summary>
        /// Anexos para exluir.
        /// </summary>
        public IEnumerable<AnexoPessoaDto> AnexosExluidos { get; set; } = Enumerable.Empty<AnexoPessoaDto>();

        /// <summary>
        /// Pode ser alterado pessoa de doação de Cashback.
        /// </summary>
        public virtual bool PodeReceberDoacaoCashback { get; set; }

        /// <summary>
        /// Indicador operação - determina se a pessoa é consumidor final ou não.
        /// </summary>
        public virtual CodigoDescricaoDto IndicadorOperacao { get; set; } = new CodigoDescricaoDto();


        /// <summary>
        /// Contas pertencentes a pessoa.
        /// </summary>
        public virtual IEnumerable<ContaDto> Contas { get; set; } = new List<ContaDto>();
    }
}
