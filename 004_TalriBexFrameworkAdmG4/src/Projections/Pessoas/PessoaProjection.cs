/*
 * Converts a PessoaLista into PessoaConversao objects sorted by Id. For each person, the
 * classification, registration type and person type are worked out first, and a new conversion
 * object is built from them. That object is kept in a shared static field. Helper methods then
 * fill it section by section: roles, physical or legal-entity data, documents, addresses, e-mail,
 * phones, vehicle and custom fields. Validation runs last. Any failure is logged and rethrown with
 * the person's code added to the message.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.FrameworkAdmG4.Projections.Pessoas.Validations;
using TalriBex.ServiceAdmG4.Types;
using TalriBex.Framework.Errors;

namespace TalriBex.FrameworkAdmG4.Projections.Pessoas
{
    public static class PessoaProjection
    {
        /// <summary>
        /// The helpers write into this field rather than receiving the object as a parameter. Each
        /// call to ProjectModelAsConversao replaces it, so the helpers are only meaningful after
        /// that assignment and before the method returns.
        /// </summary>
        private static PessoaConversao _pessoaConversao;

        public static IEnumerable<PessoaConversao> ProjectListModelAsConversao(this PessoaLista pessoaLista)
            => pessoaLista.Pessoas.Select(ProjectModelAsConversao).OrderBy(p => p.Id).ToList();

        private static PessoaConversao ProjectModelAsConversao(this Pessoa pessoa)
        {
            try
            {
                var classificacaoPessoa = ValidarClassificacaoPessoa
                        .ValidaClassificacaoPessoa(pessoa.Classificacao);

                // The registration type has to be computed first, because the person type on the
                // next step is read from it.
                var tipoCadastroPessoaConversao = ValidarTipoCadastro
                    .ValidaTipoCadastro(pessoa);

                var tipoPessoaConversao = ValidarTipoPessoa
                    .ValidaTipoPessoa(tipoCadastroPessoaConversao);

                _pessoaConversao = new PessoaConversao(classificacaoPessoa, tipoPessoaConversao, tipoCadastroPessoaConversao);

                _pessoaConversao.SetarId(pessoa.Codigo.ToInt());
                _pessoaConversao.SetarAtivo(pessoa.Ativo);
                _pessoaConversao.SetarNome(pessoa.Nome);
                // The image is always set to an empty byte array.
                _pessoaConversao.SetarImagem(new byte[] { });
                _pessoaConversao.SetarDiaAcerto(pessoa.Dia_De_Acerto);
                _pessoaConversao.SetarObservacao(pessoa.Comentario);

                // When Cliente is null, the ?. chain makes both arguments null, including the
                // credit limit.
                _pessoaConversao.SetarPessoaCliente(pessoa.Cliente?.Ultima_Venda,
                    pessoa.Cliente?.Limite_Credito.ToDecimal());

                _pessoaConversao.SetarPessoaFornecedor(pessoa.Fornecedor?.Ultima_Compra);

                // Called for every person with no arguments, whether or not Transporte is present.
                _pessoaConversao.SetarPessoaTransportadora();

                if (pessoa.Transporte.IsNotNull())
                    ProjectPessoaVeiculosModelAsConversao(pessoa.Transporte);

                // Fisica and Juridica are checked separately, so the code itself does not stop
                // both blocks from running.
                if (tipoPessoaConversao.Fisica)
                    ProjectPessoaFisicaModelAsConversao(pessoa);

                if (tipoPessoaConversao.Juridica)
                    ProjectPessoaJuridicaModelAsConversao(pessoa);

                // The foreign id comes from Cliente, not from Documento, and is null when there is
                // no Cliente.
                if (pessoa.Documento.IsNotNull())
                    ProjectPessoaDocumentosModelAsConversao(pessoa.Documento, pessoa.Cliente?.Id_Estrangeiro);

                // Called unconditionally; each of the three addresses is checked for null inside.
                ProjectPessoaEnderecosModelAsConversao(pessoa);

                if (pessoa.EnderecoEletronico.IsNotNull())
                    ProjectPessoaEnderecosEletronicosModelAsConversao(pessoa.EnderecoEletronico);

                if (pessoa.Telefone.IsNotNull())
                    ProjectPessoaTelefonesModelAsConversao(pessoa.Telefone);

                // Any() is called directly on the collection, so this property is expected to be
                // non-null.
                if (pessoa.InformacoesCamposPersonalizados.Any())
                    ProjectPessoaInformacoesCamposPersonalizadosModelAsConversao(pessoa.InformacoesCamposPersonalizados);

                // Validation runs only after every section has been set, so it sees the complete
                // object.
                _pessoaConversao.ValidarPessoaConversao();

                return _pessoaConversao;
            }
            catch (Exception exception)
            {
                ErrorInfo.GerarLog(pessoa);
                // The new exception carries the original message plus the person's Codigo. Its
                // inner exception is the caught exception's InnerException.
                throw new Exception($"{exception.Message} - Código Pessoa - { pessoa.Codigo}", exception.InnerException);
            }
        }

        private static void ProjectPessoaFisicaModelAsConversao(Pessoa pessoa)
        {
            // Only the birth date comes from the source; the other fields are empty strings and 0.
            _pessoaConversao.SetarPessoaFisica(String.Empty, String.Empty, pessoa.Data_Nasc, String.Empty, String.Empty, String.Empty, 0);

            // When Vendedor is null, the internal code becomes 0 and the other arguments become
            // null.
            _pessoaConversao.SetarPessoaVendedor(pessoa.Vendedor?.CodigoInterno ?? 0,
                pessoa.Vendedor?.Acerto, pessoa.Vendedor?.Comissao.ToDecimal(), pessoa.Vendedor
                    ?.Regiao, pessoa.Vendedor?.BaseCalculoComissao.GetNameEnum());

            _pessoaConversao.SetarPessoaTecnico(pessoa.Tecnico?.Acerto,
                pessoa.Tecnico?.Comissao.ToDecimal(),
                pessoa.Tecnico?.Regiao,
                pessoa.Tecnico?.BaseCalculoComissao.GetNameEnum());

            _pessoaConversao.SetarPessoaContabilista(pessoa.Contabilista?.Crc, pessoa.Contabilista?.UfCrc);
        }

        private static void ProjectPessoaJuridicaModelAsConversao(Pessoa pessoa)
            =>
                _pessoaConversao.SetarPessoaJuridica(pessoa.Nome_Fantasia, String.Empty);

        private static void ProjectPessoaDocumentosModelAsConversao(IDocumentoBase documentoBase, string idEstrangeiro)
        {
            _pessoaConversao.SetarPessoaDocumentoCpf(documentoBase.Cpf);
            _pessoaConversao.SetarPessoaDocumentoCnpj(documentoBase.Cnpj);
            _pessoaConversao.SetarPessoaDocumentoIe(documentoBase.Ie, documentoBase.UfIe);
            // The RG issue date is always DateTime.MinValue.
            _pessoaConversao.SetarPessoaDocumentoRg(documentoBase.Rg, DateTime.MinValue, documentoBase.Doc_Uf, documentoBase.Doc_Expedidor);
            _pessoaConversao.SetarPessoaDocumentoSuframa(documentoBase.Suframa);
            _pessoaConversao.SetarPessoaDocumentoEstrangeiro(idEstrangeiro);
        }

        private static void ProjectPessoaEnderecosModelAsConversao(Pessoa pessoa)
        {
            if (pessoa.EnderecoPrincipal.IsNotNull())
                _pessoaConversao.SetarPessoaEnderecoPrincipal(pessoa.EnderecoPrincipal.Exterior, String.Empty, pessoa.EnderecoPrincipal.Cep, pessoa.EnderecoPrincipal.Endereco,
                    pessoa.EnderecoPrincipal.Numero, pessoa.EnderecoPrincipal.Complemento,
                    pessoa.EnderecoPrincipal.Bairro, pessoa.EnderecoPrincipal.CidadeCodigoIbge, pessoa.EnderecoPrincipal.PaisCodigoBacen);

            if (pessoa.EnderecoEntrega.IsNotNull())
                _pessoaConversao.SetarPessoaEnderecoEntrega(pessoa.EnderecoEntrega.Exterior, String.Empty, pessoa.EnderecoEntrega.Cep, pessoa.EnderecoEntrega.Endereco,
                    pessoa.EnderecoEntrega.Numero, pessoa.EnderecoEntrega.Complemento,
                    pessoa.EnderecoEntrega.Bairro, pessoa.EnderecoEntrega.CidadeCodigoIbge, pessoa.EnderecoEntrega.PaisCodigoBacen);

            if (pessoa.EnderecoCobranca.IsNotNull())
                _pessoaConversao.SetarPessoaEnderecoCobranca(pessoa.EnderecoCobranca.Exterior, String.Empty, pessoa.EnderecoCobranca.Cep, pessoa.EnderecoCobranca.Endereco,
                    pessoa.EnderecoCobranca.Numero, pessoa.EnderecoCobranca.Complemento,
                    pessoa.EnderecoCobranca.Bairro, pessoa.EnderecoCobranca.CidadeCodigoIbge, pessoa.EnderecoCobranca.PaisCodigoBacen);
        }

        private static void ProjectPessoaEnderecosEletronicosModelAsConversao(
            IEnderecoEletronicoBase enderecoEletronicoBase)
        {
            _pessoaConversao.SetarPessoaEmailPrincipal(enderecoEletronicoBase.Email);
            _pessoaConversao.SetarPessoaEmailCobranca(enderecoEletronicoBase.Email_Boleto);
            _pessoaConversao.SetarPessoaSite(enderecoEletronicoBase.Http);
        }

        private static void ProjectPessoaTelefonesModelAsConversao(
            ITelefoneBase telefoneBase)
        {
            // The same Contato is attached to the main, mobile and fax numbers, and the last two
            // fields are empty.
            _pessoaConversao.SetarPessoaTelefonePrincipal(telefoneBase.Telefone, telefoneBase.Contato, String.Empty,
                String.Empty);
            _pessoaConversao.SetarPessoaTelefoneCelular(telefoneBase.Celular, telefoneBase.Contato, String.Empty,
                String.Empty);
            _pessoaConversao.SetarPessoaTelefoneFax(telefoneBase.Fax, telefoneBase.Contato, String.Empty, String.Empty);
        }

        private static void ProjectPessoaVeiculosModelAsConversao(
            ITransporteBase transporteBase)
            =>
                _pessoaConversao.AdicionarVeiculo(transporteBase.Placa, transporteBase.Antt,
                    transporteBase.Uf_Placa);

        private static void ProjectPessoaInformacoesCamposPersonalizadosModelAsConversao(
            IEnumerable<ServiceAdmG4.Objects.CamposPersonalizados.InformacaoCampoPersonalizado>
                informacoesCamposPersonalizados)
        {
            foreach (var informacaoCampoPersonalizado in informacoesCamposPersonalizados)
                _pessoaConversao.AdicionarCampoPersonalizado(informacaoCampoPersonalizado.Informacao, informacaoCampoPersonalizado.CampoPersonalizado.Codigo, false);
        }
    }
}
