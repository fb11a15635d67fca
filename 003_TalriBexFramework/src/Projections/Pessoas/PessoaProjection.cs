/*
 * Converts framework person models into domain objects. Morfar reduces a person reference to a
 * MongoDB ObjectId. MorfarHistorico produces a history snapshot by trying fixed shortcuts in order
 * (issuing company, default consumer, a snapshot stored in InformacaoPadrao) before building one
 * from fields. RetornaObjetoPessoa assembles a full domain Pessoa by calling the per-part
 * projections in this folder, gated by flags from TipoPessoa and TipoCadastro, and hands
 * addresses, contacts, vehicles and IE to MorfarCarteira. An exception during assembly is logged
 * with the input and rethrown with the person's Id in the message.
 */
using System;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas;
using TalriBex.Framework.Projections.CamposPersonalizados;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MongoDB.Bson;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class PessoaProjection
    {
        /// <summary>
        /// Returns ObjectId.Empty rather than null when the Is&lt;PessoaNull&gt;() check succeeds,
        /// because ObjectId is a value type.
        /// </summary>
        public static ObjectId Morfar(this TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Pessoa pessoa)
        {
            if (!pessoa.Is<PessoaNull>())
            {
                // ObjectId.Parse expects Id to be a 24-character hexadecimal string and throws on
                // anything else.
                return ObjectId.Parse(pessoa.Id);
            }

            return ObjectId.Empty;
        }

        /// <summary>
        /// The checks run in order and the first match wins. Emitente comes first, then the
        /// consumer type, then DeveCriarNovoHistorico, and a field-by-field build comes last.
        /// Because the Is&lt;PessoaHistoricoNull&gt;() check comes after the three shortcuts, they
        /// are tried before that check.
        /// </summary>
        public static MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico MorfarHistorico(this TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas.PessoaHistorico pessoaHistorico)
        {
            // For the issuing company, InformacaoPadrao.EmpresaHistorico is returned and no field
            // of pessoaHistorico is read.
            if (pessoaHistorico.Emitente)
            {
                return InformacaoPadrao.EmpresaHistorico;
            }

            // Any history typed as Consumidor gets the history of
            // InformacaoPadrao.PessoaConsumidor, whatever other fields the input carries.
            if (pessoaHistorico.TipoPessoa == TipoPessoa.Consumidor)
            {
                return InformacaoPadrao.PessoaConsumidor.ObterPessoaHistorico();
            }

            // With this flag set, the snapshot is taken from the person stored in
            // InformacaoPadrao.Pessoas under Pessoa.Id, not from the fields of pessoaHistorico.
            if (pessoaHistorico.DeveCriarNovoHistorico)
            {
                // The indexer yields a sequence. SingleOrDefault returns null for an empty one,
                // and the ?. then makes the whole result null. If more than one entry is present,
                // SingleOrDefault throws InvalidOperationException.
                return InformacaoPadrao.Pessoas[pessoaHistorico.Pessoa.Id]
                    .SingleOrDefault()?
                    .ObterPessoaHistorico();
            }

            if (!pessoaHistorico.Is<PessoaHistoricoNull>())
            {
                // Most values come straight from the snapshot. NomeFantasia is read from the
                // linked Pessoa, and classification, both indicators and the address are
                // converted. Rg becomes an RG holding only the number when non-empty, otherwise
                // null.
                return FluentFactory<PessoaHistoricoFactory>.Init()
                    .SetarTipoPessoa(pessoaHistorico.TipoPessoa)
                    .SetarPessoaReferencia(pessoaHistorico.Pessoa.Id)
                    .SetarNome(pessoaHistorico.Nome)
                    .SetarNomeFantasia(pessoaHistorico.Pessoa.NomeFantasia)
                    .SetarClassificacao(pessoaHistorico.Classificacao.Morfar())
                    .SetarDocumento(pessoaHistorico.Documento)
                    .SetarIe(pessoaHistorico.Ie)
                    .SetarRg(pessoaHistorico.Rg.IsNotNullOrEmpty()
                        ? FluentFactory<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.RGFactory>.Init().SetarNumero(pessoaHistorico.Rg).Criar()
                        : null)
                    .SetarSuframa(pessoaHistorico.Suframa)
                    .SetarIndicadorOperacaoConsumidorFinal(
                        RetornaIndicadorOperacaoConsumidorFinal(pessoaHistorico.IndicadorOperacaoConsumidorFinal))
                    .SetarIndicadorIeDestinatario(
                        RetornarIndicadorIeDestinatario(pessoaHistorico.IndicadorIeDestinatario))
                    .SetarEnderecoPrincipal(pessoaHistorico.EnderecoHistorico.MorfarHistorico())
                    .SetarTelefonPrincipal(pessoaHistorico.TelefonePrincipal)
                    .SetarEmailPrincipal(pessoaHistorico.EmailPrincipal)
                    .Criar();
            }

            return null;
        }

        /// <summary>
        /// ConsumidorFinal maps to a ConsumidorFinal indicator; every other
        /// TipoIndicadorOperacaoConsumidorFinal value becomes Normal.
        /// </summary>
        private static IndicadorOperacaoConsumidorFinal RetornaIndicadorOperacaoConsumidorFinal(
            TipoIndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal)
        {
            if (indicadorOperacaoConsumidorFinal == TipoIndicadorOperacaoConsumidorFinal.ConsumidorFinal)
            {
                return new ConsumidorFinal();
            }

            return new Normal();
        }

        private static IndicadorIeDestinatario RetornarIndicadorIeDestinatario(
            TipoIndicadorIeDestinatario indicadorIeDestinatario)
        {
            // ContribuinteIcms and ContribuinteIsentoInscricaoIcms map to their own domain types.
            // Any other value, including one outside the declared members, falls to
            // NaoContribuinte, so this method never throws for an unexpected value.
            switch (indicadorIeDestinatario)
            {
                case TipoIndicadorIeDestinatario.ContribuinteIcms:
                    return new ContribuinteIcms();
                case TipoIndicadorIeDestinatario.ContribuinteIsentoInscricaoIcms:
                    return new ContribuinteIsentoIcms();
                default:
                    return new NaoContribuinte();
            }
        }

        /// <summary>
        /// Builds the whole domain Pessoa in one fluent chain. Role projections in this folder,
        /// such as Entregador, Frentista, Paciente, Fornecedor, Prescritor and Tecnico, return null
        /// unless their flag is true. For example, a conversion with tipoCadastro.Entregador false
        /// gets a null entregador. Prescritor is gated by tipoCadastro.Medico, and CPF and CNPJ
        /// receive tipoPessoa.Fisica and tipoPessoa.Juridica respectively.
        /// </summary>
        public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa RetornaObjetoPessoa(
            this PessoaConversao pessoaConversao)
        {
            try
            {
                // Both flag sets are read once and then fed to the role and document projections
                // in the chain.
                var tipoPessoa = pessoaConversao.TipoPessoa;
                var tipoCadastro = pessoaConversao.TipoCadastro;

                // Each argument is evaluated just before its setter runs, left to right, so an
                // exception in any nested projection or lookup stops the build before Criar and is
                // handled by the catch below. Dereferencing a null Fisica, Documento, Juridica or
                // nested document would throw and be caught the same way.
                return FluentFactory<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.PessoaFactory>.Init()
                    .SetarAtivo(pessoaConversao.Ativo)
                    .SetarNome(pessoaConversao.Nome)
                    .SetarImagem(pessoaConversao.Imagem)
                    .SetarObservacao(pessoaConversao.Observacao)
                    .SetarDiaAcerto(pessoaConversao.DiaAcerto)
                    .SetarClassificacao(pessoaConversao.Classificacao.ObterCodigoEnum())
                    .SetarNomePai(pessoaConversao.Fisica.NomePai)
                    .SetarNomeMae(pessoaConversao.Fisica.NomeMae)
                    .SetarGenero(pessoaConversao.Fisica.TipoGenero.Morfar())
                    .SetarDataNascimento(pessoaConversao.Fisica.DataNascimento)
                    .SetarApelido(pessoaConversao.Fisica.Apelido)
                    .SetarConjuge(pessoaConversao.Fisica.Conjuge)
                    .SetarProfissao(pessoaConversao.Fisica.Profissao.Morfar())
                    .SetarNaturalidade(pessoaConversao.Fisica.Municipio.Morfar())
                    .SetarCPF(pessoaConversao.Documento.Cpf.Morfar(tipoPessoa.Fisica))
                    .SetarVendedor(pessoaConversao.Fisica.Vendedor.Morfar(tipoCadastro.Vendedor))
                    .SetarTecnico(pessoaConversao.Fisica.Tecnico.Morfar(tipoCadastro.Tecnico))
                    .SetarContabilista(pessoaConversao.Documento.Crc.Morfar(pessoaConversao.Documento.Cnpj,
                        tipoCadastro.Contabilista))
                    .SetarEntregador(pessoaConversao.Fisica.Entregador.Morfar(tipoCadastro.Entregador))
                    .SetarFarmaceutico(pessoaConversao.Documento.Crf.Morfar(tipoCadastro.Farmaceutico))
                    .SetarCNH(pessoaConversao.Documento.Cnh.Morfar())
                    .SetarNumeroInscricaoTrabalhador(pessoaConversao.Documento.InscricaoTrabalhador.Numero)
                    .SetarCarteiraTrabalhoPrevidenciaSocial(pessoaConversao.Documento.CarteiraTrabalhoPrevidenciaSocial.Numero)
                    .SetarRG(pessoaConversao.Documento.Rg.Morfar())
                    .SetarFrentista(pessoaConversao.Fisica.Frentista.Morfar(tipoCadastro.Frentista))
                    .SetarCliente(pessoaConversao.Cliente.Morfar(tipoCadastro.Cliente))
                    .SetarFornecedor(pessoaConversao.Fornecedor.Morfar(tipoCadastro.Fornecedor))
                    .SetarTransportadora(pessoaConversao.Transportadora.Morfar(tipoCadastro.Transportadora))
                    .SetarConvenio(pessoaConversao.Juridica.Convenio.Morfar(tipoCadastro.Convenio))
                    .SetarNomeFantasia(pessoaConversao.Juridica.NomeFantasia)
                    .SetarNomeResponsavel(pessoaConversao.Juridica.NomeResponsavel)
                    .SetarSuframa(pessoaConversao.Documento.Suframa.Numero)
                    .SetarAdministradoraCartao(
                        pessoaConversao.Juridica.AdministradoraCartao.Morfar(tipoCadastro.AdministradoraDeCartao))
                    .SetarIdEstrangeiro(pessoaConversao.Documento.Estrangeiro.Numero)
                    .SetarCNPJ(pessoaConversao.Documento.Cnpj.Morfar(tipoPessoa.Juridica))
                    .SetarPrescritor(pessoaConversao.Documento.Prescritor.Morfar(tipoCadastro.Medico))
                    .SetarPaciente(pessoaConversao.Fisica.Paciente.Morfar(tipoCadastro.Paciente))
                    .SetarCarteira(MorfarCarteira(pessoaConversao))
                    .AdicionarCamposPersonalizado(pessoaConversao.CamposPersonalizados.MorfarCollection())
                    .Criar();
            }
            catch (Exception e)
            {
                // The whole input is logged before rethrowing, so the record that failed can be
                // inspected.
                ErrorInfo.GerarLog(pessoaConversao);

                // The new message joins the original text and the Id. For example, a message "X"
                // for Id 42 becomes "X - Id Pessoa - 42". The new exception's inner exception is
                // e.InnerException.
                throw new Exception($"{e.Message} - Id Pessoa - {pessoaConversao.Id}",
                    e.InnerException);
            }
        }

        /// <summary>
        /// Gathers everything held in the Carteira. This covers the four addresses through
        /// EnderecoProjection.Morfar and phones built as TelefoneFixo, or TelefoneMovel for
        /// WhatsApp and mobile. It also covers e-mails, site and social links through
        /// EnderecoEletronicoProjection, plus vehicles, IE and the CadastroEspecificoINSS number.
        /// </summary>
        private static Carteira MorfarCarteira(PessoaConversao pessoaConversao)
        {
            // IeProjection uses the classification to decide whether an IE is created at all.
            var classificacao = pessoaConversao.Classificacao;

            // EmailsNfe goes through MorfarCollection, a deferred sequence whose entries are null
            // for items passing the null check. It is enumerated only when the factory consumes
            // it.
            return FluentFactory<CarteiraFactory>.Init()
                .SetarEnderecoPrincipal(pessoaConversao.Endereco.EnderecoPrincipal.Morfar())
                .SetarEnderecoCobranca(pessoaConversao.Endereco.EnderecoCobranca.Morfar())
                .SetarEnderecoOrcamento(pessoaConversao.Endereco.EnderecoOrcamento.Morfar())
                .SetarEnderecoEntrega(pessoaConversao.Endereco.EnderecoEntrega.Morfar())
                .SetarTelefonePrincipal(
                    pessoaConversao.Telefone.TelefonePrincipal.Morfar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones.TelefoneFixo>())
                .SetarTelefoneComercial(
                    pessoaConversao.Telefone.TelefoneComercial.Morfar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones.TelefoneFixo>())
                .SetarTelefoneFax(
                    pessoaConversao.Telefone.TelefoneFax.Morfar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones.TelefoneFixo>())
                .SetarTelefoneResidencial(
                    pessoaConversao.Telefone.TelefoneResidencial.Morfar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones.TelefoneFixo>())
                .SetarTelefoneWhatsApp(
                    pessoaConversao.Telefone.TelefoneWhatsApp.Morfar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones.TelefoneMovel>())
                .AdicionarCelular(
                    pessoaConversao.Telefone.TelefoneCelular
                        .Morfar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones.TelefoneMovel>())
                .SetarEmailPrincipal(pessoaConversao.EnderecoEletronico.EmailPrincipal
                    .Morfar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Email>())
                .SetarEmailCobranca(pessoaConversao.EnderecoEletronico.EmailCobranca
                    .Morfar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Email>())
                .SetarEmailComercial(pessoaConversao.EnderecoEletronico.EmailComercial
                    .Morfar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Email>())
                .SetarEmailOrcamento(pessoaConversao.EnderecoEletronico.EmailOrcamento
                    .Morfar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Email>())
                .AdicionarEmailsNfe(
                    pessoaConversao.EnderecoEletronico.EmailsNfe
                        .MorfarCollection<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Email>())
                .SetarSite(
                    pessoaConversao.EnderecoEletronico.Site
                        .Morfar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.Site>())
                .SetarFacebook(pessoaConversao.EnderecoEletronico.MidiaSocialFacebook
                    .Morfar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.MidiaSocial>())
                .SetarGooglePlus(pessoaConversao.EnderecoEletronico.MidiaSocialGooglePlus
                    .Morfar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.MidiaSocial>())
                .SetarTwitter(pessoaConversao.EnderecoEletronico.MidiaSocialTwitter
                    .Morfar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.MidiaSocial>())
                .SetarLinkedIn(pessoaConversao.EnderecoEletronico.MidiaSocialLinkedIn
                    .Morfar<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico.MidiaSocial>())
                .AdicionarVeiculos(pessoaConversao.Veiculos.MorfarCollection())
                .SetarIE(pessoaConversao.Documento.Ie.Morfar(classificacao))
                .SetarCadastroEspecificoINSS(pessoaConversao.Documento.CadastroEspecificoInss.Numero)
                .Criar();
        }
    }
}
