/*
 * Holds the documents of one person being converted and checks them against the person's type,
 * registration roles and tax classification. Each document starts as its Null-suffixed placeholder
 * until a Setar method replaces it with a real document object. The Verifica properties work out
 * from the three values captured in the constructor whether each document is mandatory.
 * ValidarDocumentos then passes each flag, with the three values by reference, to that document's
 * own ValidarDocumento. A document set after ValidarDocumentos has run is not covered by that run.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento;
using TalriBex.Framework.Models.Enums.Pessoa;
using System;

namespace TalriBex.Framework.Models.Cadastros.Pessoas
{
    public class DocumentoConversao
    {
        /// <summary>
        /// These three values are fixed at construction, and every Verifica property reads them
        /// rather than the ref arguments later given to ValidarDocumentos.
        /// </summary>
        private readonly TipoPessoaConversao _tipo;
        private readonly TipoCadastroPessoaConversao _tipoCadastro;
        private readonly TipoClassificacao _classificacao;

        /// <summary>
        /// Every document starts as its Null counterpart, so these properties hold an object from
        /// construction and ValidarDocumento can be called on them before any Setar call.
        /// </summary>
        public Cnpj Cnpj { get; private set; } = new CnpjNull();
        public Cpf Cpf { get; private set; } = new CpfNull();
        public Crc Crc { get; private set; } = new CrcNull();
        public Crf Crf { get; private set; } = new CrfNull();
        public Ie Ie { get; private set; } = new IeNull();
        public Rg Rg { get; private set; } = new RgNull();
        public Cnh Cnh { get; private set; } = new CnhNull();
        public Suframa Suframa { get; private set; } = new SuframaNull();
        public CarteiraTrabalhoPrevidenciaSocial CarteiraTrabalhoPrevidenciaSocial { get; private set; } = new CarteiraTrabalhoPrevidenciaSocialNull();
        public CadastroEspecificoInss CadastroEspecificoInss { get; private set; } = new CadastroEspecificoInssNull();
        public InscricaoTrabalhador InscricaoTrabalhador { get; private set; } = new InscricaoTrabalhadorNull();
        public Estrangeiro Estrangeiro { get; private set; } = new EstrangeiroNull();
        public Prescritor Prescritor { get; private set; } = new PrescritorNull();

        public DocumentoConversao(TipoPessoaConversao tipo,
                        TipoCadastroPessoaConversao tipoCadastro,
                        TipoClassificacao classificacao)
        {
            _tipo = tipo;
            _tipoCadastro = tipoCadastro;
            _classificacao = classificacao;
        }

        /// <summary>
        /// Runs seven checks in a fixed order. Because the three values go by reference, each check
        /// sees them as the previous check left them. The arguments are passed as tipo,
        /// classificacao, tipoCadastro, which differs from this method's parameter order.
        /// </summary>
        public void ValidarDocumentos(ref TipoPessoaConversao tipo,
                                    ref TipoCadastroPessoaConversao tipoCadastro,
                                    ref TipoClassificacao classificacao)
        {
            Cnpj.ValidarDocumento(VerificaCnpjObrigatorio, ref tipo, ref classificacao, ref tipoCadastro);

            Ie.ValidarDocumento(VerificaIeObrigatorio, ref tipo, ref classificacao, ref tipoCadastro);

            Crc.ValidarDocumento(VerificaCrcObrigatorio, ref tipo, ref classificacao, ref tipoCadastro);

            Crf.ValidarDocumento(VerificaCrfObrigatorio, ref tipo, ref classificacao, ref tipoCadastro);

            Cpf.ValidarDocumento(VerificaCpfObrigatorio, ref tipo, ref classificacao, ref tipoCadastro);

            Prescritor.ValidarDocumento(VerificaPrescritorObrigatorio, ref tipo, ref classificacao, ref tipoCadastro);

            Estrangeiro.ValidarDocumento(VerificaEstrangeiroObrigatorio, ref tipo, ref classificacao, ref tipoCadastro);
        }

        /// <summary>
        /// Example: a person whose type has Juridica set must have a CNPJ, whatever its roles are.
        /// </summary>
        public bool VerificaCnpjObrigatorio => _tipo.Juridica;

        /// <summary>
        /// Assigning a string to a Cnpj property relies on an implicit conversion from string
        /// defined on that type. The same holds for SetarCpf, SetarSuframa and the three
        /// worker-document setters below.
        /// </summary>
        public void SetarCnpj(string cnpj)
        {
            Cnpj = cnpj;
        }

        /// <summary>
        /// True only for the Contribuinte and Industria classifications; any other classification
        /// leaves the state registration optional.
        /// </summary>
        public bool VerificaIeObrigatorio => _classificacao == TipoClassificacao.Contribuinte ||
                                            _classificacao == TipoClassificacao.Industria;

        public void SetarIe(string ie, string ufIe)
        {
            Ie = new Ie(ie, ufIe);
        }

        public bool VerificaCrcObrigatorio => _tipoCadastro.Contabilista;

        public void SetarCrc(string crc, string ufCrc)
        {
            Crc = new Crc(crc, ufCrc);
        }

        public bool VerificaCrfObrigatorio => _tipoCadastro.Farmaceutico;

        public void SetarCrf(string crf, string ufCrf)
        {
            Crf = new Crf(crf, ufCrf);
        }
        
        /// <summary>
        /// Example: Fisica with Cliente set gives true. Fisica with only Vendedor or Frentista set
        /// gives false, as does any type without Fisica.
        /// </summary>
        public bool VerificaCpfObrigatorio => _tipo.Fisica &&
                                        (_tipoCadastro.Cliente ||
                                        _tipoCadastro.Fornecedor ||
                                        _tipoCadastro.Transportadora ||
                                        _tipoCadastro.Contabilista ||
                                        _tipoCadastro.Medico ||
                                        _tipoCadastro.Farmaceutico);

        public void SetarCpf(string cpf)
        {
            Cpf = cpf;
        }

        /// <summary>
        /// The Rg constructor takes the issuing state before the issue date, so the arguments are
        /// reordered relative to this method's parameters.
        /// </summary>
        public void SetarRg(string rg, DateTime? dataExpedicaoRg, string ufRg, string orgaoEmissorRg)
        {
            Rg = new Rg(rg, ufRg, dataExpedicaoRg, orgaoEmissorRg);
        }

        /// <summary>
        /// The arguments are reordered for the Cnh constructor as number, state, category, issue
        /// date, expiry date, issuing body and series.
        /// </summary>
        public void SetarCnh(string cnh, string categoriaCnh, DateTime? dataExpedicaoCnh, DateTime? dataValidadeCnh, string orgaoEmissorCnh, string serieCnh, string ufCnh)
        {
            Cnh = new Cnh(cnh, ufCnh, categoriaCnh, dataExpedicaoCnh, dataValidadeCnh, orgaoEmissorCnh, serieCnh);
        }

        public void SetarSuframa(string suframa)
        {
            Suframa = suframa;
        }

        public void SetarCarteiraTrabalhoPrevidenciaSocial(string carteiraTrabalhoPrevidenciaSocial)
        {
            CarteiraTrabalhoPrevidenciaSocial = carteiraTrabalhoPrevidenciaSocial;
        }

        public void SetarCadastroEspecificoInss(string cadastroEspecificoInss)
        {
            CadastroEspecificoInss = cadastroEspecificoInss;
        }

        public void SetarNumeroInscricaoTrabalhador(string numeroInscricaoTrabalhador)
        {
            InscricaoTrabalhador = numeroInscricaoTrabalhador;
        }
        
        public bool VerificaPrescritorObrigatorio => _tipoCadastro.Medico;

        public void SetarPrescritor(string siglaTipoDocumentoPrescritor, string numeroPrescritor, string ufPrescritor)
        {
            // StringToEnum turns the sigla string into TipoDocumentoPrescritor, and the
            // constructor takes the number before the document type.
            Prescritor = new Prescritor(numeroPrescritor, HelperExtensions.StringToEnum<TipoDocumentoPrescritor>(siglaTipoDocumentoPrescritor), ufPrescritor);
        }
        
        /// <summary>
        /// Example: a foreign person registered as Fornecedor needs this document, but a foreign
        /// person registered only as Medico does not.
        /// </summary>
        public bool VerificaEstrangeiroObrigatorio => _tipo.Estrangeiro && 
                                            (_tipoCadastro.Cliente || 
                                             _tipoCadastro.Fornecedor ||
                                             _tipoCadastro.Transportadora);

        public void SetarEstrangeiro(string numeroEstrangeiro)
        {
            Estrangeiro = new Estrangeiro(numeroEstrangeiro);
        }
    }
}
