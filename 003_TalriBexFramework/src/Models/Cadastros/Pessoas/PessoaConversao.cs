/*
 * Collects one person's registration data for conversion and decides what to store from the person
 * kind and the registration kinds given to the constructor. The constructor builds the sub-objects
 * for documents, addresses, individual and legal-entity data, phones and electronic addresses, and
 * gives the first four the same type objects it keeps itself. Callers then feed values through the
 * SetarPessoa methods: some store only when a TipoPessoa or TipoCadastro flag is set, some only
 * when the value is present, and a few when either holds; skipped slots keep their Null-object
 * defaults. Vehicles and custom fields accumulate in lists, and ValidarPessoaConversao finally
 * runs each sub-object's checks in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.Enums.Pessoa;

using MelriRa.Infrastructure.Crosscutting.Helper;

using Cliente = TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Cliente;
using CampoPersonalizadoConversao = TalriBex.Framework.Models.Cadastros.CamposPersonalizados.CampoPersonalizadoConversao;

namespace TalriBex.Framework.Models.Cadastros.Pessoas
{
    public class PessoaConversao : PadraoConversao
    {
        /// <summary>
        /// Kept as fields rather than properties because ValidarPessoaConversao passes them by ref,
        /// which C# allows for fields but not for properties.
        /// </summary>
        private TipoClassificacao _classificaoPessoa;
        private TipoPessoaConversao _tipoPessoa = null;
        private TipoCadastroPessoaConversao _tipoCadastroPessoa = null;

        /// <summary>
        /// These start as Null objects so readers always get an instance; only the matching
        /// SetarPessoa method replaces one, and only when its TipoCadastro flag is set.
        /// </summary>
        public Cliente Cliente { get; private set; } = new ClienteNull();
        public Fornecedor Fornecedor { get; private set; } = new FornecedorNull();
        public Transportadora Transportadora { get; private set; } = new TransportadoraNull();

        //Construtores
        #region Construtores

        public PessoaConversao(TipoClassificacao classificacaoPessoa, TipoPessoaConversao tipoPessoa, TipoCadastroPessoaConversao tipoCadastroPessoa)
        {
            // ToDefaultEnum receives NaoContribuinte as the fallback, and the resulting value, not
            // the raw argument, is what Documento receives below.
            _classificaoPessoa = classificacaoPessoa.ToDefaultEnum(TipoClassificacao.NaoContribuinte);
            _tipoPessoa = tipoPessoa;
            _tipoCadastroPessoa = tipoCadastroPessoa;

            Telefone = new TelefoneConversao();
            EnderecoEletronico = new EnderecoEletronicoConversao();
            // Documento is the only sub-object given all three type values; Endereco, Fisica and
            // Juridica get only the registration kind, and Telefone and EnderecoEletronico get
            // none.
            Documento = new DocumentoConversao(_tipoPessoa, _tipoCadastroPessoa, _classificaoPessoa);
            Endereco = new EnderecoConversao(tipoCadastroPessoa);
            Fisica = new FisicaConversao(tipoCadastroPessoa);
            // Juridica stores this reference and reads its flags from it, so a later reassignment
            // of _tipoCadastroPessoa in ValidarPessoaConversao does not reach it.
            Juridica = new JuridicaConversao(tipoCadastroPessoa);

            //Sempre deve estar instanciado e nunca ser NULL.
            Veiculos = new List<Veiculo>();
            CamposPersonalizados = new List<CampoPersonalizadoConversao>();
        }

        #endregion
        //Setadores Principais
        #region Seteadores Opções Principais

        public void SetarId(int id)
        {
            Id = id;
        }

        public void SetarAtivo(bool ativo)
        {
            Ativo = ativo;
        }

        public void SetarImagem(byte[] imagem)
        {
            Imagem = imagem.ValidarByte();
        }

        public void SetarDiaAcerto(int? diaAcerto)
        {
            // A missing day becomes 0: null gives DiaAcerto 0, while 10 stays 10. There is no
            // range check, so a null and an explicit 0 look the same afterwards.
            DiaAcerto = diaAcerto ?? 0;
        }

        public void SetarObservacao(string observacao)
        {
            Observacao = observacao.RemoverCaracteresInvalidos();
        }

        public void SetarNome(string nome)
        {
            // Line breaks are removed first and the ends are trimmed afterwards.
            Nome = nome.RetirarQuebraDeLinha().RemoverEspacosInicioFim();
        }

        #endregion
        //Tipo Pessoa
        #region Tipo Pessoa
        //Propriedades
        #region Propriedades

        public TipoPessoaConversao TipoPessoa
        {
            // These getters return the current fields, so after ValidarPessoaConversao they
            // reflect any replacement made through the ref arguments.
            get { return _tipoPessoa; }
        }

        public TipoCadastroPessoaConversao TipoCadastro
        {
            get { return _tipoCadastroPessoa; }
        }

        public TipoClassificacao Classificacao
        {
            get { return _classificaoPessoa; }
        }

        #endregion

        #endregion
        //Opções da Pessoa - diferentes nomes para ser INSTANCIADO ao mesmo tempo sem problemas
        #region Opções Cliente

        //Ao utilizar a Propriedade TipoCadastro não espera o objeto instanciar ao mesmo tempo, ex.: Informa o TipoCadastroPessoa, porem retorna que
        //a Propriedade Documento não foi setada, não vai chegar nesse ponto do código, valida antes, porem continua apresentando erro
        //pois ele ainda não setou o TipoCadastroPessoa
        private bool VerificaClienteObrigatorio
        {
            // Throws NullReferenceException if the constructor received a null tipoCadastroPessoa,
            // as do the other Verifica getters here that read TipoCadastro or TipoPessoa.
            get { return TipoCadastro.Cliente; }
        }

        private void SetarCliente(DateTime? dataUltimaVendaCliente, decimal? limiteCreditoCliente, int? idTabelaDePreco, int? idVendedor)
        {
            Cliente = new Cliente(dataUltimaVenda: dataUltimaVendaCliente, limiteCredito: limiteCreditoCliente, idTabelaDePreco: idTabelaDePreco, idVendedor: idVendedor);
        }

        /// <summary>
        /// When the registration is not a client the call is silently ignored and Cliente stays a
        /// ClienteNull. Omitted table and seller ids arrive as 0, not null, so a caller that wants
        /// null must pass it explicitly.
        /// </summary>
        public void SetarPessoaCliente(DateTime? dataUltimaVendaCliente, decimal? limiteCreditoCliente, int? idTabelaDePreco = 0, int? idVendedor = 0)
        {
            if (VerificaClienteObrigatorio)
            {
                SetarCliente(dataUltimaVendaCliente, limiteCreditoCliente, idTabelaDePreco, idVendedor);
            }
        }

        #endregion

        #region Opções Fornecedor

        private bool VerificaFornecedorObrigatorio
        {
            get { return TipoCadastro.Fornecedor; }
        }

        private void SetarFornecedor(DateTime? dataUltimaCompraFornecedor)
        {
            Fornecedor = new Fornecedor(dataUltimaCompra: dataUltimaCompraFornecedor);
        }

        /// <summary>
        /// Same gate as the client case: without the Fornecedor flag the purchase date is dropped
        /// and Fornecedor stays a FornecedorNull.
        /// </summary>
        public void SetarPessoaFornecedor(DateTime? dataUltimaCompraFornecedor)
        {
            if (VerificaFornecedorObrigatorio)
            {
                SetarFornecedor(dataUltimaCompraFornecedor);
            }
        }

        #endregion

        #region Opções Transportadora

        private bool VerificaTransportadoraObrigatorio
        {
            get { return TipoCadastro.Transportadora; }
        }

        /// <summary>
        /// Takes no data; it only swaps the TransportadoraNull for a new Transportadora when the
        /// registration has the Transportadora flag. Vehicles are added separately through
        /// AdicionarVeiculo, which does not check this flag.
        /// </summary>
        public void SetarPessoaTransportadora()
        {
            if (VerificaTransportadoraObrigatorio)
            {
                SetarTransportadora();
            }
        }

        private void SetarTransportadora()
        {
            Transportadora = new Transportadora();
        }

        #endregion

        #region Opções Pessoa Física

        private bool VerificaFisicaObrigatorio
        {
            get { return TipoPessoa.Fisica; }
        }

        /// <summary>
        /// Gated on the person kind rather than the registration kind; for a juridical person every
        /// argument is ignored.
        /// </summary>
        public void SetarPessoaFisica(string apelido, string conjuge, DateTime? dataNascimento, string tipoGenero, string nomePai, string nomeMae, int municipioCodigoIbgeNaturalidade)
        {
            if (VerificaFisicaObrigatorio)
            {
                Fisica.SetarFisica(apelido, conjuge, dataNascimento, tipoGenero, nomePai, nomeMae, municipioCodigoIbgeNaturalidade);
            }
        }

        #endregion

        #region Opções Pessoa Jurídica

        private bool VerificaJuridicaObrigatorio
        {
            get { return TipoPessoa.Juridica; }
        }

        /// <summary>
        /// Mirror of SetarPessoaFisica: only a person of the juridical kind passes the names on to
        /// Juridica.
        /// </summary>
        public void SetarPessoaJuridica(string nomeFantasia, string nomeResponsavel)
        {
            if (VerificaJuridicaObrigatorio)
            {
                Juridica.SetarJuridica(nomeFantasia, nomeResponsavel);
            }
        }

        #endregion

        #region "Opções para Pessoas Físicas/Colaborador"

        #region Método para ser utilizado e setado na PessoaFisica

        /// <summary>
        /// These role setters ask the sub-object that holds each requirement flag instead of
        /// reading TipoCadastro directly: Fisica for frentista, técnico, vendedor, entregador and
        /// paciente, and Documento for the CRC.
        /// </summary>
        public void SetarPessoaFrentista(string codigoFrentista)
        {
            if (Fisica.VerificaFrentistaObrigatorio)
            {
                Fisica.SetarFrentista(codigoFrentista);
            }
        }

        public void SetarPessoaTecnico(string tipoComissao, decimal? percentualComissao, string regiaoAtuacao, string baseCalculoComissao)
        {
            if (Fisica.VerificaTecnicoObrigatorio)
            {
                Fisica.SetarTecnico(tipoComissao, percentualComissao, regiaoAtuacao, baseCalculoComissao);
            }
        }

        public void SetarPessoaVendedor(long codigoInterno, string tipoComissao, decimal? percentualComissao, string regiaoAtuacao, string baseCalculoComissao)
        {
            if (Fisica.VerificaVendedorObrigatorio)
            {
                Fisica.SetarVendedor(codigoInterno, tipoComissao, percentualComissao, regiaoAtuacao, baseCalculoComissao);
            }
        }

        public void SetarPessoaEntregador()
        {
            if (Fisica.VerificaEntregadorObrigatorio)
            {
                Fisica.SetarEntregador();
            }
        }

        /// <summary>
        /// Although it is grouped with the individual options, this one stores a document: the CRC
        /// and its state go to Documento, gated on Documento's own flag.
        /// </summary>
        public void SetarPessoaContabilista(string crc, string ufCrc)
        {
            if (Documento.VerificaCrcObrigatorio)
            {
                Documento.SetarCrc(crc, ufCrc);
            }
        }

        #endregion

        #endregion

        #region "Opções para Pessoas Físicas/Prescritor"

        #region Método para ser utilizado e setado na PessoaFisica

        /// <summary>
        /// Gated on Documento.VerificaPrescritorObrigatorio; when that is false, the document type,
        /// number and state are all discarded.
        /// </summary>
        public void SetarPessoaPrescritor(string siglaTipoDocumentoPrescritor, string numeroDocumentoPrescritor, string ufPrescritor)
        {
            if (Documento.VerificaPrescritorObrigatorio)
            {
                Documento.SetarPrescritor(siglaTipoDocumentoPrescritor, numeroDocumentoPrescritor, ufPrescritor);
            }
        }

        #endregion
        #endregion

        #region "Opções para Pessoas Físicas/Farmacêutica"

        #region Método para ser utilizado e setado na PessoaFisica

        public void SetarPessoaFarmaceutico(string crf, string ufCrf)
        {
            if (Documento.VerificaCrfObrigatorio)
            {
                Documento.SetarCrf(crf, ufCrf);
            }
        }

        #endregion

        #endregion

        #region "Opções para Pessoas Físicas/Paciente"

        #region Método para ser utilizado e setado na PessoaFisica

        public void SetarPessoaPaciente()
        {
            if (Fisica.VerificaPacienteObrigatorio)
            {
                // Unlike the other roles, the Paciente is created here and assigned straight onto
                // Fisica rather than through a Setar method on Fisica, and it carries no data.
                Fisica.Paciente = new Paciente();
            }
        }

        #endregion

        #endregion

        #region Opções Informação Jurídicas

        #region Convenio

        #region Método para ser utilizado e setado na PessoaJuridica

        /// <summary>
        /// Gated only on the Convenio flag that Juridica read from the registration kind at
        /// construction; the person kind is not checked here.
        /// </summary>
        public void SetarPessoaConvenio(decimal? percentualDescontoConvenio)
        {
            if (Juridica.VerificaConvenioObrigatorio)
            {
                Juridica.SetarConvenio(percentualDescontoConvenio);
            }
        }

        public void SetarPessoaAdministradoraDeCartao(IEnumerable<string> redesAdministradoraDeCartao)
        {
            if (Juridica.VerificaAdministradoraDeCartaoObrigatorio)
            {
                Juridica.SetarAdministradoraDeCartao(redesAdministradoraDeCartao);
            }
        }
        #endregion

        #endregion

        #endregion

        #region Opções Documento

        #region Setar Opções de Documentos

        /// <summary>
        /// Required-or-present rule: when the registration demands a CNPJ, even a null or empty
        /// value is forwarded to Documento; otherwise only a non-empty one is. For example, not
        /// required with cnpj "" stores nothing, while required with cnpj "" calls SetarCnpj with
        /// "".
        /// </summary>
        public void SetarPessoaDocumentoCnpj(string cnpj)
        {
            if (Documento.VerificaCnpjObrigatorio || cnpj.IsNotNullOrEmpty())
            {
                Documento.SetarCnpj(cnpj);
            }
        }

        /// <summary>
        /// Same required-or-present rule as the CNPJ, with the IE's state forwarded alongside; the
        /// CPF below follows it too.
        /// </summary>
        public void SetarPessoaDocumentoIe(string ie, string ufIe)
        {
            if (Documento.VerificaIeObrigatorio || ie.IsNotNullOrEmpty())
            {
                Documento.SetarIe(ie, ufIe);
            }
        }

        public void SetarPessoaDocumentoCpf(string cpf)
        {
            if (Documento.VerificaCpfObrigatorio || cpf.IsNotNullOrEmpty())
            {
                Documento.SetarCpf(cpf);
            }
        }

        public void SetarPessoaDocumentoRg(string rg, DateTime? dataExpedicaoRg, string ufRg, string orgaoEmissorRg)
        {

            // RG and the documents below have no requirement flag: each is stored only when its
            // number is non-empty, and with an empty number the other arguments, such as dates and
            // issuing body, are dropped too.
            if (rg.IsNotNullOrEmpty())
            {
                Documento.SetarRg(rg, dataExpedicaoRg, ufRg, orgaoEmissorRg);
            }
        }

        public void SetarPessoaDocumentoEstrangeiro(string numeroIdEstrangeiro)
        {
            if (numeroIdEstrangeiro.IsNotNullOrEmpty())
            {
                Documento.SetarEstrangeiro(numeroIdEstrangeiro);
            }
        }

        public void SetarPessoaDocumentoCnh(string cnh, string categoriaCnh, DateTime? dataExpedicaoCnh, DateTime? dataValidadeCnh, string orgaoEmissorCnh, string serieCnh, string ufCnh)
        {
            if (cnh.IsNotNullOrEmpty())
            {
                Documento.SetarCnh(cnh, categoriaCnh, dataExpedicaoCnh, dataValidadeCnh, orgaoEmissorCnh, serieCnh, ufCnh);
            }
        }

        public void SetarPessoaDocumentoSuframa(string suframa)
        {
            if (suframa.IsNotNullOrEmpty())
            {
                Documento.SetarSuframa(suframa);
            }
        }

        public void SetarPessoaDocumentoCadastroEspecificoInss(string cadastroEspecificoInss)
        {
            if (cadastroEspecificoInss.IsNotNullOrEmpty())
            {
                Documento.SetarCadastroEspecificoInss(cadastroEspecificoInss);
            }
        }

        public void SetarPessoaDocumentoCarteiraTrabalhoPrevidenciaSocial(string carteiraTrabalhoPrevidenciaSocial)
        {
            if (carteiraTrabalhoPrevidenciaSocial.IsNotNullOrEmpty())
            {
                Documento.SetarCarteiraTrabalhoPrevidenciaSocial(carteiraTrabalhoPrevidenciaSocial);
            }
        }

        #endregion

        #endregion

        #region Opções de Endereço

        #region Setar Opções de Endereços

        public void SetarPessoaEnderecoPrincipal(bool exteriorEnderecoPrincipal, string codigoPostalPrincipal, string cepEnderecoPrincipal, string logradouroEnderecoPrincipal, string numeroEnderecoPrincipal, string complementoEnderecoPrincipal, string bairroEnderecoPrincipal, int municipioCodigoIbgeEnderecoPrincipal, int paisCodBacenEnderecoPrincipal)
        {
            // The main address follows the required-or-present rule, but presence is judged by
            // logradouroEnderecoPrincipal alone. When the address is not required, a filled CEP
            // with an empty logradouro is discarded.
            if (Endereco.VerificaEnderecoPrincipalObrigatorio || logradouroEnderecoPrincipal.IsNotNullOrEmpty())
            {
                Endereco.SetarEnderecoPrincipal(exteriorEnderecoPrincipal, codigoPostalPrincipal, cepEnderecoPrincipal, logradouroEnderecoPrincipal, numeroEnderecoPrincipal, complementoEnderecoPrincipal, bairroEnderecoPrincipal, municipioCodigoIbgeEnderecoPrincipal, paisCodBacenEnderecoPrincipal);
            }
        }

        public void SetarPessoaEnderecoCobranca(bool exteriorEnderecoCobranca, string codigoPostalCobranca, string cepEnderecoCobranca, string logradouroEnderecoCobranca, string numeroEnderecoCobranca, string complementoEnderecoCobranca, string bairroEnderecoCobranca, int municipioCodigoIbgeEnderecoCobranca, int paisCodBacenEnderecoCobranca)
        {
            // The Cobranca, Entrega and Orcamento addresses have no requirement flag; each is
            // stored only when its logradouro is non-empty, whatever the other fields hold.
            if (logradouroEnderecoCobranca.IsNotNullOrEmpty())
            {
                Endereco.SetarEnderecoCobranca(exteriorEnderecoCobranca, codigoPostalCobranca, cepEnderecoCobranca, logradouroEnderecoCobranca, numeroEnderecoCobranca, complementoEnderecoCobranca, bairroEnderecoCobranca, municipioCodigoIbgeEnderecoCobranca, paisCodBacenEnderecoCobranca);
            }
        }

        public void SetarPessoaEnderecoEntrega(bool exteriorEnderecoEntrega, string codigoPostalEntrega, string cepEnderecoEntrega, string logradouroEnderecoEntrega, string numeroEnderecoEntrega, string complementoEnderecoEntrega, string bairroEnderecoEntrega, int municipioCodigoIbgeEnderecoEntrega, int paisCodBacenEnderecoEntrega)
        {
            if (logradouroEnderecoEntrega.IsNotNullOrEmpty())
            {
                Endereco.SetarEnderecoEntrega(exteriorEnderecoEntrega, codigoPostalEntrega, cepEnderecoEntrega, logradouroEnderecoEntrega, numeroEnderecoEntrega, complementoEnderecoEntrega, bairroEnderecoEntrega, municipioCodigoIbgeEnderecoEntrega, paisCodBacenEnderecoEntrega);
            }
        }

        public void SetarPessoaEnderecoOrcamento(bool exteriorEnderecoOrcamento, string codigoPostalOrcamento, string cepEnderecoOrcamento, string logradouroEnderecoOrcamento, string numeroEnderecoOrcamento, string complementoEnderecoOrcamento, string bairroEnderecoOrcamento, int municipioCodigoIbgeEnderecoOrcamento, int paisCodBacenEnderecoOrcamento)
        {
            if (logradouroEnderecoOrcamento.IsNotNullOrEmpty())
            {
                Endereco.SetarEnderecoOrcamento(exteriorEnderecoOrcamento, codigoPostalOrcamento, cepEnderecoOrcamento, logradouroEnderecoOrcamento, numeroEnderecoOrcamento, complementoEnderecoOrcamento, bairroEnderecoOrcamento, municipioCodigoIbgeEnderecoOrcamento, paisCodBacenEnderecoOrcamento);
            }
        }

        #endregion

        #endregion

        #region Opções de Contato/Telefone

        #region Setar Opções de Telefone

        public void SetarPessoaTelefonePrincipal(string numeroTelefone, string contatoTelefone, string operadoraTelefone, string ramalTelefone)
        {
            // The number goes through ToStringEmptyWhenNull and is trimmed before the test, so a
            // number made only of spaces, such as "   ", is skipped; the untrimmed original is
            // what Telefone receives. The other five phone setters repeat this check.
            if (!string.IsNullOrEmpty(HelperString.ToStringEmptyWhenNull(numeroTelefone).Trim()))
            {
                Telefone.SetarTelefonePrincipal(numeroTelefone, contatoTelefone, operadoraTelefone, ramalTelefone);
            }
        }

        public void SetarPessoaTelefoneCelular(string numeroTelefone, string contatoTelefone, string operadoraTelefone, string ramalTelefone)
        {
            if (!string.IsNullOrEmpty(HelperString.ToStringEmptyWhenNull(numeroTelefone).Trim()))
            {
                Telefone.SetarTelefoneCelular(numeroTelefone, contatoTelefone, operadoraTelefone, ramalTelefone);
            }
        }

        public void SetarPessoaTelefoneComercial(string numeroTelefone, string contatoTelefone, string operadoraTelefone, string ramalTelefone)
        {
            if (!string.IsNullOrEmpty(HelperString.ToStringEmptyWhenNull(numeroTelefone).Trim()))
            {
                Telefone.SetarTelefoneComercial(numeroTelefone, contatoTelefone, operadoraTelefone, ramalTelefone);
            }
        }

        public void SetarPessoaTelefoneFax(string numeroTelefone, string contatoTelefone, string operadoraTelefone, string ramalTelefone)
        {
            if (!string.IsNullOrEmpty(HelperString.ToStringEmptyWhenNull(numeroTelefone).Trim()))
            {
                Telefone.SetarTelefoneFax(numeroTelefone, contatoTelefone, operadoraTelefone, ramalTelefone);
            }
        }

        public void SetarPessoaTelefoneResidencial(string numeroTelefone, string contatoTelefone, string operadoraTelefone, string ramalTelefone)
        {
            if (!string.IsNullOrEmpty(HelperString.ToStringEmptyWhenNull(numeroTelefone).Trim()))
            {
                Telefone.SetarTelefoneResidencial(numeroTelefone, contatoTelefone, operadoraTelefone, ramalTelefone);
            }
        }

        public void SetarPessoaTelefoneWhatsApp(string numeroTelefone, string contatoTelefone, string operadoraTelefone, string ramalTelefone)
        {
            if (!string.IsNullOrEmpty(HelperString.ToStringEmptyWhenNull(numeroTelefone).Trim()))
            {
                Telefone.SetarTelefoneWhatsApp(numeroTelefone, contatoTelefone, operadoraTelefone, ramalTelefone);
            }
        }

        #endregion

        #endregion

        #region Opções de Endereço Eletrônico

        #region Setar Opções de E-mails

        public void SetarPessoaEmailPrincipal(string emailPrincipal)
        {
            // E-mails and social addresses test the raw text with IsNotNullOrEmpty, without the
            // trim applied to phone numbers.
            if (emailPrincipal.IsNotNullOrEmpty())
            {
                EnderecoEletronico.SetarEmailPrincipal(emailPrincipal);
            }
        }

        public void SetarPessoaEmailCobranca(string emailCobranca)
        {
            if (emailCobranca.IsNotNullOrEmpty())
            {
                EnderecoEletronico.SetarEmailCobranca(emailCobranca);
            }
        }

        public void SetarPessoaEmailComercial(string emailComercial)
        {
            if (emailComercial.IsNotNullOrEmpty())
            {
                EnderecoEletronico.SetarEmailComercial(emailComercial);
            }
        }

        public void SetarPessoaEmailOrcamento(string emailOrcamento)
        {
            if (emailOrcamento.IsNotNullOrEmpty())
            {
                EnderecoEletronico.SetarEmailOrcamento(emailOrcamento);
            }
        }

        public void SetarPessoaEmailsNfe(IEnumerable<string> emailsNfe)
        {
            // Any() on a null sequence throws ArgumentNullException. An empty sequence is skipped,
            // leaving the NF-e list as EnderecoEletronico already had it.
            if (emailsNfe.Any())
            {
                EnderecoEletronico.SetarEmailsNfe(emailsNfe);
            }
        }

        #endregion

        #region Setar Opções de Redes Sociais

        public void SetarPessoaFacebook(string facebook)
        {
            if (facebook.IsNotNullOrEmpty())
            {
                EnderecoEletronico.SetarFacebook(facebook);
            }
        }

        public void SetarPessoaLinkedIn(string linkedIn)
        {
            if (linkedIn.IsNotNullOrEmpty())
            {
                EnderecoEletronico.SetarLinkedIn(linkedIn);
            }
        }

        public void SetarPessoaTwitter(string twitter)
        {
            if (twitter.IsNotNullOrEmpty())
            {
                EnderecoEletronico.SetarTwitter(twitter);
            }
        }

        public void SetarPessoaGooglePlus(string googlePlus)
        {
            if (googlePlus.IsNotNullOrEmpty())
            {
                EnderecoEletronico.SetarGooglePlus(googlePlus);
            }
        }

        public void SetarPessoaSite(string site)
        {
            if (site.IsNotNullOrEmpty())
            {
                EnderecoEletronico.SetarSite(site);
            }
        }

        #endregion
        #endregion

        #region Opções de Veículo Transportadora
        //Propriedades
        #region Propriedades

        public IList<Veiculo> Veiculos { get; }

        #endregion

        //Adicionar Itens
        #region Adicionar Itens

        public void AdicionarVeiculo(string placa, string antt, string uf)
        {
            // A vehicle needs both placa and uf, while antt may be empty. Each accepted call
            // appends a new Veiculo, so the same placa can appear more than once.
            if (placa.IsNullOrEmpty() || uf.IsNullOrEmpty())
            {
                return;
            }

            Veiculo veiculo = new Veiculo(placa, antt, uf);
            Veiculos.Add(veiculo);
        }

        #endregion

        #endregion

        #region Opções Campos Personalizados
        //Propriedades
        #region Propriedades

        public IList<CampoPersonalizadoConversao> CamposPersonalizados { get; }

        #endregion

        //Adicionar Itens
        #region Adicionar Itens

        public void AdicionarCampoPersonalizado(string valor, int idCampoPersonalizado, bool exibirImpressao)
        {
            // Only id 0 and a null valor are refused; this check uses IsNull rather than the
            // IsNullOrEmpty seen elsewhere, and any other id, negative included, passes. Fields
            // are appended in call order with no duplicate check on the id.
            if (idCampoPersonalizado == 0 || valor.IsNull())
            {
                return;
            }

            CampoPersonalizadoConversao campoPersonalizado = new CampoPersonalizadoConversao();
            campoPersonalizado.SetarCampoPersonalizado(idCampoPersonalizado, valor, exibirImpressao);

            CamposPersonalizados.Add(campoPersonalizado);
        }

        #endregion

        #endregion
        //Validar a Entrada das Informações
        #region Validar a Entrada das Informações

        public void ValidarPessoaConversao()
        {
            // Order matters. Documento validates first and may replace any of the three type
            // fields through ref, and Endereco may then replace the registration kind. Fisica and
            // Juridica get TipoPessoa read after those calls, so they see the updated values.
            Documento.ValidarDocumentos(ref _tipoPessoa, ref _tipoCadastroPessoa, ref _classificaoPessoa);
            Endereco.ValidarEnderecos(ref _tipoCadastroPessoa);

            Fisica.ValidarPessoasFisicas(TipoPessoa.Fisica, ref _tipoCadastroPessoa);
            Juridica.ValidarPessoasJuridicas(TipoPessoa.Juridica, ref _tipoCadastroPessoa);
        }

        #endregion

        #region Propriedades

        public byte[] Imagem { get; private set; }
        public string Nome { get; private set; }
        public int DiaAcerto { get; private set; }
        public string Observacao { get; private set; }

        #endregion
        #region Subclasses

        /// <summary>
        /// Get-only, so these are assigned once in the constructor and never replaced; every later
        /// change goes through their own Setar methods.
        /// </summary>
        public DocumentoConversao Documento { get; }
        public EnderecoConversao Endereco { get; }
        public FisicaConversao Fisica { get; }
        public JuridicaConversao Juridica { get; }
        public TelefoneConversao Telefone { get; }
        public EnderecoEletronicoConversao EnderecoEletronico { get; }

        #endregion

        public override string ToString()
        {
            // Formats as Id, a dash and Nome: Id 12 with Nome "Loja Centro" gives "12 - Loja
            // Centro", and a null Nome leaves just "12 - ".
            return $@"{Id} - {Nome}";
        }
    }
}
