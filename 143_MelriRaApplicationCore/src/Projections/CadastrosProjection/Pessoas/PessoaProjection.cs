/*
 * Converts Pessoa domain objects into PessoaDto and into smaller report, mobile, boleto and
 * relation DTOs, and converts a PessoaDto back into a Pessoa. ProjectedAsDto first copies the base
 * entity fields, then the fields every person shares, then the fields of each subtype callback,
 * and finally the Carteira's contact data, all into one shared DTO instance. The report, mobile
 * and boleto projections read the domain object directly and replace missing parts with empty
 * strings, zero, DateTime.MinValue or fixed labels. Morfar goes the other way: it feeds every DTO
 * part into PessoaFactory and builds the Carteira with CarteiraFactory. The collection methods
 * return a typed null-object or empty sequence for empty input, and the type they pick varies from
 * method to method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposSegmentacao;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesVendedorCliente;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposSegmentacao;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using EnderecoEletronico = MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.EnderecoEletronico;
using EnderecoEletronicoProjection = MelriRa.Application.Core.Projections.AuxiliaresProjection.EnderecoEletronicoProjection;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    // The commission records of Financeiros.Comissoes, not the commission kinds of Cadastros.Pessoas.
    using ComissaoDto = MelriRa.Application.Main.Dto.Financeiros.Comissoes.ComissaoDto;
    using ComissaoDtoNull = MelriRa.Application.Main.Dto.Financeiros.Comissoes.ComissaoDtoNull;

    /// <summary>
    /// Extension methods only, with no state of their own; each call builds fresh DTOs or domain
    /// objects from its argument.
    /// </summary>
    public static class PessoaProjection
    {
        /// <summary>
        /// Builds the full DTO. The same pessoaDto instance is passed to every step, so the order
        /// of the steps decides which value wins when two steps write the same property.
        /// </summary>
        public static PessoaDto ProjectedAsDto(this Pessoa pessoa)
        {
            // Callers get a PessoaDtoNull rather than null, so they can test the result's type
            // instead of checking for a null reference.
            if (pessoa.IsNull()) return new PessoaDtoNull();

            // EntityProjection fills the base entity fields on the new PessoaDto, and the result
            // is cast back to PessoaDto so that the fields below can be set on the same instance.
            var pessoaDto = (PessoaDto) EntityProjection.ProjectedAsDto(new PessoaDto(), pessoa);

            // Fields shared by all people are written before the subtype callbacks, so a callback
            // that sets one of these properties overrides the value written here.
            pessoa.ProjectedAs(pessoaDto);
            pessoa.ToDo<Fisica>(x => FisicaProjection.ProjectedAsFisica(x, pessoaDto));
            pessoa.ToDo<Juridica>(x => JuridicaProjection.ProjectedAsJuridica(x, pessoaDto));
            pessoa.ToDo<Emitente>(x => EmitenteProjection.ProjectedAsEmitente(x, pessoaDto));
            pessoa.ToDo<Estrangeiro>(x => EstrangeiroProjection.ProjectedAsEstrangeiro(x, pessoaDto));
            // Contact data is filled last; ProjectedAsCarteira returns early when the Carteira is
            // null, and then the contact properties keep whatever the PessoaDto constructor gave
            // them.
            pessoa.Carteira.ProjectedAsCarteira(pessoaDto);

            return pessoaDto;
        }

        private static void ProjectedAs(this Pessoa pessoa, PessoaDto pessoaDto)
        {
            // Nome is run through RemoverCaracteresNaoImprimiveis here and in the report
            // projection, while the mobile and boleto projections copy Nome without that step.
            pessoaDto.Nome = pessoa.Nome.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis();
            pessoaDto.Cpf = pessoa.Cpf.ToStringEmptyWhenNull();
            pessoaDto.CpfCnpj = pessoa.CpfCnpj.ToStringEmptyWhenNull();
            pessoaDto.CpfCnpjFormatado = pessoa.CpfCnpjFormatado.ToStringEmptyWhenNull();
            pessoaDto.Imagem = pessoa.Imagem.ToArrayByteEmptyWhenNull();
            pessoaDto.Observacao = pessoa.Observacao.ToStringEmptyWhenNull();
            pessoaDto.DiaAcerto = pessoa.DiaAcerto;
            pessoaDto.PercentualFunrural = pessoa.PercentualFunrural;
            pessoaDto.NaoProtestar = pessoa.NaoProtestar;
            pessoaDto.Classificacao = pessoa.Classificacao.ProjectedAsDto();
            pessoaDto.Cliente = pessoa.Cliente.ProjectedAsDto();
            pessoaDto.Fornecedor = pessoa.Fornecedor.ProjectedAsDto();
            pessoaDto.Transportadora = pessoa.Transportadora.ProjectedAsDto();
            pessoaDto.Autorizacoes = pessoa.Autorizacoes.ProjectedAsCollectionDto();
            pessoaDto.Personalizado = pessoa.CamposPersonalizado.ProjectedAsDto();
            // True only when the runtime object is a Consumidor; Morfar passes this flag back to
            // the factory through SetarConsumidor.
            pessoaDto.ConsumidorReservadoSistema = pessoa is Consumidor;
            // The DateTime(long) constructor makes a new value from the tick count of Versao, so
            // its Kind is always Unspecified, whatever the kind of the source.
            pessoaDto.DataUltimaAlteracao = new DateTime(pessoa.Versao.Ticks);
            pessoaDto.Segmentacao = pessoa.Segmentacao.ProjectedAsDto();
            pessoaDto.CreditosServicos = pessoa.CreditosServicos.ProjectedAsCollectionDto();
            pessoaDto.PodeReceberDoacaoCashback = pessoa.PodeReceberDoacaoCashback;
            pessoaDto.IndicadorOperacao = pessoa.IndicadorOperacao.ProjectedAsDto();
        }

        /// <summary>
        /// Copies the addresses, phones, e-mails, social links, vehicles, sets, IE and the two
        /// registry strings from the Carteira onto the DTO.
        /// </summary>
        private static void ProjectedAsCarteira(this Carteira carteira, PessoaDto pessoaDto)
        {
            // Without a Carteira none of these DTO properties is assigned.
            if (carteira.IsNull()) return;

            pessoaDto.EnderecoPrincipal = carteira.EnderecoPrincipal.ProjectedAsDto();
            pessoaDto.EnderecoCobranca = carteira.EnderecoCobranca.ProjectedAsDto();
            pessoaDto.EnderecosEntrega = carteira.EnderecosEntrega.ProjectedAsCollectionDto();
            // The single default delivery address goes into EnderecoEntrega next to the full
            // EnderecosEntrega list; ObterEnderecosEntrega falls back to this single value when
            // the list comes back empty.
            pessoaDto.EnderecoEntrega = carteira.EnderecoEntregaPadrao.ProjectedAsDto();
            pessoaDto.EnderecoOrcamento = carteira.EnderecoOrcamento.ProjectedAsDto();
            // The projected *Principal addresses and e-mails below are output only: MorfarCarteira
            // reads back just the base addresses and e-mails and never reads these.
            pessoaDto.EnderecoCobrancaPrincipal = carteira.EnderecoCobrancaPrincipal.ProjectedAsDto();
            pessoaDto.EnderecoEntregaPrincipal = carteira.EnderecoEntregaPrincipal.ProjectedAsDto();
            pessoaDto.EnderecoOrcamentoPrincipal = carteira.EnderecoOrcamentoPrincipal.ProjectedAsDto();

            pessoaDto.TelefonePrincipal = carteira.TelefonePrincipal.ProjectedAsDto();
            pessoaDto.TelefoneComercial = carteira.TelefoneComercial.ProjectedAsDto();
            pessoaDto.TelefoneFax = carteira.TelefoneFax.ProjectedAsDto();
            pessoaDto.TelefoneResidencial = carteira.TelefoneResidencial.ProjectedAsDto();
            pessoaDto.TelefoneWhatsApp = carteira.TelefoneWhatsApp.ProjectedAsDto();
            pessoaDto.TelefoneCotacao = carteira.TelefoneCotacao.ProjectedAsDto();
            pessoaDto.Celulares = carteira.Celulares.ProjectedAsCollectionDto();

            pessoaDto.EmailPrincipal = carteira.EmailPrincipal.ProjectedAsDto();
            pessoaDto.EmailComercial = carteira.EmailComercial.ProjectedAsDto();
            pessoaDto.EmailCobranca = carteira.EmailCobranca.ProjectedAsDto();
            pessoaDto.EmailOrcamento = carteira.EmailOrcamento.ProjectedAsDto();

            pessoaDto.EmailsNfe = carteira.EmailsNfe.ProjectedAsCollectionDto();
            pessoaDto.EmailsOrcamento = carteira.EmailsOrcamento.ProjectedAsCollectionDto();
            pessoaDto.EmailsPedidoVenda = carteira.EmailsPedidoVenda.ProjectedAsCollectionDto();
            pessoaDto.EmailsOrdemServico = carteira.EmailsOrdemServico.ProjectedAsCollectionDto();
            pessoaDto.EmailsPedidoCompra = carteira.EmailsPedidoCompra.ProjectedAsCollectionDto();
            pessoaDto.EmailsCotacao = carteira.EmailsCotacao.ProjectedAsCollectionDto();

            pessoaDto.EmailComercialPrincipal = carteira.EmailComercialPrincipal.ProjectedAsDto();
            pessoaDto.EmailCobrancaPrincipal = carteira.EmailCobrancaPrincipal.ProjectedAsDto();
            pessoaDto.EmailOrcamentoPrincipal = carteira.EmailOrcamentoPrincipal.ProjectedAsDto();
            pessoaDto.EmailsNfePrincipal = carteira.EmailsNfePrincipal.ProjectedAsCollectionDto();

            pessoaDto.Site = carteira.Site.ProjectedAsDto();
            pessoaDto.Facebook = carteira.Facebook.ProjectedAsDto();
            pessoaDto.GooglePlus = carteira.GooglePlus.ProjectedAsDto();
            pessoaDto.Twitter = carteira.Twitter.ProjectedAsDto();
            pessoaDto.LinkedIn = carteira.LinkedIn.ProjectedAsDto();

            pessoaDto.Veiculos = carteira.Veiculos.ProjectedAsCollectionDto();
            pessoaDto.Conjuntos = carteira.Conjuntos.ProjectedAsCollectionDto();

            pessoaDto.Ie = carteira.Ie.ProjectedAsDto();

            pessoaDto.CadastroEspecificoINSS = carteira.CadastroEspecificoInss.ToStringEmptyWhenNull();
            pessoaDto.Rntrc = carteira.RNTRC.ToStringEmptyWhenNull();
        }

        /// <summary>
        /// Projects every person with ProjectedAsDto. The Select is lazy, so each pass over the
        /// result runs the projection again.
        /// </summary>
        public static IEnumerable<PessoaDto> ProjectedAsCollectionDto(this IEnumerable<Pessoa> pessoas)
        {
            var enumerablePessoa = pessoas.ToListEmptyWhenNull();

            // Empty or null input returns an empty List<PessoaDtoNull>. Its element type is the
            // one MorfarCollection tests for, so after a round trip an empty list comes back from
            // MorfarCollection as null.
            return enumerablePessoa.Any()
                ? enumerablePessoa.Select(pessoa => pessoa.ProjectedAsDto())
                : new List<PessoaDtoNull>();
        }

        /// <summary>
        /// Unlike ProjectedAsCollectionDto, no null-object marker is used here: empty input gives
        /// an empty, lazily evaluated sequence of report rows.
        /// </summary>
        public static IEnumerable<PessoaRelatorioDto> ProjectedAsCollectionPessoaRelatorioDto(this IEnumerable<Pessoa> pessoas)
        {
            var enumerablePessoa = pessoas.ToListEmptyWhenNull();

            return enumerablePessoa.Select(x => x.ProjectedAsPessoaRelatorioDto());
        }

        /// <summary>
        /// Builds a flat report row. Every missing part along a ?. chain collapses to string.Empty
        /// or to a fixed default, so the row has no null navigation properties.
        /// </summary>
        private static PessoaRelatorioDto ProjectedAsPessoaRelatorioDto(this Pessoa pessoa)
        {
            // Examples of the defaults: with no Cliente, DataUltimaVenda is DateTime.MinValue and
            // LimiteCredito is 0. With no Segmentacao or Tipo the description is "Não informado".
            // Fantasia is filled only when the object is a Juridica. Any person whose IsFisica is
            // false gets the "CNPJ:" label. For Telefone, when Carteira or TelefonePrincipal is
            // null the first chain yields null, so the WhatsApp number is tried next and then
            // string.Empty. Celular takes the first entry of Celulares in collection order.
            var pessoaRelatorioDto = new PessoaRelatorioDto
            {
                Nome = pessoa.Nome.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                Fantasia = (pessoa as Juridica)?.NomeFantasia.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis() ?? string.Empty,
                Email = pessoa.Carteira?.EmailPrincipal?.Endereco.ToStringEmptyWhenNull() ?? string.Empty,
                Cep = pessoa.Carteira?.EnderecoPrincipalNacional?.Cep.ToStringEmptyWhenNull() ?? string.Empty,
                Endereco = pessoa.Carteira?.EnderecoPrincipalNacional?.Logradouro.ToStringEmptyWhenNull() ?? string.Empty,
                Numero = pessoa.Carteira?.EnderecoPrincipalNacional?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
                Bairro = pessoa.Carteira?.EnderecoPrincipalNacional?.Bairro.ToStringEmptyWhenNull() ?? string.Empty,
                Municipio = pessoa.Carteira?.EnderecoPrincipalNacional?.Municipio?.Nome.ToStringEmptyWhenNull() ?? string.Empty,
                Complemento = pessoa.Carteira?.EnderecoPrincipalNacional?.Complemento.ToStringEmptyWhenNull() ?? string.Empty,
                Uf = pessoa.Carteira?.EnderecoPrincipalNacional?.Municipio?.Uf?.Sigla.ToStringEmptyWhenNull() ?? string.Empty,
                Celular = pessoa.Carteira?.Celulares?.FirstOrDefault()?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
                Telefone = pessoa.Carteira?.TelefonePrincipal?.Numero.ToStringEmptyWhenNull() ?? pessoa.Carteira?.TelefoneWhatsApp?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
                Ie = pessoa.ObterIe().ToStringEmptyWhenNull(),
                TituloCpfCnpj = pessoa.IsFisica ? "CPF:" : "CNPJ:",
                CpfCnpj = pessoa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                DataUltimaVenda = pessoa.Cliente?.DataUltimaVenda ?? DateTime.MinValue,
                CamposPersonalizados = pessoa.CamposPersonalizado.ProjectedAsRelatorioDto(),
                LimiteCredito = pessoa.Cliente?.LimiteCredito ?? 0,
                DescricaoTipoSegmentacao = pessoa.Segmentacao?.Tipo?.Descricao.ToStringEmptyWhenNull() ?? "Não informado"
            };

            // Only this callback sets ColaboradorIndustria and Rg; for any other kind of person
            // those report properties keep their initial values.
            pessoa.ToDo<Fisica>(fisica =>
            {
                // The industry block is created only when the Fisica has a ColaboradorIndustria,
                // and Producao, Salario and DataAdmissao are copied without change.
                if (fisica.ColaboradorIndustria != null)
                {
                    pessoaRelatorioDto.ColaboradorIndustria = new ColaboradorIndustriaRelatorioDto()
                    {
                        Producao = fisica.ColaboradorIndustria.Producao,
                        Salario = fisica.ColaboradorIndustria.Salario,
                        DataAdmissao = fisica.ColaboradorIndustria.DataAdmissao
                    };
                }

                // A person whose Rg is null gets an empty string rather than a missing value.
                pessoaRelatorioDto.Rg = fisica.Rg.IsNull() ? string.Empty : fisica.Rg.Numero.ToStringEmptyWhenNull();
            });

            return pessoaRelatorioDto;
        }

        /// <summary>
        /// Rebuilds a domain Pessoa through PessoaFactory. gravarImagem is passed only to
        /// SetarImagem and defaults to false, so callers must ask explicitly for the image to be
        /// written.
        /// </summary>
        public static Pessoa Morfar(this PessoaDto pessoaDto, bool gravarImagem = false)
        {
            // A PessoaDtoNull becomes null, the reverse of the null-object returned by
            // ProjectedAsDto.
            if (pessoaDto.Is<PessoaDtoNull>()) return null;

            // Fisica, Juridica, Juridica.Emitente, Estrangeiro, Classificacao, Personalizado and
            // IndicadorOperacao are all read without null checks, so the DTO must carry every one
            // of them, even for a person of only one kind. The factory receives the values of all
            // kinds at once. CpfCnpjFormatado and DataUltimaAlteracao are never passed in; only
            // Versao is.
            var factory = FluentFactory<PessoaFactory>.Init()
                .SetarId(pessoaDto.Id)
                .SetarVersao(pessoaDto.Versao)
                .SetarAtivo(pessoaDto.Ativo)
                .SetarNome(pessoaDto.Nome)
                .SetarImagem(pessoaDto.Imagem, gravarImagem)
                .SetarObservacao(pessoaDto.Observacao)
                .SetarDiaAcerto(pessoaDto.DiaAcerto)
                .SetarPercentualFunrural(pessoaDto.PercentualFunrural)
                .SetarClassificacao(pessoaDto.Classificacao.Codigo)
                .SetarPessoasAutorizadas(pessoaDto.Fisica.PessoasAutorizadas)
                .SetarNomePai(pessoaDto.Fisica.NomePai)
                .SetarNomeMae(pessoaDto.Fisica.NomeMae)
                .SetarGenero(pessoaDto.Fisica.Genero.Morfar())
                .SetarRaca(pessoaDto.Fisica.Raca.Morfar())
                .SetarDeficiencia(pessoaDto.Fisica.Deficiencia.Morfar())
                .SetarOpcaoDeficiencia(pessoaDto.Fisica.OpcaoDeficiencia.Morfar())
                .SetarDataNascimento(pessoaDto.Fisica.DataNascimento)
                .SetarApelido(pessoaDto.Fisica.Apelido)
                .SetarConjuge(pessoaDto.Fisica.Conjuge)
                .SetarProfissao(pessoaDto.Fisica.Profissao.Morfar())
                .SetarNaturalidade(pessoaDto.Fisica.Naturalidade.Morfar())
                .SetarNacionalidade(pessoaDto.Fisica.Nacionalidade.Morfar())
                .SetarCPF(pessoaDto.Cpf)
                .SetarVendedor(pessoaDto.Fisica.Vendedor.Morfar())
                .SetarTecnico(pessoaDto.Fisica.Tecnico.Morfar())
                .SetarContabilista(pessoaDto.Fisica.Contabilista.Morfar())
                .SetarEntregador(pessoaDto.Fisica.Entregador.Morfar())
                .SetarFarmaceutico(pessoaDto.Fisica.Farmaceutico.Morfar())
                .SetarCNH(pessoaDto.Fisica.Cnh.Morfar())
                .SetarNumeroInscricaoTrabalhador(pessoaDto.Fisica.NumeroInscricaoTrabalhador)
                .SetarCarteiraTrabalhoPrevidenciaSocial(pessoaDto.Fisica.CarteiraTrabalhoPrevidenciaSocial)
                .SetarCartaoNacionalSaude(pessoaDto.Fisica.CartaoNacionalSaude)
                .SetarRegistroMunicipalFisica(pessoaDto.Fisica.RegistroMunicipal)
                .SetarRG(pessoaDto.Fisica.Rg.Morfar())
                .SetarFrentista(pessoaDto.Fisica.Frentista.Morfar())
                .SetarCliente(pessoaDto.Cliente.Morfar())
                .SetarFornecedor(pessoaDto.Fornecedor.Morfar())
                .SetarTransportadora(pessoaDto.Transportadora.Morfar())
                .SetarConvenio(pessoaDto.Juridica.Convenio.Morfar())
                .SetarSeguradora(pessoaDto.Juridica.Seguradora.Morfar())
                .SetarNomeFantasia(pessoaDto.Juridica.NomeFantasia)
                .SetarNomeResponsavel(pessoaDto.Juridica.NomeDoResponsavel)
                .SetarSuframa(pessoaDto.Juridica.Suframa)
                .SetarRegistroMunicipal(pessoaDto.Juridica.RegistroMunicipal)
                .SetarAdministradoraCartao(pessoaDto.Juridica.AdministradoraCartao.Morfar())
                .SetarIdEstrangeiro(pessoaDto.Estrangeiro.IdEstrangeiro)
                .SetarCNPJ(pessoaDto.Juridica.Cnpj)
                .SetarPrescritor(pessoaDto.Fisica.Prescritor.Morfar())
                .SetarPaciente(pessoaDto.Fisica.Paciente.Morfar())
                .SetarCarteira(MorfarCarteira(pessoaDto))
                .SetarCNAE(pessoaDto.Juridica.Emitente.Cnae)
                .SetarPontoDeVenda(pessoaDto.Juridica.Emitente.PontoDeVenda.Morfar())
                .SetarRegimeTributario(pessoaDto.Juridica.Emitente.RegimeTributario.Morfar())
                .SetarMatriz(pessoaDto.Juridica.Emitente.IsMatriz)
                .SetarRamoDeAtividade(pessoaDto.Juridica.Emitente.RamoAtividade.Morfar())
                .AdicionarAutorizacoes(pessoaDto.Autorizacoes.MorfarCollection())
                .AdicionarCamposPersonalizado(pessoaDto.Personalizado.Campos.MorfarCollection())
                .SetarConsumidor(pessoaDto.ConsumidorReservadoSistema)
                .SetarDocumento(pessoaDto.CpfCnpj)
                .SetarFarmacia(pessoaDto.Juridica.Emitente.Farmacia.Morfar())
                .SetarSistema((int)pessoaDto.Juridica.Emitente.Sistema)
                .SetarModulosAdicionais(pessoaDto.Juridica.Emitente.ModulosAdicionais)
                .SetarHabilitadoMei(pessoaDto.Juridica.Emitente.HabilitadoMei)
                .SetarIncentivadorCultural(pessoaDto.Juridica.Emitente.IncentivadorCultural)
                .SetarRegimeEspecialtributacao(pessoaDto.Juridica.Emitente.RegimeEspecialTributacao)
                .SetarRegimeApuracaoTributacao(pessoaDto.Juridica.Emitente.RegimeApuracaoTributacao)
                .SetarColaboradorIndustria(pessoaDto.Fisica.ColaboradorIndustria.Morfar())
                .SetarAutorizacaoEspecialSimplificada(pessoaDto.Juridica.Emitente.AutorizacaoEspecialSimplificada.IsEmptyUseNull())
                .SetarIMendes(pessoaDto.Juridica.Emitente.IMendes.Morfar())
                .SetarLocalidadeDistrito(pessoaDto.Juridica.Emitente.LocalidadeDistrito)
                .SetarImagemNfse(pessoaDto.Juridica.Emitente.ImagemNfse)
                .SetarImagemMarcaAgua(pessoaDto.Juridica.Emitente.ImagemMarcaAgua)
                .SetarTransparenciaMarcaAgua(pessoaDto.Juridica.Emitente.TransparenciaMarcaAgua)
                .SetarSegmentacao(pessoaDto.Segmentacao.Morfar())
                .AdicionarCreditosServicos(pessoaDto.CreditosServicos.MorfarCollection())
                .SetarIsProdutorRural(pessoaDto.Juridica.Emitente.IsProdutorRural)
                .SetarIdEntidade(pessoaDto.Juridica.Emitente.IdEntidade)
                .SetarMeta(pessoaDto.Juridica.Emitente.Meta.Morfar())
                .SetarPodeReceberDoacaoCashback(pessoaDto.PodeReceberDoacaoCashback)
                .SetarIndicadorOperacao(FluentFactory<IndicadorOperacaoConsumidorFinalFactory>.Init().Criar(pessoaDto.IndicadorOperacao.Codigo))
                .SetarIsEcommerce(pessoaDto.Juridica.Emitente.IsEcommerce)
                .SetarNaoPresencialOutros(pessoaDto.Juridica.Emitente.NaoPresencialOutros)
                .SetarNaoProtestar(pessoaDto.NaoProtestar);

            // Criar is called once, after every setter has run, so the whole chain above feeds a
            // single construction.
            return factory.Criar();
        }

        /// <summary>
        /// Picks the delivery addresses to send back to the domain and reconciles the two ways
        /// ProjectedAsCarteira exposes them.
        /// </summary>
        private static IEnumerable<EnderecoDto> ObterEnderecosEntrega(PessoaDto pessoaDto)
        {
            var enderecosEntrega = pessoaDto.EnderecosEntrega.ToListEmptyWhenNull();

            // A non-empty list wins. For example, a DTO with two EnderecosEntrega and also an
            // EnderecoEntrega returns just the two listed addresses.
            if (enderecosEntrega.Any()) return enderecosEntrega;
            // If there is no list but a real single address, that address is wrapped in a
            // one-element list; if neither is present, the empty list is returned.
            if (!pessoaDto.EnderecoEntrega.Is<EnderecoDtoNull>()) return new List<EnderecoDto> {pessoaDto.EnderecoEntrega};
            return enderecosEntrega;
        }

        /// <summary>
        /// Builds the Carteira that Morfar passes to SetarCarteira, turning each DTO contact into
        /// its concrete domain type.
        /// </summary>
        private static Carteira MorfarCarteira(PessoaDto pessoaDto)
        {
            // The principal, cobrança and orçamento addresses are morphed with false and the
            // delivery addresses with true. The principal, comercial, fax and residential phones
            // become TelefoneFixo, while the WhatsApp, cotação and celular numbers become
            // TelefoneMovel.
            var factory = FluentFactory<CarteiraFactory>.Init()
                .SetarEnderecoPrincipal(pessoaDto.EnderecoPrincipal.Morfar(false))
                .SetarEnderecoCobranca(pessoaDto.EnderecoCobranca.Morfar(false))
                .SetarEnderecoOrcamento(pessoaDto.EnderecoOrcamento.Morfar(false))
                .AdicionarEnderecosEntrega(ObterEnderecosEntrega(pessoaDto).MorfarCollection(true))
                .SetarTelefonePrincipal(pessoaDto.TelefonePrincipal.Morfar<TelefoneFixo>())
                .SetarTelefoneComercial(pessoaDto.TelefoneComercial.Morfar<TelefoneFixo>())
                .SetarTelefoneFax(pessoaDto.TelefoneFax.Morfar<TelefoneFixo>())
                .SetarTelefoneResidencial(pessoaDto.TelefoneResidencial.Morfar<TelefoneFixo>())
                .SetarTelefoneWhatsApp(pessoaDto.TelefoneWhatsApp.Morfar<TelefoneMovel>())
                .SetarTelefoneCotacao(pessoaDto.TelefoneCotacao.Morfar<TelefoneMovel>())
                .AdicionarCelulares(pessoaDto.Celulares.MorfarCollection<TelefoneMovel>())
                .SetarEmailPrincipal(pessoaDto.EmailPrincipal.Morfar<Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Email>())
                .SetarEmailCobranca(pessoaDto.EmailCobranca.Morfar<Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Email>())
                .SetarEmailComercial(pessoaDto.EmailComercial.Morfar<Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Email>())
                .SetarEmailOrcamento(pessoaDto.EmailOrcamento.Morfar<Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Email>())
                .AdicionarEmailsNfe(pessoaDto.EmailsNfe.MorfarCollection<Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Email>())
                .AdicionarEmailsOrcamento(pessoaDto.EmailsOrcamento.MorfarCollection<Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Email>())
                .AdicionarEmailsPedidoVenda(pessoaDto.EmailsPedidoVenda.MorfarCollection<Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Email>())
                .AdicionarEmailsOrdemServico(pessoaDto.EmailsOrdemServico.MorfarCollection<Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Email>())
                .AdicionarEmailsPedidoCompra(pessoaDto.EmailsPedidoCompra.MorfarCollection<Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Email>())
                .AdicionarEmailsCotacao(pessoaDto.EmailsCotacao.MorfarCollection<Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Email>())
                .SetarSite(pessoaDto.Site.Morfar<Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Site>())
                .SetarFacebook(pessoaDto.Facebook.Morfar<Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.MidiaSocial>())
                .SetarGooglePlus(pessoaDto.GooglePlus.Morfar<Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.MidiaSocial>())
                .SetarTwitter(pessoaDto.Twitter.Morfar<Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.MidiaSocial>())
                .SetarLinkedIn(pessoaDto.LinkedIn.Morfar<Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.MidiaSocial>())
                .AdicionarVeiculos(pessoaDto.Veiculos.MorfarCollection())
                .AdicionarConjuntos(pessoaDto.Conjuntos.MorfarCollection())
                .SetarIE(pessoaDto.Ie.Morfar())
                .SetarCadastroEspecificoINSS(pessoaDto.CadastroEspecificoINSS)
                .SetarRntrc(pessoaDto.Rntrc);

            return factory.Criar();
        }

        /// <summary>
        /// Sequences typed as IEnumerable&lt;PessoaDtoNull&gt;, such as the empty marker list, give
        /// null rather than an empty sequence. Any other sequence is morphed lazily, element by
        /// element, with gravarImagem left false; a PessoaDtoNull element becomes a null entry.
        /// </summary>
        public static IEnumerable<Pessoa> MorfarCollection(this IEnumerable<PessoaDto> pessoaDto)
        {
            return !pessoaDto.Is<IEnumerable<PessoaDtoNull>>() ? pessoaDto.Select(x => x.Morfar()) : null;
        }

        /// <summary>
        /// Wraps each person as the Fornecedor of a product–supplier relation.
        /// </summary>
        public static IEnumerable<RelacaoProdutoFornecedorDto> ProjectedAsCollectionRelacaoProdutoFornecedorDto(this IEnumerable<Pessoa> pessoasDto)
        {
            var enumerablePessoaDto = pessoasDto.ToListEmptyWhenNull();

            // Empty or null input gives an empty List<RelacaoProdutoFornecedorDtoNull> instead of
            // an empty sequence of the base type.
            return enumerablePessoaDto.Any()
                ? enumerablePessoaDto.Select(ProjectedAsRelacaoProdutoFornecedorDto)
                : new List<RelacaoProdutoFornecedorDtoNull>();
        }

        /// <summary>
        /// A null person becomes RelacaoProdutoFornecedorDtoNull; any other person is fully
        /// projected with ProjectedAsDto.
        /// </summary>
        public static RelacaoProdutoFornecedorDto ProjectedAsRelacaoProdutoFornecedorDto(this Pessoa pessoa)
        {
            return pessoa.IsNull() ? (RelacaoProdutoFornecedorDto) new RelacaoProdutoFornecedorDtoNull()
                : new RelacaoProdutoFornecedorDto
                {
                    Fornecedor = pessoa.ProjectedAsDto()
                };
        }

        /// <summary>
        /// Wraps each person as the Vendedor of a seller–client relation.
        /// </summary>
        public static IEnumerable<RelacaoVendedorClienteDto> ProjectedAsCollectionRelacaoVendedorClienteDto(this IEnumerable<Pessoa> pessoasDto)
        {
            var enumerablePessoaDto = pessoasDto.ToListEmptyWhenNull();

            // The empty case uses Enumerable.Empty of the null-object type, not a new list as in
            // the supplier version.
            return enumerablePessoaDto.Any()
                ? enumerablePessoaDto.Select(ProjectedAsRelacaoVendedorClienteDto)
                : Enumerable.Empty<RelacaoVendedorClienteDtoNull>();
        }

        /// <summary>
        /// Wraps each person as the Cliente of a relation item.
        /// </summary>
        public static IEnumerable<ItemRelacaoVendedorClienteDto> ProjectedAsCollectionItemRelacaoVendedorClienteDto(this IEnumerable<Pessoa> pessoasDto)
        {
            var enumerablePessoaDto = pessoasDto.ToListEmptyWhenNull();

            // This empty case uses the plain item type, so callers cannot tell an empty input
            // apart by the element type.
            return enumerablePessoaDto.Any()
                ? enumerablePessoaDto.Select(ProjectedAsItemRelacaoVendedorClienteDto)
                : Enumerable.Empty<ItemRelacaoVendedorClienteDto>();
        }

        /// <summary>
        /// Wraps each person as the Colaborador of a commission record; empty input gives
        /// Enumerable.Empty&lt;ComissaoDtoNull&gt;().
        /// </summary>
        public static IEnumerable<ComissaoDto> ProjectedAsCollectionComissaoDto(this IEnumerable<Pessoa> pessoasDto)
        {
            var enumerablePessoaDto = pessoasDto.ToListEmptyWhenNull();

            return enumerablePessoaDto.Any()
                ? enumerablePessoaDto.Select(ProjectedAsItemComissaoDto)
                : Enumerable.Empty<ComissaoDtoNull>();
        }

        /// <summary>
        /// A null person gives a plain empty item, not a null-object subtype, unlike the supplier
        /// and commission variants.
        /// </summary>
        public static ItemRelacaoVendedorClienteDto ProjectedAsItemRelacaoVendedorClienteDto(this Pessoa pessoa)
        {
            return pessoa.IsNull() ? new ItemRelacaoVendedorClienteDto() : new ItemRelacaoVendedorClienteDto {Cliente = pessoa.ProjectedAsDto()};
        }

        /// <summary>
        /// As with the item variant, null input returns an ordinary RelacaoVendedorClienteDto with
        /// no Vendedor set.
        /// </summary>
        public static RelacaoVendedorClienteDto ProjectedAsRelacaoVendedorClienteDto(this Pessoa pessoa)
        {
            return pessoa.IsNull() ? new RelacaoVendedorClienteDto()
                : new RelacaoVendedorClienteDto
                {
                    Vendedor = pessoa.ProjectedAsDto()
                };
        }

        /// <summary>
        /// The cast lets both branches of the conditional have the type ComissaoDto; null input
        /// gives ComissaoDtoNull.
        /// </summary>
        public static ComissaoDto ProjectedAsItemComissaoDto(this Pessoa pessoa)
        {
            return pessoa.IsNull() ? (ComissaoDto) new ComissaoDtoNull()
                : new ComissaoDto
                {
                    Colaborador = pessoa.ProjectedAsDto()
                };
        }

        /// <summary>
        /// Builds the compact mobile DTO: an object initializer with the flat fields first, then
        /// blocks for cliente data, addresses and person kind.
        /// </summary>
        public static PessoaMobileDto2 ProjectedAsMobileDto(this Pessoa pessoa)
        {
            // This check uses == null rather than IsNull, and a null person gives an empty
            // PessoaMobileDto2 instead of a null-object subtype.
            if (pessoa == null) return new PessoaMobileDto2();

            // EntityProjection receives the pre-filled DTO and adds the base entity fields, and
            // the result is cast back with as. The e-mail lists are lazy Selects over the Carteira
            // collections, so they are read only when enumerated. EmailsPedidoCompra and
            // EmailsCotacao are not included.
            var dto = EntityProjection.ProjectedAsDto(new PessoaMobileDto2
            {
                Nome = pessoa.Nome.ToStringEmptyWhenNull(),
                DiaAcerto = pessoa.DiaAcerto,
                CodigoClassificacao = pessoa.Classificacao.Codigo,
                Ie = pessoa.Carteira?.Ie?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
                Email = pessoa.Carteira?.EmailPrincipal?.Endereco.ToStringEmptyWhenNull() ?? string.Empty,
                Telefone = pessoa.Carteira?.TelefonePrincipal?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
                TelefoneWhatsApp = pessoa.Carteira?.TelefoneWhatsApp?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
                Celular = pessoa.Carteira?.Celulares?.FirstOrDefault()?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
                Cpf = pessoa.Cpf.ToStringEmptyWhenNull(),
                ReservadoSistema = pessoa is Consumidor,
                EmailsNfe = pessoa.Carteira?.EmailsNfe?.Select(x => x.Endereco) ?? Enumerable.Empty<string>(),
                EmailsOrcamento = pessoa.Carteira?.EmailsOrcamento?.Select(x => x.Endereco) ?? Enumerable.Empty<string>(),
                EmailsPedidoVenda = pessoa.Carteira?.EmailsPedidoVenda?.Select(x => x.Endereco) ?? Enumerable.Empty<string>(),
                EmailsOrdemServico = pessoa.Carteira?.EmailsOrdemServico?.Select(x => x.Endereco) ?? Enumerable.Empty<string>(),
                Veiculos = pessoa.Carteira?.Veiculos?.ProjectedAsPessoaVeiculoMobileCollectionDto() ?? Enumerable.Empty<PessoaVeiculoMobileDtoNull>()
            }, pessoa) as PessoaMobileDto2;

            // IsCliente becomes true only in this block. The referências are converted with
            // ToStringEmptyWhenDefault rather than ToStringEmptyWhenNull.
            if (pessoa.Cliente != null)
            {
                dto.VendedorReferencia = pessoa.Cliente.VendedorReferencia.ToStringEmptyWhenDefault();
                dto.TabelaPrecoReferencia = pessoa.Cliente.TabelaPrecoReferencia.ToStringEmptyWhenDefault();
                dto.FormaPagamentoReferencia = pessoa.Cliente.FormaPagamentoReferencia.ToStringEmptyWhenDefault();
                dto.LimiteCredito = pessoa.Cliente.LimiteCredito;
                dto.IsCliente = true;
                dto.CodigoEspeciePagamento = pessoa.Cliente.CodigoEspeciePagamento;
                dto.ContaReferencia = pessoa.Cliente.ContaReferencia.ToStringEmptyWhenDefault();
            }

            // The national and foreign callbacks both write the same Cep, Logradouro, Municipio
            // and Uf properties, and the foreign one runs second.
            if (pessoa.Carteira?.EnderecoPrincipal != null)
            {
                // For a national address the municipality's IBGE code and UF sigla are copied, and
                // Pais is taken from the municipality's UF through a null-conditional chain.
                pessoa.Carteira.EnderecoPrincipal.ToDo<EnderecoNacional>(nacional =>
                {
                    dto.Cep = nacional.Cep.ToStringEmptyWhenNull();
                    dto.Logradouro = nacional.Logradouro.ToStringEmptyWhenNull();
                    dto.Municipio = nacional.Municipio.Nome.ToStringEmptyWhenNull();
                    dto.CodigoIbgeMunicipio = nacional.Municipio.CodigoIbge;
                    dto.Uf = nacional.Municipio.Uf.Sigla.ToStringEmptyWhenNull();
                    dto.Complemento = nacional.Complemento.ToStringEmptyWhenNull();
                    dto.Numero = nacional.Numero.ToStringEmptyWhenNull();
                    dto.Bairro = nacional.Bairro.ToStringEmptyWhenNull();
                    dto.Pais = nacional.Municipio?.Uf?.Pais?.Nome.ToStringEmptyWhenNull();
                });

                // A foreign address gets the fixed municipality "Exterior" and code 9999999, and
                // Uf is the country name followed by " - EX". For example, a country named
                // Portugal gives "Portugal - EX". CodigoPostal is stored in the Cep property.
                pessoa.Carteira.EnderecoPrincipal.ToDo<EnderecoExterior>(exterior =>
                {
                    dto.Cep = exterior.CodigoPostal.ToStringEmptyWhenNull();
                    dto.Logradouro = exterior.Logradouro.ToStringEmptyWhenNull();
                    dto.Numero = exterior.Numero.ToStringEmptyWhenNull();
                    dto.Bairro = exterior.Bairro.ToStringEmptyWhenNull();
                    dto.Complemento = exterior.Complemento.ToStringEmptyWhenNull();
                    dto.Municipio = "Exterior";
                    dto.CodigoIbgeMunicipio = 9999999;
                    dto.Uf = $"{exterior.Pais.Nome} - EX";
                    dto.Pais = exterior.Pais?.Nome.ToStringEmptyWhenNull();
                });
            }

            // Repeats the same national and foreign mapping for the default delivery address,
            // writing into the *Entrega properties.
            if (pessoa.Carteira?.EnderecoEntregaPadrao != null)
            {
                pessoa.Carteira.EnderecoEntregaPadrao.ToDo<EnderecoNacional>(nacionalEntrega =>
                {
                    dto.CepEntrega = nacionalEntrega.Cep.ToStringEmptyWhenNull();
                    dto.LogradouroEntrega = nacionalEntrega.Logradouro.ToStringEmptyWhenNull();
                    dto.MunicipioEntrega = nacionalEntrega.Municipio.Nome.ToStringEmptyWhenNull();
                    dto.CodigoIbgeMunicipioEntrega = nacionalEntrega.Municipio.CodigoIbge;
                    dto.UfEntrega = nacionalEntrega.Municipio.Uf.Sigla.ToStringEmptyWhenNull();
                    dto.ComplementoEntrega = nacionalEntrega.Complemento.ToStringEmptyWhenNull();
                    dto.NumeroEntrega = nacionalEntrega.Numero.ToStringEmptyWhenNull();
                    dto.BairroEntrega = nacionalEntrega.Bairro.ToStringEmptyWhenNull();
                    dto.PaisEntrega = nacionalEntrega.Municipio?.Uf?.Pais?.Nome.ToStringEmptyWhenNull();
                });

                pessoa.Carteira.EnderecoEntregaPadrao.ToDo<EnderecoExterior>(exteriorEntrega =>
                {
                    dto.CepEntrega = exteriorEntrega.CodigoPostal.ToStringEmptyWhenNull();
                    dto.LogradouroEntrega = exteriorEntrega.Logradouro.ToStringEmptyWhenNull();
                    dto.NumeroEntrega = exteriorEntrega.Numero.ToStringEmptyWhenNull();
                    dto.BairroEntrega = exteriorEntrega.Bairro.ToStringEmptyWhenNull();
                    dto.ComplementoEntrega = exteriorEntrega.Complemento.ToStringEmptyWhenNull();
                    dto.MunicipioEntrega = "Exterior";
                    dto.CodigoIbgeMunicipioEntrega = 9999999;
                    dto.UfEntrega = $"{exteriorEntrega.Pais.Nome} - EX";
                    dto.PaisEntrega = exteriorEntrega.Pais?.Nome.ToStringEmptyWhenNull();
                });
            }

            // Fisica-only fields. An Rg that is null or has a null number gives string.Empty.
            pessoa.ToDo<Fisica>(fisica =>
            {
                dto.Rg = fisica.Rg?.Numero.ToStringEmptyWhenNull() ?? string.Empty;

                if (fisica.Vendedor != null)
                {
                    dto.PercentualComissao = fisica.Vendedor.PercentualComissao;
                }

                // Tecnico is checked after Vendedor, so a person with both keeps the technician's
                // percentage. For example, Vendedor 5 and Tecnico 3 give 3.
                if (fisica.Tecnico != null)
                {
                    dto.PercentualComissao = fisica.Tecnico.PercentualComissao;
                }

                if (fisica.Frentista != null)
                {
                    dto.CodigoFrentista = fisica.Frentista.Codigo.ToStringEmptyWhenNull();
                }
            });

            // Company name fields are set only by this callback; other kinds of person keep the
            // DTO's default values.
            pessoa.ToDo<Juridica>(juridica =>
            {
                dto.Fantasia = juridica.NomeFantasia.ToStringEmptyWhenNull();
                dto.Cnpj = juridica.Cnpj.ToStringEmptyWhenNull();
                dto.Responsavel = juridica.NomeDoResponsavel.ToStringEmptyWhenNull();
            });

            // The callback only sets the flag; no emitente data is copied to the mobile DTO.
            pessoa.ToDo<Emitente>(emitente => { dto.IsEmitente = true; });

            return dto;
        }

        /// <summary>
        /// Projects each person with ProjectedAsMobileDto; the Select is lazy, so the projection
        /// runs on each enumeration.
        /// </summary>
        public static IEnumerable<PessoaMobileDto2> ProjectedAsCollectionMobileDto(this IEnumerable<Pessoa> pessoas)
        {
            var enumerablePessoa = pessoas.ToListEmptyWhenNull();

            // Empty or null input gives Enumerable.Empty of the base mobile type; there is no
            // null-object marker in this path.
            if (!enumerablePessoa.Any()) return Enumerable.Empty<PessoaMobileDto2>();

            return enumerablePessoa.Select(ProjectedAsMobileDto);
        }

        /// <summary>
        /// Builds the payer data for a boleto, using the cobrança-specific principal address and
        /// e-mail.
        /// </summary>
        public static PessoaBoletoDto ProjectedAsPessoaBoletoDto(this Pessoa pessoa)
        {
            // A null person becomes PessoaBoletoDtoNull.
            if (pessoa.IsNull()) return new PessoaBoletoDtoNull();

            // Fantasia is filled only when IsJuridica is true. When Carteira is null, the ?. skips
            // the whole chain, including the ProjectedAsDto call, so EnderecoCobranca and
            // EmailCobranca are null rather than null-object DTOs.
            return new PessoaBoletoDto
            {
                CpfCnpj = pessoa.CpfCnpj.ToStringEmptyWhenNull(),
                CpfCnpjFormatado = pessoa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                Nome = pessoa.Nome.ToStringEmptyWhenNull(),
                Fantasia = pessoa.IsJuridica ? (pessoa as Juridica)?.NomeFantasia.ToStringEmptyWhenNull() : string.Empty,
                EnderecoCobranca = pessoa.Carteira?.EnderecoCobrancaPrincipal.ProjectedAsDto(),
                EmailCobranca = pessoa.Carteira?.EmailCobrancaPrincipal.ProjectedAsDto(),
                NaoProtestar = pessoa.NaoProtestar
            };
        }
    }
}
