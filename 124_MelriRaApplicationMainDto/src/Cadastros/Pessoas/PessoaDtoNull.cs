/*
 * Supplies a person object whose overridden properties all return fixed blank values: empty
 * strings, zero numbers, false flags, DateTime.MinValue, empty lists, and the matching ...DtoNull
 * object for each nested record. Code that reads a missing person can then walk its addresses,
 * phones, e-mails and role records without null checks, which also fits the NullGuard attribute on
 * the class. The properties are getter-only expression bodies, so nothing is stored on this object
 * and each read builds a fresh result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Classificacoes;
using NClone;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [NullGuard(ValidationFlags.All)]
    public class PessoaDtoNull : PessoaDto
    {
        #region Properties

        public override string Nome => string.Empty;

        public override string Cpf => string.Empty;

        public override string CpfCnpj => string.Empty;

        public override string CpfCnpjFormatado => string.Empty;

        /// <summary>
        /// Returns a new empty array on each read, so two reads are never the same reference, and
        /// writing into it changes nothing that later reads see.
        /// </summary>
        public override byte[] Imagem => new byte[] {};

        public override string Observacao => string.Empty;

        public override int DiaAcerto => 0;

        public override decimal PercentualFunrural => decimal.Zero;

        /// <summary>
        /// Each nested object is created anew on every access, so comparing two reads by reference
        /// gives false; compare by content or type instead.
        /// </summary>
        public override ClassificacaoDto Classificacao => new ClassificacaoDtoNull();

        public override EnderecoDto EnderecoPrincipal => new EnderecoDtoNull();

        public override EnderecoDto EnderecoCobranca => new EnderecoDtoNull();

        public override EnderecoDto EnderecoEntrega => new EnderecoDtoNull();

        /// <summary>
        /// Unlike Celulares below, this list's element type is the base EnderecoDto rather than the
        /// null variant, but both lists are empty either way.
        /// </summary>
        public override IEnumerable<EnderecoDto> EnderecosEntrega => new List<EnderecoDto>();

        public override EnderecoDto EnderecoSelecionado => new EnderecoDtoNull();

        public override EnderecoDto EnderecoOrcamento => new EnderecoDtoNull();

        public override TelefoneDto TelefoneComercial => new TelefoneDtoNull();

        public override TelefoneDto TelefoneFax => new TelefoneDtoNull();

        public override TelefoneDto TelefonePrincipal => new TelefoneDtoNull();

        public override TelefoneDto TelefoneResidencial => new TelefoneDtoNull();

        public override TelefoneDto TelefoneWhatsApp => new TelefoneDtoNull();

        public override TelefoneDto TelefoneCotacao => new TelefoneDtoNull();

        public override EnderecoEletronicoDto EmailCobranca => new EnderecoEletronicoDtoNull();

        public override EnderecoEletronicoDto EmailComercial => new EnderecoEletronicoDtoNull();

        public override EnderecoEletronicoDto EmailOrcamento => new EnderecoEletronicoDtoNull();

        public override EnderecoEletronicoDto EmailPrincipal => new EnderecoEletronicoDtoNull();

        public override EnderecoEletronicoDto Facebook => new EnderecoEletronicoDtoNull();

        public override EnderecoEletronicoDto GooglePlus => new EnderecoEletronicoDtoNull();

        public override EnderecoEletronicoDto LinkedIn => new EnderecoEletronicoDtoNull();

        public override EnderecoEletronicoDto Twitter => new EnderecoEletronicoDtoNull();

        public override EnderecoEletronicoDto Site => new EnderecoEletronicoDtoNull();

        /// <summary>
        /// An empty List&lt;TelefoneDtoNull&gt; fits IEnumerable&lt;TelefoneDto&gt; because
        /// IEnumerable&lt;T&gt; is covariant, and since the list is empty no element is ever read
        /// from it.
        /// </summary>
        public override IEnumerable<TelefoneDto> Celulares => new List<TelefoneDtoNull>();

        public override IEnumerable<EnderecoEletronicoDto> EmailsNfe => new List<EnderecoEletronicoDtoNull>();

        public override IEnumerable<EnderecoEletronicoDto> EmailsOrcamento => new List<EnderecoEletronicoDtoNull>();

        public override IEnumerable<EnderecoEletronicoDto> EmailsPedidoVenda => new List<EnderecoEletronicoDtoNull>();

        public override IEnumerable<EnderecoEletronicoDto> EmailsOrdemServico => new List<EnderecoEletronicoDtoNull>();

        public override IEnumerable<EnderecoEletronicoDto> EmailsPedidoCompra => new List<EnderecoEletronicoDtoNull>();

        public override IEnumerable<EnderecoEletronicoDto> EmailsCotacao => new List<EnderecoEletronicoDtoNull>();

        public override IEnumerable<VeiculoDto> Veiculos => new List<VeiculoDtoNull>();

        public override string CadastroEspecificoINSS => string.Empty;

        public override IEDto Ie => new IEDtoNull();

        /// <summary>
        /// The role records for client, supplier and carrier, and for the physical, legal and
        /// foreign person kinds, all come back as their null variants and never as null.
        /// </summary>
        public override ClienteDto Cliente => new ClienteDtoNull();

        public override FornecedorDto Fornecedor => new FornecedorDtoNull();

        public override TransportadoraDto Transportadora => new TransportadoraDtoNull();

        public override FisicaDto Fisica => new FisicaDtoNull();

        public override JuridicaDto Juridica => new JuridicaDtoNull();

        public override EstrangeiroDto Estrangeiro => new EstrangeiroDtoNull();

        public override bool ConsumidorReservadoSistema => false;

        /// <summary>
        /// Id, inclusion date, version and active flag take their zero values: an empty string,
        /// DateTime.MinValue, TimeSpan.Zero and false.
        /// </summary>
        public override string Id => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override TimeSpan Versao => TimeSpan.Zero;

        public override bool Ativo => false;

        /// <summary>
        /// Autorizacoes is always empty, so any check that looks in it for a granted authorization
        /// finds none.
        /// </summary>
        public override IEnumerable<AutorizacaoDto> Autorizacoes => new List<AutorizacaoDtoNull>();

        public override string ToText => string.Empty;

        public override EnderecoDto EnderecoCobrancaPrincipal => new EnderecoDtoNull();

        public override EnderecoDto EnderecoEntregaPrincipal => new EnderecoDtoNull();

        public override EnderecoDto EnderecoOrcamentoPrincipal => new EnderecoDtoNull();

        public override EnderecoEletronicoDto EmailCobrancaPrincipal => new EnderecoEletronicoDtoNull();

        public override EnderecoEletronicoDto EmailComercialPrincipal => new EnderecoEletronicoDtoNull();

        public override EnderecoEletronicoDto EmailOrcamentoPrincipal => new EnderecoEletronicoDtoNull();

        public override IEnumerable<EnderecoEletronicoDto> EmailsNfePrincipal => new List<EnderecoEletronicoDtoNull>();

        public override PersonalizadoDto Personalizado => new PersonalizadoDtoNull();

        public override string Rntrc => string.Empty;

        public override DateTime DataUltimaAlteracao => DateTime.MinValue;

        public override IEnumerable<CreditoServicoDto> CreditosServicos => new List<CreditoServicoDto>();

        /// <summary>
        /// The cashback donation flag stays false for the blank person.
        /// </summary>
        public override bool PodeReceberDoacaoCashback => false;

        /// <summary>
        /// IndicadorOperacao is a plain new CodigoDescricaoDto rather than a null variant, so its
        /// content is whatever that type's default constructor sets.
        /// </summary>
        public override CodigoDescricaoDto IndicadorOperacao => new CodigoDescricaoDto();
        #endregion
    }
}
