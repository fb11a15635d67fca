namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.Signature;

    /// <summary>
    ///   Classe base contendo implementações para variáveis e métodos a serem utilizados pelas outras classes.
    /// </summary>
    public abstract class EcfDefault : EcfBase, IEcf
    {
        /// <summary>
        /// Quantidade máxima permitida para um item.
        /// </summary>
        private static readonly decimal Maximodigitosquantidade = 9999.999m;
        /// <summary>
        /// Preço unitário máximo permitido para um item.
        /// </summary>
        private static readonly decimal Maximodigitospreçounitario = 99999.999m;

        /// <summary>
        /// Percentual máximo permitido para definição de desconto/acréscimo.
        /// </summary>
        protected static readonly decimal Percentualmaximodescontoacrescimo = 99.99m;
        /// <summary>
        /// Valor máximo do comprovante não fiscal.
        /// </summary>
        protected static readonly decimal Valorcomprovantenaofiscalmaximo = 99999.999m;

        private Types.EcfTipo.Documento documentoAberto;
        private Types.EcfTipo.EstadoDocumento estadoDocumentoAberto;
        private bool fimPapel;
        private bool gavetaAberta;
        private bool jornadaFiscalAberta;
        private bool ligado;
        private bool poucoPapel;
        private bool reducaoZEmitidaHoje;
        private bool reducaoZPendente;
        private bool tampaAberta;
        private bool aguardandoRetiradaDoPapel;

        #region Propriedades

        #region Fabricante

        /// <summary>
        /// Propriedade responsável pelas aliquotas da impressora fiscal.
        /// </summary>
        public List<IEcfAliquota> Aliquotas { get; internal set; }
        /// <summary>
        /// Propriedade responsável pelo caminho dos arquivos da impressora fiscal.
        /// </summary>
        public string CaminhoArquivos { get; set; }
        /// <summary>
        ///   Propriedade responsável pela quantidade casas decimais permitidas em um item para o preço unitário da
        ///   impressora fiscal.
        /// </summary>
        public int CasasDecimaisPrecoUnitario { get; set; }
        /// <summary>
        ///   Propriedade responsável pela quantidade casas decimais permitidas em um item para a quantidade da impressora
        ///   fiscal.
        /// </summary>
        public int CasasDecimaisQuantidade { get; set; }
        /// <summary>
        ///   Propriedade responsável pelo número do CCF (Contador de Cupom Fiscal) da impressora fiscal.
        /// </summary>
        public virtual int Ccf { get; internal set; }
        /// <summary>
        ///   Propriedade responsável pelo número do CCD (Contador de Comprovante de Crédtio e/ou Débito) da impressora
        ///   fiscal.
        /// </summary>
        public virtual int Ccd { get; internal set; }
        /// <summary>
        /// Propriedade responsável pelos totalizadores não fiscais da impressora fiscal.
        /// </summary>
        public List<IEcfComprovanteNaoFiscal> TotalizadoresNaoFiscais { get; internal set; }
        /// <summary>
        ///   Propriedade responsável pelo número do COO (Contador de Ordem de Operação) da impressora fiscal.
        /// </summary>
        public virtual int Coo { get; internal set; }
        /// <summary>
        ///   Propriedade responsável pelo número do Cro (Contador de Ordem de Operação de Reinicialização da impressora
        ///   fiscal.
        /// </summary>
        public virtual int Cro { get; internal set; }
        /// <summary>
        ///   Propriedade responsável pelo número do CRZ (Contador de Redução Z) da impressora fiscal.
        /// </summary>
        public virtual int Crz { get; internal set; }
        /// <summary>
        /// Propriedade reponsável pela chave privada de segurança para aplicação do PAF. 
        /// </summary>
        public string ChavePrivada { get; set; }
        /// <summary>
        ///   Propriedade responsável pelos dados da ultima redução Z da impressora fiscal.
        /// </summary>
        public IEcfDadosReducaoZ DadosReducaoZ { get; internal set; }
        /// <summary>
        ///   Propriedade responsável pela data e hora da impressora fiscal.
        /// </summary>
        public virtual DateTime DataHora { get; internal set; }
        /// <summary>
        ///   Propriedade responsável pela data e hora do Software Básico da impressora fiscal.
        /// </summary>
        public virtual DateTime DataHoraSoftwareBasico { get; internal set; }
        /// <summary>
        ///   Propriedade responsável pela data do movimento de abertura do dia na impressora fiscal.
        /// </summary>
        public virtual DateTime DataMovimento { get; internal set; }
        /// <summary>
        ///   Propriedade responsável pelo documento aberto na impressora fiscal.
        /// </summary>
        public Types.EcfTipo.Documento DocumentoAberto
        {
            get { return this.documentoAberto; }
            // Each of these setters raises a change notification on every assignment, even when
            // the value is unchanged.
            set
            {
                this.documentoAberto = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        ///   Propriedade responsável pelo estado do documento aberto na impressora fiscal.
        /// </summary>
        public Types.EcfTipo.EstadoDocumento EstadoDocumentoAberto
        {
            get { return this.estadoDocumentoAberto; }
            set
            {
                this.estadoDocumentoAberto = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// Propriedade responsável pelas espécies de pagamento da impressora fiscal.
        /// </summary>
        public List<IEcfEspeciePagamento> EspeciesPagamento { get; internal set; }
        /// <summary>
        ///   Propriedade que indica se a impressora está sem papel.
        /// </summary>
        public bool FimPapel
        {
            get { return this.fimPapel; }
            set
            {
                this.fimPapel = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        ///   Propriedade que indica se a gaveta está aberta.
        /// </summary>
        public bool GavetaAberta
        {
            get { return this.gavetaAberta; }
            set
            {
                this.gavetaAberta = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        ///   Propriedade que indica se está aguardando a retirada do papel da impressora fiscal.
        /// </summary>
        public bool AguardandoRetiradaDoPapel
        {
            get { return this.aguardandoRetiradaDoPapel; }
            set
            {
                this.aguardandoRetiradaDoPapel = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        ///   Propriedade que indica a grande do totalizador Redução Z da impressora fiscal.
        /// </summary>
        public virtual decimal GrandeTotal { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o Gnf (Grande Não Fiscal) (Somatório de todo os comprovantes não fiscais já emitidos).
        /// </summary>
        public virtual int Gnf { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o Grg (Grande Relatório Gerencial) (Somatório de todos os relatórios gerenciais já
        ///   emitidos).
        /// </summary>
        public virtual int Grg { get; internal set; }
        /// <summary>
        /// Propriedade que indica o Id do Aplicativo utilizado para emissão de cupom fiscal.
        /// </summary>
        public virtual string IdAplicativo { get; set; }
        /// <summary>
        ///   Propriedade que indica se a jornada fiscal está aberta na impressora fiscal.
        /// </summary>
        public bool JornadaFiscalAberta
        {
            get { return this.jornadaFiscalAberta; }
            set
            {
                this.jornadaFiscalAberta = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        ///   Propriedade que indica a letra da Mf.
        /// </summary>
        public virtual string LetraMf { get; internal set; }
        /// <summary>
        ///   Propriedade que indica se a impressora está ligada.
        /// </summary>
        public bool Ligado
        {
            get { return this.ligado; }
            set
            {
                this.ligado = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        ///   Propriedade que indica a enumeração da marca da impressora fiscal.
        /// </summary>
        public MarcaEcf Marca { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o modelo da impressora fiscal.
        /// </summary>
        public virtual string Modelo { get; internal set; }
        /// <summary>
        ///   Propriedade responsável pela chave do Md5 dos dados do produtor/responsável do aplicativo da impressora fiscal.
        /// </summary>
        public virtual string Md5 { get; set; }
        /// <summary>
        ///   Propriedade que indica a propriedade indica o nome do arquivo da redução Z da impressora fiscal.
        /// </summary>
        public virtual string NomeArquivoReducaoZ { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o número da impressora fiscal.
        /// </summary>
        public virtual int NumeroEcf { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o número de fabricação da impressora fiscal.
        /// </summary>
        public virtual string NumeroFabricacao { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o número do último item da impressora fiscal.
        /// </summary>
        public virtual int NumeroUltimoItem { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o número usuário da impressora fiscal.
        /// </summary>
        public virtual int NumeroUsuario { get; internal set; }
        /// <summary>
        ///   Propriedade que indica se permite/habilita descontos no ISS.
        /// </summary>
        public virtual bool PermiteDescontoIss { get; internal set; }
        /// <summary>
        ///   Propriedade que indica se o papel está pouco.
        /// </summary>
        public bool PoucoPapel
        {
            get { return this.poucoPapel; }
            set
            {
                this.poucoPapel = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        ///   Propriedade que que indica se a redução foi emitida hoje na impressora fiscal.
        /// </summary>
        public bool ReducaoZEmitidaHoje
        {
            get { return this.reducaoZEmitidaHoje; }
            set
            {
                this.reducaoZEmitidaHoje = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        ///   Propriedade que indica se a redução está pendente na impressora fiscal.
        /// </summary>
        public bool ReducaoZPendente
        {
            get { return this.reducaoZPendente; }
            set
            {
                this.reducaoZPendente = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// Propriedade responsável pelos relatórios gerenciais da impressora fiscal.
        /// </summary>
        public List<IEcfRelatorioGerencial> RelatoriosGerenciais { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o saldo da impressora fiscal.
        /// </summary>
        public virtual decimal Saldo { get; internal set; }
        /// <summary>
        ///   Propriedade que indica se salva os dados da redução Z.
        /// </summary>
        public virtual bool SalvarDadosReducaoZ { get; set; }
        /// <summary>
        ///   Propriedade que indica o subtotal da impressora fiscal.
        /// </summary>
        public virtual decimal Subtotal { get; internal set; }
        /// <summary>
        ///   Propriedade que indica se a tampa está aberta.
        /// </summary>
        public bool TampaAberta
        {
            get { return this.tampaAberta; }
            set
            {
                this.tampaAberta = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        ///   Propriedade que indica o tipo da impressora fiscal.
        /// </summary>
        public virtual string Tipo { get; internal set; }
        /// <summary>
        ///   Propriedade que indica se a troco do documento atual da impressora fiscal.
        /// </summary>
        public virtual decimal TrocoDocumentoAtual { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o valor dos acrescimos do Icms (Cancelamentos mais Descontos) da impressora fiscal.
        /// </summary>
        public virtual decimal ValorAcrescimosIcms { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o valor dos acrescimos do Issqn (Cancelamentos mais Descontos) da impressora fiscal.
        /// </summary>
        public virtual decimal ValorAcrescimosIss { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o valor dos acrescimos do Nf (Cancelamentos mais Descontos) da impressora fiscal.
        /// </summary>
        public virtual decimal ValorAcrescimosNf { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o valor dos cancelamentos do Icms da impressora fiscal.
        /// </summary>
        public virtual decimal ValorCancelamentosIcms { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o valor dos cancelamentos do Issqn da impressora fiscal.
        /// </summary>
        public virtual decimal ValorCancelamentosIss { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o valor dos cancelamentos do Nf da impressora fiscal.
        /// </summary>
        public virtual decimal ValorCancelamentosNf { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o valor dos descontos do Icms da impressora fiscal.
        /// </summary>
        public virtual decimal ValorDescontosIcms { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o valor dos descontos do Issqn da impressora fiscal.
        /// </summary>
        public virtual decimal ValorDescontosIss { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o valor dos descontos do Nf da impressora fiscal.
        /// </summary>
        public virtual decimal ValorDescontosNf { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o valor líquido de um item da impressora fiscal.
        /// </summary>
        public virtual decimal ValorLiquidoItem { get; internal set; }
        /// <summary>
        ///   Propriedade que indica a venda bruta da impressora fiscal.
        /// </summary>
        public virtual decimal VendaBruta { get; internal set; }
        /// <summary>
        ///   Propriedade que indica a versão do Software Básico da impressora fiscal.
        /// </summary>
        public virtual string VersaoSoftwareBasico { get; internal set; }
        /// <summary>
        /// Propriedade que indica quais dlls estão instaladas nessa impressora.
        /// </summary>
        public virtual bool DllsInstaladas { get; internal set; }

        /// <summary>
        /// The owner's CNPJ as the printer holds it, kept with the closing data read back from the
        /// printer; null where the driver does not read it.
        /// </summary>
        protected virtual string CNPJUsuario => null;

        /// <summary>
        /// Whether the maker's library file is found where the program loads it from, the working
        /// folder.
        /// </summary>
        protected bool VerificarDllInstalada(string dll)
        {
            return File.Exists(dll);
        }

        #endregion Fabricante

        #region Integrador

        /// <summary>
        ///   Propriedade que indica a porta da comunicação com a impressora fiscal.
        /// </summary>
        public string Porta { get; set; }
        /// <summary>
        ///   Propriedade que indica o tempo máximo da espera (milissegundos) do retorno da impressora fiscal.
        /// </summary>
        public int TimeOut { get; set; }
        /// <summary>
        ///   Propriedade que indica o número de colunas da impressora fiscal.
        /// </summary>
        public int NumeroColunas { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o tamanho máximo permitido de uma mensagem promocional do cupom fiscal da impressora
        ///   fiscal.
        /// </summary>
        public int TamanhoMaximoMensagemPromocional { get; internal set; }
        /// <summary>
        ///   Propriedade que indica se a impressora suporta cheque.
        /// </summary>
        public virtual bool SuportaCheque { get { return false; } }
        /// <summary>
        ///   Propriedade que indica o caracter de início do negrito da impressora fiscal.
        /// </summary>
        public string CaracterInicioNegrito { get; internal set; }
        /// <summary>
        ///   Propriedade que indica o caracter do fim do negrito da impressora fiscal.
        /// </summary>
        public string CaracterFimNegrito { get; internal set; }
        #endregion Integrador

        #endregion

        #region Construtor

        /// <summary>
        ///   Every driver's Carregar* job clears and refills the printer's lists, so they exist,
        ///   empty, from the start. The lines are 48 columns wide, as the drivers' own line cuts
        ///   take them, and the promotional message holds up to 8 of those lines (384 characters,
        ///   the closing commands' limit). The bold markers are the ones this driver's
        ///   AdicionarFormatacaoNegrito puts around a text, which FormatarMensagemPromocional
        ///   takes from the padding width.
        /// </summary>
        protected EcfDefault()
        {
            this.Aliquotas = new List<IEcfAliquota>();
            this.EspeciesPagamento = new List<IEcfEspeciePagamento>();
            this.RelatoriosGerenciais = new List<IEcfRelatorioGerencial>();
            this.TotalizadoresNaoFiscais = new List<IEcfComprovanteNaoFiscal>();

            this.NumeroColunas = 48;
            this.TamanhoMaximoMensagemPromocional = 8 * this.NumeroColunas;

            const char marcaTexto = '\0';
            var marcado = this.AdicionarFormatacaoNegrito(marcaTexto.ToString());
            var posicao = marcado.IndexOf(marcaTexto);
            this.CaracterInicioNegrito = marcado.Substring(0, posicao);
            this.CaracterFimNegrito = marcado.Substring(posicao + 1);
        }

        #endregion

        #region Métodos

        #region Públicos

        #region Fabricante

        /// <summary>
        ///   Configura a identificação do software/programa utilizada para emissão do cupom fiscal.
        /// </summary>
        public virtual void ConfigurarIdAplicativo()
        {
            // The base checks only that an identifier was set. Drivers that override this are
            // expected to send the identifier to the printer.
            if (string.IsNullOrWhiteSpace(this.IdAplicativo))
                throw new EcfInformacaoInvalidaException("Informe a identificação do aplicativo.");
        }

        /// <summary>
        ///   Configura o hash do MD5 do software/programa utilizada para emissão do cupom fiscal.
        /// </summary>
        public virtual void ConfigurarMd5()
        {
            // The base only requires a non-blank MD5 hash.
            if (string.IsNullOrWhiteSpace(this.Md5))
                throw new EcfInformacaoInvalidaException("Informe o hash Md5.");
        }

        /// <summary>
        /// Configura quebras de linhas para abertura comunicação com a impressora fiscal.
        /// </summary>
        public virtual void ConfigurarQuebraDeLinhas()
        {
        }

        /// <summary>
        ///   Configura o caminho dos arquivos da impressora fiscal.
        /// </summary>
        /// <exception cref="EcfInformacaoInvalidaException"></exception>
        public virtual void ConfigurarCaminhoArquivos()
        {
            // A blank path is rejected. A path that does not exist is created, so the later file
            // operations always have a folder to use.
            if (string.IsNullOrWhiteSpace(this.CaminhoArquivos))
                throw new EcfInformacaoInvalidaException("Informe um caminho válido para gravação dos arquivos");

            if (!Directory.Exists(CaminhoArquivos))
                Directory.CreateDirectory(CaminhoArquivos);
        }

        /// <summary>
        ///   Configura a porta de comunicação com o equipamento fiscal.
        /// </summary>
        /// <param name="porta">Porta de comunicação.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void ConfigurarPortaEcf(string porta)
        {
            // The base class has no device support here. Each driver must override this and the
            // other members that throw NotImplementedException.
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Carrega as alíquotas da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CarregarAliquotas()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Carrega os dados do Software Básico da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CarregarDadosSoftwareBasico()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Carrega as espécies de pagamento da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CarregarEspeciesPagamento()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Carrega a marca da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CarregarMarca()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Carrega o modelo da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CarregarModelo()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Carrega o número da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CarregarNumeroEcf()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Carrega o número de fabricação da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CarregarNumeroFabricacao()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Carrega o número do usuário da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CarregarNumeroUsuario()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Carrega a permissão para descontos no ISS da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CarregarPermissaoDescontoIss()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Carrega os relatório gerenciais da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CarregarRelatoriosGerenciais()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Carrega os totalizadores não fiscais da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CarregarTotalizadoresNaoFiscais()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Carrega os dados da última redução Z.
        /// </summary>
        public void CarregarDadosUltimaReducaoZ()
        {
            // Both state checks run before any data is read, so a driver override can refresh
            // JornadaFiscalAberta and ReducaoZPendente, or throw, before the closing data is
            // loaded.
            this.VerificarJornadaFiscalAberta();
            this.VerificarReducaoZPendente();

            // Tenta carregar informações do último XML salvo,
            // Caso encontre falha no XML ou não tenha documento salvo, obtem a redução Z do ECF.
            this.DadosReducaoZ = this.ObterDadosUltimaReducaoZFileSystem();

            // The saved XML is trusted only while the printer's reduction counter is not ahead of
            // it. When the printer reports a higher CRZ, a newer daily closing exists on the
            // device, so the data is read from the printer, with the XML result passed in as a
            // base. If the file lookup fell back to a fresh object, that object's counter decides
            // whether the printer is queried.
            if (this.Crz > this.DadosReducaoZ.Crz)
            {
                this.DadosReducaoZ = this.ObterDadosUltimaReducaoZ(this.DadosReducaoZ);
            }
        }


        private IEcfDadosReducaoZ ObterDadosUltimaReducaoZFileSystem()
        {
            IEcfDadosReducaoZ retorno;

            var retornoXml = new EcfDadosReducaoZ();

            try
            {
                // Only files written by MontarNomeArquivoDadosReducaoZ match this pattern. The
                // newest by last write time wins, and the name must contain this printer's
                // manufacturing number so that files from other printers in the same folder are
                // skipped. When nothing matches, First throws, and the catch below returns the
                // empty object.
                var ultimoDadosReducaoZSalvo = new DirectoryInfo(this.CaminhoArquivos)
                       .GetFiles("FrameworkEcfZenrizo_DadosReducaoZ_*.xml")
                       .OrderByDescending(f => f.LastWriteTime)
                       .First(f => f.Name.Contains(this.NumeroFabricacao));

                // First never returns null, so in practice this branch always runs. A missing file
                // reaches the catch instead.
                if (ultimoDadosReducaoZSalvo != null)
                {
                    retornoXml = HelperXml.DeserializeFromXmlFile<EcfDadosReducaoZ>(ultimoDadosReducaoZSalvo.FullName);
                    // The XML-shaped fields of the file are copied into the typed properties.
                    // Without this step the returned object holds only raw XML values and its Crz
                    // cannot be compared above.
                    retornoXml.ProcessarXmlParaPropriedades();
                    retorno = retornoXml;
                }
                else
                    retorno = retornoXml;

            }
            catch
            {
                retorno = retornoXml;
            }

            return retorno;
        }

        /// <summary>
        ///   Obtem os dados da última redução Z
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        protected virtual IEcfDadosReducaoZ ObterDadosUltimaReducaoZ(IEcfDadosReducaoZ dadosReducaoZXml)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Carrega o tipo da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CarregarTipo()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Inicia a comunicação com o equipamento fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void IniciarComunicacao()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Encerra a comunicação com o equipamento fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void TerminarComunicacao()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Verifica data e hora da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void VerificarDataHora()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Verifica se á algum documento aberto na impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void VerificarDocumentoAberto()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Verifica se a impressora fiscal está ligada.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void VerificarEcfLigado()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Verifica o status do documento aberto na impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void VerificarEstadoDocumentoAberto()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Verifica o estado da gaveta da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void VerificarEstadoGaveta()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Verifica se está aguardando a retirada do papel da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void VerificarRetiradaDoPapel()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Verifica se existe alguma jornada fiscal aberta na impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void VerificarJornadaFiscalAberta()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Verifica se o papel está pouco da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void VerificarPoucoPapel()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Verifica se acabou o papel da impressora fiscal.
        /// </summary>
        public virtual void VerificarFimPapel()
        {
        }

        /// <summary>
        ///   Verifica se a redução Z foi emitida hoje na impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void VerificarReducaoZEmitidaHoje()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Verifica se a redução Z está pendente na impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void VerificarReducaoZPendente()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Verifica se a tampa da impressora fiscal está aberta.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void VerificarTampaAberta()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Abre a jornada fiscal e realiza o suprimento da impressora fiscal.
        /// </summary>
        /// <param name="valorFundoDeCaixa">Valor do suprimento.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void AbrirJornadaFiscal(decimal valorFundoDeCaixa)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Abre a jornada fiscal após a redução Z da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void AbrirJornadaFiscalAposReducaoZ()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Identifica um comprador e abre um cupom fiscal na impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void AbrirCupomFiscal()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Abre e identifica um consumidor do cupom fiscal da impressora fiscal.
        /// </summary>
        /// <param name="consumidor">Consumidor do cupom fiscal.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void AbrirCupomFiscal(IEcfConsumidor consumidor)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Cancela o cupom fiscal aberto na impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CancelarCupomFiscal()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Cancela um item do cupom fiscal aberto na impressora fiscal.
        /// </summary>
        /// <param name="numeroItem">Número seqüencial do item.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CancelarItemCupomFiscal(int numeroItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Registra a forma de pagamento do cupom fiscal na impressora fiscal.
        /// </summary>
        /// <param name="especiePagamento">Espécie de Pagamento.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void EfetuarPagamentoCupomFiscal(IEcfEspeciePagamento especiePagamento)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Fecha o cupom fiscal na impressora fiscal.
        /// </summary>
        /// <param name="mensagem">Lista com as mensagens a serem impressas.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void EncerrarCupomFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Trata a impressão das mensagens promocionais do cupom fiscal de acordo com os parâmetros da impressora fiscal.
        /// </summary>
        /// <param name="mensagem">Lista com as mensagens a serem impressas.</param>
        /// <returns>Mensagens promocionais trabalhadas de acordo com os parâmetros da impressora fiscal.</returns>
        public string FormatarMensagemPromocional(IList<IEcfMensagemPromocional> mensagem)
        {
            var mensagemRetorno = string.Empty;
            var mensagemAuxiliar = string.Empty;
            var quebraLinha = false;
            var tamanhoColunasReduzidos = 0;
            foreach (var eachMensagem in mensagem)
            {
                var textoImpressao = string.Empty;

                // After an item that ended its line, the column bookkeeping starts over, so the
                // next text is measured against a fresh line.
                if (quebraLinha)
                {
                    mensagemAuxiliar = string.Empty;
                    tamanhoColunasReduzidos = 0;
                }

                // Null, empty or whitespace-only items are skipped completely and do not change
                // the line-break state.
                if (!string.IsNullOrWhiteSpace(eachMensagem.Texto))
                {
                    // A text wider than one printer line is cut into NumeroColunas-sized pieces,
                    // and only the remainder is padded. For example, with 48 columns a
                    // 100-character text gives two full 48-character pieces and a 4-character
                    // remainder. NumeroColunas must be greater than zero for the loop below to
                    // end.
                    if (eachMensagem.Texto.Length > this.NumeroColunas)
                    {
                        var texto = eachMensagem.Texto;
                        while (texto.Length > this.NumeroColunas)
                        {
                            textoImpressao += texto.Substring(0, this.NumeroColunas);
                            texto = texto.Remove(0, this.NumeroColunas);
                        }

                        if (eachMensagem.QuebrarLinha)
                        {
                            if (texto.EndsWith(Environment.NewLine))
                            {
                                textoImpressao += texto;
                            }
                            else
                            {
                                // The remainder is padded to the line width minus whatever text is
                                // already on the current line. A remainder that already ends with
                                // a line break is kept as it is.
                                textoImpressao += texto.PreencherComCaractere(Direcao.Direita, this.NumeroColunas - mensagemAuxiliar.Length,' ');
                            }
                        }
                        else
                        {
                            textoImpressao += texto;
                        }

                        // The remainder is kept as the text already on the current line, so the
                        // next short item is sized against it.
                        mensagemAuxiliar = texto;
                    }
                    else
                    {
                        // The free width is the line width minus the text already on the line
                        // minus the bold markers counted earlier. For example, with 48 columns, 10
                        // characters already on the line and 4 marker characters, 34 columns are
                        // left.
                        var tamanhoDisponivel = (this.NumeroColunas - mensagemAuxiliar.Length) - tamanhoColunasReduzidos;

                        if (eachMensagem.Negrito)
                        {
                            // Bold markers take printer columns, so their length is taken from the
                            // padding width. The reduction is stored, not added, so each bold item
                            // replaces the previous count.
                            tamanhoDisponivel -= (this.CaracterInicioNegrito.Length +this.CaracterFimNegrito.Length);
                            tamanhoColunasReduzidos =(this.CaracterInicioNegrito.Length +this.CaracterFimNegrito.Length);
                        }

                        // Padding with spaces to the free width is what pushes the following text
                        // onto the next printed line. Without the line-break flag, the text is
                        // appended as it is and the next item continues on the same line.
                        textoImpressao = eachMensagem.QuebrarLinha ? eachMensagem.Texto.PreencherComCaractere(Direcao.Direita, tamanhoDisponivel,' ') : eachMensagem.Texto;

                        mensagemAuxiliar = eachMensagem.Texto;
                    }

                    // Markers are added after padding, so they wrap the padded text. This is why
                    // their width was subtracted above.
                    if (eachMensagem.Negrito)
                    {
                        textoImpressao = this.AdicionarFormatacaoNegrito(textoImpressao);
                    }

                    mensagemRetorno += textoImpressao;

                    quebraLinha = eachMensagem.QuebrarLinha;
                }
            }

            // The result is cut to the printer's maximum promotional message length. Any bold
            // markers or padding near the limit can be cut off by this.
            if (mensagemRetorno.Length > this.TamanhoMaximoMensagemPromocional)
            {
                mensagemRetorno = mensagemRetorno.CopiarTexto(this.TamanhoMaximoMensagemPromocional);
            }

            // Accents are removed last, after measuring. The widths above therefore assume
            // accented and plain characters take the same number of characters.
            return HelperString.RemoverAcentos(mensagemRetorno, false);
        }

        /// <summary>
        /// Adiciona a formatação de negrito ao texto.
        /// </summary>
        /// <param name="texto">Texto a ser formatado em negrito.</param>
        /// <exception cref="NotImplementedException"></exception>
        protected virtual string AdicionarFormatacaoNegrito(string texto)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Identifica o consumidor na impressora fiscal.
        /// </summary>
        /// <param name="consumidor">Consumidor do cupom fiscal.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void IdentificarConsumidor(IEcfConsumidor consumidor)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lança um desconto/acréscimo em relação ao item do cupom fiscal.
        /// </summary>
        /// <param name="descontoAcrescimoItem">Desconto/Acréscimo do item a ser lançado.</param>
        /// <exception cref="EcfInformacaoInvalidaException"></exception>
        public virtual void LancarDescontoAcrescimoItemCupomFiscal(IEcfDescontoAcrescimoItem descontoAcrescimoItem)
        {
            // Only percentage types are capped, at 99.99. Amount-based discounts and surcharges
            // are not checked here.
            if (descontoAcrescimoItem.Tipo == Types.EcfTipo.DescontoAcrescimo.AcrescimoPercentual && descontoAcrescimoItem.Valor > Percentualmaximodescontoacrescimo)
                throw new EcfInformacaoInvalidaException("Percentual máx. " + Convert.ToString(Percentualmaximodescontoacrescimo));

            if (descontoAcrescimoItem.Tipo == Types.EcfTipo.DescontoAcrescimo.DescontoPercentual && descontoAcrescimoItem.Valor > Percentualmaximodescontoacrescimo)
                throw new EcfInformacaoInvalidaException("Percentual máx. " + Convert.ToString(Percentualmaximodescontoacrescimo));
        }

        /// <summary>
        /// Totaliza o cupom fiscal na impressora fiscal.
        /// </summary>
        /// <param name="descontoAcrescimo">Desconto/Acréscimo do valor do cupom fiscal.</param>
        /// <exception cref="EcfInformacaoInvalidaException"></exception>
        public virtual void TotalizarCupomFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            // Same 99.99 cap as for items, applied to the discount or surcharge on the receipt
            // total.
            if (descontoAcrescimo.Tipo == Types.EcfTipo.DescontoAcrescimo.AcrescimoPercentual && descontoAcrescimo.Valor > Percentualmaximodescontoacrescimo)
                throw new EcfInformacaoInvalidaException("Percentual máx. " + Convert.ToString(Percentualmaximodescontoacrescimo));

            if (descontoAcrescimo.Tipo == Types.EcfTipo.DescontoAcrescimo.DescontoPercentual && descontoAcrescimo.Valor > Percentualmaximodescontoacrescimo)
                throw new EcfInformacaoInvalidaException("Percentual máx. " + Convert.ToString(Percentualmaximodescontoacrescimo));
        }

        /// <summary>
        ///   Vende um item para o cupom fiscal na impressora fiscal.
        /// </summary>
        /// <param name="produtoServico">Produto/Serviço a ser vendido.</param>
        /// <exception cref="EcfInformacaoInvalidaException"></exception>
        public virtual void VenderItemCupomFiscal(IEcfProdutoServico produtoServico)
        {
            // Only exactly zero is rejected. The upper limits are 9999.999 for quantity and
            // 99999.999 for unit price.
            if (produtoServico.Quantidade == 0)
                throw new EcfInformacaoInvalidaException("Quantidade");

            if (produtoServico.Quantidade > Maximodigitosquantidade)
                throw new EcfInformacaoInvalidaException("Quantidade máx. " +Convert.ToString(Maximodigitosquantidade));

            if (produtoServico.PrecoUnitario == 0)
                throw new EcfInformacaoInvalidaException("Valor unitário");

            if (produtoServico.PrecoUnitario > Maximodigitospreçounitario)
                throw new EcfInformacaoInvalidaException("Valor unitário máx. " + Convert.ToString(Maximodigitospreçounitario));

            if (string.IsNullOrWhiteSpace(produtoServico.Descricao))
                throw new EcfInformacaoInvalidaException("Descrição");

            if (string.IsNullOrWhiteSpace(produtoServico.UnidadeMedida))
                throw new EcfInformacaoInvalidaException("Unidade de medida");

            // Requires Aliquotas to be loaded, because EncontrarAliquota reads it directly. The
            // rate must match both the tax type and the exact percentage.
            if (string.IsNullOrWhiteSpace(this.EncontrarAliquota(produtoServico.TipoTributacao, produtoServico.PercentualAliquota)))
                throw new EcfInformacaoInvalidaException("Alíquota não cadastrada na impressora");
        }

        /// <summary>
        /// Abre um comprovante não fiscal na impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void AbrirComprovanteNaoFiscal()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Abre e identifica o comprador para o comprovante não fiscal na impressora fiscal.
        /// </summary>
        /// <param name="consumidor">Comprador do comprovante não fiscal.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void AbrirComprovanteNaoFiscal(IEcfConsumidor consumidor)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Cancela o comprovante fiscal aberto na impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CancelarComprovanteNaoFiscal()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Cancela um item do comprovante não fiscal aberto na impressora fiscal.
        /// </summary>
        /// <param name="numeroItem">Número seqüencial do item.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void CancelarItemComprovanteNaoFiscal(int numeroItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Registra a forma de pagamento do comprovante não fiscal na impressora fiscal.
        /// </summary>
        /// <param name="especiePagamento">Espécie de Pagamento.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void EfetuarPagamentoComprovanteNaoFiscal(IEcfEspeciePagamento especiePagamento)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fecha o comprovante não fiscal na impressora fiscal.
        /// </summary>
        /// <param name="mensagem">Lista com as mensagens a serem impressas.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void EncerrarComprovanteNaoFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Registra um item para o comprovante não fiscal na impressora fiscal.
        /// </summary>
        /// <param name="registrarItemComprovanteNaoFiscal">Item a ser registrado.</param>
        /// <exception cref="EcfInformacaoInvalidaException"></exception>
        public virtual void RegistrarItemComprovanteNaoFiscal(IEcfRegistrarItemComprovanteNaoFiscal registrarItemComprovanteNaoFiscal)
        {
            if (string.IsNullOrWhiteSpace(registrarItemComprovanteNaoFiscal.Descricao))
                throw new EcfInformacaoInvalidaException("Descrição");

            // Only exactly zero is rejected. The upper limit is 99999.999.
            if (registrarItemComprovanteNaoFiscal.Valor == 0)
                throw new EcfInformacaoInvalidaException("Valor");

            if (registrarItemComprovanteNaoFiscal.Valor > Valorcomprovantenaofiscalmaximo)
                throw new EcfInformacaoInvalidaException("Valor máx. " + Convert.ToString(Valorcomprovantenaofiscalmaximo));

            // Percentage discounts and surcharges on a non-fiscal item are capped at 99.99.
            if ((registrarItemComprovanteNaoFiscal.DescontoAcrescimo == Types.EcfTipo.DescontoAcrescimo.AcrescimoPercentual
                    || registrarItemComprovanteNaoFiscal.DescontoAcrescimo == Types.EcfTipo.DescontoAcrescimo.DescontoPercentual)
                && registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo > Percentualmaximodescontoacrescimo)
                throw new EcfInformacaoInvalidaException("Percentual máx. " + Convert.ToString(Percentualmaximodescontoacrescimo));

            // An amount discount or surcharge must be strictly less than the item value. For
            // example, a value of 50.00 rejects a discount of 50.00 or more.
            if ((registrarItemComprovanteNaoFiscal.DescontoAcrescimo == Types.EcfTipo.DescontoAcrescimo.AcrescimoValor
                    || registrarItemComprovanteNaoFiscal.DescontoAcrescimo == Types.EcfTipo.DescontoAcrescimo.DescontoValor)
                && registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo >= registrarItemComprovanteNaoFiscal.Valor)
                throw new EcfInformacaoInvalidaException("Valor desconto/acréscimo");
        }

        /// <summary>
        ///   Totaliza o comprovante não fiscal na impressora fiscal.
        /// </summary>
        /// <param name="descontoAcrescimo">Desconto/Acréscimo do cupom fiscal.</param>
        /// <exception cref="EcfInformacaoInvalidaException"></exception>
        public virtual void TotalizarComprovanteNaoFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            // Same 99.99 percentage cap, applied to the non-fiscal receipt total.
            if (descontoAcrescimo.Tipo == Types.EcfTipo.DescontoAcrescimo.AcrescimoPercentual && descontoAcrescimo.Valor > Percentualmaximodescontoacrescimo)
                throw new EcfInformacaoInvalidaException("Percentual máx. " +Convert.ToString(Percentualmaximodescontoacrescimo));

            if (descontoAcrescimo.Tipo == Types.EcfTipo.DescontoAcrescimo.DescontoPercentual && descontoAcrescimo.Valor > Percentualmaximodescontoacrescimo)
                throw new EcfInformacaoInvalidaException("Percentual máx. " + Convert.ToString(Percentualmaximodescontoacrescimo));
        }

        /// <summary>
        ///   Abre um Comprovante de Crédito e/ou Débito (CCD) na impressora fiscal.
        /// </summary>
        /// <param name="comprovanteCreditoDebito">Comprovante Crédito/Débito a ser impresso.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void AbrirComprovanteCreditoDebito(IEcfComprovanteCreditoDebito comprovanteCreditoDebito)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fecha o Comprovante de Crédito e/ou Débito (CCD) na impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void FecharComprovanteCreditoDebito()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Imprime linha no Comprovante de Crédito e/ou Débito (CCD) na impressora fiscal.
        /// </summary>
        /// <param name="linhas">Linhas a serem impressas.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void ImprimirComprovanteCreditoDebito(IList<string> linhas)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Avança um número específico de linhas no Comprovante de Crédito e/ou Débito (CCD) na impressora fiscal.
        /// </summary>
        /// <param name="numeroLinhas">Número de linhas a serem avançadas.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void AvancarLinhasComprovanteCreditoDebito(int numeroLinhas)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Emite leitura X da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void EmitirLeituraX()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Emite (obtem) Redução Z da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void EmitirReducaoZ()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Processa os dados da redução Z a partir das informações da impressora fiscal.
        /// </summary>
        public virtual void ProcessarDadosUltimaReducaoZ()
        {
            // Rates, non-fiscal totalizers, payment types and the clock are reloaded first because
            // PreencherDadosReducaoZ copies those lists and DataHora into the new record.
            this.CarregarAliquotas();
            this.CarregarTotalizadoresNaoFiscais();
            this.CarregarEspeciesPagamento();
            this.VerificarDataHora();

            // The next document's COO is taken from the previous closing before
            // PreencherDadosReducaoZ replaces DadosReducaoZ. If this line ran after that call, it
            // would read the new object. For example, a previous closing with COO 120 gives a
            // first COO of 121 for the new record.
            var primeiroCoo = this.DadosReducaoZ.Coo + 1;

            this.PreencherDadosReducaoZ();

            // Set after PreencherDadosReducaoZ, because that call builds a new object and would
            // discard a value assigned earlier.
            this.DadosReducaoZ.PrimeiroCoo = primeiroCoo;
        }

        /// <summary>
        /// Builds a new closing record from the current printer properties. The object created here
        /// replaces DadosReducaoZ outright, so earlier values survive only if they are copied in
        /// here or reassigned afterwards, as PrimeiroCoo is.
        /// </summary>
        private void PreencherDadosReducaoZ()
        {
            var reducaoz = new EcfDadosReducaoZ
                               {
                                   DataHora = this.DataHora,
                                   AcrescimoIcms = this.ValorAcrescimosIcms,
                                   AcrescimoIss = this.ValorAcrescimosIss,
                                   AcrescimoNf = this.ValorAcrescimosNf,
                                   CancelamentoIcms = this.ValorCancelamentosIcms,
                                   CancelamentoIss = this.ValorCancelamentosIss,
                                   CancelamentoNf = this.ValorCancelamentosNf,
                                   Ccd = this.Ccd,
                                   Ccf = this.Ccf,
                                   Cro = this.Cro,
                                   DataMovimento = this.DataMovimento,
                                   DescontoIcms = this.ValorDescontosIcms,
                                   DescontoIss = this.ValorDescontosIss,
                                   DescontoNf = this.ValorDescontosNf,
                                   Gnf = this.Gnf,
                                   GrandeTotal = this.GrandeTotal,
                                   Grg = this.Grg,
                                   VendaBruta = this.VendaBruta,
                                   NumeroFabricacao = this.NumeroFabricacao,
                                   Marca = this.Marca.ToStringOrEmpty(),
                                   NumeroUsuario = this.NumeroUsuario,
                                   Modelo = this.Modelo,
                                   PermiteDescontoIss = this.PermiteDescontoIss,
                                   MfAdicional = this.LetraMf ?? string.Empty,
                                   NumeroEcf = this.NumeroEcf,
                                   VersaoSB = this.VersaoSoftwareBasico ?? string.Empty,
                               };

            // The lists are assigned by reference, not copied. Reloading or changing them on the
            // printer object afterwards also changes what this record holds and later saves.
            reducaoz.EspeciesPagamento = this.EspeciesPagamento;
            reducaoz.RelatoriosGerenciais = this.RelatoriosGerenciais;
            reducaoz.Totalizadores = this.Aliquotas;
            reducaoz.TotalizadoresNaoFiscais = this.TotalizadoresNaoFiscais;

            this.DadosReducaoZ = reducaoz;

            // Fills the XML-facing fields from the typed properties. It must run before
            // SalvarDadosUltimaReducaoZ serialises the object, or the file would hold stale or
            // empty XML data.
            this.DadosReducaoZ.ProcessarPropriedadesParaXml();
        }

        /// <summary>
        ///   Salva os dados da última redução Z.
        /// </summary>
        public virtual void SalvarDadosUltimaReducaoZ()
        {
            // When saving is turned off, nothing is written and NomeArquivoReducaoZ keeps its
            // previous value.
            if (!this.SalvarDadosReducaoZ)
                return;

            // The cast requires DadosReducaoZ to be the concrete EcfDadosReducaoZ. Any other
            // IEcfDadosReducaoZ implementation throws InvalidCastException here, outside the try
            // block.
            this.NomeArquivoReducaoZ = this.MontarNomeArquivoDadosReducaoZ((EcfDadosReducaoZ) this.DadosReducaoZ);
            try
            {
                HelperXml.SerializeToXmlFile((EcfDadosReducaoZ) this.DadosReducaoZ, this.NomeArquivoReducaoZ);
            }
            catch (Exception exception)
            {
                // Any serialisation or IO failure is rethrown as EcfReducaoZException. Only the
                // inner message is kept, with a line break after the fixed text.
                throw new EcfReducaoZException("Erro ao salvar dados da última redução Z!\n" +exception.Message);
            }
        }

        private string MontarNomeArquivoDadosReducaoZ(EcfDadosReducaoZ reducaoz)
        {
            // The name is the fixed prefix, then the formatted date, the manufacturing number, an
            // underscore, the CRZ and ".xml", with no separator between the date and the
            // manufacturing number. The search in ObterDadosUltimaReducaoZFileSystem depends on
            // this prefix and on the manufacturing number appearing in the name, so both must
            // change together.
            return Path.Combine(this.CaminhoArquivos,  
                string.Concat("FrameworkEcfZenrizo_DadosReducaoZ_", 
                reducaoz.DataHora.FormatarData( FormatoData.yyyy_MM_dd),
                reducaoz.NumeroFabricacao, "_",
                reducaoz.Crz, ".xml"));
        }

        public IEnumerable<IEcfDadosReducaoZ> AtualizarDadosReducaoZ()
        {
            // Each "Atualizado_" file is read, deleted, and written again under the normal name,
            // so the next load picks it up as a regular closing. Select is lazy, so the reads,
            // deletes and writes happen only when the sequence is enumerated.
            return Directory.GetFiles(this.CaminhoArquivos, "Atualizado_FrameworkEcfZenrizo_DadosReducaoZ_*.xml").Select(arquivo=>
                {
                    // The file is deserialised before it is removed, so its content is already in
                    // memory when the delete happens. If the later write fails, the data exists
                    // only in the returned object.
                    var reducaoz = HelperXml.DeserializeFromXmlFile<EcfDadosReducaoZ>(arquivo);
                    HelperXml.RemoverArquivo(arquivo);
                    HelperXml.SerializeToXmlFile(reducaoz, this.MontarNomeArquivoDadosReducaoZ(reducaoz));
                    // Runs after the write, so the file holds the XML form as it was read, and the
                    // returned object also carries typed properties.
                    reducaoz.ProcessarXmlParaPropriedades();
                    return reducaoz;
                }).ToListEmptyWhenNull();        
        }

        /// <summary>
        /// Emite a leitura da Memória Fiscal de forma específica do equipamento fiscal.
        /// </summary>
        /// <param name="leituraMemoriaFiscal">Parâmetros específicos da leitura da memória fiscal a ser emitida.</param>
        /// <returns>Retorna o nome do arquivo gerado contendo as informações da leitura da memória fiscal emitida.</returns>
        public string EmitirLeituraMemoriaFiscal(IEcfLeituraMemoriaFiscal leituraMemoriaFiscal)
        {
            string caminho;
            // A null request, or one that was already printed, yields an empty string, and no file
            // is touched.
            if(leituraMemoriaFiscal != null && !leituraMemoriaFiscal.Impressa)
            {
                caminho = Path.Combine(this.CaminhoArquivos, leituraMemoriaFiscal.NomeArquivo);
                // The file named by the request is re-signed in place inside CaminhoArquivos. It
                // is not renamed here.
                this.AssinarArquivoTexto(caminho);
            }
            else
                caminho = string.Empty;

            return caminho;
        }

        private void AdicionarAssinaturaArquivoTexto(string caminho)
        {
            if (File.Exists(caminho))
            {
                // With no private key set, the file is left unsigned and no error is raised.
                if (!string.IsNullOrWhiteSpace(ChavePrivada))
                {
                    // No existing signature is removed first. This path is used on the .txt just
                    // created by TransformarBinarioEmTexto, which holds only copied bytes plus a
                    // line break.
                    Assinaturas.AdicionarAssinaturaPafEcfArquivo(Assinaturas.CalcularAssinaturaPafecfArquivo(ChavePrivada, caminho), caminho);
                }
            }
        }

        /// <summary>
        /// Emite leitura da memória fiscal por intervalo de datas.
        /// </summary>
        /// <param name="leituraMemoriaFiscal">Parâmetros da leitura da memória fiscal.</param>
        /// <returns>Retorna o nome do arquivo gerado contendo as informações da leitura da memória fiscal emitida.</returns>
        /// <exception cref="EcfFuncaoNaoSuportadaException"></exception>
        public virtual string EmitirLeituraMemoriaFiscalData(IEcfLeituraMemoriaFiscal leituraMemoriaFiscal)
        {
            // Not supported by default. Drivers that support it override this method.
            throw new EcfFuncaoNaoSuportadaException();
        }

        /// <summary>
        /// Emite leitura da memória fiscal por intervalo de CRZ.
        /// </summary>
        /// <param name="leituraMemoriaFiscal">Parâmetros da leitura da memória fiscal.</param>
        /// <returns>Retorna o nome do arquivo gerado contendo as informações da leitura da memória fiscal emitida.</returns>
        /// <exception cref="EcfFuncaoNaoSuportadaException"></exception>
        public virtual string EmitirLeituraMemoriaFiscalCrz(IEcfLeituraMemoriaFiscal leituraMemoriaFiscal)
        {
            throw new EcfFuncaoNaoSuportadaException();
        }

        /// <summary>
        ///   Gera o arquivo da memória fiscal.
        /// </summary>
        /// <param name="arquivoMemoriaFiscal">Especificações do arquivo da memória fiscal.</param>
        /// <returns>Nome do arquivo gerado da memória fiscal.</returns>
        public string GerarArquivoMemoriaFiscal(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            // The rename and signing happen first. The text step then works on NomeArquivo, a
            // separate file, and its result is not returned.
            var arquivoGerado = this.RenomearArquivoMemoria(arquivoMemoriaFiscal);

            this.TransformarMfNovoTxtParaMfNovoBin(arquivoMemoriaFiscal);

            return arquivoGerado;
        }

        private string RenomearArquivoMemoria(IEcfArquivoMemoria arquivoMemoria)
        {
            // The placeholder in the binary file name is replaced with the manufacturing number to
            // form the final name. The file written by the driver is expected under the name that
            // still contains the placeholder.
            var arquivoNovo = Path.Combine(this.CaminhoArquivos,(arquivoMemoria.NomeArquivoBinario.Replace(arquivoMemoria.CaractereSubstituir, this.NumeroFabricacao)));
            var arquivoAntigo = Path.Combine(this.CaminhoArquivos,(arquivoMemoria.NomeArquivoBinario));

            // RenomearArquivo takes the destination first and the source second. An existing file
            // at the destination is deleted before the move.
            this.RenomearArquivo(arquivoNovo, arquivoAntigo);

            // A .txt with the same base name as the renamed binary is created from its bytes and
            // signed. The binary itself is not signed.
            this.AdicionarAssinaturaArquivoTexto(this.TransformarBinarioEmTexto(arquivoNovo, Path.Combine(this.CaminhoArquivos,(Path.GetFileNameWithoutExtension(arquivoNovo) + ".txt"))));

            return arquivoNovo;
        }

        private string TransformarBinarioEmTexto(string caminho1,string caminho2)
        {
            // FileMode.Open requires the source to exist. FileMode.Create truncates any existing
            // destination, so rerunning this overwrites the previous text copy.
            using (var arquivo = new FileStream(caminho1, FileMode.Open))
            {
                using (var arquivoNovo = new FileStream(caminho2, FileMode.Create))
                {
                    int b;
                    // ReadByte returns -1 only at end of stream, so every byte is copied
                    // unchanged, one at a time.
                    while ((b = arquivo.ReadByte()) != -1)
                    {
                        arquivoNovo.WriteByte((byte)b);
                    }

                    // A trailing line break is appended after the copied bytes. On Windows
                    // Environment.NewLine is CR LF, so the copy is two bytes longer than the
                    // source.
                    var quebraLinha = Encoding.ASCII.GetBytes(Environment.NewLine);
                    arquivoNovo.Write(quebraLinha, 0, quebraLinha.Length);
                }
            }

            return caminho2;
        }

        /// <summary>
        /// Same rename as RenomearArquivoMemoria. The text copy, however, is named from NomeArquivo
        /// with the placeholder replaced, not from the binary's base name, and that text path is
        /// what this method returns.
        /// </summary>
        private string TransformarMfTxtParaMfBin(IEcfArquivoMemoria arquivoMemoria)
        {
            var caminho1 = Path.Combine(this.CaminhoArquivos,(arquivoMemoria.NomeArquivoBinario.Replace(arquivoMemoria.CaractereSubstituir, this.NumeroFabricacao)));
            var caminho2 = Path.Combine(this.CaminhoArquivos,(arquivoMemoria.NomeArquivoBinario));

            this.RenomearArquivo(caminho1, caminho2);

            var caminhoTexto = Path.Combine(this.CaminhoArquivos,(arquivoMemoria.NomeArquivo.Replace(arquivoMemoria.CaractereSubstituir, this.NumeroFabricacao)));

            this.AdicionarAssinaturaArquivoTexto(this.TransformarBinarioEmTexto(caminho1, caminhoTexto));

            return caminhoTexto;
        }

        private string TransformarMfNovoTxtParaMfNovoBin(IEcfArquivoMemoria arquivoMemoria)
        {
            var arquivoTexto = Path.Combine(this.CaminhoArquivos,(arquivoMemoria.NomeArquivo));
            var textoProcessado = string.Empty;

            // When the driver produced no text file, the method returns an empty string and
            // renames nothing.
            if (File.Exists(arquivoTexto))
                textoProcessado = this.ProcessarArquivoTexto(arquivoMemoria);

            return textoProcessado;
        }

        /// <summary>
        ///   Processa o arquivo de texto de acordo com as definições da impressora fiscal.
        /// </summary>
        /// <param name="arquivoMemoria">Arquivo de memória fiscal a ser processado.</param>
        /// <returns>Nome do arquivo resultado do processo da impressora fiscal.</returns>
        public string ProcessarArquivoTexto(IEcfArquivoMemoria arquivoMemoria)
        {
            // The file found under its original name, with the placeholder still in it, is moved
            // to the name with the manufacturing number, and then re-signed there.
            var caminho = Path.Combine(this.CaminhoArquivos,(arquivoMemoria.NomeArquivo.Replace(arquivoMemoria.CaractereSubstituir, this.NumeroFabricacao)));
            var caminhoTemp = Path.Combine(this.CaminhoArquivos,(arquivoMemoria.NomeArquivo));

            // Throws EcfArquivoNaoExisteException when the source is missing. Any file already at
            // the destination has been deleted by then.
            this.RenomearArquivo(caminho, caminhoTemp);

            this.AssinarArquivoTexto(caminho);

            return caminho;
        }

        /// <summary>
        /// Renomeia o antigo del arquivo novo para o nome novo do arquivo novo.
        /// </summary>
        /// <param name="arquivoNovo">Nome novo do arquivo novo.</param>
        /// <param name="arquivoAntigo">Nome antigo do arquivo novo.</param>
        public void RenomearArquivo(string arquivoNovo, string arquivoAntigo)
        {
            // File.Move throws if the destination exists, so the target is removed first. This
            // happens before the source is checked, so a missing source still leaves the old
            // target deleted.
            if (File.Exists(arquivoNovo))
                File.Delete(arquivoNovo);

            if (File.Exists(arquivoAntigo))
                File.Move(arquivoAntigo, arquivoNovo);
            else
                throw new EcfArquivoNaoExisteException(arquivoAntigo);
        }

        private void AssinarArquivoTexto(string caminho)
        {
            // A missing file or an empty private key makes this a no-op, and no exception is
            // raised.
            if (File.Exists(caminho))
            {
                if (!string.IsNullOrWhiteSpace(ChavePrivada))
                {
                    // Any signature already in the file is stripped before the new one is
                    // computed. Otherwise the new signature would cover the old one, and a file
                    // signed twice would carry two signature blocks.
                    Assinaturas.RemoverAssinaturaPafEcfArquivo(caminho);

                    Assinaturas.AdicionarAssinaturaPafEcfArquivo(Assinaturas.CalcularAssinaturaPafecfArquivo(ChavePrivada, caminho), caminho);
                }
            }
        }

        /// <summary>
        ///   Gera o arquivo da memória fiscal por intervalo de CRZ.
        /// </summary>
        /// <param name="arquivoMemoriaFiscal">Especificações do arquivo da memória fiscal.</param>
        /// <returns>Nome do arquivo gerado da memória fiscal.</returns>
        /// <exception cref="EcfFuncaoNaoSuportadaException"></exception>
        public virtual string GerarArquivoMemoriaFiscalCrz(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            throw new EcfFuncaoNaoSuportadaException();
        }

        /// <summary>
        ///   Gera o arquivo da memória fiscal por intervalo de COO.
        /// </summary>
        /// <param name="ecfArquivoMemoriaFiscal">Especificações do arquivo da memória fiscal.</param>
        /// <returns>Texto gerado baseado nas especifcações da impressora fiscal.</returns>
        /// <exception cref="EcfFuncaoNaoSuportadaException"></exception>
        public virtual string GerarArquivoMemoriaFiscalCoo(IEcfArquivoMemoria ecfArquivoMemoriaFiscal)
        {
            throw new EcfFuncaoNaoSuportadaException();
        }

        /// <summary>
        ///   Gera o arquivo da memória fiscal por intervalo de data.
        /// </summary>
        /// <param name="arquivoMemoriaFiscal">Especificações do arquivo da memória fiscal.</param>
        /// <returns>Texto gerado baseado nas especifcações da impressora fiscal.</returns>
        /// <exception cref="EcfFuncaoNaoSuportadaException"></exception>
        public virtual string GerarArquivoMemoriaFiscalData(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            throw new EcfFuncaoNaoSuportadaException();
        }

        /// <summary>
        ///   Gera o arquivo texto do Binário da Memória Fiscal Data.
        /// </summary>
        /// <param name="arquivoMemoriaFiscal">Especificações do arquivo da memória fiscal.</param>
        /// <returns>Nome do arquivo gerado da memória fiscal.</returns>
        public virtual string GerarArquivoBinarioMemoriaFiscalData(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            return this.GerarArquivoLogMemoria(arquivoMemoriaFiscal);
        }

        private string GerarArquivoLogMemoria(IEcfArquivoMemoria arquivoMemoria)
        {
            // The log file name is "LOG_" plus NomeArquivo with the placeholder replaced by the
            // manufacturing number. StreamWriter overwrites any existing file with that name.
            var arquivoTemp = Path.Combine(this.CaminhoArquivos,"LOG_" + arquivoMemoria.NomeArquivo.Replace(arquivoMemoria.CaractereSubstituir, this.NumeroFabricacao));

            // The only content is the manufacturing number and the firmware version separated by a
            // space. A null version yields the number followed by a trailing space.
            var arquivoGerado = string.Concat(this.NumeroFabricacao, " ", this.VersaoSoftwareBasico);

            using (var saida = new StreamWriter(arquivoTemp))
            {
                var linhas = new[] { arquivoGerado };

                foreach (var linha in linhas)
                {
                    saida.WriteLine(linha);
                }
            }

            // The file is signed only after the writer is disposed, so the signature is computed
            // over the flushed content.
            this.AssinarArquivoTexto(arquivoTemp);
            return arquivoTemp;
        }

        /// <summary>
        ///   Gera o arquivo de memória fiscal da fita detalhe por leitura sequencial.
        /// </summary>
        /// <param name="arquivoMemoriaFitaDetalhe">Parâmetros do arquivo de memória da fita detalhe.</param>
        /// <returns>Texto gerado com o caminho do arquivo.</returns>
        public string GerarArquivoMemoriaFitaDetalhe(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            // Renames and signs the binary, then processes the text file named by NomeArquivo. The
            // returned path is the text result, which is empty when no text file existed.
            this.RenomearArquivoMemoria(arquivoMemoriaFitaDetalhe);
            return this.TransformarMfNovoTxtParaMfNovoBin(arquivoMemoriaFitaDetalhe);
        }

        public string GerarArquivoBinarioMemoriaFitaDetalhe(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            // Uses the same rename-and-convert routine as GerarArquivoBinarioMemoriaFiscal. Only
            // the parameters passed in differ.
            return this.TransformarMfTxtParaMfBin(arquivoMemoriaFitaDetalhe);
        }

        public string GerarArquivoBinarioMemoriaFiscal(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            return this.TransformarMfTxtParaMfBin(arquivoMemoriaFitaDetalhe);
        }

        /// <summary>
        ///   Gera o arquivo da memória fiscal da fita detalhe por intervalo de data.
        /// </summary>
        /// <param name="arquivoMemoriaFitaDetalhe">Parâmetros do arquivo de memória da fita detalhe.</param>
        /// <exception cref="EcfFuncaoNaoSuportadaException"></exception>
        public virtual string GerarArquivoMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            throw new EcfFuncaoNaoSuportadaException();
        }

        /// <summary>
        ///   Gera o arquivo de memória fiscal da fita detalhe por datas.
        /// </summary>
        /// <param name="arquivoMemoriaFitaDetalhe">Parâmetros do arquivo de memória da fita detalhe.</param>
        public virtual string GerarArquivoBinarioMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            return this.GerarArquivoLogMemoria(arquivoMemoriaFitaDetalhe);
        }

        /// <summary>
        ///   Gera o arquivo de memória fiscal da fita detalhe por intervalo de COO.
        /// </summary>
        /// <param name="arquivoMemoriaFitaDetalhe">Parâmetros do arquivo de memória da fita detalhe.</param>
        /// <exception cref="EcfFuncaoNaoSuportadaException"></exception>
        public virtual string GerarArquivoMemoriaFitaDetalheCoo(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            throw new EcfFuncaoNaoSuportadaException();
        }

        /// <summary>
        ///   Gera o arquivo de memória fiscal da fita detalhe.
        /// </summary>
        /// <exception cref="EcfFuncaoNaoSuportadaException"></exception>
        public virtual string GerarArquivoMemoriaFitaDetalhe()
        {
            // Asks for the COO range from 1 to the current COO, which covers every document the
            // printer has issued. The base GerarArquivoMemoriaFitaDetalheCoo throws
            // EcfFuncaoNaoSuportadaException, so this needs a driver override.
            var arquivoMemoria = new EcfArquivoMemoriaFitaDetalheCoo { CooInicial = 1, CooFinal = this.Coo };
            var caminho = this.GerarArquivoMemoriaFitaDetalheCoo(arquivoMemoria);
            var arquivoMf = Path.Combine(this.CaminhoArquivos,arquivoMemoria.NomeArquivoBinario.Replace(arquivoMemoria.CaractereSubstituir, this.NumeroFabricacao));

            // The binary under its final name is preferred. The path returned by the COO call is
            // used only when that binary does not exist.
            if (File.Exists(arquivoMf))
                return arquivoMf;

            return caminho;
        }

        /// <summary>
        /// Gera o arquivo da memória total.
        /// </summary>
        /// <param name="arquivoMemoriaTotal">Arquivo memória total.</param>
        /// <returns>Caminho do arquivo gerado.</returns>
        public string GerarArquivoMemoriaTotal(IEcfArquivoMemoria arquivoMemoriaTotal)
        {
            // Rename plus re-sign. Throws EcfArquivoNaoExisteException if the driver did not write
            // the file under its placeholder name.
            return this.ProcessarArquivoTexto(arquivoMemoriaTotal);
        }

        /// <summary>
        ///   Gera o arquivo da memória total por COO.
        /// </summary>
        /// <param name="arquivoMemoriaTotal">Parâmetros do arquivo de memória total.</param>
        /// <exception cref="EcfFuncaoNaoSuportadaException"></exception>
        public virtual string GerarArquivoMemoriaTotalCoo(IEcfArquivoMemoria arquivoMemoriaTotal)
        {
            throw new EcfFuncaoNaoSuportadaException();
        }

        /// <summary>
        ///   Gera o arquivo da memória total por data.
        /// </summary>
        /// <param name="arquivoMemoriaTotal">Parâmetros do arquivo de memória total.</param>
        /// <exception cref="EcfFuncaoNaoSuportadaException"></exception>
        public virtual string GerarArquivoMemoriaTotalData(IEcfArquivoMemoria arquivoMemoriaTotal)
        {
            throw new EcfFuncaoNaoSuportadaException();
        }

        /// <summary>
        ///   Gera o espelho do arquivo de memória fiscal fita detalhe.
        /// </summary>
        /// <param name="arquivoEspelhoMemoriaFitaDetalhe">Parâmetros do arquivo espelho de memória da fita detalhe.</param>
        /// <returns>Caminho do arquivo gerado.</returns>
        public string GerarArquivoEspelhoMemoriaFitaDetalhe(IEcfArquivoMemoria arquivoEspelhoMemoriaFitaDetalhe)
        {
            return this.ProcessarArquivoTexto(arquivoEspelhoMemoriaFitaDetalhe);
        }

        /// <summary>
        ///   Gera o espelho do arquivo de memória fiscal fita detalhe por COO.
        /// </summary>
        /// <param name="arquivoEspelhoMemoriaFitaDetalhe">Parâmetros do arquivo espelho de memória da fita detalhe.</param>
        /// <exception cref="EcfFuncaoNaoSuportadaException"></exception>
        public virtual string GerarArquivoEspelhoMemoriaFitaDetalheCoo(IEcfArquivoMemoria arquivoEspelhoMemoriaFitaDetalhe)
        {
            throw new EcfFuncaoNaoSuportadaException();
        }

        /// <summary>
        ///   Gera o espelho do arquivo de memória fiscal fita detalhe por data.
        /// </summary>
        /// <param name="arquivoEspelhoMemoriaFitaDetalhe">Parâmetros do arquivo espelho de memória da fita detalhe.</param>
        /// <exception cref="EcfFuncaoNaoSuportadaException"></exception>
        public virtual string GerarArquivoEspelhoMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoEspelhoMemoriaFitaDetalhe)
        {
            throw new EcfFuncaoNaoSuportadaException();
        }

        /// <summary>
        ///   Abre relatório gerencial na impressora fiscal.
        /// </summary>
        /// <param name="id">Index do relatório gerencial.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void AbrirRelatorioGerencial(int id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Fecha o relatório gerencial da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void FecharRelatorioGerencial()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Imprime uma linha no relatório gerencial da impressora fiscal.
        /// </summary>
        /// <param name="linhas">Linhas a serem impressas.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void ImprimirRelatorioGerencial(IList<string> linhas)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Imprime código de barras na impressora fiscal.
        /// </summary>
        /// <param name="informacao">Informação do código de barras a ser impresso.</param>
        public virtual void ImprimirCodigoBarras(string informacao)
        {
        }

        /// <summary>
        ///   Avança um número específico de linhas no relatório gerencial da impressora fiscal.
        /// </summary>
        /// <param name="numeroLinhas">Número de linhas a serem avançadas.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void AvancarLinhasRelatorioGerencial(int numeroLinhas)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Realiza a sangria na impressora fiscal.
        /// </summary>
        /// <param name="valor">Valor a ser sangriado da impressora fiscal.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void EmitirSangria(decimal valor)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Realiza o suprimento na impressora fiscal.
        /// </summary>
        /// <param name="valor">Valor a ser suprimento na impressora fiscal.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void EmitirSuprimento(decimal valor)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Cadastra uma aliquota na impressora fiscal.
        /// </summary>
        /// <param name="tipo">Tipo da aliquota a ser cadastrada.</param>
        /// <param name="percentual">Percentual da aliquota a ser cadastrada.</param>
        /// <exception cref="EcfInformacaoInvalidaException"></exception>
        public virtual void CadastrarAliquota(Tributacao tipo, decimal percentual)
        {
            // The percentage must be strictly between 0 and 100. For example, 18 is accepted,
            // while 0 and 100 are rejected.
            if (percentual == 0)
                throw new EcfInformacaoInvalidaException("Percentual");

            if( percentual >= 100)
                throw new EcfInformacaoInvalidaException("Percentual");

            // Only ICMS and ISSQN rates can be registered.
            if (tipo != Tributacao.ICMS && tipo != Tributacao.ISSQN)
                throw new EcfInformacaoInvalidaException("Tipo");

            // The list is reloaded from the printer so the duplicate check sees what is stored on
            // the device. A rate is a duplicate only when both the type and the exact percentage
            // match.
            this.CarregarAliquotas();

            if (Aliquotas.Any(aliquota => aliquota.Tipo == tipo && aliquota.Percentual == percentual))
                throw new EcfInformacaoInvalidaException("Alíquota já cadastrada");
        }

        /// <summary>
        ///   Cadastra uma espécie de pagamento na impressora fiscal.
        /// </summary>
        /// <param name="permiteVinculado">Caso a espécie de pagamento seja <see langword="true"/> que é permitido ou <see langword="false"/> permite ser vinculada no pagamento.</param>
        /// <param name="descricao">Descrição da espécie de pagamento a ser cadastrada.</param>
        public virtual void CadastrarEspeciePagamento(bool permiteVinculado, string descricao)
        {
            if (string.IsNullOrWhiteSpace(descricao))
                throw new EcfInformacaoInvalidaException("Descrição");

            this.CarregarEspeciesPagamento();

            // Descriptions are compared case-insensitively with ToLower, using the current
            // culture. A null or blank stored description compares as empty.
            if (EspeciesPagamento.Any(
                        e => (string.IsNullOrWhiteSpace(e.Descricao) ? string.Empty : e.Descricao.ToLower())== descricao.ToLower()))
                throw new EcfInformacaoInvalidaException("Espécie de pagamento já cadastrada");
        }

        /// <summary>
        /// Cadastra um totalizador não fiscal na impressora fiscal.
        /// </summary>
        /// <param name="descricao">Descrição do totalizador a ser cadastrado.</param>
        /// <param name="entrada">Caso seja <see langword="true"/> é uma entrada, caso seja <see langword="false"/> é uma saida</param>
        public virtual void CadastrarTotalizadorNaoFiscal(string descricao, bool entrada = true)
        {
            if (string.IsNullOrWhiteSpace(descricao))
                throw new EcfInformacaoInvalidaException("Descrição");

            this.CarregarTotalizadoresNaoFiscais();

            // Same case-insensitive duplicate rule as for payment types, checked against a freshly
            // reloaded list.
            if (TotalizadoresNaoFiscais.Any(
                        t => (string.IsNullOrWhiteSpace(t.Descricao) ? string.Empty : t.Descricao.ToLower())== descricao.ToLower()))
                throw new EcfInformacaoInvalidaException("Totalizador não fiscal já cadastrado");
        }

        /// <summary>
        /// Cadastra um relatório gerencial na impressora fiscal.
        /// </summary>
        /// <param name="descricao">Descrição do relatório gerencial a ser cadastrado.</param>
        public virtual void CadastrarRelatorioGerencial(string descricao)
        {
            if (string.IsNullOrWhiteSpace(descricao))
                throw new EcfInformacaoInvalidaException("Descrição");

            this.CarregarRelatoriosGerenciais();

            // Same case-insensitive duplicate rule, checked against the freshly reloaded list of
            // management reports.
            if (RelatoriosGerenciais.Any(
                        r => (string.IsNullOrWhiteSpace(r.Descricao) ? string.Empty : r.Descricao.ToLower())== descricao.ToLower()))
                throw new EcfInformacaoInvalidaException("Relatório gerencial já cadastrado");
        }

        /// <summary>
        ///   Aciona a gaveta da impressora fiscal.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void AcionarGaveta()
        {
            throw new NotImplementedException();
        }


        /// <summary>
        ///   Sinaliza que ocorreu uma condição específica no retorno de um comando.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual int RetornarCer(int sequencia)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Informa a quantidade de caracteres que compõe o valor da propriedade Indice do objeto Aliquota utilizável
        ///   na emissão de um cupom fiscal em formato texto.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public virtual int RetornarCon(int indice)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Informa o código do última erro notificado pela impressora fiscal.
        /// </summary>
        /// <param name="codigoErro">Código do último erro.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void RetornarUltimoErro(int codigoErro)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Informa o código do último retorno do comando de impressão.
        /// </summary>
        /// <param name="codigoRetorno">Código do retorno do último comando.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void TratarRetornoDoComando(int codigoRetorno)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///   Informa o código do último aviso notificado pela impressora fiscal.
        /// </summary>
        /// <param name="codigoAviso">Código do último aviso.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void TratarUltimoAviso(int codigoAviso)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Imprime um cheque na impressora fiscal.
        /// </summary>
        /// <param name="cheque">Cheque a ser impresso.</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual void ImprimirCheque(IEcfCheque cheque)
        {
            throw new NotImplementedException();
        }

        #endregion Fabricante

        #region Integrador

        /// <summary>
        /// Obtém a alíquota de acordo com o tipo de tributação/alíquota cadastradas na impressora fiscal.
        /// </summary>
        /// <param name="tipoTributacao">Tipo da tributação da alíqota a ser obtida.</param>
        /// <param name="percentualAliquota">Percentual da alíqota a ser obtida.</param>
        /// <returns>Aliquota obtida no ECF.</returns>
        public virtual string EncontrarAliquota(Tributacao tipoTributacao, decimal percentualAliquota)
        {
            var aliquota = Aliquotas.FirstOrDefault(item => item.Tipo == tipoTributacao && item.Percentual == percentualAliquota);

            // Returns an empty string when no rate matches. Callers test this result with
            // IsNullOrWhiteSpace.
            return aliquota == null ? string.Empty : aliquota.Indice;
        }

        #endregion Integrador

        #region Eventos

        /// <summary>
        /// EventHandler do evento de emissão da Leitura X com a Abertura da jornada fiscal.
        /// </summary>
        public event EventHandler<EcfDepoisEmitirLeituraXEventArgs> EmitiuLeituraXAberturaJornadaFiscalEvent;

        /// <summary>
        /// Função do evento de emissão da Leitura X com a Abertura da jornada fiscal.
        /// </summary>
        /// <param name="e">Parâmetros esperados no evento emissão Leitura X com abertura da jornada fiscal.</param>
        protected virtual void OnEmitiuLeituraXAberturaJornadaFiscalEvent(EcfDepoisEmitirLeituraXEventArgs e)
        {
            // The delegate is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a NullReferenceException.
            var handler = EmitiuLeituraXAberturaJornadaFiscalEvent;

            if (handler != null)
                handler(this, e);
        }

        #endregion Eventos

        #endregion Públicos

        #endregion Métodos
    }
}
