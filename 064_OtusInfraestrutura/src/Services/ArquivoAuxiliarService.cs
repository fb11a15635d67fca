/*
 * Maintains an XML auxiliary record through one IXmlFile reader/writer, and generates an
 * authentication file that lists the program's executable files with their MD5 codes. The
 * constructor installs the XML and AES factories. It then imports the application data from a
 * one-time text file and stores the session's ECF serial numbers. Every write goes through
 * AdicionarInformacao, which reads the whole record, lets a lambda change it and saves it back.
 * Every read goes through LerInformacao, which turns any failure into an empty string.
 * AutenticarArquivosExecautaveis builds the authentication file from the stored name, version and
 * laudo, then stores that file's own MD5 back in the record.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.Cryptography;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Cryptography;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.Report;

namespace Otus.Infraestrutura.Services
{
    public class ArquivoAuxiliarService : IArquivoAuxiliarService
    {
        private readonly ISessaoService _sessaoService;
        private readonly INotificacao _notificacao;
        /// <summary>
        /// Rebuilt by GerarArquivoAutenticacao with one "NAME - MD5" entry per authenticated file.
        /// </summary>
        public IList<string> ListaArquivosAutenticados { get; protected set; } = new List<string>();
        public string Im => "00000";
        public string Ie => "000000000";
        public string RazaoSocialSoftwareHouse => "EMPRESA EXEMPLO SISTEMAS";
        public string Cnpj => "11.222.333/0001-81";
        /// <summary>
        /// Base directory of the application, where the main executable and the Ecf folder are
        /// searched.
        /// </summary>
        private readonly string _diretorio = AppDomain.CurrentDomain.BaseDirectory;
        private const string NomeExecutavelPrincipal = "SistemaG6.exe";

        /// <summary>
        /// Every read and write of the auxiliary record goes through this instance.
        /// </summary>
        private readonly IXmlFile _xmlAuxiliarFile;
        private readonly MelriRa.Infrastructure.Crosscutting.Cryptography.ICrypto _aesCrypto;

        public ArquivoAuxiliarService(ISessaoService sessaoService, INotificacao notificacao)
        {
            _sessaoService = sessaoService;
            _notificacao = notificacao;

            // The auxiliary factory is installed before Create, so Create returns the
            // reader/writer for the auxiliary record; the AES factory below follows the same
            // order.
            XmlFileFactory.SetCurrent(new XmlAuxiliarFileFactory());
            this._xmlAuxiliarFile = XmlFileFactory.Create();

            CryptoFactory.SetCurrent(new AESCryptoFactory());
            this._aesCrypto = CryptoFactory.Create();

            // Both steps read and rewrite the whole record; the import runs first.
            AdicionarDadosDaEmpresaDesenvolvedoraAoArquivoAuxiliar();
            AdicionarNumerosFabricacaoEcfAoArquivoAuxiliar();
        }

        public string NumeroLaudo
        {
            get
            {
                // A read or decryption failure yields an empty string rather than an exception.
                string retorno = LerInformacao(a => _aesCrypto.Decrypt(a.NumeroLaudo));
                return retorno;
            }
        }

        public DateTime DataEmissaoLaudo
        {
            get
            {
                string delc = LerInformacao(a => _aesCrypto.Decrypt(a.DataEmissaoLaudo));
                // Empty means unreadable or never imported, and gives DateTime.MinValue;
                // Convert.ToDateTime parses with the current culture and throws on non-empty text
                // it cannot parse.
                if (string.IsNullOrEmpty(delc))
                    return new DateTime();
                else
                    return Convert.ToDateTime(delc);
            }
        }

        public string NomeAplicativo
        {
            get
            {
                string retorno = LerInformacao(a => _aesCrypto.Decrypt(a.NomeAplicativo));
                return retorno;
            }
        }

        public string VersaoAplicativo
        {
            get
            {
                string retorno = LerInformacao(a => _aesCrypto.Decrypt(a.VersaoAplicativo));
                return retorno;
            }
        }

        /// <summary>
        /// Set only when the main executable is found during GerarArquivoAutenticacao; otherwise it
        /// keeps its earlier value.
        /// </summary>
        public string Md5ExecutavelPrincipal { get; protected set; }
        public string VersaoErPafEcf => "02.06";

        public string Md5ArquivosAutenticados
        {
            get
            {
                // MD5 of the generated authentication file, written by
                // AutenticarArquivosExecutaveis.
                string retorno = LerInformacao(a => _aesCrypto.Decrypt(a.Md5));
                return retorno;
            }
        }

        /// <summary>
        /// Walks the session's selected profile down to the point of sale; a null link throws, and
        /// the callers catch that.
        /// </summary>
        public IEnumerable<Ecf> Ecfs => _sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.PontoDeVenda.Ecfs;

        public string NomeArquivoRequisitoXi { get; protected set; }
        
        public string NumeroFabricacaoEcf
        {
            get
            {
                // TripleDES in ECB mode with PKCS7 padding and the key from Hash, the same
                // settings used when ECF numbers and pump data are encrypted; any failure gives an
                // empty string.
                var retorno = LerInformacao(a => TripleDes.Decifrar(
                    a.NumeroFabricacao,
                    Hash.RetornarChavePrivadaInformacaoDecifrada(),
                    CipherMode.ECB,
                    PaddingMode.PKCS7));
                
                return retorno;
            }
        }

        //SALVA DADOS DA EMPRESA DESENVOLVEDORA DO SISTEMA E DO APLICATIVO NECESSARIOS
        private void AdicionarDadosDaEmpresaDesenvolvedoraAoArquivoAuxiliar()
        { 
            // A relative path resolves against the current working directory, not _diretorio; with
            // no file there is nothing to import.
            if (!File.Exists("l11222333000181"))
            {
                 return;
            }

            // Needs at least four fields; with fewer, indexing throws before the delete and the
            // import is retried next time. Each call below is a full read-save cycle, and the
            // delete makes a successful import one-shot.
            var dados = File.ReadAllText("l11222333000181").Split(';');  //os dados contidos no arquivo serao Nome do Aplicativo, Versão do Aplicativo; Numero do Laudo, Data Emissao Laudo
         
            //nome do aplicativo
            AdicionarInformacao(auxiliar => { auxiliar.NomeAplicativo = _aesCrypto.Encrypt(dados[0]); });
            //versao do aplicativo
            AdicionarInformacao(auxiliar => { auxiliar.VersaoAplicativo = _aesCrypto.Encrypt(dados[1]); });
            //numero do laudo
            AdicionarInformacao(auxiliar => { auxiliar.NumeroLaudo = _aesCrypto.Encrypt(dados[2]); });
            //data emissao do laudo
            AdicionarInformacao(auxiliar => { auxiliar.DataEmissaoLaudo = _aesCrypto.Encrypt(dados[3]); });
            //Deleta o arquivo da pasta
            File.Delete("l11222333000181");          
        }

        private void AdicionarNumerosFabricacaoEcfAoArquivoAuxiliar()
        {
            try
            {
                // Each ECF's serial number is encrypted and the resulting list replaces any stored
                // list.
                var ecfsCriptografadas = Ecfs.Select(x => TripleDes.Cifrar(
                    x.NumeroFabricacao,
                    Hash.RetornarChavePrivadaInformacaoDecifrada(),
                    CipherMode.ECB,
                    PaddingMode.PKCS7)).ToList();

                AdicionarInformacao(auxiliar => { auxiliar.Ecfs = ecfsCriptografadas; });
            }
            catch (Exception e)
            {
                // Failures, such as a session without a selected profile at construction, are
                // logged and swallowed, so the service is still created.
                LoggerFactory.CreateLog().LogError(e.Message, e);
            }            
        }

        /// <summary>
        /// Read-modify-write of the whole record. Each call is its own round trip, so consecutive
        /// calls see each other's saves.
        /// </summary>
        private void AdicionarInformacao(Action<global::MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Auxiliar> action)
        {
            var auxiliar = _xmlAuxiliarFile.Read<global::MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Auxiliar>();
            action.Invoke(auxiliar);
            _xmlAuxiliarFile.Save(auxiliar);
        }

        /// <summary>
        /// Any exception, from reading or from func (such as a failed decryption), becomes
        /// string.Empty.
        /// </summary>
        private string LerInformacao(Func<global::MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Auxiliar, string> func)
        {
            try
            {
                var auxiliar = _xmlAuxiliarFile.Read<global::MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Auxiliar>();
                return func.Invoke(auxiliar);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gerar o arquivo XML autenticado executáveis e DLLs
        /// De acordo com os novos requistios
        /// </summary>
        public void AutenticarArquivosExecutaveis()
        {
            try
            {
                // Nothing is generated when the point of sale has no ECFs or
                // DadosSistema.IsPafNfce is set.
                if (!Ecfs.Any() || DadosSistema.IsPafNfce) return;

                // Picks up a newly placed import file, so N2 gets the current name, version and
                // laudo.
                AdicionarDadosDaEmpresaDesenvolvedoraAoArquivoAuxiliar();

                // The lambda below reads the file name from this property, so it must be set
                // first.
                NomeArquivoRequisitoXi = GerarArquivoAutenticacao();

                AdicionarInformacao(auxiliar =>
                {
                    // BitConverter gives "0A-1B-..."; Replace turns it into "0A1B...". The value
                    // is then AES-encrypted into Md5.
                    auxiliar.Md5 = _aesCrypto.Encrypt(BitConverter.ToString(Hash.CalcularMd5Arquivo(NomeArquivoRequisitoXi)).Replace("-", ""));
                });

                _notificacao.MostrarNotificacao($"Arquivo {Path.Combine(_diretorio, NomeArquivoRequisitoXi)} gerado com sucesso.");
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        private string GerarArquivoAutenticacao()
        {
            // A fresh list, so entries from an earlier run are not carried over.
            ListaArquivosAutenticados = new List<string>();
            ArquivoFactory<PafEcfArquivoRequisitoXi> arquivo = new ArquivoFactory<PafEcfArquivoRequisitoXi>();
            arquivo.Arquivo.RegistroN1.CNPJ = Cnpj;   
            arquivo.Arquivo.RegistroN1.InscricaoEstadual = Ie;
            arquivo.Arquivo.RegistroN1.InscricaoMunicipal = Im;
            arquivo.Arquivo.RegistroN1.RazaoSocial = HelperString.RemoverAcentos(RazaoSocialSoftwareHouse, false).ToUpper();
          
            // These come from the encrypted record and are empty strings if it cannot be read.
            arquivo.Arquivo.RegistroN2.NomeDoPafEcf = NomeAplicativo;  
            arquivo.Arquivo.RegistroN2.VersaoDoPafEcf = VersaoAplicativo; 
            arquivo.Arquivo.RegistroN2.LaudoDoPafEcf = NumeroLaudo;    
            // Only the top-level base directory is searched; the list is empty if the main
            // executable is absent.
            var arquivos = Directory.EnumerateFiles(_diretorio, NomeExecutavelPrincipal, SearchOption.TopDirectoryOnly).ToList();

            var diretorioEcf = Path.Combine(_diretorio, "Ecf");
            if (Directory.Exists(diretorioEcf))
            {
                // DLLs from Ecf and all its subfolders follow the main executable in N3 order.
                arquivos.AddRange(Directory.EnumerateFiles(diretorioEcf, "*.dll", SearchOption.AllDirectories).ToList());
            }

            //Adiciona os arquivos a registro N3
            foreach (var item in arquivos)
            {
                // Only the uppercased file name is kept, for example "...\Ecf\x\a.dll" becomes
                // "A.DLL", with its MD5 as dash-free hex.
                RegistroN3 registroN3 = new RegistroN3
                {
                    NomeDoArquivoExecutavel = Path.GetFileName(item)?.ToUpper(),
                    CodigoDeAutenticacaoMd5 = BitConverter.ToString(Hash.CalcularMd5Arquivo(item)).Replace("-", "")
                };
                
                arquivo.Arquivo.AdicionarRegistroN3(registroN3);
                
                ListaArquivosAutenticados.Add(registroN3.NomeDoArquivoExecutavel + " - " + registroN3.CodigoDeAutenticacaoMd5);

                // The N3 name was uppercased, so it is compared against the uppercased constant.
                if (registroN3.NomeDoArquivoExecutavel == NomeExecutavelPrincipal.ToUpper())
                {
                    Md5ExecutavelPrincipal = registroN3.CodigoDeAutenticacaoMd5;
                }
            }

            arquivo.Arquivo.RegistroN9.CNPJMF = Cnpj;
            arquivo.Arquivo.RegistroN9.InscricaoEstadual = Ie;
            arquivo.Arquivo.ChavePrivada = Hash.RetornarChavePrivadaInformacaoDecifrada();
            arquivo.Arquivo.Salvar();

            // The generated file's name, which the caller hashes next.
            return arquivo.Arquivo.Nome;
        }
        
        public void AdicionarInformacaoPosto(string id, string tanqueBombasBicosLayout)
        {
            try
            {
                // The layout and its id get the same TripleDES ECB encryption.
                var tanqueBombasBicosCriptografados = TripleDes.Cifrar(
                    tanqueBombasBicosLayout,
                    Hash.RetornarChavePrivadaInformacaoDecifrada(),
                    CipherMode.ECB,
                    PaddingMode.PKCS7);

                var idTanqueBombasBicosCriptografados = TripleDes.Cifrar(
                    id,
                    Hash.RetornarChavePrivadaInformacaoDecifrada(),
                    CipherMode.ECB,
                    PaddingMode.PKCS7);

                AdicionarInformacao(auxiliar =>
                {
                    // A record without pump data starts with an empty dictionary.
                    var tanqueBombasBicosDictionary = auxiliar.TanquesBombasBicos ?? new Dictionary<string, string>();

                    // Lookup is by encrypted id, so an earlier entry matches only if encrypting
                    // the same id gives the same text again.
                    var keyValuePairTanqueBombaBicos = tanqueBombasBicosDictionary.FirstOrDefault((x) =>
                        x.Key.Equals(idTanqueBombasBicosCriptografados));
                    // With no match, FirstOrDefault returns a default pair whose Key is null,
                    // which marks a new id.
                    if (HelperObject.IsNull(keyValuePairTanqueBombaBicos.Key))
                    {
                        tanqueBombasBicosDictionary.Add(idTanqueBombasBicosCriptografados, tanqueBombasBicosCriptografados);
                    }
                    else
                    {
                        // The old entry is removed and then added again with the new layout, so
                        // each id keeps one entry.
                        tanqueBombasBicosDictionary.Remove(keyValuePairTanqueBombaBicos);
                        tanqueBombasBicosDictionary.Add(idTanqueBombasBicosCriptografados, tanqueBombasBicosCriptografados);
                    }
                    
                    auxiliar.TanquesBombasBicos = tanqueBombasBicosDictionary;
                });
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// True only if the record reads as non-null; any read error counts as absent.
        /// </summary>
        public bool ArquivoExiste()
        {
            try
            {
                var auxiliar = this._xmlAuxiliarFile.Read<global::MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Auxiliar>();
                return auxiliar != null;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
