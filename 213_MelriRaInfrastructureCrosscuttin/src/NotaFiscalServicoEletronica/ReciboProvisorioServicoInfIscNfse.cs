/*
 * Builds one provisional service receipt as a list of text lines for an external command format. A
 * caller starts with Criar, chains the Com... methods to fill sender, taker, place-of-service and
 * money data, and then calls Obter. Obter emits "INCLUIRRPS", then one "Name=value" line for each
 * non-empty public property found by reflection, then the lines from TotalFaturaInfIscNfse, and
 * ends with "SALVARRPS". The public property names are the output keys, so renaming a property
 * changes the output. ComLote must be called before Obter, because the CNPJ getter reads the lot.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class ReciboProvisorioServicoInfIscNfse
    {
        /// <summary>
        /// Read only by the CNPJ getter. If ComLote was never called, reading CNPJ during Obter
        /// throws instead of skipping the field.
        /// </summary>
        private LoteInfIscNfse _lote;

        /// <summary>
        /// Stays at DateTime's default when ComDataEmissao is not called. dEmi and hEmi then format
        /// that default and are still emitted, because the result is never empty.
        /// </summary>
        private System.DateTime _dataEmissao;

        /// <summary>
        /// Monetary fields default to zero. Their formatted properties always give at least "0.00",
        /// so they are always emitted, even when never set.
        /// </summary>
        private decimal _valorServicos;
        private decimal _valorDesconto; 
        private decimal _valorTotal;
        private decimal _valorLiquidoNfse;
        private decimal _totalAproxTrib;

        private decimal _valorIss;
        private decimal _valorBaseCalculoIss;

        private decimal _valorBaseCalculoIssSt;
        private decimal _valorIssSt;

        private string _municipioPrestacaoServico;
        private string _ufPrestacaoServico;
        /// <summary>
        /// Rebuilt on every Obter call from the current number and totals. Being a private field,
        /// it is not picked up by the reflection loop.
        /// </summary>
        private TotalFaturaInfIscNfse _totalFaturaInfIscNfse;

        #region [ Propriedades LayOut ]

        /// <summary>
        /// The getter-only constants in this region are emitted on every call. Properties with a
        /// protected setter are emitted only when a Com... method has given them a non-empty value.
        /// </summary>
        public string versao { get { return "1.00"; } }
        public string cNFS_e { get; protected set;}//Numero aleatorio gerado
        public string natOp { get; protected set;}
        public string mod { get; protected set;}
        public string serie { get; protected set;}
        public string nNFS_e { get; protected set;}
        /// <summary>
        /// Formats the emission date as year-month-day and hEmi as 24-hour hour:minute, both from
        /// the same field.
        /// </summary>
        public string dEmi { get { return _dataEmissao.ToString("yyyy-MM-dd"); } }
        public string hEmi { get { return _dataEmissao.ToString("HH:mm"); } }
        public string tpNF { get { return "1"; } }
        public string cMunFG { get; protected set;}//Codigo do municipio do Remetente
        public string tpImp { get { return "1"; } }
        public string tpEmis { get { return "N"; } }
        

        //Remetente
        public string CNPJ { get { return _lote.CNPJ; } }
        public string xNome { get; protected set;}
        public string xFant { get; protected set;}
        public string IM { get; protected set;}
        public string xEmail { get; protected set;}
        
        //Endereco remetente
        public string xLgr { get; protected set; } //Logradouro
        public string nro { get; protected set;}
        public string xCpl { get; protected set;}
        public string xBairro { get; protected set;}
        /// <summary>
        /// Mirrors cMunFG, so one call to ComCodigoMunicipioEnderecoRemetente fills both keys.
        /// </summary>
        public string cMun { get { return cMunFG; } }//Codigo do municipio do Remetente
        public string xMun { get; protected set;}//Nome municipio remetente
        /// <summary>
        /// Fixed for the sender regardless of any address data. ComUfEnderecoTomador only sets
        /// UFTomador.
        /// </summary>
        public string UF { get { return "RS"; } }
        public string CEP { get; protected set;}
        public string cPais { get { return "1058"; } }
        public string xPais { get { return "Brasil"; } }

        //Destinatario
        public string CPFTomador { get; protected set;}
        public string CNPJTomador { get; protected set;}
        public string xNomeTomador { get; protected set;}

        //Endereco Destinatario
        public string xLgrTomador { get; protected set;}
        public string nroTomador { get; protected set;}
        public string xCplTomador { get; protected set;}
        public string xBairroTomador { get; protected set;}
        public string cMunTomador { get; protected set;}
        public string xMunTomador { get; protected set;}
        public string UFTomador { get; protected set;}
        public string CEPTomador { get; protected set;}
        public string cPaisTomador { get; protected set;}
        public string xPaisTomador { get; protected set;}
        public string xEmailTomador { get; protected set;}
        public string IMTomador { get; protected set;}

        //Valores
        public string Praca { get { return string.Format("{0}-{1}", _municipioPrestacaoServico, _ufPrestacaoServico); } }
        /// <summary>
        /// Invariant culture keeps the dot as the decimal separator whatever the machine culture
        /// is. For example, 1234.5 becomes "1234.50".
        /// </summary>
        public string vServ { get { return _valorServicos.ToString("0.00", CultureInfo.InvariantCulture); } }
        public string vDesc { get { return _valorDesconto.ToString("0.00", CultureInfo.InvariantCulture); } }
        public string vtNF { get { return _valorTotal.ToString("0.00", CultureInfo.InvariantCulture); } }
        public string vtLiq { get { return _valorLiquidoNfse.ToString("0.00", CultureInfo.InvariantCulture); } }
        public string totalAproxTrib {get { return _totalAproxTrib.ToString("0.00", CultureInfo.InvariantCulture); }}
        public string vBCISS { get { return _valorBaseCalculoIss.ToString("0.00", CultureInfo.InvariantCulture); } }
        public string vISS { get { return _valorIss.ToString("0.00", CultureInfo.InvariantCulture); } }
        public string vBCSTISS { get { return _valorBaseCalculoIssSt.ToString("0.00", CultureInfo.InvariantCulture); } }
        public string vSTISS { get { return _valorIssSt.ToString("0.00", CultureInfo.InvariantCulture); } }

        #endregion

        /// <summary>
        /// A private constructor makes Criar the only way to get an instance.
        /// </summary>
        private ReciboProvisorioServicoInfIscNfse(){ }

        /// <summary>
        /// Each Com... method below overwrites its target and returns the same instance, so the
        /// calls chain in any order. A repeated call keeps the last value.
        /// </summary>
        public static ReciboProvisorioServicoInfIscNfse Criar()
        {
            return new ReciboProvisorioServicoInfIscNfse();
        }

        /// <summary>
        /// Needed before Obter, since CNPJ reads from this lot.
        /// </summary>
        public ReciboProvisorioServicoInfIscNfse ComLote(LoteInfIscNfse lote)
        {
            _lote = lote;
            return this;
        }

        /// <summary>
        /// Stored as given with no length limit or cleanup, like the other unprocessed setters.
        /// </summary>
        public ReciboProvisorioServicoInfIscNfse ComNumeroAleatorio(string numeroAleatorio)
        {
            cNFS_e = numeroAleatorio;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComNaturezaOperacao(string naturezaOperacao)
        {
            natOp = naturezaOperacao;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComModelo(string modelo)
        {
            mod = modelo;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComSerie(string serieNota)
        {
            serie = serieNota;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComNumero(string numero)
        {
            nNFS_e = numero;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComDataEmissao(System.DateTime dataEmissao)
        {
            _dataEmissao = dataEmissao;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComCodigoMunicipioEnderecoRemetente(string codigoMunicipio)
        {
            cMunFG = codigoMunicipio;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComRazaoSocialRemetente(string razaoSocial)
        {
            // Runs the helper's special-character cleanup and then CopiarTexto with 150. Each text
            // setter passes its own number, such as 60 for the fantasy name and 100 for the taker
            // name.
            xNome = razaoSocial.RemoverCaracteresEspeciaisParaNFSe().CopiarTexto(150);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComFantasiaRemetente(string fantasia)
        {
            xFant = fantasia.RemoverCaracteresEspeciaisParaNFSe().CopiarTexto(60);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComInscricaoMunicipalRemetente(string inscricaoMunicipal)
        {
            // Only CopiarTexto is applied here, with no special-character cleanup. Special
            // characters in this field reach the output as given.
            IM = inscricaoMunicipal.CopiarTexto(15);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComEmailRemetente(string emailRemetente)
        {
            xEmail = emailRemetente.CopiarTexto(120);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComLogradouroEnderecoRemetente(string logradouro)
        {
            xLgr = logradouro.CopiarTexto(100);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComNumeroEnderecoRemetente(string numero)
        {
            nro = numero.CopiarTexto(6);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComComplementoEnderecoRemetente(string complemento)
        {
            xCpl = complemento.CopiarTexto(100);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComBairroEnderecoRemetente(string bairro)
        {
            xBairro = bairro.CopiarTexto(100);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComNomeMunicipioEnderecoRemetente(string nomeMunicipioEnderecoRemetente)
        {
            xMun = nomeMunicipioEnderecoRemetente.CopiarTexto(60);
            return this;
        }

        /// <summary>
        /// Stored without any processing, unlike the address fields above.
        /// </summary>
        public ReciboProvisorioServicoInfIscNfse ComCepEnderecoRemetente(string cep)
        {
            CEP = cep;
            return this;
        }

        /// <summary>
        /// CPF and CNPJ of the taker are separate properties. If both are set, both lines are
        /// emitted.
        /// </summary>
        public ReciboProvisorioServicoInfIscNfse ComCpfTomador(string cpfTomador)
        {
            CPFTomador = cpfTomador;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComCnpjTomador(string cnpjTomador)
        {
            CNPJTomador = cnpjTomador;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComNomeTomador(string nomeTomador)
        {
            xNomeTomador = nomeTomador.RemoverCaracteresEspeciaisParaNFSe().CopiarTexto(100);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComLogradouroEnderecoTomador(string logradouroEnderecoTomador)
        {
            xLgrTomador = logradouroEnderecoTomador.CopiarTexto(100);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComNumeroEnderecoTomador(string numeroEnderecoTomador)
        {
            nroTomador = numeroEnderecoTomador.CopiarTexto(6);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComComplementoEnderecoTomador(string complementoEnderecoTomador)
        {
            xCplTomador = complementoEnderecoTomador.CopiarTexto(100);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComBairroEnderecoTomador(string bairroEnderecoTomador)
        {
            xBairroTomador = bairroEnderecoTomador.CopiarTexto(100);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComCodigoMunicipioEnderecoTomador(string codigoMunicipioEnderecoTomador)
        {
            cMunTomador = codigoMunicipioEnderecoTomador;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComNomeMunicipioEnderecoTomador(string nomeMunicipioEnderecoTomador)
        {
            xMunTomador = nomeMunicipioEnderecoTomador.CopiarTexto(60);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComUfEnderecoTomador(string ufEnderecoTomador)
        {
            UFTomador = ufEnderecoTomador;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComCepEnderecoTomador(string cepEnderecoTomador)
        {
            CEPTomador = cepEnderecoTomador;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComCodigoPaisEnderecoTomador(string codigoPaisEnderecoTomador)
        {
            cPaisTomador = codigoPaisEnderecoTomador;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComNomePaisEnderecoTomador(string nomePaisEnderecoTomador)
        {
            xPaisTomador = nomePaisEnderecoTomador.CopiarTexto(100);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComEmailTomador(string emailTomador)
        {
            xEmailTomador = emailTomador.CopiarTexto(120);
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComInscricaoMunicipalTomador(string inscricaoMunicipalTomador)
        {
            IMTomador = inscricaoMunicipalTomador.CopiarTexto(15);
            return this;
        }

        /// <summary>
        /// Used only inside Praca together with the state set by ComUfPrestacaoServico.
        /// </summary>
        public ReciboProvisorioServicoInfIscNfse ComMunicipioPrestacaoServico(string municipioPrestacaoServico)
        {
            _municipioPrestacaoServico = municipioPrestacaoServico;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComUfPrestacaoServico(string ufPrestacaoServico)
        {
            _ufPrestacaoServico = ufPrestacaoServico;
            return this;
        }

        /// <summary>
        /// The money setters store values as given. No total, discount or net value is derived
        /// here, so the caller must supply consistent figures.
        /// </summary>
        public ReciboProvisorioServicoInfIscNfse ComValorServicos(decimal valorservicos)
        {
            _valorServicos = valorservicos;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComValorDesconto(decimal valorDesconto)
        {
            _valorDesconto = valorDesconto;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComValorTotal(decimal valorTotal)
        {
            _valorTotal = valorTotal;
            return this;
        }

        /// <summary>
        /// Passed as vtLiq to the invoice total block in Obter, along with vtNF and vDesc.
        /// </summary>
        public ReciboProvisorioServicoInfIscNfse ComValorLiquidoNfse(decimal valorLiquidoNfse)
        {
            _valorLiquidoNfse = valorLiquidoNfse;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComTotalAproximadoDosImpostos(decimal totalAproximadoDosImpostos)
        {
            _totalAproxTrib = totalAproximadoDosImpostos;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComValorBaseCalculoIss(decimal valorBaseCalculoIss)
        {
            _valorBaseCalculoIss = valorBaseCalculoIss;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComValorIss(decimal valoriss)
        {
            _valorIss = valoriss;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComValorBaseCalculoIssSt(decimal valorBaseCalculoIssSt)
        {
            _valorBaseCalculoIssSt = valorBaseCalculoIssSt;
            return this;
        }

        public ReciboProvisorioServicoInfIscNfse ComValorIssSt(decimal valorIssSt)
        {
            _valorIssSt = valorIssSt;
            return this;
        }

        /// <summary>
        /// Reads the current state without clearing it. Calling it again after more Com... calls
        /// gives an updated list.
        /// </summary>
        public IEnumerable<string> Obter()
        {
            // Built first so the invoice block uses the same formatted number, total, discount and
            // net strings that the property loop emits.
            _totalFaturaInfIscNfse = TotalFaturaInfIscNfse.Criar()
                .ComNumero(nNFS_e)
                .ComTotal(vtNF)
                .ComDesconto(vDesc)
                .ComLiquido(vtLiq);

            // The opening marker must be the first line, before any field line.
            List<string> campos = new List<string> {"INCLUIRRPS"};

            // Reflection does not guarantee property order, so the order of the field lines
            // follows whatever the runtime returns.
            foreach (var p in GetType().GetProperties().ToList())
            {
                // An unset string property gives null, which is skipped together with empty
                // strings. A getter that throws, such as CNPJ without a lot, stops the whole call.
                string conteudo = p.GetValue(this)?.ToString();
                if (!string.IsNullOrEmpty(conteudo))
                {
                    // For example, natOp set to "Venda" becomes the line "natOp=Venda".
                    campos.Add($"{p.Name}={conteudo}");
                }
            }
            // The invoice total lines come after every property line and before the closing
            // marker.
            campos.AddRange(_totalFaturaInfIscNfse.Obter());

            // The closing marker must be last, after the invoice total lines.
            campos.Add("SALVARRPS");
            return campos;
        }
    }

}
